/*
 * Opens the menu from a prepared save and presses its buttons: the character carousel and unlock,
 * the unlock that opens a web page, free coins from a video, the no-ads purchase, the daily gift,
 * settings, achievements and the leaderboard. Owns and Game.Load read the save back, so the checks
 * are made on what was stored. Several tests change the static internet reachability or the ad
 * fill.
 */
using System;
using System.Linq;
using Billing;
using FyberPlugin;
using UnityEngine;
using Xunit;

/// <summary>
/// The menu's jobs, each from its button.
/// </summary>
public class MenuTests : SceneTest
{
	private GameObject Menu(Action<GameSaveData> edit = null)
	{
		MenuSave(edit);
		return Launch();
	}

	/// <summary>
	/// Reads the save rather than memory, so a character counts only once its purchase is stored.
	/// </summary>
	private static bool Owns(CharacterType type) => Game.Load().allCharacters.Any(c => c.type == type && c.isAvailable);

	[Fact]
	public void TheCarouselShowsTheFrontCharacterItsPriceAndMakesAnOwnedOneTheNextPig()
	{
		GameObject scene = Menu(d => d.GetCharacter(CharacterType.SuperPig).isAvailable = true);
		// Turning right and then left again brings the carousel back to the farm pig.
		Click(scene, "Right", 2f);
		Assert.NotEqual(CharacterType.FarmPig, Front.Type);
		Click(scene, "Left", 2f);
		Assert.Equal(CharacterType.FarmPig, Front.Type);

		Turn(scene, CharacterType.BadPig);
		Assert.Equal("Bad Pig", TextOf(scene, "Name"));
		Assert.Equal("Use the ability to dash through rooms on its own.", TextOf(scene, "Description"));
		// An unowned character shows its unlock button and its price, 500 for this one.
		Assert.True(Game.HUD.MenuHud.UnlockButton.gameObject.activeSelf);
		Assert.Equal("500", TextOf(scene, "Price"));

		Turn(scene, CharacterType.SuperPig);
		Assert.False(Game.HUD.MenuHud.UnlockButton.gameObject.activeSelf);
		// Zero seconds here, so the loading overlay's click blocker is checked while loading goes
		// on. It is gone 5 seconds later, and the owned super pig is the run's character.
		Click(scene, "Play", 0f);
		Assert.True(Game.Overlay._Loading.ClickBlocker.activeSelf);
		PlayerLoop.Run(5f);
		Assert.False(Game.Overlay._Loading.ClickBlocker.activeSelf);
		Assert.IsType<CharacterSuperPig>(Game.EnvironmentGame.CurrentCharacter);
		AssertNoErrors();
	}

	[Fact]
	public void UnlockTakesThePriceOnlyWhenThereAreEnoughCoins()
	{
		GameObject scene = Turn(Menu(d => d.coins = 400), CharacterType.BadPig);
		// 400 coins do not cover the price of 500, so nothing is taken and nothing is unlocked.
		Click(scene, "Unlock");
		Assert.Equal(400, Game.Manager.Data.coins);
		Assert.False(Owns(CharacterType.BadPig));

		// 400 + 200 = 600 pays the price of 500 and leaves 100 in the save.
		Game.Manager.AddCoins(200);
		Click(scene, "Unlock");
		Assert.Equal(100, Game.Load().coins);
		Assert.True(Owns(CharacterType.BadPig));
		Assert.True(Game.HUD.MenuHud.characterPurchasedEffect.Pivot.activeSelf);
		Assert.False(Game.HUD.MenuHud.UnlockButton.gameObject.activeSelf);
		AssertNoErrors();
	}

	[Fact]
	public void TheInstagramUnlockOpensThePageAndNeedsTheInternet()
	{
		GameObject scene = Turn(Menu(), CharacterType.StylishPig);
		// Without internet only the no-internet popup opens. With internet the page address is
		// opened, as the log shows, and the character becomes owned.
		Application.internetReachability = NetworkReachability.NotReachable;
		Click(scene, "UnlockInsta");
		Assert.True(Game.Popups.GetPopup<PopupNoInternet>().isOpen);
		Assert.False(Owns(CharacterType.StylishPig));
		Click(scene, "Close");

		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Click(scene, "UnlockInsta");
		Assert.Contains("OpenURL: " + Game.Manager.InstagramUrl, Log.ToString());
		Assert.True(Owns(CharacterType.StylishPig));
		AssertNoErrors();
	}

	[Fact]
	public void FreeCoinsFollowAWatchedVideoOnly()
	{
		GameObject scene = Menu(d => d.coins = 10);
		// Without fill no video plays, so 15 seconds of waiting bring no coins. The finally block
		// turns fill back on.
		FyberSettings.Fill = false;
		try
		{
			Click(scene, "FreeCoins", 15f);
		}
		finally
		{
			FyberSettings.Fill = true;
		}
		Assert.Equal(10, Game.Manager.Data.coins);

		Application.internetReachability = NetworkReachability.NotReachable;
		Click(scene, "FreeCoins", 3f);
		Assert.True(Game.Popups.GetPopup<PopupNoInternet>().isOpen);
		Assert.Equal(10, Game.Manager.Data.coins);
		Click(scene, "Close");

		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Click(scene, "FreeCoins", 6f);
		// A played video adds FreeCoinsAmount, which is saved and shown in the menu's balance.
		Assert.Equal(10 + Game.Manager.FreeCoinsAmount, Game.Load().coins);
		Assert.Equal((10 + Game.Manager.FreeCoinsAmount).ToString(), TextOf(scene, "Coins"));
		AssertNoErrors();
	}

