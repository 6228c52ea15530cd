using UnityEngine;

/// <summary>
/// Keeps exactly one HUD active: game, menu or cut scene.
/// </summary>
public class HudManager : MonoBehaviour
{
	public static HudManager Instance;

	public HudGame GameHud;
	public HudMenu MenuHud;
	public CutSceneHud CutSceneHud;

	private void Awake()
	{
		Instance = this;
	}

	public void SetGameHud()
	{
		SetHud(GameHud);
	}

	public void SetMenuHud()
	{
		SetHud(MenuHud);
	}

	public void SetCutSceneHud()
	{
		SetHud(CutSceneHud);
	}

	private void SetHud(HudBase hud)
	{
		GameHud.Deactivate();
		MenuHud.Deactivate();
		CutSceneHud.Deactivate();
		hud.Activate();
	}
}
