/// <summary>
/// Obstacle's danger collider; Obstacle switches it on only in dangerous phases.
/// </summary>
public class ObstacleCollider : WorldObject
{
	public WorldObject ReferencedObject;
}
