/*
 * Drives a run into deaths and checks what follows: the continue popup's offers in turn (free,
 * then a video, then coins), giving up or letting the countdown lapse, the saving of a finished
 * run's bests and coins, the achievement and result popups, and the pause popup. Every test starts
 * from StartRun in RunTest. Most reach the continue popup through Die, which leaves the pig
 * caught, and AssertResumed then proves a continue really restarted play. The ad-fill switch is
 * static, so the tests that turn it off put it back in a finally block.
 */
using System.Linq;
using FyberPlugin;
using UnityEngine;
using Xunit;

/// <summary>
/// After a death: the continue offers, giving up, the run's completion and result, and the pause.
/// </summary>
public class AfterDeathTests : RunTest
{
	/// <summary>
	/// Looked up again on every read, so each assertion sees the continue popup's state at that
	/// moment.
	/// </summary>
	private static PopupContinuation Offer => Game.Popups.GetPopup<PopupContinuation>();

	// Enters the next room and stands still until the butcher has caught the pig.
	private static void Die()
	{
		// Swiping on into the next room and then standing still lets the butcher reach the pig.
		// The popup gets up to 15 seconds to open, and one more second of play passes before the
		// caller acts on it.
		Swipe(Primary.NextDirection);
		WaitUntil(() => Offer.isOpen, 15f);
		Assert.True(Offer.isOpen);
		PlayerLoop.Run(1f);
	}

	/// <summary>
	/// Checks that a continue really resumed the run: the popup is shut, the death count matches,
	/// the pig is free and back at the first step of its room, and input still moves it on.
	/// </summary>
	private static void AssertResumed(int deaths)
	{
		Assert.False(Offer.isOpen);
		Assert.Equal(deaths, game.Stats.Deaths.Value);
		Assert.False(game.GameIsPaused || game.CurrentCharacter.isCought);
		Assert.Equal(Primary.GetTargetStepPosition(0), Pig);
		// One swipe after resuming must raise the room count by exactly one, e.g. from 3 to 4.
		int rooms = game.Stats.Rooms.Value;
		Swipe(Primary.NextDirection);
		Assert.Equal(rooms + 1, game.Stats.Rooms.Value);
	}

	[Fact]
	public void TheFirstDeathOffersAFreeContinueThatResumesTheRun()
	{
		GameObject scene = StartRun();
		Die();
		Assert.Equal(PopupContinuation.ActiveTemplate.Free, Offer.activeTempalte);

		// The free offer shows no countdown, and the run goes on with one death counted.
		Click(scene, "Continue");
		Assert.False(Offer.useTimer);
		AssertResumed(1);
		AssertNoErrors();
	}

	[Fact]
	public void TheSecondDeathOffersAVideoAndWithoutFillTheCoins()
	{
		GameObject scene = StartRun();
		Die();
		Click(scene, "Continue");
		// On the second death the offer becomes a video, with its own container shown.
		Die();
		Assert.Equal(PopupContinuation.ActiveTemplate.Ad, Offer.activeTempalte);
		Assert.True(Offer.WatchAVideoContainer.activeSelf);

		// With ad fill on, the video plays and the run resumes with two deaths counted.
		Click(scene, "Continue");
		AssertResumed(2);

		// After two more deaths the offer is a video again.
		Die();
		Click(scene, "Continue");
		Die();
		Assert.Equal(PopupContinuation.ActiveTemplate.Ad, Offer.activeTempalte);
		// Without ad fill no video can play, so the offer falls back to coins while the run stays
		// paused. The finally block turns fill back on even if the click throws, because the
		// setting is static and later tests share it.
		FyberSettings.Fill = false;
		try
		{
			Click(scene, "Continue");
		}
		finally
		{
			FyberSettings.Fill = true;
		}
		Assert.Equal(PopupContinuation.ActiveTemplate.Coins, Offer.activeTempalte);
		Assert.True(Offer.isOpen && Offer.UseCoinsContainer.activeSelf);
		Assert.True(game.GameIsPaused);
		AssertNoErrors();
	}

