/// <summary>
/// Obstacle kinds; None comes first, so it is the default value.
/// </summary>
public enum ObstacleType
{
	None,
	BBQ,
	ColdSteam,
	SnowFlake,
	Electricity,
	Grinder,
	Knives,
	Saw
}
