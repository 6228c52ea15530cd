/*
 * Builds the UI half of the scene under the root: a PopupManager with one child per popup, a
 * HudManager with menu, game and cut-scene HUDs, and an OverlayManager. Build first reads the
 * custom assets, game stats and floor count from components the scene builder made, and keeps them
 * in static fields that the popup and HUD methods then read. It also makes an inactive UIPrefabs
 * holder for row and coin templates. Buttons are wired either to a method of a known object
 * through GameScene.Button, or to a method of their own UIButton through UiButton.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The scene's UI part of the start: popups, overlay and HUDs, with each button wired to its
/// handler.
/// </summary>
public static class GameSceneUI
{
	/// <summary>
	/// These are set by Build and read by the builders below, so those builders work only after
	/// Build has started; a second Build overwrites them.
	/// </summary>
	static CustomAssetsManager assets;
	static ActiveGameStats stats;
	static Transform prefabs;
	static int floors;

	public static void Build(Transform root)
	{
		// The true argument includes inactive objects, which is needed because the root is still
		// inactive while the scene is built.
		assets = root.GetComponentInChildren<GameManager>(true).CustomAssets;
		stats = root.GetComponentInChildren<GameEnvironment>(true).Stats;
		// The number of floors in the balancing data sets how many options the debug floor
		// dropdown gets.
		floors = root.GetComponentInChildren<GameConstants>(true).BalancingData.LevelDesign.AllFloors.Count;
		// Inactive holder for the achievement row template and the coin animation template.
		prefabs = GameScene.Child(root, "UIPrefabs", false).transform;

		PopupManager popups = GameScene.Add<PopupManager>(root, "PopupManager");
		Transform p = popups.transform;
		// In the order they stack: a popup opened from another comes after it.
		DebugPopup(p);
		// The pause popup also receives the PopupManager, whose ClosePause handles Resume.
		Pause(p, popups);
		Settings(p);
		DailyGift(p);
		Achievements(p);
		AchievementsInGame(p);
		AllowNotifications(p);
		RateUs(p);
		Comics(p);
		Continuation(p);
		Result(p);
		NoInternet(p);

		// The menu HUD is built before the overlay, because the overlay reads the menu's coin
		// image.
		HudManager hud = GameScene.Add<HudManager>(root, "HudManager");
		hud.MenuHud = MenuHud(hud.transform);
		hud.GameHud = GameHud(hud.transform);
		hud.CutSceneHud = GameScene.Add<CutSceneHud>(hud.transform, "CutSceneHud");
		Overlay(GameScene.Add<OverlayManager>(root, "OverlayManager"), hud.MenuHud);
	}

	// Popup object, its inactive Canvas as first child and the scaler under it; returns the popup.
	static T NewPopup<T>(Transform parent, string title) where T : Popup
	{
		T popup = GameScene.Add<T>(parent, typeof(T).Name);
		GameObject canvas = GameScene.Child(popup.transform, "Canvas", false);
		canvas.AddComponent<Canvas>();
		popup.scalerParent = GameScene.Add<PopupScalerIdentity>(canvas.transform, "Scaler");
		popup.scalerParent.gameObject.AddComponent<CanvasGroup>();
		GameScene.Text(popup.scalerParent.transform, "Title", title);
		return popup;
	}

	static UIButton UiButton(Transform parent, string name, Func<UIButton, UnityAction> handler, bool active = true)
	{
		UIButton ui = GameScene.Add<UIButton>(parent, name, active);
		// The handler receives the new UIButton and returns the action to run, so u => u.OnPlay
		// binds the click to that same button's OnPlay; the Button component sits on the
		// UIButton's object.
		ui.gameObject.AddComponent<Button>().onClick.AddListener(handler(ui));
		return ui;
	}

	static GameObject RectChild(Transform parent, string name)
	{
		// Created with a RectTransform from the start, so callers can cast its transform to
		// RectTransform.
		GameObject go = new GameObject(name, typeof(RectTransform));
		go.transform.SetParent(parent, false);
		return go;
	}

	static Image Img(Transform parent, string name, bool active = true)
	{
		return GameScene.Add<Image>(parent, name, active);
	}

	static Animator Anim(GameObject go, float length = 1f, params (float, string)[] events)
	{
		// Gives the object an Animator with a single Default state of the given length, carrying
		// the given time and name events.
		return go.AddComponent<Animator>().AddState("Default", length, false, events);
	}

	static Animator[] Anims(Transform parent, string name, int count)
	{
		Animator[] animators = new Animator[count];
		for (int i = 0; i < count; i++)
			animators[i] = Anim(GameScene.Child(parent, name + (i + 1), false));
		return animators;
	}

	static void Buttons(Transform parent, params (string, UnityAction)[] buttons)
	{
		// Each tuple is a child name and its click action.
		foreach ((string name, UnityAction onClick) in buttons)
			GameScene.Button(parent, name, onClick);
	}

	static void UiButtons(Transform parent, params (string, Func<UIButton, UnityAction>)[] buttons)
	{
		foreach ((string name, Func<UIButton, UnityAction> handler) in buttons)
			UiButton(parent, name, handler);
	}

	// A sound or music switch: the button, its On and Off marks and its icon.
	static Image Switch(Transform parent, string name, UnityAction onClick, out GameObject on, out GameObject off)
	{
		Button button = GameScene.Button(parent, name, onClick);
		// The On mark starts active and Off inactive; the Image is added to the button object
		// itself and returned.
		on = GameScene.Child(button.transform, "On");
		off = GameScene.Child(button.transform, "Off", false);
		return button.gameObject.AddComponent<Image>();
	}

	// Yes/No buttons fade in (CanvasGroup) and slide their first child.
	static GameObject Answer(Transform parent, string name, UnityAction onClick)
	{
		Button button = GameScene.Button(parent, name, onClick);
		button.gameObject.AddComponent<CanvasGroup>();
		// The label child has the same name and text as its button, e.g. "Yes".
		GameScene.Text(button.transform, name, name);
		return button.gameObject;
	}

	static GameObject[] Stars(Transform parent)
	{
		// Five stars, Star1 to Star5, each inactive with its own Default animation and an inactive
		// After child.
		GameObject[] stars = new GameObject[5];
		for (int i = 0; i < stars.Length; i++)
		{
			stars[i] = Anim(GameScene.Child(parent, "Star" + (i + 1), false)).gameObject;
			GameScene.Child(stars[i].transform, "After", false);
		}
		return stars;
	}

	static void Row(Transform row, out Image image, out TextMeshProUGUI header, out TextMeshProUGUI description, out TextMeshProUGUI reward)
	{
		// Icon, Name, Description and Reward are created in that order as children of the row.
		image = Img(row, "Icon");
		header = GameScene.Text(row, "Name");
		description = GameScene.Text(row, "Description");
		reward = GameScene.Text(row, "Reward");
	}

	static void Listen(GameObject go, IntVariable variable, UnityAction response)
	{
		// The event is created only once per variable, so every listener on the same variable,
		// such as the Points listeners of both HUD layouts, shares one GameEvent.
		if (variable.Event == null)
			variable.Event = ScriptableObject.CreateInstance<GameEvent>();
		// Turns the variable's event on and gives the object a listener whose new Response calls
		// the given action.
		variable.UseEvent = State.On;
		GameEventListener listener = go.AddComponent<GameEventListener>();
		listener.Event = variable.Event;
		listener.Response = new UnityEvent();
		listener.Response.AddListener(response);
	}

	static void Settings(Transform parent)
	{
		PopupSettings popup = NewPopup<PopupSettings>(parent, "Settings");
		Transform s = popup.scalerParent.transform;
		popup.CustomAssets = assets;
		popup.MusicImg = Switch(s, "Music", popup.ToggleMusic, out popup.OnMusic, out popup.OffMusic);
		popup.SoundImg = Switch(s, "Sound", popup.ToggleSound, out popup.OnSound, out popup.OffSound);
		// Music and Sound are the switch button objects, the same ones carrying MusicImg and
		// SoundImg.
		popup.Music = popup.MusicImg.gameObject;
		popup.Sound = popup.SoundImg.gameObject;
		Button facebook = GameScene.Button(s, "Facebook", popup.OnFacebookClick);
		popup.FacebookText = new[] { GameScene.Text(facebook.transform, "Facebook", "Connect") };
		popup.RestorePurchases = UiButton(s, "RestorePurchases", u => u.OnRestorePurchases).gameObject;
		GameScene.Button(s, "Close", popup.Close);
	}

	static void Pause(Transform parent, PopupManager popups)
	{
		PopupPause popup = NewPopup<PopupPause>(parent, "Paused");
		Transform s = popup.scalerParent.transform;
		popup.CustomAssets = assets;
		popup.MusicImg = Switch(s, "Music", popup.ToggleMusic, out popup.OnMusic, out popup.OffMusic);
		popup.SoundImg = Switch(s, "Sound", popup.ToggleSound, out popup.OnSound, out popup.OffSound);
		GameScene.Button(s, "Resume", popups.ClosePause);
		UiButtons(s, ("Home", u => u.OnExitCurrentGame), ("Settings", u => u.OpenSettingsFromPause));
	}

	static void DailyGift(Transform parent)
	{
		PopupDailyGift popup = NewPopup<PopupDailyGift>(parent, "Daily gift");
		// Players cannot close this popup themselves; it offers only Collect.
		popup.userCanCloseThisWindow = false;
		Transform s = popup.scalerParent.transform;
		popup.AllRewards = new List<DailyReward>();
		// Five day slots, Day1 to Day5, labelled "Day 1" to "Day 5", with their highlight, glow
		// and collected marks hidden.
		for (int i = 1; i <= 5; i++)
		{
			DailyReward reward = GameScene.Add<DailyReward>(s, "Day" + i);
			GameScene.Text(reward.transform, "Day", "Day " + i);
			reward.CoolBg = GameScene.Child(reward.transform, "CoolBg", false);
			reward.ParticleGlow = GameScene.Child(reward.transform, "ParticleGlow", false);
			reward.CollectedMark = GameScene.Child(reward.transform, "Collected", false);
			popup.AllRewards.Add(reward);
		}
		GameScene.Button(s, "Collect", popup.CollectGiftAnywhere);
	}

	static void Achievements(Transform parent)
	{
		PopupAchievements popup = NewPopup<PopupAchievements>(parent, "Achievements");
		// The popup component itself is filled from PopupAchievements.json, which supplies
		// AllAchievements; each loaded entry then gets a sprite named after it.
		GameScene.LoadData("PopupAchievements", popup);
		foreach (AchievementData data in popup.AllAchievements)
			data.image = new Sprite { name = data.Name };
		popup.AchievementParent = GameScene.Child(popup.scalerParent.transform, "List").transform;
		// The row template lives under the inactive UIPrefabs holder and is handed to the popup as
		// AchievementPrefab.
		Achievement row = GameScene.Add<Achievement>(prefabs, "Achievement");
		Row(row.transform, out row._image, out row._header, out row._description, out row._rewardAmount);
		popup.AchievementPrefab = row.gameObject;
		GameScene.Button(popup.scalerParent.transform, "Close", popup.CloseThisWind);
	}

	static void AchievementsInGame(Transform parent)
	{
		PopupAchievementsInGame popup = NewPopup<PopupAchievementsInGame>(parent, "New achievement");
		popup.userCanCloseThisWindow = false;
		Transform s = popup.scalerParent.transform;
		popup.AniamationParent = GameScene.Child(s, "Achievements").transform;
		popup.CoinAnimationFinish = GameScene.Child(s, "CoinsTarget").transform;
		popup.Templates = new AchievementAfterGame[2];
		// Two inactive card templates; each card's 2.5-second animation fires OnAchievementAppear
		// at 0.5, OnAlmostFinished at 2 and OnFinished at its end.
		for (int i = 0; i < 2; i++)
		{
			AchievementAfterGame card = popup.Templates[i] = GameScene.Add<AchievementAfterGame>(popup.AniamationParent, "Achievement" + (i + 1), false);
			Row(card.transform, out card._image, out card._header, out card._description, out card._rewardAmount);
			card.coinVisual = Img(card.transform, "Coin").transform;
			card.Checkmark = Img(card.transform, "Checkmark");
			card.aniamtion = Anim(card.gameObject, 2.5f, (0.5f, "OnAchievementAppear"), (2f, "OnAlmostFinished"), (2.5f, "OnFinished"));
		}
	}

	static void AllowNotifications(Transform parent)
	{
		PopupAllowNotificaitons popup = NewPopup<PopupAllowNotificaitons>(parent, "Allow notifications?");
		Transform s = popup.scalerParent.transform;
		popup.Stars = Stars(s);
		popup.YesButton = Answer(s, "Yes", popup.OnYes);
		popup.NoButton = Answer(s, "No", popup.OnNo);
	}

	static void RateUs(Transform parent)
	{
		PopupRateUs popup = NewPopup<PopupRateUs>(parent, "Rate us");
		Transform s = popup.scalerParent.transform;
		popup.Stars = Stars(s);
		popup.RateUsNow = Anim(GameScene.Text(s, "RateUsNow", "Rate us now!").gameObject).gameObject;
		popup.YesButton = Answer(s, "Yes", popup.OnYes);
		popup.NoButton = Answer(s, "No", popup.OnNo);
	}

	static void Comics(Transform parent)
	{
		PopupComics popup = NewPopup<PopupComics>(parent, "");
		Transform s = popup.scalerParent.transform;
		// Default runs 3 seconds with two swoosh calls, a button bump and OnComicsMainFinished at
		// its end; Close runs 0.5 seconds and ends in OnComicsFinished.
		popup.animComics = GameScene.Child(s, "Comics").AddComponent<Animator>()
			.AddState("Default", 3f, false, (0.5f, "PlaySwoosh"), (1.5f, "PlaySwoosh2"), (2.5f, "PlayButtonBump"), (3f, "OnComicsMainFinished"))
			.AddState("Close", 0.5f, false, (0.5f, "OnComicsFinished"));
		// The listener on the animated object holds a reference back to the popup.
		popup.listener = popup.animComics.gameObject.AddComponent<ComicsAnimationListener>();
		popup.listener.comic = popup;
		// The page image and the caption text each hold a default and a Christmas version.
		ComicThemeImageHandler page = Img(popup.animComics.transform, "Page").gameObject.AddComponent<ComicThemeImageHandler>();
		page.Default = new Sprite { name = "ComicsDefault" };
		page.Christmas = new Sprite { name = "ComicsChristmas" };
		ComicsThemeTextHandler caption = GameScene.Text(popup.animComics.transform, "Caption").gameObject.AddComponent<ComicsThemeTextHandler>();
		caption.Default = "One of the pigs got away from the butcher!";
		caption.Christmas = "One of the pigs got away before Christmas dinner!";
		// Continue goes to the popup's StartToCloseComic, while Skip goes to its own UIButton's
		// CloseComics.
		GameScene.Button(s, "Continue", popup.StartToCloseComic);
		UiButton(s, "Skip", u => u.CloseComics);
	}

	static void Continuation(Transform parent)
	{
		PopupContinuation popup = NewPopup<PopupContinuation>(parent, "Continue?");
		popup.userCanCloseThisWindow = false;
		Transform s = popup.scalerParent.transform;
		popup.CustomAssets = assets;
		popup.NearlyThereText = GameScene.Text(s, "NearlyThere");
		// The cast holds because RectChild creates the object with a RectTransform.
		popup.PigSlider = (RectTransform)RectChild(s, "PigSlider").transform;
		popup.clock1 = GameScene.Child(s, "Clock1");
		popup.clock2 = GameScene.Child(s, "Clock2");
		popup.timerBg = GameScene.Text(s, "TimerBg");
		popup.timer = GameScene.Text(s, "Timer");
		popup.NormalCotainer = GameScene.Child(s, "Offer");
		Transform offer = popup.NormalCotainer.transform;
		// The video offer and the coin offer start hidden inside the Offer container; the coin
		// offer holds the price text.
		popup.WatchAVideoContainer = GameScene.Text(offer, "WatchVideo", "WatchVideo", false).gameObject;
		popup.UseCoinsContainer = GameScene.Child(offer, "UseCoins", false);
		popup.coinAmount = GameScene.Text(popup.UseCoinsContainer.transform, "Price");
		GameScene.Button(offer, "Continue", popup.OnContinue);
		// The coin balance starts hidden and gets a CanvasGroup.
		popup.currentCoinsVisual = GameScene.Add<CoinsCtrlContinuation>(s, "Balance", false);
		popup.currentCoinsVisual.gameObject.AddComponent<CanvasGroup>();
		popup.currentCoinsVisual.CoinsText = GameScene.Text(popup.currentCoinsVisual.transform, "Coins");
		GameScene.Button(s, "NoThanks", popup.OnExit);
	}

	static void Result(Transform parent)
	{
		PopupResult popup = NewPopup<PopupResult>(parent, "Result");
		popup.userCanCloseThisWindow = false;
		Transform s = popup.scalerParent.transform;
		// GameStats is a non-public instance field, so it is set by reflection with the stats
		// asset from GameEnvironment; GetField finds it only under that exact name.
		typeof(PopupResult).GetField("GameStats", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(popup, stats);
		popup.LightObj = GameScene.Child(s, "Light");
		popup.BubbleContainer = GameScene.Child(s, "Bubbles");
		// Three bubble animators, plus one-element arrays for New, HighScore and OhNoes.
		popup.BubblesAnimators = Anims(popup.BubbleContainer.transform, "Bubble", 3);
		popup.New = Anims(s, "New", 1);
		popup.HgihScore = Anims(s, "HighScore", 1);
		popup.OhNoes = Anims(s, "OhNo", 1);
		popup.FinishingParticles = GameScene.Add<ParticleSystem>(s, "FinishingParticles");

		ScoreContainerAnimation score = GameScene.Add<ScoreContainerAnimation>(s, "ScoreContainer");
		score.currentScore = GameScene.Text(score.transform, "Score");
		score.bestScore = GameScene.Text(score.transform, "Best");
		// The score container's animation calls StartCountingPoints at its end, 0.5 seconds in;
		// the coin container below does the same with StartCountingCoins.
		Anim(score.gameObject, 0.5f, (0.5f, "StartCountingPoints"));
		popup.ScoreContainer = score;

		CoinContainerAniamtions coins = GameScene.Add<CoinContainerAniamtions>(s, "CoinContainer");
		coins.coinsText = GameScene.Text(coins.transform, "Coins");
		coins.coinObj = Img(coins.transform, "Coin").gameObject;
		// The x2 marker starts hidden.
		coins.doubleCoinsContainer = new[] { GameScene.Text(coins.transform, "x2", "x2", false).gameObject };
		Anim(coins.gameObject, 0.5f, (0.5f, "StartCountingCoins"));
		popup.CoinContainer = coins;

		popup.resultCoins = GameScene.Add<CoinsCtrlResult>(s, "Balance");
		popup.resultCoins.gameObject.AddComponent<CanvasGroup>();
		popup.resultCoins.coinsText = GameScene.Text(popup.resultCoins.transform, "Coins");
		popup.resultCoins.TargetObj = Img(popup.resultCoins.transform, "Coin");

		popup.ContinueContainer = GameScene.Add<ContinueContainer>(s, "ContinueContainer");
		Anim(popup.ContinueContainer.gameObject);
		GameScene.Button(popup.ContinueContainer.transform, "Restart", popup.OnRestart);
		popup.DownloadTextObj = GameScene.Text(s, "DownloadText", "DownloadText", false).gameObject;
		popup.NoAdsPopup = UiButton(s, "NoAds", u => u.OnNoAds).gameObject;
		popup.NoAdsPopup.AddComponent<CanvasGroup>();
		// The Home and Share buttons are stored through their CanvasGroups; Share also stores its
		// Image.
		popup.HomeButton = GameScene.Button(s, "Home", popup.OnExitToMenu).gameObject.AddComponent<CanvasGroup>();
		Button share = GameScene.Button(s, "Share", popup.OnFacebookShare);
		popup.ShareButton = share.gameObject.AddComponent<CanvasGroup>();
		popup.ShareButtonImage = share.gameObject.AddComponent<Image>();
	}

	static void NoInternet(Transform parent)
	{
		PopupNoInternet popup = NewPopup<PopupNoInternet>(parent, "No internet connection");
		GameScene.Button(popup.scalerParent.transform, "Close", popup.CloseNow);
	}

	static void DebugPopup(Transform parent)
	{
		PopupDebug popup = NewPopup<PopupDebug>(parent, "Debug");
		Transform s = popup.scalerParent.transform;
		popup.toggleButcher = GameScene.Add<Toggle>(s, "Butcher");
		// Only the butcher toggle has its state set here, to on.
		popup.toggleButcher.isOn = true;
		popup.toggleMovement = GameScene.Add<Toggle>(s, "AutoMovement");
		popup.toggleGodMode = GameScene.Add<Toggle>(s, "GodMode");
		popup.dd = GameScene.Add<Dropdown>(s, "Floor");
		// One option per floor, labelled from "1" up to the floor count; a count of 0 leaves the
		// dropdown empty.
		for (int i = 1; i <= floors; i++)
			popup.dd.options.Add(new Dropdown.OptionData(i.ToString()));
		Buttons(s, ("Run", popup.RunNormal), ("Victory", popup.DebugShowVictory), ("Loose", popup.DebugShowLoose),
			("TimerScreen", popup.ShowTimerScreen), ("Interstitial", popup.DebugFyberAds), ("Rewarded", popup.DebugFyberRewarded),
			("Banner", popup.DebugFyberBanner), ("BannerHide", popup.DebugFyberBannerHide), ("BannerDestroy", popup.DebugFyberBannerDestroy),
			("BannerShow", popup.DebugFyberBannerShow), ("ClearPrefs", popup.ClearPrefs), ("UnlockChars", popup.DebugUnlockChars),
			("TestAchievements", popup.DebugTestAchievements), ("AddCoins", popup.DebugAddCoins1000), ("ClearChars", popup.ClearChars),
			("FyberPanel", popup.ShowFyberPanel), ("Instagram", popup.InstagramOpen), ("Close", popup.Close));
		// Each of these calls a method on its own UIButton.
		UiButtons(s, ("UnlockAll", u => u.OnUnlockAll), ("ResetSave", u => u.DebugAdd10Coins), ("CutScene", u => u.DebugCutScene),
			("Comics", u => u.OpenComics), ("DailyGift", u => u.OpenDailyGift), ("RateUs", u => u.OpenRateUs),
			("AllowNotifs", u => u.OpenAllowNotifs), ("Restart", u => u.OnRestart), ("Status", u => u.checkstatus));
	}

	static HudMenu MenuHud(Transform parent)
	{
		HudMenu hud = GameScene.Add<HudMenu>(parent, "HudMenu");
		Transform t = hud.transform;
		ThemeAssetSpriteHandler logo = Img(t, "Logo").gameObject.AddComponent<ThemeAssetSpriteHandler>();
		logo.Default = new Sprite { name = "Logo" };
		logo.Christmas = new Sprite { name = "LogoChristmas" };
		CoinsCtrl balance = GameScene.Add<CoinsCtrl>(t, "Balance");
		// The overlay later uses this CoinImage as its CenteredTransform.
		balance.CoinImage = Img(balance.transform, "Coin").gameObject;
		balance.CoinsText = GameScene.Text(balance.transform, "Coins");
		UiButton(balance.transform, "BuyCoins", u => u.OpenPurchaseCoins);
		UiButtons(t, ("Play", u => u.OnPlay), ("Settings", u => u.OnSettings), ("Left", u => u.OnSwitchCharLeft),
			("Right", u => u.OnSwitchCharRight), ("Leaderboard", u => u.OnRankings), ("Debug", u => u.OpenDebug));
		// The two unlock buttons start hidden; the price text sits inside the regular unlock
		// button.
		hud.UnlockButton = UiButton(t, "Unlock", u => u.OnUnlockSingle, false);
		hud.unlockPrice = GameScene.Text(hud.UnlockButton.transform, "Price");
		hud.UnlockButtonForInsta = UiButton(t, "UnlockInsta", u => u.OnUnlockInstagram, false);
		hud.AchievmentBtn = UiButton(t, "Achievements", u => u.OpenAchievements).gameObject.AddComponent<AchievementButton>();
		hud.FreeCoinsCenteredPosition = UiButton(t, "FreeCoins", u => u.OnFreeCoins).transform;
		UiButton(t, "NoAds", u => u.OnNoAds);
		hud.characterPurchasedEffect = GameScene.Add<CongratzEffect>(t, "Congratz");
		hud.characterPurchasedEffect.Pivot = Anim(GameScene.Child(hud.characterPurchasedEffect.transform, "Pivot", false)).gameObject;
		return hud;
	}

	static HudGame GameHud(Transform parent)
	{
		HudGame hud = GameScene.Add<HudGame>(parent, "HudGame");
		Transform t = hud.transform;
		hud.gameObject.AddComponent<CanvasGroup>();
		// The phone and tablet layouts are built the same way and both bind to the same stats
		// variables.
		hud.PhoneReferences = Layout(t, "Phone");
		hud.TabletReferences = Layout(t, "Tablet");

		ButcherChatCtrl chat = GameScene.Add<ButcherChatCtrl>(t, "ButcherChat");
		chat.container = GameScene.Child(chat.transform, "Chat", false);
		chat.butcherImage = RectChild(chat.container.transform, "Butcher");
		// The butcher portrait's Animator has Angry and Suprised states of one second each.
		chat.butcherAnimator = chat.butcherImage.AddComponent<Animator>().AddState("Angry", 1f).AddState("Suprised", 1f);
		chat.textContaienr = RectChild(chat.container.transform, "Bubble");
		chat.text = GameScene.Text(chat.textContaienr.transform, "Message");
		hud.chatCtrl = chat;

		hud.tutorialCtrl = GameScene.Add<TutorialCtrl>(t, "Tutorial");
		// The swipe hint starts hidden and carries the direction arrow controller, whose arrow
		// image is a child.
		hud.tutorialCtrl.TutorialHint = GameScene.Text(hud.tutorialCtrl.transform, "SwipeHint", "Swipe to run", false).gameObject;
		hud.tutorialCtrl.Arrow = hud.tutorialCtrl.TutorialHint.AddComponent<DirectionArrowCtrl>();
		hud.tutorialCtrl.Arrow.ArrowObj = RectChild(hud.tutorialCtrl.TutorialHint.transform, "Arrow").AddComponent<Image>();

		GameNotificationCtrl notes = GameScene.Add<GameNotificationCtrl>(t, "Notifications");
		notes.normalTextPivot = NotePivot(notes, "Notification");
		notes.normalText = GameScene.Text(notes.normalTextPivot.transform, "Message");
		notes.achievementPivot = NotePivot(notes, "AchievementNotification");
		notes.achiementImage = Img(notes.achievementPivot.transform, "Icon");
		notes.achievementText = GameScene.Text(notes.achievementPivot.transform, "Achievement");
		// Go and TryAgain are separate inactive Animators that both use a state named GameGo.
		notes.GoAnimation = GameScene.Add<Animator>(notes.transform, "Go", false).AddState("GameGo", 1f);
		notes.TryAgainAnimation = GameScene.Add<Animator>(notes.transform, "TryAgain", false).AddState("GameGo", 1f);
		hud.gameNotifications = notes;

		// The stats texts sit under a hidden Stats object.
		hud.StatsParent = GameScene.Child(t, "Stats", false);
		Transform st = hud.StatsParent.transform;
		hud.gameTimer = GameScene.Text(st, "GameTimer");
		hud.roomTimer = GameScene.Text(st, "RoomTimer");
		hud.room = GameScene.Text(st, "Room");
		hud.stage = GameScene.Text(st, "Stage");
		hud.floor = GameScene.Text(st, "Floor");
		hud.totalRooms = GameScene.Text(st, "TotalRooms");
		return hud;
	}

	// Notification banner: its animation ends with OnCompleted, forwarded to the controller.
	static GameObject NotePivot(GameNotificationCtrl notes, string name)
	{
		GameObject pivot = GameScene.Child(notes.transform, name, false);
		Anim(pivot, 1.5f, (1.5f, "OnCompleted"));
		pivot.AddComponent<TextAnimatorMsger>().gameNotifs = notes;
		return pivot;
	}

	// One layout (phone or tablet) of the game HUD.
	static UIGameReferences Layout(Transform parent, string name)
	{
		UIGameReferences refs = GameScene.Add<UIGameReferences>(parent, name);
		Transform t = refs.transform;
		UiButton(t, "Pause", u => u.OnMenu);

		GamePointsCtrl points = GameScene.Add<GamePointsCtrl>(t, "Points");
		// Layout reads the static stats field, so Build must already have set it; points and coins
		// each start at "0" and are hooked through Listen to the same IntVariable they hold.
		points.GamePoints = stats.Points;
		points.valueUpdater = GameScene.Text(points.transform, "Score", "0").gameObject.AddComponent<IntTextValue>();
		Listen(points.gameObject, stats.Points, points.OnPointsChanged);

		GameCoinsCtrl coins = refs.gameCoins = GameScene.Add<GameCoinsCtrl>(t, "GameCoins");
		coins.GameCoins = stats.Coins;
		coins.TextUpdator = GameScene.Text(coins.transform, "Coins", "0").gameObject.AddComponent<IntTextValue>();
		coins.doubleIndicator = GameScene.Text(coins.transform, "x2", "x2", false);
		Listen(coins.gameObject, stats.Coins, coins.OnCoinsChanged);

		TimerController timer = refs.timerCtrl = GameScene.Add<TimerController>(t, "PowerupTimer");
		GameObject shown = GameScene.Child(timer.transform, "Powerup", false);
		shown.AddComponent<CanvasGroup>();
		timer.icon = Img(shown.transform, "Icon");
		timer.PowerupTimer = Img(shown.transform, "Timer");

		SpecialAbilityCtrl ability = refs.SpecialAbility = GameScene.Add<SpecialAbilityCtrl>(t, "SpecialAbility");
		Transform b = GameScene.Button(ability.transform, "Special", ability.OnButtonActivate).transform;
		ability.imageBg = Img(b, "Bg");
		ability.imageCooldown = Img(b, "Cooldown");
		ability.imageCooldownGlow = RectChild(b, "CooldownGlow").AddComponent<Image>();
		// The ready image starts hidden.
		ability.imageReadyToActivate = Img(b, "Ready", false);
		ability.pulseReadyGlow = RectChild(b, "ReadyGlow").AddComponent<Image>();
		ability.pulseReadyGlow.gameObject.AddComponent<CanvasGroup>();
		// RectChild has no active flag, so the ready glow is deactivated explicitly after its
		// CanvasGroup is added.
		ability.pulseReadyGlow.gameObject.SetActive(false);
		ability.BurningEffect = Anim(GameScene.Child(b, "Burning", false)).gameObject;
		ability.OverlayWheel = GameScene.Child(b, "OverlayWheel");
		return refs;
	}

	static void Overlay(OverlayManager overlay, HudMenu menu)
	{
		Transform t = overlay.transform;
		LoadingCtrl loading = overlay._Loading = GameScene.Add<LoadingCtrl>(t, "Loading");
		loading.Circle = GameScene.Child(loading.transform, "Circle");
		loading.HogRun = GameScene.Child(loading.transform, "HogRun");
		loading.ClickBlocker = GameScene.Child(loading.transform, "ClickBlocker", false);
		loading.UsefullTip = GameScene.Text(loading.transform, "Tip");

		UIAnimationCoins coins = overlay.CoinAnimations = GameScene.Add<UIAnimationCoins>(t, "CoinAnimations");
		coins.CenterStart = GameScene.Child(coins.transform, "Center").transform;
		// The true argument finds the balance's CoinsCtrl even while the menu HUD is inactive; its
		// coin image becomes CenteredTransform.
		coins.CenteredTransform = menu.GetComponentInChildren<CoinsCtrl>(true).CoinImage.transform;
		// The coin item template goes under the inactive UIPrefabs holder and gets an Image.
		coins.CoinPrefab = GameScene.Add<CoinAnimationItem>(prefabs, "Coin").gameObject;
		coins.CoinPrefab.AddComponent<Image>();

		// The loading blocker, helper text and update notice start hidden; the notice holds a
		// message and Update and NotNow buttons that call their own UIButtons.
		overlay.InappLoading = GameScene.Child(t, "InappLoading", false);
		overlay.HelperOverlay = GameScene.Text(t, "HelperOverlay", "Swipe to move", false).gameObject;
		overlay.NewVersion = GameScene.Child(t, "NewVersion", false);
		GameScene.Text(overlay.NewVersion.transform, "Message", "A new version is available");
		UiButtons(overlay.NewVersion.transform, ("Update", u => u.GetNewVersion), ("NotNow", u => u.GetNewVersionNotNow));
	}
}
