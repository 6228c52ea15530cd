/*
 * Game-screen HUD that turns on one of two UI reference sets, tablet layout on wide phones and
 * phone layout otherwise, and returns the timer, coin and special ability controllers from that
 * set. Each frame it moves its CanvasGroup alpha toward a target set by SetAlphaSlowly. Outside
 * production builds it also writes game and room times and room, stage, floor and total-room
 * indexing to debug text fields.
 */
using System;
using System.Text;
using TMPro;
using UnityEngine;

public class HudGame : HudBase
{
	public UIGameReferences TabletReferences;
	public UIGameReferences PhoneReferences;
	
	public ButcherChatCtrl chatCtrl;
	public TutorialCtrl tutorialCtrl;
	public GameNotificationCtrl gameNotifications;

	[Header("Debug")]
	public GameObject StatsParent;
	public TextMeshProUGUI gameTimer;
	public TextMeshProUGUI roomTimer;
	public TextMeshProUGUI room;
	public TextMeshProUGUI stage;
	public TextMeshProUGUI floor;
	public TextMeshProUGUI totalRooms;

	private CanvasGroup canvasGroupHud;

	private void OnEnable()
	{
		// The three properties below repeat this same check, so they return the controllers of the
		// set activated here.
		if (Game.Manager.gameSystemData.IsWidePhone())
		{
			TabletReferences.gameObject.SetActive(true);
			PhoneReferences.gameObject.SetActive(false);
		}
		else
		{
			TabletReferences.gameObject.SetActive(false);
			PhoneReferences.gameObject.SetActive(true);
		}
	}

	public TimerController timerCtrl
	{
		get
		{
			if (Game.Manager.gameSystemData.IsWidePhone())
			{
				return TabletReferences.timerCtrl;
			}
			else
			{
				return PhoneReferences.timerCtrl;
			}
		}
	}

	public GameCoinsCtrl gameCoins
	{
		get
		{
			if (Game.Manager.gameSystemData.IsWidePhone())
			{
				return TabletReferences.gameCoins;
			}
			else
			{
				return PhoneReferences.gameCoins;
			}
		}
	}

	public SpecialAbilityCtrl SpecialAbility
	{
		get
		{
			if (Game.Manager.gameSystemData.IsWidePhone())
			{
				return TabletReferences.SpecialAbility;
			}
			else
			{
				return PhoneReferences.SpecialAbility;
			}
		}
	}

	[NonSerialized]
	private StringBuilder statsBuilder;

	private void Awake()
	{
		canvasGroupHud = GetComponent<CanvasGroup>();

		if (Game.Manager.gameSystemData.ProductionBuild)
			StatsParent.SetActive(false);
		else
			StatsParent.SetActive(false);

		statsBuilder = new StringBuilder();
	}

	private bool doAlphaFade;
	private float alphaTarget = 1;

	private void Update()
	{
		// Alpha moves 10 units per second, so a full 0 to 1 fade takes about 0.1 s; the flag
		// clears once alpha reaches or passes the target, and if alpha already equals the target
		// neither branch runs.
		if (doAlphaFade)
		{
			if (alphaTarget > canvasGroupHud.alpha)
			{
				canvasGroupHud.alpha += Time.deltaTime * 10;
				if (canvasGroupHud.alpha >= alphaTarget) doAlphaFade = false;
			}
			else if (alphaTarget < canvasGroupHud.alpha)
			{
				canvasGroupHud.alpha -= Time.deltaTime * 10;
				if (canvasGroupHud.alpha <= alphaTarget) doAlphaFade = false;
			}
		}

		if (!Game.Manager.gameSystemData.ProductionBuild)
		{
			gameTimer.text = ((int)Game.EnvironmentGame.Stats.GameTime.Value).ToString();
			roomTimer.text = ((int)Game.EnvironmentGame.Stats.RoomTime.Value).ToString();


			statsBuilder.Append("Room: "); statsBuilder.Append(Game.EnvironmentGame.ActiveGameIndexing.roomIndexing);
			room.text = statsBuilder.ToString();
			// The builder is emptied after each label so the next label starts from its own prefix
			// instead of appending to the previous text.
			statsBuilder.Length = 0;
			statsBuilder.Append("Stage: "); statsBuilder.Append(Game.EnvironmentGame.ActiveGameIndexing.stageIndexing);
			stage.text = statsBuilder.ToString();
			statsBuilder.Length = 0;
			statsBuilder.Append("Floor: "); statsBuilder.Append(Game.EnvironmentGame.ActiveGameIndexing.floorIndexing);
			floor.text = statsBuilder.ToString();
			statsBuilder.Length = 0;
			statsBuilder.Append("TotalRooms: "); statsBuilder.Append(Game.EnvironmentGame.ActiveGameIndexing.totalRoomNumber);
			totalRooms.text = statsBuilder.ToString();
			statsBuilder.Length = 0;
		}
	}

	/// <summary>
	/// Only records the target; Update performs the fade over the following frames.
	/// </summary>
	public void SetAlphaSlowly(float val)
	{
		doAlphaFade = true;
		alphaTarget = val;
	}
}