	[Fact]
	public void TheCoinsContinueSpendsTheCoinsOrAsksBillingWhichAnswersUnpaid()
	{
		// With 40 coins in the save, one coins continue at 30 can be paid and a second cannot: 40
		// - 30 leaves 10.
		GameObject scene = StartRun(save: d => d.coins = 40);
		Die();
		Click(scene, "Continue");
		Die();
		Click(scene, "Continue");
		Die();
		// The third death is the first one to offer coins, priced at 30.
		Assert.Equal(PopupContinuation.ActiveTemplate.Coins, Offer.activeTempalte);
		Assert.Equal("30", Offer.coinAmount.text);

		Click(scene, "Continue");
		Assert.Equal(10, Game.Manager.Data.coins);
		AssertResumed(3);

		Die();
		Click(scene, "Continue");
		Die();
		Assert.Equal(PopupContinuation.ActiveTemplate.Coins, Offer.activeTempalte);
		// With 10 coins against a price of 30, the click goes to billing, which answers unpaid
		// here. The balance stays 10, the popup stays open and the run stays paused.
		Click(scene, "Continue", 2f);
		Assert.Equal(10, Game.Manager.Data.coins);
		Assert.True(Offer.isOpen);
		Assert.True(game.GameIsPaused);

		// Unpaid, the video is offered; an ad that never answers ends the wait with the coins offer.
		Assert.Equal(PopupContinuation.ActiveTemplate.Ad, Offer.activeTempalte);
		// With the ad manager disabled, the video request never answers. After 11 seconds the
		// loading overlay is gone, the offer is back to coins and the no-internet popup is open.
		FyberManager.Instance.enabled = false;
		Click(scene, "Continue", 11f);
		Assert.False(Game.Overlay.InappLoading.activeSelf);
		Assert.Equal(PopupContinuation.ActiveTemplate.Coins, Offer.activeTempalte);
		Assert.True(Game.Popups.GetPopup<PopupNoInternet>().isOpen);
		AssertNoErrors();
	}

	[Fact]
	public void GivingUpOrLettingTheCountdownRunOutCompletesTheRunAndAnAdFollowsEveryThirdRun()
	{
		GameObject scene = StartRun();
		Die();
		// Giving up on the first death ends the run and opens the result popup.
		Click(scene, "NoThanks", 2f);
		Assert.False(Offer.isOpen);
		Assert.True(Game.Popups.GetPopup<PopupResult>().isOpen);
		// A run and a balance of no coins still show the balance, then hide it.
		GameObject balance = Game.Popups.GetPopup<PopupResult>().resultCoins.gameObject;
		// A sum of 0 proves that neither the run nor the save holds a coin.
		Assert.Equal(0, game.Stats.Coins.Value + Game.Manager.Data.coins);
		WaitUntil(() => balance.activeSelf, 3f);
		Assert.True(balance.activeSelf);
		PlayerLoop.Run(3f);
		Assert.False(balance.activeSelf);

		// Restart begins a fresh run, so the room count is back to 0.
		Click(scene, "Restart", 8f);
		Assert.Equal(0, game.Stats.Rooms.Value);
		Die();
		// There is no click this time: 11 seconds of play let the continue countdown run out,
		// which ends the run just as giving up does. Two runs have now been played.
		PlayerLoop.Run(11f);
		Assert.False(Offer.isOpen);
		Assert.True(Game.Popups.GetPopup<PopupResult>().isOpen);
		Assert.Equal(2, Game.Manager.Data.TotalGamesPlayed);

		// Two runs ended and a restart, all without an ad: the interstitial between runs is due.
		PlayerLoop.Run(3f);
		// The ad manager's log line and the reset counter show that the interstitial played.
		Assert.Contains("[Fyber] playing INTERSTITIAL", Log.ToString());
		Assert.Equal(0, Game.Manager.Session.timeForAdCounter.Value);
		AssertNoErrors();
	}

