/// <summary>
/// A WorldObject subtype that adds no members or behaviour of its own.
/// </summary>
public class RoomFinishCollider : WorldObject
{
}
