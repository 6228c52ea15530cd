/// <summary>
/// Knives obstacle; GetDeathReason reports DeathReason.Knives when its danger phase hits.
/// </summary>
public class ObstacleKnives : Obstacle
{
	public override DeathReason GetDeathReason()
	{
		return DeathReason.Knives;
	}
}
