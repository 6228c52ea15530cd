/// <summary>
/// Obstacle subtype with no members, so it keeps the base safe and dangerous cycle.
/// </summary>
public class ObstacleSnowflake : Obstacle
{
}
