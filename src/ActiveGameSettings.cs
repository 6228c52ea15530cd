/// <summary>
/// Settings of one run, chosen before it starts.
/// </summary>
public class ActiveGameSettings
{
	public GameMode gameMode;
	public int floorId;
	public bool HasButcher;
	public bool AutoBotMovement;
	public bool GodMode;

	/// <summary>
	/// Default run: normal mode, floor 1, butcher present, no automatic movement, no god mode.
	/// </summary>
	public ActiveGameSettings() : this(GameMode.Normal, 1, true, false, false)
	{
	}

	public ActiveGameSettings(GameMode mode, int floorId, bool hasButcher, bool autoBotMovement, bool godMode)
	{
		gameMode = mode;
		this.floorId = floorId;
		HasButcher = hasButcher;
		AutoBotMovement = autoBotMovement;
		GodMode = godMode;
	}
}
