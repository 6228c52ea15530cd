/// <summary>
/// A RoomLong subtype with no members; RoomCtrl's pool matches rooms by exact type.
/// </summary>
public class LongFreezer : RoomLong
{
}
