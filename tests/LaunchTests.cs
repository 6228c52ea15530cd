/*
 * Launches the scene from a prepared save and checks what the menu opens with and what survives a
 * relaunch. Yesterday is a collection date one day back, which makes the daily gift due. Calling
 * Unload and then Launch acts as closing and reopening the game.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LaunchTests : SceneTest
{
	/// <summary>
	/// Formatted with the current culture, because the save's collection date is held as a string.
	/// </summary>
	private static string Yesterday => DateTime.Now.AddDays(-1).ToString();

	[Fact]
	public void LaunchWithSaveShowsMenuBalanceFrontCharacterAndDailyGift()
	{
		SavedGame(d => { d.coins = 120; d.DailyRewardContainer.collectedDate = Yesterday; });
		GameObject scene = Launch();

		Assert.Equal(EnvironmentType.Menu, Game.Manager.Session.CurrentEnvironment);
		Assert.Equal("120", TextOf(scene, "Coins"));
		Assert.Equal(CharacterType.FarmPig, Front.Type);
		Assert.Equal("Farm Pig", TextOf(scene, "Name"));
		Assert.True(Game.Popups.GetPopup<PopupDailyGift>().isOpen);
		// The daily gift is the only popup open.
		Assert.Equal(1, Game.Popups.AllPopups.Count(p => p.isOpen));
		AssertNoErrors();
	}

	[Fact]
	public void CoinsAndSettingsSavedInOneLaunchAreThereInTheNext()
	{
		SavedGame(d => { d.coins = 120; d.DailyRewardContainer.collectedDate = Yesterday; });
		GameObject scene = Launch();
		// Collecting raises the balance above the saved 120, and the Music switch in settings is
		// turned off before the relaunch.
		Click(scene, "Collect", 3f);
		Click(scene, "Settings");
		Click(scene, "Music");
		int coins = Game.Manager.Data.coins;
		Assert.True(coins > 120);

		PlayerLoop.Unload();
		scene = Launch();

		Assert.Equal(coins, Game.Manager.Data.coins);
		Assert.Equal(coins.ToString(), TextOf(scene, "Coins"));
		Assert.False(Game.Manager.Data.MusicState);
		Assert.All(Game.Audio.Music.GetComponentsInChildren<AudioSource>(true), s => Assert.True(s.mute));
		Assert.True(Game.Manager.Data.DailyRewardContainer.isCollected);
		Assert.False(Game.Popups.GetPopup<PopupDailyGift>().isOpen);
		AssertNoErrors();
	}

	[Fact]
	public void MenuOpensOnlyTheFirstDuePopup()
	{
		// The gift collected today leaves the notifications and rate-us popups due; only the first opens.
		SavedGame(d => { d.DailyRewardContainer.isCollected = true; d.TotalGamesPlayed = 3; });
		GameObject scene = Launch();
		Assert.True(Game.Popups.GetPopup<PopupAllowNotificaitons>().isOpen);
		Assert.False(Game.Popups.GetPopup<PopupRateUs>().isOpen);

		// Declining the first popup lets the next due one, rate us, open.
		Click(scene, "No");
		Assert.True(Game.Popups.GetPopup<PopupRateUs>().isOpen);
		AssertNoErrors();
	}
}
