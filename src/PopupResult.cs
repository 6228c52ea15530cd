/*
 * Shows the end-of-run result popup: it compares the run's points with the best score, plays
 * either the high-score or the "oh noes" sequence, then fades in the score, coin and continue
 * sections and the buttons. Initialize must be called before the popup opens, because
 * OnOpenStarted and StartAnimations read the values it stores. Sharing is one-shot per opening:
 * canShare is set in OnOpenStarted and cleared once TakeSnapshot starts, which hides the UI,
 * captures the screen to a PNG and hands it to NativeShare. When _shouldQuitAsap is set, the
 * share, exit and restart buttons do nothing, and the popup returns to the menu by itself after
 * the sequence ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class PopupResult : Popup
{
	[HeaderAttribute ("Result Popup")]
	[SerializeField]
	private ActiveGameStats GameStats;

	/// <summary>
	/// Points scored in this run, read from GameStats in Initialize.
	/// </summary>
	private int _current;

	private int _best;

	/// <summary>
	/// Coins earned this run, already doubled when doubleCoins was passed to Initialize.
	/// </summary>
	private int _coins;

	/// <summary>
	/// When true, the button handlers return early and OnCollectFinished leaves for the menu
	/// automatically.
	/// </summary>
	private bool _shouldQuitAsap;

	/// <summary>
	/// Saved coin total minus this run's coins, computed in OnOpenStarted and shown by resultCoins
	/// before the add animation.
	/// </summary>
	private int _exGameCoins;

	private bool _doubleCoins;

	public GameObject BubbleContainer;

	public CanvasGroup ShareButton;

	public Image ShareButtonImage;

	public CanvasGroup HomeButton;

	public static string yourScoreText = "{0}";

	public static string yourBestScore = "High score: {0}";

	public GameObject DownloadTextObj;

	public GameObject NoAdsPopup;

	/// <summary>
	/// True from OnOpenStarted until the first share attempt or HideRealShare, so at most one
	/// snapshot is taken per opening.
	/// </summary>
	private bool canShare;

	private byte[] screen;

	[HeaderAttribute ("VICTORY ANIMATIONS")]
	public Animator[] New;

	public Animator[] HgihScore;

	public Animator[] BubblesAnimators;

	public GameObject LightObj;

	public ScoreContainerAnimation ScoreContainer;

	public CoinContainerAniamtions CoinContainer;

	public ContinueContainer ContinueContainer;

	public ParticleSystem FinishingParticles;

	[HeaderAttribute ("LOOSE ANIMATIONS")]
	public Animator[] OhNoes;

	public CoinsCtrlResult resultCoins;

	public void Initialize (int best, bool doubleCoins = false, bool shouldQuitToMainScreen = false)
	{
		// A tie does not count as a new high score: with 50 points and a best of 50, the check
		// below hides the bubbles and light, and StartAnimations takes the losing path.
		_current = GameStats.Points.Value;
		_best = best;
		// Example: 12 coins with doubleCoins gives _coins = 24.
		_coins = ((!doubleCoins) ? GameStats.Coins.Value : (GameStats.Coins.Value * 2));
		_shouldQuitAsap = shouldQuitToMainScreen;
		_doubleCoins = doubleCoins;
		// Hides every animated piece so StartAnimations can reveal each one from a known state.
		ResetAnimations();
		ScoreContainer.Reset();
		CoinContainer.Reset();
		if (_current <= _best)
		{
			BubbleContainer.SetActive(false);
			LightObj.SetActive(false);
		}
		else
		{
			BubbleContainer.SetActive(true);
			LightObj.SetActive(true);
		}
	}

	public void OnFacebookShare ()
	{
		ShareHighScore();
	}

	public void ShareHighScore ()
	{
		if (_shouldQuitAsap)
		{
			return;
		}
		TryShare();
	}

	public void Result (ILoginResult result)
	{
		Debug.Log(result.RawResult);
		// A login callback that grants publish_actions goes straight into another share attempt.
		if (AccessToken.CurrentAccessToken.Permissions.Contains<string>("publish_actions"))
		{
			Debug.Log("have publish actions");
			TryShare();
		}
		else
		{
			Debug.Log("no publish actions");
		}
	}

	private void TryShare ()
	{
		// Checked again here because Result(ILoginResult) calls TryShare directly, without going
		// through ShareHighScore.
		if (_shouldQuitAsap)
		{
			return;
		}
		if (canShare)
		{
			canShare = false;
			StartCoroutine(TakeSnapshot());
		}
	}

	/// <summary>
	/// Brings the buttons back after a snapshot; the share button gets the grayscale material and
	/// canShare stays false, so it cannot start a second capture.
	/// </summary>
	private void HideRealShare ()
	{
		HomeButton.gameObject.SetActive(true);
		HomeButton.alpha = 0f;
		LeanTween.alphaCanvas(HomeButton, 1f, 1f);
		ShareButton.gameObject.SetActive(true);
		ShareButton.alpha = 0f;
		canShare = false;
		ShareButtonImage.material = Game.Manager.CustomAssets.UiGrayscale;
		LeanTween.alphaCanvas(ShareButton, 1f, 1f);
	}

	public IEnumerator TakeSnapshot ()
	{
		// The no-ads popup, buttons, coin counter, HUD and banner are hidden so they do not appear
		// in the captured image.
		NoAdsPopup.gameObject.SetActive(false);
		ShareButton.gameObject.SetActive(false);
		HomeButton.gameObject.SetActive(false);
		DownloadTextObj.SetActive(true);
		resultCoins.gameObject.SetActive(false);
		Game.HUD.GameHud.Deactivate();
		FyberManager.Instance.Banner.SetBannerState(false);
		// Waits until the frame with the hidden UI has been rendered before capturing it.
		yield return new WaitForEndOfFrame();
		string screenShotPath = Application.persistentDataPath + "/highScore.png";
		// Any earlier file is deleted so that the existence check in the loop below only succeeds
		// for the new capture.
		if (File.Exists(screenShotPath))
		{
			File.Delete(screenShotPath);
		}
		ScreenCapture.CaptureScreenshot("highScore.png");
		if (!Game.Manager.Data.NoAdsPurchased)
		{
			NoAdsPopup.gameObject.SetActive(true);
		}
		// Holds the hidden layout for 0.1 s before restoring the HUD, banner and coin counter.
		yield return new WaitForSeconds(0.1f);
		DownloadTextObj.SetActive(false);
		resultCoins.gameObject.SetActive(true);
		Game.HUD.GameHud.Activate();
		FyberManager.Instance.Banner.SetBannerState(true);
		HideRealShare();
		// Polls every 0.05 s until the PNG exists at screenShotPath, then shares it with the MIME
		// type image/png.
		while (!File.Exists(screenShotPath))
		{
			yield return new WaitForSeconds(0.05f);
		}
		NativeShare.Share(string.Empty, screenShotPath, string.Empty, string.Empty, "image/png", true, "Share your high score");
	}

	public void Result (IGraphResult result)
	{
		Debug.Log(result.RawResult);
		// A missing error means success, and nothing more is logged for it.
		if (string.IsNullOrEmpty(result.Error))
		{
			return;
		}
		Debug.Log("Soemthing wrong with facebook share!");
	}

	public void Result (IShareResult result)
	{
		Debug.Log(result.RawResult);
		if (string.IsNullOrEmpty(result.Error))
		{
			Debug.Log("No errors with facebook share!");
		}
		else
		{
			Debug.Log("Soemthing wrong with facebook share!");
		}
	}

	public void OnExitToMenu ()
	{
		// Blocked while the automatic exit is pending; OnCollectFinished calls OnExitNow directly
		// instead.
		if (_shouldQuitAsap)
		{
			return;
		}
		OnExitNow();
	}

	private void OnExitNow ()
	{
		// Order: the timer is reset and game data logged before the popup closes and the menu
		// loads.
		Game.HUD.GameHud.timerCtrl.Reset();
		Game.EnvironmentGame.LogGameData(false);
		Game.Audio.PlayUIClick();
		Game.Popups.CloseResult();
		Game.Manager.ReturnToMenu();
	}

	public void OnRestart ()
	{
		if (_shouldQuitAsap)
		{
			return;
		}
		Game.EnvironmentGame.GameIsPaused = false;
		Game.Audio.PlayUIClick();
		Game.Popups.CloseResult();
		Game.EnvironmentGame.LogGameData(false);
		Game.Overlay._Loading.LoadGame(false);
		// Counts this restart toward the session's ad counter.
		Game.Manager.Session.timeForAdCounter.Value++;
	}

	protected override void OnOpenFinished ()
	{
		base.OnOpenFinished();
		// The sequence begins only after the open transition has finished.
		StartAnimations();
	}

	protected override void OnOpenStarted ()
	{
		base.OnOpenStarted();
		_exGameCoins = Game.Manager.Data.coins - _coins;
		resultCoins.HideInstant();
		// The no-ads popup starts invisible and fades in near the end of DelayedHighScore; it
		// can't be clicked during an automatic exit.
		NoAdsPopup.GetComponent<CanvasGroup>().alpha = 0f;
		if (_shouldQuitAsap)
		{
			NoAdsPopup.GetComponent<CanvasGroup>().interactable = false;
		}
		else
		{
			NoAdsPopup.GetComponent<CanvasGroup>().interactable = true;
		}
		HomeButton.gameObject.SetActive(false);
		ShareButton.gameObject.SetActive(false);
		HomeButton.alpha = 0f;
		ShareButton.alpha = 0f;
		ShareButtonImage.material = null;
		// Re-arms sharing for this opening and restores the normal share button material.
		canShare = true;
		DownloadTextObj.SetActive(false);
		// Fades the in-game HUD out while the result is shown.
		Game.HUD.GameHud.SetAlphaSlowly(0f);
	}

	private void ResetAnimations ()
	{
		for (int i = 0; i < New.Length; i++)
		{
			New[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < HgihScore.Length; i++)
		{
			HgihScore[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < BubblesAnimators.Length; i++)
		{
			BubblesAnimators[i].gameObject.SetActive(false);
		}
		ScoreContainer.gameObject.SetActive(false);
		CoinContainer.gameObject.SetActive(false);
		this.ContinueContainer.gameObject.SetActive(false);
		LightObj.transform.localScale = Vector3.zero;
		FinishingParticles.gameObject.SetActive(false);
		for (int i = 0; i < OhNoes.Length; i++)
		{
			OhNoes[i].gameObject.SetActive(false);
		}
	}

	private void StartAnimations ()
	{
		// Only a strict new high score scales the light up in 0.5 s, spins it 360° every 10 s in a
		// loop, and starts the bubbles.
		if (_current > _best)
		{
			LightObj.transform.localScale = Vector3.zero;
			LeanTween.scale(LightObj, Vector3.one, 0.5f);
			LeanTween.rotateAroundLocal(LightObj, Vector3.forward, 360f, 10f).setLoopClamp();
			StartCoroutine(DelayedBubbleLights());
			StartCoroutine(DelayedHighScore(true));
		}
		else
		{
			StartCoroutine(DelayedHighScore(false));
		}
	}

	private IEnumerator DelayedBubbleLights ()
	{
		// Waits 0.66 s before the bubbles, then enables them 0.05 s apart; Rebind restarts each
		// animator from its first frame.
		yield return new WaitForSeconds(0.66f);
		for (int i = 0; i < BubblesAnimators.Length; i++)
		{
			BubblesAnimators[i].gameObject.SetActive(true);
			BubblesAnimators[i].Rebind();
			yield return new WaitForSeconds(0.05f);
		}
	}

	private IEnumerator DelayedHighScore (bool newHighScore)
	{
		// High-score path: the New animators in turn, then particles and sound, then the HgihScore
		// animators, each 0.05 s apart, plus 0.3 s at the end. Losing path: the OhNoes animators,
		// 0.1 s apart.
		if (newHighScore)
		{
			for (int i = 0; i < New.Length; i++)
			{
				New[i].gameObject.SetActive(true);
				New[i].Rebind();
				yield return new WaitForSeconds(0.05f);
			}
			FinishingParticles.gameObject.SetActive(true);
			Game.Audio.PlayAudio("GameResult", "HighScore");
			for (int i = 0; i < HgihScore.Length; i++)
			{
				HgihScore[i].gameObject.SetActive(true);
				HgihScore[i].Rebind();
				yield return new WaitForSeconds(0.05f);
			}
			yield return new WaitForSeconds(0.3f);
		}
		else
		{
			Game.Audio.PlayAudio("GameResult", "OhNoes");
			for (int i = 0; i < OhNoes.Length; i++)
			{
				OhNoes[i].gameObject.SetActive(true);
				OhNoes[i].Rebind();
				yield return new WaitForSeconds(0.1f);
			}
		}
		// Both paths then request an interstitial, show score and coins 0.2 s apart, fade in the
		// no-ads popup and buttons over 1 s, and call OnCollectFinished after 2 s more.
		FyberManager.Instance.Interstitial.RequestInterstitialIfHasTo(false);
		ScoreContainer.Initialize(_current, _best);
		yield return new WaitForSeconds(0.2f);
		CoinContainer.Initialize(_coins, _doubleCoins);
		yield return new WaitForSeconds(0.2f);
		LeanTween.alphaCanvas(NoAdsPopup.GetComponent<CanvasGroup>(), 1f, 1f);
		this.ContinueContainer.Initialize();
		HomeButton.gameObject.SetActive(true);
		ShareButton.gameObject.SetActive(true);
		HomeButton.alpha = 0f;
		ShareButton.alpha = 0f;
		LeanTween.alphaCanvas(ShareButton, 1f, 1f);
		LeanTween.alphaCanvas(HomeButton, 1f, 1f);
		yield return new WaitForSeconds(2f);
		OnCollectFinished();
	}

	public void OnCollectFinished ()
	{
		// Only runs during an automatic exit; the delay is 0.7 s when coins were earned, otherwise
		// 0.2 s.
		if (_shouldQuitAsap)
		{
			if (_coins > 0)
			{
				LeanTween.delayedCall(0.7f, OnExitNow);
			}
			else
			{
				LeanTween.delayedCall(0.2f, OnExitNow);
			}
		}
	}

	public void RunCollect ()
	{
		// The counter starts at the balance before this run; after 1 s RunAddingToCoins adds
		// _coins on top while the coins fly to resultCoins.
		resultCoins.Show(_exGameCoins);
		LeanTween.delayedCall(1f, RunAddingToCoins);
		Game.Overlay.CoinAnimations.RunNewCoinAnimation(_coins, scalerParent.transform, CoinContainer.coinObj.transform.position, resultCoins.TargetObj.transform.position);
		if (_doubleCoins)
		{
			// Doubled rewards send a second wave of flying coins 0.35 s after the first.
			LeanTween.delayedCall(0.35f, RunDoubleLogicTwice);
		}
	}

	private void RunDoubleLogicTwice ()
	{
		Game.Overlay.CoinAnimations.RunNewCoinAnimation(_coins, scalerParent.transform, CoinContainer.coinObj.transform.position, resultCoins.TargetObj.transform.position);
	}

	public void RunAddingToCoins ()
	{
		resultCoins.StartAdd(_coins);
	}
}
