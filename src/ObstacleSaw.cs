/// <summary>
/// Saw obstacle; GetDeathReason reports DeathReason.Saw when its danger phase hits.
/// </summary>
public class ObstacleSaw : Obstacle
{
	public override DeathReason GetDeathReason()
	{
		return DeathReason.Saw;
	}
}
