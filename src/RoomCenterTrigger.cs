/// <summary>
/// Marker type derived from WorldObject, adding no members of its own.
/// </summary>
public class RoomCenterTrigger : WorldObject
{
}
