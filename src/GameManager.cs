/*
 * Central singleton of the game. Awake loads the save and the remote settings, resets the session,
 * subscribes to environment readiness and builds the prefab pools. Start then applies the mute
 * states and loads the menu, or the game on the first launch. When an environment reports ready, a
 * game run gets the comics or starts without the tutorial, and the menu may open one popup. Each
 * change to the save made here is followed by Game.Save, and coin changes go through AddCoins.
 */
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// Holds the save, the session and the game-wide controllers; starts the first run or the menu.
/// </summary>
public class GameManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; another GameManager's Awake would replace it.
	/// </summary>
	public static GameManager Instance;

	public GameSaveData _data;
	public RemoteSettingsData remoteData;

	[Header("References")]
	public EventCtrl EventCtrl;
	public GameSessionData Session;
	public GameSystemData gameSystemData;
	public CustomAssetsManager CustomAssets;
	public CharacterCtrl CharacterCtrl;
	public ActivePrefabsContainer ActivePrefabs;
	public GameCenterLeaderboards PlayLeaderboards;

	public AnalyticsCtrl AnalyticsCtrl = new AnalyticsCtrl();
	public InappsCtrl Inapps = new InappsCtrl();

	/// <summary>
	/// Coins granted for one watched rewarded video.
	/// </summary>
	public int FreeCoinsAmount = 50;
	public string InstagramUrl = "https://www.instagram.com/example_account/";

	public GameSaveData Data
	{
		get { return _data; }
	}

	private void Awake()
	{
		Instance = this;

		_data = Game.Load();
		remoteData = Game.LoadRemoteSettings();
		// The pools built below read the session's gameTheme, so the session is reset before
		// ActivePrefabs.Initialize.
		Session.Reset();

		// Subscribed in Awake, before Start begins the first load, so the first ready event is
		// handled.
		EventCtrl.OnEnvironmentReady += OnEnvironmentReady;
		ActivePrefabs.Initialize();

		// Initializes the Facebook SDK only when it is not already initialized.
		if (!FB.IsInitialized)
			FB.Init();
	}

	/// <summary>
	/// The first launch goes straight into the tutorial run. A newer version in the stored settings
	/// opens the new-version notice.
	/// </summary>
	private void Start()
	{
		UpdateMusic();
		UpdateSound();

		if (Data.GameIsOpenedBefore)
			Game.Overlay._Loading.LoadMenu(true);
		else
			Game.Overlay._Loading.LoadGame(true);

		// Compares the remote newest version with the built-in one as numbers; an equal or lower
		// value shows nothing.
		if (remoteData.NewestVersion > GameSystemData.GameVersion)
			Game.Overlay.NewVersion.SetActive(true);
	}

	private void OnEnvironmentReady(EnvironmentType type)
	{
		if (type == EnvironmentType.Game)
		{
			// A tutorial run opens the comics first; any other run starts at once.
			if (Game.EnvironmentGame.tutorialIsActive)
				Game.Popups.OpenComics();
			else
				Game.EnvironmentGame.OnLoadingReadyWithoutTutorial();
		}
		else if (type == EnvironmentType.Menu)
		{
			CheckConditionsByCurrentEnvironment();
		}
	}

	/// <summary>
	/// In the menu at most one popup opens: daily gift, then notifications, then rate us.
	/// </summary>
	public void CheckConditionsByCurrentEnvironment()
	{
		// Does nothing outside the menu or while a popup is open; otherwise the first popup whose
		// check passes wins.
		if (Session.CurrentEnvironment != EnvironmentType.Menu || Game.Popups.PopupIsOpen)
			return;

		if (Game.Popups.GetPopup<PopupDailyGift>().ShouldShowPopup())
			Game.Popups.OpenDailyGift();
		else if (Game.Popups.GetPopup<PopupAllowNotificaitons>().ShouldShow())
			Game.Popups.OpenAllowNotifications();
		else if (Game.Popups.GetPopup<PopupRateUs>().ShouldShow())
			Game.Popups.OpenRateUs();
	}

	public void Play()
	{
		Game.Overlay._Loading.LoadGame();
	}

	public void ReturnToMenu()
	{
		Game.Overlay._Loading.LoadMenu();
	}

	/// <summary>
	/// Keeps the bests and adds the run's coins (doubled for the stylish pig), then shows the
	/// new achievements or the result. TotalGamesPlayed is counted by GameEnvironment.LogGameData.
	/// </summary>
	public void CompleteGame(int points, int rooms, int coins, bool quitToMainScreen)
	{
		bool doubleCoins = Game.EnvironmentGame.CurrentCharacter is CharacterStylishPig;
		// The old best is kept for the result popup: with a best of 120 and 150 points, 150 is
		// stored and the popup gets 120.
		int best = Data.Stats.mostPointsPerGame;

		Data.Stats.mostPointsPerGame = Mathf.Max(best, points);
		Data.Stats.mostRoomsCompletedPerGame = Mathf.Max(Data.Stats.mostRoomsCompletedPerGame, rooms);
		Data.Stats.mostCoinsCollectedPerGame = Mathf.Max(Data.Stats.mostCoinsCollectedPerGame, coins);
		// With the stylish pig, 30 coins collected adds 60.
		AddCoins(doubleCoins ? coins * 2 : coins);

		Game.Popups.GetPopup<PopupResult>().Initialize(best, doubleCoins, quitToMainScreen);

		// New achievements are shown first; otherwise the result popup opens.
		if (Game.Popups.GetPopup<PopupAchievementsInGame>().HasSomethingNew())
			Game.Popups.GetPopup<PopupAchievementsInGame>().Open();
		else
			Game.Popups.OpenResult();
	}

	public void TryContinueGame(int deaths)
	{
		// 5 rooms times 5 stages gives 25, so the popup shows progress such as room 13 of 25.
		int roomsInFloor = ActiveGameRoomIndexing.RoomsInStage * ActiveGameRoomIndexing.StagesInFloor;
		Game.Popups.GetPopup<PopupContinuation>().Initialize(Game.EnvironmentGame.ActiveGameIndexing.roomInFloor, roomsInFloor, deaths);
		Game.Popups.OpenContinuation();
	}

	public void AddCoins(int amount)
	{
		// A negative amount spends coins; this method does not stop the balance from going below
		// zero. Listeners get both the change and the new total.
		Data.coins += amount;
		Game.Save(Data);

		if (EventCtrl.CoinsChanged != null)
			EventCtrl.CoinsChanged(amount, Data.coins);
	}

	/// <summary>
	/// A watched rewarded video flies FreeCoinsAmount coins into the balance.
	/// </summary>
	public void FreeCoins()
	{
		if (!HasInternet())
		{
			Game.Popups.OpenNoInternet();
			return;
		}

		// OnFreeCoinsVideo receives the video result.
		FyberManager.Instance.Rewarded.Show(OnFreeCoinsVideo, 10f);
	}

	private void OnFreeCoinsVideo(ShowVideoResult result)
	{
		// Only a Watched result starts the coin animation; any other result does nothing here.
		if (result == ShowVideoResult.Watched)
			Game.Overlay.CoinAnimations.RunCoinAnimation(FreeCoinsAmount, Game.HUD.MenuHud.FreeCoinsCenteredPosition);
	}

	public void PurchaseNoAds()
	{
		Inapps.PurchaseProduct("no_ads", OnNoAdsPurchased);
	}

	public void RestorePurchases()
	{
		Inapps.RestorePurchases(OnNoAdsPurchased);
	}

	private void OnNoAdsPurchased(bool isPurchased)
	{
		// A false result leaves the save untouched; a purchase also hides the banner at once.
		if (isPurchased)
		{
			Data.NoAdsPurchased = true;
			Game.Save(Data);
			FyberManager.Instance.Banner.SetBannerState(false);
		}
	}

	public void SwitchCharLeft()
	{
		Game.EnvironmentMenu.PlatformRotator.RotateLeft();
	}

	public void SwitchCharRight()
	{
		Game.EnvironmentMenu.PlatformRotator.RotateRight();
	}

	public void UnlockCharacter(CharacterType type)
	{
		int price = Game.Constants.GetPriceByCharType(type);
		// With a price of 500 and 499 coins, nothing happens and no message is shown.
		if (Data.coins < price)
			return;

		AddCoins(-price);
		SetCharacterOwned(type);
	}

	/// <summary>
	/// Opens the Instagram page; following it is what unlocks the character.
	/// </summary>
	public void UnlockByInstaGram(CharacterType type)
	{
		Application.OpenURL(InstagramUrl);
		// The character is set as owned straight after the page opens.
		SetCharacterOwned(type);
	}

	public void UnlockAll()
	{
		// Marks every pooled character as available, then saves once.
		for (int i = 0; i < ActivePrefabs.AllCharacters.Count; i++)
		{
			Data.GetCharacter(ActivePrefabs.AllCharacters[i].Type).isAvailable = true;
		}
		Game.Save(Data);
	}

	private void SetCharacterOwned(CharacterType type)
	{
		Data.GetCharacter(type).isAvailable = true;
		Game.Save(Data);
		// The newly owned character also becomes the selected one.
		Game.EnvironmentGame._selectedCharacter = type;

		if (EventCtrl.OnCharacterPurchased != null)
			EventCtrl.OnCharacterPurchased(CharacterCtrl.GetCharacterByType(type));
	}

	public bool HasInternet()
	{
		// Reports only whether a network is reachable.
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	public void UpdateMusic()
	{
		// Music stays muted unless both the saved setting and the session flag are on.
		Game.Audio.SetMusicMuted(!(Data.MusicState && Session.GameMusicState));
	}

	public void UpdateSound()
	{
		Game.Audio.SetSoundMuted(!(Data.SoundState && Session.GameSoundState));
	}
}
