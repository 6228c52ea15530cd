/// <summary>
/// Member-less marker that the shut door's collider object carries.
/// </summary>
public class ElementClosedDoor : WorldObject
{
}
