/*
 * Covers the remaining popups and switches: rate us, notifications, the newer-version notice, the
 * back key in the menu and in a run, the debug popup's floor choice, god mode and cut scene, the
 * holiday theme read from the data file, the banner in the tutorial, and a run's analytics events.
 * Back presses Escape and lets the loop run. Several tests relaunch after an action to check what
 * was stored.
 */
using System;
using System.IO;
using System.Linq;
using Notifications;
using UnityEngine;
using Xunit;

/// <summary>
/// Rate us, notifications, the new-version notice, the back key, the debug tools, the cut scene,
/// the Christmas theme, the banner and analytics.
/// </summary>
public class RestTests : RunTest
{
	/// <summary>
	/// The store page that both rate us and the update notice open.
	/// </summary>
	private static string StoreUrl => Game.Manager.gameSystemData.ApplicationStoreUrl;

	private static void Back(float seconds = 1f)
	{
		Input.PressKey(KeyCode.Escape);
		PlayerLoop.Run(seconds);
	}

	[Fact]
	public void RateUsOpensOnceAndYesOpensTheStorePage()
	{
		// Three games played make rate us due.
		MenuSave(d => d.TotalGamesPlayed = 3);
		GameObject scene = Launch();
		Assert.True(Game.Popups.GetPopup<PopupRateUs>().isOpen);
		Click(scene, "Yes");
		Assert.Contains("OpenURL: " + StoreUrl, Log.ToString());
		Assert.False(Game.Popups.GetPopup<PopupRateUs>().isOpen);

		// No popup opens after the relaunch, so rate us is not offered a second time.
		PlayerLoop.Unload();
		Launch();
		Assert.False(Game.Popups.PopupIsOpen);
		AssertNoErrors();
	}

	[Fact]
	public void AllowingNotificationsSchedulesTheDailyGiftReminders()
	{
		SavedGame(d => d.DailyRewardContainer.isCollected = true);
		GameObject scene = Launch();
		Assert.True(Game.Popups.GetPopup<PopupAllowNotificaitons>().isOpen);
		Click(scene, "Yes");

		// Allowing notifications schedules five local notifications for the daily gift.
		Assert.Equal(5, LocalNotifications.Scheduled.Count);
		Assert.True(Game.Load().HasAllowedNotif);
		Assert.False(Game.Popups.GetPopup<PopupAllowNotificaitons>().isOpen);
		AssertNoErrors();
	}

	[Fact]
	public void ANewerVersionInTheSettingsOpensTheNoticeWhoseUpdateOpensTheStore()
	{
		// The game settings stored in PlayerPrefs under GameSettingsId name a newest version one
		// above this build's, which brings up the notice at launch. Once the current version
		// itself is written, the next launch shows no notice.
		PlayerPrefs.SetString(Game.GameSettingsId, "{\"NewestVersion\":" + (GameSystemData.GameVersion + 1) + "}");
		PlayerPrefs.Save();
		MenuSave();
		GameObject scene = Launch();
		Assert.True(Game.Overlay.NewVersion.activeSelf);

		Click(scene, "Update");
		Assert.Contains("OpenURL: " + StoreUrl, Log.ToString());
		Assert.False(Game.Overlay.NewVersion.activeSelf);

		PlayerPrefs.SetString(Game.GameSettingsId, "{\"NewestVersion\":" + GameSystemData.GameVersion + "}");
		PlayerLoop.Unload();
		Launch();
		Assert.False(Game.Overlay.NewVersion.activeSelf);
		AssertNoErrors();
	}

	[Fact]
	public void TheBackKeyClosesAPopupAndPausesAndResumesARun()
	{
		GameObject scene = StartRun();
		Back();
		Assert.True(Game.Popups.GetPopup<PopupPause>().isOpen && game.GameIsPaused);
		Back();
		Assert.False(Game.Popups.GetPopup<PopupPause>().isOpen || game.GameIsPaused);

		Swipe(Primary.NextDirection);
		PlayerLoop.Run(6f);
		Assert.True(Game.Popups.GetPopup<PopupContinuation>().isOpen);
		// Back does nothing while the continue offer is open.
		Back();
		Assert.True(Game.Popups.GetPopup<PopupContinuation>().isOpen);
		AssertNoErrors();
	}

	[Fact]
	public void TheBackKeyClosesSettingsOpenedFromPauseAndLeavesTheRunPaused()
	{
		GameObject scene = StartRun();
		Click(scene, "Pause");
		Click(scene, "Settings");
		// Back closes only the topmost popup, settings; the run stays paused under the pause
		// popup.
		Back();
		Assert.False(Game.Popups.GetPopup<PopupSettings>().isOpen);
		Assert.True(Game.Popups.GetPopup<PopupPause>().isOpen && game.GameIsPaused);
		Back();
		Assert.False(Game.Popups.GetPopup<PopupPause>().isOpen || game.GameIsPaused);
		AssertNoErrors();
	}