	[Fact]
	public void ACompletedRunSavesItsBestsClaimsItsAchievementsAndShowsTheResult()
	{
		// Five coins in the save keep the saved balance apart from the run's own count.
		GameObject scene = StartRun(save: d => d.coins = 5);
		// Ten rooms, plus the one Die enters, give 11 rooms and 11 × 100 = 1100 points, the bests
		// asserted below.
		while (game.Stats.Rooms.Value < 10)
			Swipe(Primary.NextDirection);
		Die();
		// Read before giving up, because the saved balance must grow by exactly this amount.
		int coins = game.Stats.Coins.Value;
		Click(scene, "NoThanks", 1f);

		Assert.Equal(1100, Game.Manager.Data.Stats.mostPointsPerGame);
		Assert.Equal(11, Game.Manager.Data.Stats.mostRoomsCompletedPerGame);
		Assert.Equal(5 + coins, Game.Manager.Data.coins);
		// The achievements popup opens first. Within 8 seconds, entries (1, 0) and (2, 0) are
		// claimed, their rewards add 40 coins to the balance, and the result popup follows.
		Assert.True(Game.Popups.GetPopup<PopupAchievementsInGame>().isOpen);

		PlayerLoop.Run(8f);
		Assert.Equal(AchievementState.Claimed, Game.Manager.Data.AchievementData.GetAchievementData(1, 0).state);
		Assert.Equal(AchievementState.Claimed, Game.Manager.Data.AchievementData.GetAchievementData(2, 0).state);
		Assert.Equal(5 + coins + 40, Game.Manager.Data.coins);
		Assert.True(Game.Popups.GetPopup<PopupResult>().isOpen);
		PlayerLoop.Run(5f);
		// The result shows the 1100 points and the run's coins with a leading plus, e.g. +7.
		Assert.Equal("1100", TextOf(Game.Popups.GetPopup<PopupResult>().gameObject, "Score"));
		Assert.Equal("+" + coins, Game.Popups.GetPopup<PopupResult>().CoinContainer.coinsText.text);

		// Share is checked through the log. Home then returns to the menu, where the balance in
		// the saved file equals the one in memory.
		Click(scene, "Share", 1f);
		Assert.Contains("Share", Log.ToString());
		Click(scene, "Home", 5f);
		Assert.Equal(EnvironmentType.Menu, Game.Manager.Session.CurrentEnvironment);
		Assert.Equal(Game.Manager.Data.coins, Game.Load().coins);
		AssertNoErrors();
	}

	[Fact]
	public void TheStylishPigsRunCountsItsCoinsDouble()
	{
		GameObject scene = StartRun(character: CharacterType.StylishPig);
		Swipe(Primary.NextDirection);
		Swipe(Primary.NextDirection);
		int coins = game.Stats.Coins.Value;
		// Two rooms must yield at least one coin, or the doubling could not be seen.
		Assert.True(coins > 0);

		// Leaving through pause and Home ends the run. The saved balance, which starts at none,
		// becomes twice the run's count: 4 coins in the run are saved as 8.
		Click(scene, "Pause");
		Click(scene, "Home", 2f);
		Assert.Equal(2 * coins, Game.Load().coins);
		AssertNoErrors();
	}

	[Fact]
	public void PauseStopsTheRunItsSwitchesAreSavedAndHomeLeavesIt()
	{
		GameObject scene = StartRun();
		Swipe(Primary.NextDirection);
		Click(scene, "Pause");
		Assert.True(Game.Popups.GetPopup<PopupPause>().isOpen && game.GameIsPaused);
		// While paused, the butcher must not move over 5 seconds and no death may happen.
		Vector3 butcher = game.Butcher.transform.position;
		PlayerLoop.Run(5f);
		Assert.Equal(butcher, game.Butcher.transform.position);
		Assert.Equal(0, game.Stats.Deaths.Value);

		// Both switches are turned off from the pause popup: the save records both as off, and
		// every audio source, inactive ones included, is muted.
		Click(scene, "Music");
		Click(scene, "Sound");
		Assert.False(Game.Load().MusicState || Game.Load().SoundState);
		Assert.All(Game.Audio.GetComponentsInChildren<AudioSource>(true), s => Assert.True(s.mute));

		Click(scene, "Resume");
		Assert.False(game.GameIsPaused);
		Swipe(Primary.NextDirection);
		Click(scene, "Pause");
		// Home from pause ends the run after two rooms, which become the best rooms count.
		Click(scene, "Home", 2f);
		Assert.True(Game.Popups.GetPopup<PopupResult>().isOpen);
		Assert.Equal(2, Game.Manager.Data.Stats.mostRoomsCompletedPerGame);
		AssertNoErrors();
	}
}
