/// <summary>
/// Grinder obstacle; GetDeathReason reports DeathReason.Grinder when its danger phase hits.
/// </summary>
public class ObstacleGrinder : Obstacle
{
	public override DeathReason GetDeathReason()
	{
		return DeathReason.Grinder;
	}
}
