/// <summary>
/// Hazard placed by a room. Rooms set its fields, call OnInitialize when it is placed and
/// OnCharacterEnteredRoom when the pig enters; the hazard kinds override these.
/// </summary>
public class Obstacle : WorldObject
{
	public Room currentRoom;
	public bool HasCollisionEnabled = true;
	public bool isTutorialObstacle;
	public int roomIndex;

	public virtual void OnInitialize()
	{
	}

	public virtual void OnCharacterEnteredRoom()
	{
	}
}
