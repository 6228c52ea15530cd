/// <summary>
/// Electricity obstacle; GetDeathReason reports DeathReason.Electricity when its danger phase hits.
/// </summary>
public class ObstacleElectricity : Obstacle
{
	public override DeathReason GetDeathReason()
	{
		return DeathReason.Electricity;
	}
}
