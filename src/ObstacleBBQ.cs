/// <summary>
/// BBQ obstacle; GetDeathReason reports DeathReason.BBQ for the safe and dangerous cycle.
/// </summary>
public class ObstacleBBQ : Obstacle
{
	public override DeathReason GetDeathReason()
	{
		return DeathReason.BBQ;
	}
}
