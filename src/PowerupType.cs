/// <summary>
/// Powerup kinds; None comes first, so it is the default value.
/// </summary>
public enum PowerupType
{
	None,
	Magnet,
	Shield,
	IceBlock
}