	[Fact]
	public void NoAdsTakesEffectOnlyWhenBillingAnswersPaid()
	{
		GameObject scene = Menu();
		FyberBanner banner = FyberManager.Instance.Banner;
		// The banner shows until the purchase is stored; while billing answers unpaid, the click
		// changes nothing.
		Assert.True(banner.bannerVisible);
		Click(scene, "NoAds");
		Assert.False(Game.Load().NoAdsPurchased);
		Assert.True(banner.bannerVisible);

		// Billing now answers paid, so the purchase is saved and the banner hidden.
		Store.SetPaidForTest(true);
		Click(scene, "NoAds");
		Assert.True(Game.Load().NoAdsPurchased);
		Assert.False(banner.bannerVisible);
		AssertNoErrors();
	}

	[Fact]
	public void TheDailyGiftGivesEachDaysRewardAndStartsOverAfterAGap()
	{
		string today = DateTime.Now.ToString(), yesterday = DateTime.Now.AddDays(-1).ToString(), longAgo = DateTime.Now.AddDays(-3).ToString();
		DailyRewardData design = new DailyRewardData();
		(int index, string date, int day, int coins)[] cases =
		{
			(2, longAgo, 0, design.Day1), (0, yesterday, 1, design.Day2), (3, yesterday, 4, 0)
		};
		// Each case gives the saved gift index and collection date, then the index and coins
		// expected after collecting. A three-day gap restarts at index 0 with Day1's coins. A
		// collection yesterday moves 0 to 1 with Day2's coins, and 3 to 4, the fifth day, which
		// grants the Day5 character and no coins.
		foreach (var (index, date, day, coins) in cases)
		{
			// Each case starts from an unloaded scene and its own save.
			PlayerLoop.Unload();
			SavedGame(d => { d.DailyRewardContainer.Index = index; d.DailyRewardContainer.collectedDate = date; d.DailyRewardContainer.isCollected = true; });
			GameObject scene = Launch();
			Assert.True(Game.Popups.GetPopup<PopupDailyGift>().isOpen);
			Click(scene, "Collect", 2f);

			GameSaveData saved = Game.Load();
			Assert.Equal(day, saved.DailyRewardContainer.Index);
			Assert.True(saved.DailyRewardContainer.isCollected);
			Assert.Equal(coins, saved.coins);
			// Only the fifth-day case owns the Day5 character.
			Assert.Equal(day == 4, saved.allCharacters.Any(c => c.type == design.Day5 && c.isAvailable));
		}
		AssertNoErrors();
	}

	[Fact]
	public void SettingsSoundSwitchMutesAndIsSavedAndFacebookFollowsTheSignIn()
	{
		GameObject scene = Menu();
		Click(scene, "Settings");
		// Turning sound off is saved and mutes every player, inactive ones included.
		Click(scene, "Sound");
		Assert.False(Game.Load().SoundState);
		Assert.True(Game.Audio.GetComponentsInChildren<AudioSourcePlayer>(true).All(p => p.source.mute));

		Click(scene, "Facebook", 2f);
		Assert.Equal("Connect", Game.Popups.GetPopup<PopupSettings>().FacebookText[0].text);
		AssertNoErrors();
	}

	[Fact]
	public void TheAchievementsPopupListsEachAchievementWithItsNextGoalAndReward()
	{
		GameObject scene = Menu(d => d.AchievementData.GetAchievementData(1, 0).state = AchievementState.Claimed);
		Click(scene, "Achievements", 2f);
		Achievement[] rows = Game.Popups.GetPopup<PopupAchievements>().AllVisualAchievements.ToArray();

		// The first row's tier 0 is claimed, so it shows the next goal, more than 25 rooms, with
		// that goal's reward of 50.
		Assert.Equal(3, rows.Length);
		Assert.Equal("Room Runner", rows[0]._header.text);
		Assert.Equal("Pass more than 25 rooms in one game", rows[0]._description.text);
		Assert.Equal("50", rows[0]._rewardAmount.text);
		Assert.Equal("Score more than 1000 points in one game", rows[1]._description.text);
		AssertNoErrors();
	}

	[Fact]
	public void RankingsOpenTheLeaderboardAndNeedTheInternet()
	{
		GameObject scene = Menu();
		Click(scene, "Leaderboard");
		// With internet the leaderboard call shows in the log; without it the no-internet popup
		// opens.
		Assert.Contains("Social.ShowLeaderboardUI", Log.ToString());

		Application.internetReachability = NetworkReachability.NotReachable;
		Click(scene, "Leaderboard");
		Assert.True(Game.Popups.GetPopup<PopupNoInternet>().isOpen);
		AssertNoErrors();
	}
}