	[Fact]
	public void TheDailyGiftIsLeftByCollectingItOnly()
	{
		SavedGame(d => { d.HasSeenNotifPopup = true; d.DailyRewardContainer.collectedDate = DateTime.Now.AddDays(-1).ToString(); });
		GameObject scene = Launch();
		PopupDailyGift gift = Game.Popups.GetPopup<PopupDailyGift>();
		// Back does not close the gift; only Collect does. Collecting pays Day2's coins to a save
		// that starts with none.
		Back();
		Assert.True(gift.isOpen);
		Click(scene, "Collect");
		Assert.False(gift.isOpen);
		Assert.Equal(new DailyRewardData().Day2, Game.Manager.Data.coins);

		PlayerLoop.Unload();
		Launch();
		// Relaunching on the same day opens no popup, because the gift is already collected.
		Assert.False(Game.Popups.PopupIsOpen);
		AssertNoErrors();
	}

	[Fact]
	public void TheDebugRunStartsOnTheChosenFloorWithGodMode()
	{
		MenuSave();
		GameObject scene = Launch();
		Click(scene, "Debug");
		PopupDebug debug = Game.Popups.GetPopup<PopupDebug>();
		// Dropdown entry 2 starts the run on floor 3. God mode keeps the pig alive: 8 seconds of
		// standing still bring no death and no continue offer.
		debug.dd.value = 2;
		debug.toggleGodMode.isOn = true;
		Click(scene, "Run", 5f);

		Assert.Equal(3, game.RoomGenerationIndexing.floorIndexing);
		Assert.Equal(3, game.RoomController.SecondaryRoom.floorIndex);
		Assert.True(game.GameSettings.GodMode);
		Swipe(Primary.NextDirection);
		PlayerLoop.Run(8f);
		Assert.Equal(0, game.Stats.Deaths.Value);
		Assert.False(Game.Popups.GetPopup<PopupContinuation>().isOpen);
		AssertNoErrors();
	}

	[Fact]
	public void TheDebugCutSceneOpensItsHudAndEnvironment()
	{
		MenuSave();
		GameObject scene = Launch();
		Click(scene, "Debug");
		Click(scene, "CutScene");

		Assert.Equal(EnvironmentType.CutScene, Game.Manager.Session.CurrentEnvironment);
		Assert.True(Game.HUD.CutSceneHud.gameObject.activeInHierarchy);
		Assert.False(Game.HUD.MenuHud.gameObject.activeInHierarchy);
		// The butcher is inactive in the cut scene.
		Assert.False(game.Butcher.gameObject.activeSelf);
		AssertNoErrors();
	}

	[Fact]
	public void TheChristmasThemeSwitchesCharactersNamesAndMusic()
	{
		// The theme is read from the data file at launch, so the file is rewritten before Launch
		// and restored in the finally block for the other tests.
		string path = Path.Combine(AppContext.BaseDirectory, "Data", "GameSessionData.json");
		string standard = File.ReadAllText(path);
		File.WriteAllText(path, standard.Replace("\"gameTheme\":0", "\"gameTheme\":1"));
		GameObject scene;
		try
		{
			MenuSave();
			scene = Launch();
		}
		finally
		{
			File.WriteAllText(path, standard);
		}

		// The themed name, music and character prefabs replace the standard ones in the menu, the
		// comic and the run.
		Assert.Equal("Jolly Farm Pig", TextOf(scene, "Name"));
		Assert.True(Game.Audio.Music.Find("Character_christmas").GetComponent<AudioSource>().isPlaying);
		Assert.Contains(Game.Manager.ActivePrefabs.AllCharacters, c => c is CharacterSnowman);
		Click(scene, "Debug");
		Click(scene, "Comics", 2f);
		Assert.Equal("One of the pigs got away before Christmas dinner!", TextOf(scene, "Caption"));
		Click(scene, "Skip");
		Click(scene, "Close");
		Click(scene, "Play", 5f);
		Assert.True(Game.Audio.Music.Find("Gameplay_christmas").GetComponent<AudioSource>().isPlaying);
		Assert.True(game.ChristmasMode.activeSelf);
		AssertNoErrors();
	}

	[Fact]
	public void TheBannerIsHiddenOnlyInTheTutorialAndARunSendsItsAnalytics()
	{
		// A first launch with no save runs the tutorial, during which the banner is hidden.
		GameObject scene = Launch();
		Assert.True(game.tutorialIsActive);
		Assert.False(FyberManager.Instance.Banner.bannerVisible);
		Assert.Contains("CustomEvent.<init>(TutorialStarted)", Log.ToString());

		PlayerLoop.Unload();
		// In an ordinary run the banner shows. A death by the butcher followed by giving up logs
		// the start, the death with its reason, and the completed run with its one room.
		scene = StartRun();
		Assert.True(FyberManager.Instance.Banner.bannerVisible);
		Swipe(Primary.NextDirection);
		PlayerLoop.Run(8f);
		Click(scene, "NoThanks", 3f);

		string log = Log.ToString();
		Assert.Contains("CustomEvent.<init>(LevelStart)", log);
		Assert.Contains("CustomEvent.<init>(Death)", log);
		Assert.Contains("putCustomAttribute(reason, Butcher)", log);
		Assert.Contains("CustomEvent.<init>(CompletedRun)", log);
		Assert.Contains("putCustomAttribute(rooms, 1)", log);
		AssertNoErrors();
	}
}
