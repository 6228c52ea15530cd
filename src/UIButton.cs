/*
 * Button handlers for menu, game and popup actions. Most first replay the click animation on the
 * button's first child, then call into Game.Manager, Game.Popups or Game.EnvironmentGame and play
 * a click sound. Some check for an internet connection, an open popup, or the game state before
 * acting.
 */
using System;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	private Animator animator;

	private void Awake ()
	{
		// Only the first child's Animator is used; a button without children never animates.
		if (base.transform.childCount > 0)
		{
			Transform child = base.transform.GetChild(0);
			if (child != null)
			{
				animator = child.GetComponent<Animator>();
			}
		}
	}

	public void OnClickDefault ()
	{
		if (animator != null)
		{
			// Rebind restarts the animator so "OnClick" plays from the start even during an
			// earlier click.
			animator.Rebind();
			animator.Play("OnClick");
		}
	}

	public void OnPlay ()
	{
		OnClickDefault();
		// A new normal-mode ActiveGameSettings is stored before Play starts the game.
		Game.EnvironmentGame.GameSettings = new ActiveGameSettings(GameMode.Normal,1,true,false,false);
		Game.Manager.Play();
		Game.Audio.PlayUIClick();
	}

	public void OnUnlockAll ()
	{
		OnClickDefault();
		Game.Manager.UnlockAll();
		Game.Audio.PlayUIClick();
	}

	public void OnUnlockSingle ()
	{
		OnClickDefault();
		Game.Audio.PlayUIClick();
		Game.Manager.UnlockCharacter(Game.EnvironmentMenu.PlatformRotator.GetActivePlatform().asignedCharacter.Type);
	}

	public void OnUnlockInstagram ()
	{
		OnClickDefault();
		// Without internet the no-internet popup opens and no unlock is attempted.
		if (!Game.Manager.HasInternet())
		{
			Game.Popups.OpenNoInternet();
			return;
		}
		Game.Manager.UnlockByInstaGram(Game.EnvironmentMenu.PlatformRotator.GetActivePlatform().asignedCharacter.Type);
	}

	public void OnSwitchCharRight ()
	{
		OnClickDefault();
		Game.Manager.SwitchCharRight();
	}

	public void OnSwitchCharLeft ()
	{
		OnClickDefault();
		Game.Manager.SwitchCharLeft();
	}

	public void OnFreeCoins ()
	{
		OnClickDefault();
		Game.Manager.AnalyticsCtrl.LogClickedOnFreeCoins();
		Game.Manager.FreeCoins();
		Game.Audio.PlayUIClick();
	}

	public void OnSettings ()
	{
		OnClickDefault();
		Game.Popups.OpenSettings();
		Game.Audio.PlayUIClick();
	}

	public void OnRestorePurchases ()
	{
		Game.Audio.PlayUIClick();
		Game.Manager.RestorePurchases();
	}

	public void OnRankings ()
	{
		// The click animation plays only when the network is reachable.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			Game.Popups.OpenNoInternet();
			return;
		}
		OnClickDefault();
		Game.Manager.PlayLeaderboards.ShowLeaderboard();
		Game.Audio.PlayUIClick();
	}

	public void OnMenu ()
	{
		OnClickDefault();
		// Ignored while another popup is open or while EnvironmentGame.isCought is set.
		if (Game.Popups.PopupIsOpen)
		{
			return;
		}
		if (Game.EnvironmentGame.isCought)
		{
			return;
		}
		Game.Audio.PlayUIClick();
		Game.Popups.OpenPause();
	}

	public void OnExitCurrentGame ()
	{
		Game.Audio.PlayUIClick();
		OnClickDefault();
		Game.Popups.ClosePause();
		// Besides ClosePause, CloseInstant removes the pause popup at once.
		Game.Popups.GetPopup<PopupPause>().CloseInstant();
		// With at least one room, the game is completed; with zero rooms, gameplay events are
		// ignored and the game returns straight to the menu.
		if (Game.EnvironmentGame.Stats.Rooms.Value > 0)
		{
			Debug.Log("UIButton/OnExitCurrentGame");
			Game.EnvironmentGame.CompleteGame(false, false);
		}
		else
		{
			Game.EnvironmentGame.ignoreGameplayEvents = true;
			Game.EnvironmentGame.LogGameData(false);
			Game.Manager.ReturnToMenu();
		}
	}

	public void OpenPurchaseCoins ()
	{
		Debug.Log("Open coin purchase");
		Game.Popups.OpenCoinsPurchase();
	}

	public void DebugAdd10Coins ()
	{
		// Saves a new GameSaveData and loads it back.
		Game.Save(new GameSaveData());
		Game.Load();
	}

	public void OpenSettingsFromPause ()
	{
		Game.Popups.OpenSettings();
		// Plays the Christmas click sound under the Christmas theme, otherwise "UI2".
		Game.Audio.PlayAudio("UI", Game.Manager.Session.gameTheme != GameTheme.Christmas ? "UI2" : "UI_christmas");
	}

	public void checkstatus ()
	{
	}

	public void OpenAchievements ()
	{
		OnClickDefault();
		Game.Audio.PlayAudio("UI", Game.Manager.Session.gameTheme != GameTheme.Christmas ? "UI2" : "UI_christmas");
		Game.Popups.OpenAchievements();
	}

	/// <summary>
	/// Repeats PopupResult.OnRestart but does not check _shouldQuitAsap or unpause the game.
	/// </summary>
	public void OnRestart ()
	{
		OnClickDefault();
		Game.Audio.PlayAudio("UI", Game.Manager.Session.gameTheme != GameTheme.Christmas ? "UI2" : "UI_christmas");
		Game.Popups.CloseResult();
		Game.EnvironmentGame.LogGameData(false);
		Game.Overlay._Loading.LoadGame(false);
		Game.Manager.Session.timeForAdCounter.Value++;
	}

	public void OpenDailyGift ()
	{
		Game.Popups.OpenDailyGift();
	}

	public void OpenComics ()
	{
		Game.Popups.OpenComics();
	}

	public void CloseComics ()
	{
		Game.Popups.CloseComics();
	}

	public void GetNewVersion ()
	{
		Application.OpenURL(Game.Manager.gameSystemData.ApplicationStoreUrl);
		Game.Overlay.CloseNewVersion();
	}

	public void GetNewVersionNotNow ()
	{
		Game.Overlay.CloseNewVersion();
	}

	public void OpenRateUs ()
	{
		Game.Popups.OpenRateUs();
	}

	public void OpenAllowNotifs ()
	{
		Game.Popups.OpenAllowNotifications();
	}

	public void OpenDebug ()
	{
		OnClickDefault();
		Game.Popups.OpenDebug();
	}

	public void DebugCutScene ()
	{
		Game.EnvironmentGame.OpenCutScene();
	}

	public void OnNoAds ()
	{
		Game.Manager.PurchaseNoAds();
	}
}
