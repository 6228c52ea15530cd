/// <summary>
/// Scene shown by GameEnvironment.OpenCutScene.
/// </summary>
public class CutSceneEnvironment : EnvironmentManagerBase
{
	public static CutSceneEnvironment Instance;

	protected override void Awake()
	{
		Instance = this;
		base.Awake();
	}
}
