/*
 * Builds the whole game scene in code and returns its root. Load creates the root inactive and
 * loads the JSON-backed ScriptableObjects that several builders share. It then calls one builder
 * per area; each builder parents new objects under the root with Child and Add, so no component
 * wakes until Load activates the root at the end. The session data, system data and Prefabs holder
 * are passed down, so the manager, services and game environment refer to the same instances.
 * GameSceneUI.Build runs last because it looks up components the earlier builders created.
 */
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The game's start: builds the scene in code (what a Unity scene file holds), under one inactive
/// root, then activates the root so Awake, OnEnable and Start run in order.
/// </summary>
public static class GameScene
{
	public static GameObject Load()
	{
		GameObject root = new GameObject("Scene");
		// Deactivating before anything is added keeps every component below from running Awake or
		// OnEnable while its fields are still unset; without it, each AddComponent would wake its
		// component at once.
		root.SetActive(false);

		// Templates go under this inactive holder, so they stay inactive in the hierarchy even
		// when a template itself is created active.
		Transform prefabs = Child(root.transform, "Prefabs", false).transform;
		GameSessionData session = LoadData<GameSessionData>("GameSessionData");
		// These are assigned after the JSON load, so the four fields hold fresh variables whatever
		// the file contained.
		session.GamesPlayedThisSession = ScriptableObject.CreateInstance<IntVariable>();
		session.timeForAdCounter = ScriptableObject.CreateInstance<IntVariable>();
		session.HasShownRateUsPopup = ScriptableObject.CreateInstance<BoolVariable>();
		session.HasShownNotificationPopup = ScriptableObject.CreateInstance<BoolVariable>();
		GameSystemData system = LoadData<GameSystemData>("GameSystemData");
		// DebugContainer comes from its own JSON file and is attached to the system data after
		// that data has been loaded.
		system.debugContainer = LoadData<DebugContainer>("DebugContainer");

		// Order matters: GameSceneUI.Build reads GameManager.CustomAssets, GameEnvironment.Stats
		// and GameConstants.BalancingData, so the manager, constants and game builders must all
		// run before it.
		BuildManager(root.transform, prefabs, session, system);
		BuildConstants(root.transform, prefabs);
		BuildServices(root.transform, session, system);
		BuildAudio(root.transform);
		BuildGame(root.transform, session);
		BuildMenu(root.transform);
		Add<CutSceneEnvironment>(root.transform, "CutSceneEnvironment").environmentType = EnvironmentType.CutScene;
		GameSceneUI.Build(root.transform);

		// Activation wakes the whole tree at once: Awake and OnEnable run now with every reference
		// already wired, and Start follows before the first frame.
		root.SetActive(true);
		return root;
	}

	private static void BuildManager(Transform root, Transform prefabs, GameSessionData session, GameSystemData system)
	{
		// GameManager and its helper controllers share one GameObject; each controller added after
		// it is stored in a GameManager field, except LocalNotificationCtrl, which is only
		// attached.
		GameManager manager = Add<GameManager>(root, "GameManager");
		GameObject go = manager.gameObject;
		go.AddComponent<LocalNotificationCtrl>();
		manager.EventCtrl = go.AddComponent<EventCtrl>();
		manager.CharacterCtrl = go.AddComponent<CharacterCtrl>();
		manager.PlayLeaderboards = go.AddComponent<GameCenterLeaderboards>();
		manager.Session = session;
		manager.gameSystemData = system;

		// The assets object is loaded from JSON, then its material and four sprites are replaced
		// in code, so any values the file gives these fields are overwritten.
		CustomAssetsManager assets = manager.CustomAssets = LoadData<CustomAssetsManager>("CustomAssetsManager");
		assets.UiGrayscale = new Material(Shader.Find("UI/Grayscale"));
		assets.SoundGreen = new Sprite();
		assets.SoundGray = new Sprite();
		assets.MusicGreen = new Sprite();
		assets.MusicGray = new Sprite();
		// PowerupIcons comes from the JSON; each entry present there gets its own fresh icon and
		// background sprite.
		foreach (PowerupIconContainer icon in assets.PowerupIcons)
		{
			icon.icon = new Sprite();
			icon.background = new Sprite();
		}

		// The pool sits away from the rooms and its pigs have no target, so the idle ones touch nothing.
		ActivePrefabsContainer pool = manager.ActivePrefabs = manager.CharacterCtrl.ActivePrefabs = Add<ActivePrefabsContainer>(go.transform, "ActivePrefabs");
		pool.transform.localPosition = new Vector3(0f, -50f, 0f);
		// The container stored on both GameManager and CharacterCtrl holds the single
		// PrefabManager built below, so both read the same templates.
		pool.Prefabs = BuildPrefabs(prefabs);
	}

	/// <summary>
	/// Builds every runtime template under the inactive Prefabs holder and collects them in a new
	/// PrefabManager: characters per theme, Christmas explosion effects, pickups, the cage drop,
	/// death pieces and corner props.
	/// </summary>
	private static PrefabManager BuildPrefabs(Transform prefabs)
	{
		PrefabManager manager = ScriptableObject.CreateInstance<PrefabManager>();
		// The farm, bad and super pigs and the butcher are built once, and the same instances go
		// into both themes; only the stylish slot gets a separate object per theme.
		Character farm = Pig(prefabs, typeof(CharacterFarmPig), CharacterType.FarmPig);
		Character bad = Pig(prefabs, typeof(CharacterBadPig), CharacterType.BadPig);
		Character super = Pig(prefabs, typeof(CharacterSuperPig), CharacterType.SuperPig);
		Character butcher = Butcher(prefabs);
		// Each theme list holds five characters in the order farm, bad, stylish, super, butcher;
		// the Christmas theme puts a CharacterSnowman in the stylish slot, still typed StylishPig.
		manager.CharactersData = new List<CharacterSkinContainer>
		{
			Theme(GameTheme.Standard, farm, bad, Pig(prefabs, typeof(CharacterStylishPig), CharacterType.StylishPig), super, butcher),
			Theme(GameTheme.Christmas, farm, bad, Pig(prefabs, typeof(CharacterSnowman), CharacterType.StylishPig), super, butcher)
		};

		manager.GameEffects = new List<EffectContainer>();
		// Each effect container's name equals its GameObject's name, and each effect holds exactly
		// one ParticleSystem.
		foreach (string name in new[] { "ChristmasExplosionSnowman", "ChristmasExplosionDefault" })
		{
			ParticleEffect effect = Add<ParticleEffect>(prefabs, name, false);
			effect.Particles = new[] { effect.gameObject.AddComponent<ParticleSystem>() };
			manager.GameEffects.Add(new EffectContainer { name = name, effectPrefab = effect });
		}

		manager.CoinPrefab = Piece<ElementCoin>(prefabs, "Coin");
		manager.MagnetPrefab = Piece<ElementMagnet>(prefabs, "Magnet");
		manager.ShieldPrefab = Piece<ElementShield>(prefabs, "Shield");
		manager.CagePrefab = Piece<ElementCage>(prefabs, "Cage");
		manager.CageVisualObjectPrefab = Add<CageDropParent>(prefabs, "CageVisualObject", false).gameObject;
		// The trigger's centre is two units below the cage object, so with a height of 6 it spans
		// from five units below to one above it; it is 3 wide and 3 deep.
		BoxCollider cageDrop = manager.CageVisualObjectPrefab.AddComponent<BoxCollider>();
		cageDrop.isTrigger = true;
		cageDrop.center = new Vector3(0f, -2f, 0f);
		cageDrop.size = new Vector3(3f, 6f, 3f);
		manager.ExitSignPrefab = Child(prefabs, "ExitSign", false);
		manager.DeathMeatPrefab = Add<Rigidbody>(prefabs, "DeathMeat", false).gameObject;
		manager.DeathWurstPrefab = Add<Rigidbody>(prefabs, "DeathWurst", false).gameObject;
		manager.DeathBakonPrefab = Add<Rigidbody>(prefabs, "DeathBakon", false).gameObject;
		manager.ShortRoomProps = new List<GameObject>
		{
			Add<CornerWanted>(prefabs, "CornerShelves", false).gameObject,
			Add<CornerWanted>(prefabs, "CornerBarrels", false).gameObject
		};
		return manager;
	}

	/// <summary>
	/// The params array is copied into a new list, so each theme gets its own list even though the
	/// Character objects in it are shared.
	/// </summary>
	private static CharacterSkinContainer Theme(GameTheme theme, params Character[] characters)
	{
		PrefabContainer container = ScriptableObject.CreateInstance<PrefabContainer>();
		container.Characters = new List<Character>(characters);
		return new CharacterSkinContainer { Type = theme, Prefabs = container };
	}

	/// <summary>
	/// Pickups are inactive templates with a trigger sphere, so contacts are reported as trigger
	/// events rather than collisions.
	/// </summary>
	private static GameObject Piece<T>(Transform prefabs, string name) where T : Element
	{
		GameObject piece = Add<T>(prefabs, name, false).gameObject;
		piece.AddComponent<SphereCollider>().isTrigger = true;
		return piece;
	}

	/// <summary>
	/// The object is named after the component type, e.g. "CharacterFarmPig". The Animator is added
	/// before the character component so that Pig and Butcher can fetch it with GetComponent. The
	/// cast throws if the type does not derive from Character.
	/// </summary>
	private static Character Body(Transform prefabs, System.Type kind, CharacterType type)
	{
		GameObject go = Child(prefabs, kind.Name);
		go.AddComponent<SphereCollider>().isTrigger = true;
		go.AddComponent<Animator>();
		Character character = (Character)go.AddComponent(kind);
		character.Type = type;
		character.VisualParent = Child(go.transform, "Visual");
		character.Shadow = Child(go.transform, "Shadow");
		return character;
	}

	/// <summary>
	/// The cast requires kind to derive from CharacterPlayer.
	/// </summary>
	private static Character Pig(Transform prefabs, System.Type kind, CharacterType type)
	{
		CharacterPlayer pig = (CharacterPlayer)Body(prefabs, kind, type);
		Transform t = pig.transform;
		pig.hasReachedTarget = true;
		// Each AddState call returns the Animator, so the states chain; Purchased and special each
		// carry one OnJumpFinished event timed at their own length, 1.2 and 1.5.
		pig.PigAnimator = pig.GetComponent<Animator>().AddState("Idle", 2.4f, true).AddState("RunningPowerup", 0.5f, true)
			.AddState("Purchased", 1.2f, false, (1.2f, "OnJumpFinished")).AddState("special", 1.5f, false, (1.5f, "OnJumpFinished"))
			.AddState("FallFront", 0.8f).AddState("DeathSwing", 1f);

		// The body renderer lives under Visual rather than on the root, while the status effects
		// below are children of the root.
		Renderer body = Add<SkinnedMeshRenderer>(pig.VisualParent.transform, "Body");
		CharacterMeshMaterialPlayer mesh = pig.MeshMaterialPlayer = pig.gameObject.AddComponent<CharacterMeshMaterialPlayer>();
		mesh.Meshes = new[] { body };
		// The default material is the same instance placed on the body renderer; the fail-glow
		// material is a separate Standard material.
		mesh.DefaultMaterial = body.material = new Material(Shader.Find("Standard"));
		mesh.FailGlowMaterial = new Material(Shader.Find("Standard"));

		pig.Eletricity = Add<Effect>(t, "Eletricity", false);
		pig.Fire = Add<Effect>(t, "Fire", false);
		pig.Magnet = Add<Effect>(t, "Magnet", false);
		pig.Shield = Add<Effect>(t, "Shield", false);
		pig.Frozen = Add<Effect>(t, "Frozen", false);

		// Only the bad pig gets bike parts: a Bike child beside the body, and OnlyPigVisuals
		// listing the body alone, without the bike.
		if (pig is CharacterBadPig biker)
		{
			Child(pig.VisualParent.transform, "Bike");
			biker.OnlyPigVisuals = new[] { body.gameObject };
			biker.BikeAction1Particles = new[] { Child(t, "BikeAction1Left", false), Child(t, "BikeAction1Right", false) };
			biker.BikeAction2Particles = Child(t, "BikeAction2", false);
			biker.BikeSpecialParticles = Child(t, "BikeSpecial", false);
		}
		return pig;
	}

	private static Character Butcher(Transform prefabs)
	{
		CharacterEnemy butcher = (CharacterEnemy)Body(prefabs, typeof(CharacterEnemy), CharacterType.Butcher);
		butcher._Animator = butcher.GetComponent<Animator>().AddState("Run", 0.8f, true).AddState("Catched", 0.8f, true).AddState("Angry", 1.5f, true);
		// FreeHand sits under Visual and holds one inactive held-pig model per player pig type,
		// each stored as a one-element array.
		Transform hand = butcher.FreeHand = Child(butcher.VisualParent.transform, "FreeHand").transform;
		butcher.farmPig = new[] { Child(hand, "FarmPig", false) };
		butcher.badPig = new[] { Child(hand, "BadPig", false) };
		butcher.stylishPig = new[] { Child(hand, "StylishPig", false) };
		butcher.superPig = new[] { Child(hand, "SuperPig", false) };
		return butcher;
	}

	/// <summary>
	/// Gives GameConstants its balancing data from JSON, its floor database from GameSceneRooms
	/// using the same Prefabs holder, a coin curve, and two sets of coin spots.
	/// </summary>
	private static void BuildConstants(Transform root, Transform prefabs)
	{
		GameConstants constants = Add<GameConstants>(root, "GameConstants");
		constants.BalancingData = LoadData<GameBalanceData>("GameBalanceData");
		constants.PrefabDatabase = ScriptableObject.CreateInstance<GamePrefabDatabase>();
		constants.PrefabDatabase.Floors = GameSceneRooms.Floors(prefabs);
		// The curve rises from 0 at time 0 to 1 at 0.5 and falls back to 0 at 1.
		constants.achievementCoinCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));

		constants.CoinSpotParentShort = Child(constants.transform, "CoinSpotsShort").transform;
		// d runs from 0 to 3 and is cast to Direction; with distances of 5 and 8 for each
		// direction, the short parent gets eight spots.
		for (int d = 0; d < 4; d++)
		{
			foreach (float distance in new[] { 5f, 8f })
				CoinSpot(constants.CoinSpotParentShort, (Direction)d, GameUtility.GetTargetPosition(distance, (Direction)d));
		}

		constants.CoinSpotParentLong = Child(constants.transform, "CoinSpotsLong").transform;
		// Long-room spots lie on the X axis: -10 and -3 face Left, and 3 and 10 face Right.
		foreach (float x in new[] { -10f, -3f, 3f, 10f })
			CoinSpot(constants.CoinSpotParentLong, x < 0f ? Direction.Left : Direction.Right, new Vector3(x, 0f, 0f));
	}

	/// <summary>
	/// The position is set after Add has parented the spot, so it is local to the given parent.
	/// </summary>
	private static void CoinSpot(Transform parent, Direction direction, Vector3 position)
	{
		CoinSpot spot = Add<CoinSpot>(parent, "CoinSpot");
		spot.direction = direction;
		spot.transform.localPosition = position;
	}

	private static void BuildServices(Transform root, GameSessionData session, GameSystemData system)
	{
		Camera camera = Add<Camera>(root, "Main Camera");
		camera.isMain = true;
		// 1080 by 1920 gives a fixed portrait aspect of 0.5625.
		camera.aspect = 1080f / 1920f;
		Add<EventSystem>(root, "EventSystem");
		Add<InputCtrl>(root, "InputCtrl");
		Add<StartingAppsCtrl>(root, "StartingApps");

		// The banner, rewarded and interstitial components share this object and are kept in its
		// fields; it gets the same session and system data as GameManager.
		FyberManager fyber = Add<FyberManager>(root, "FyberManager");
		fyber.Session = session;
		fyber.SystemData = system;
		fyber.Banner = fyber.gameObject.AddComponent<FyberBanner>();
		fyber.Rewarded = fyber.gameObject.AddComponent<FyberRewaded>();
		fyber.Interstitial = fyber.gameObject.AddComponent<FyberInterstitial>();
	}

	/// <summary>
	/// Builds five looping music sources under Music, thirteen single sounds directly under
	/// AudioManager, and named groups of variants.
	/// </summary>
	private static void BuildAudio(Transform root)
	{
		AudioManager audio = Add<AudioManager>(root, "AudioManager");
		audio.Music = Child(audio.transform, "Music").transform;
		foreach (string track in new[] { "Gameplay_default", "Gameplay_biker", "Gameplay_christmas", "Character_standard", "Character_christmas" })
			Add<AudioSource>(audio.Music, track).loop = true;

		// The names contain no spaces, so splitting on a space yields exactly the thirteen sound
		// names.
		foreach (string sound in "UIClick GoText Confeti1 Confeti2 IceBlockDrop StarEnding TimerTick1 TimerTick2 TutorialBump TutorialSwipe1 TutorialSwipe2 CoinUi ScorePoints".Split(' '))
			Sound(audio.transform, sound);

		// Each entry reads "Group:Variant,Variant"; for example, "Death:Chop,Snowdie,Burn,Default"
		// becomes a Death child holding four sound objects.
		string[] groups =
		{
			"UI:UI2,UI_christmas", "Death:Chop,Snowdie,Burn,Default", "Swipe:Default,Biker", "PowerupPick:Helmet,Magnet,Ice",
			"GameResult:HighScore,OhNoes", "Special:Biker", "SpecialAnimations:Biker", "CoinCollect:Coin1,Coin2",
			"ButcherVoice:Voice1,Voice2", "ButcherVoiceChristmas:Voice1,Voice2", "AllowNotifsGifts:Gift1"
		};
		foreach (string group in groups)
		{
			// Every entry has exactly one colon, so parts[0] is the group name and parts[1] is the
			// comma list.
			string[] parts = group.Split(':');
			Transform parent = Child(audio.transform, parts[0]).transform;
			foreach (string variant in parts[1].Split(','))
				Sound(parent, variant);
		}
	}

	private static void Sound(Transform parent, string name)
	{
		// Each player gets its own AudioSource on its own GameObject.
		AudioSourcePlayer player = Add<AudioSourcePlayer>(parent, name);
		player.source = player.gameObject.AddComponent<AudioSource>();
	}

	private static void BuildGame(Transform root, GameSessionData session)
	{
		GameEnvironment game = Add<GameEnvironment>(root, "GameEnvironment");
		Transform t = game.transform;
		game.environmentType = EnvironmentType.Game;
		game.Session = session;
		game.RoomParent = Child(t, "RoomParent");
		game.RoomController = Add<RoomCtrl>(t, "RoomController");
		game.RoomCenterPivot = Child(t, "RoomCenterPivot").transform;
		game.RoomStartPosition = Child(t, "RoomStartPosition").transform;
		game.ChristmasMode = Child(t, "ChristmasMode", false);
		game.snowController = Add<GameplaySnowController>(t, "Snow", false);

		game.CameraGame = Add<GameCameraCtrl>(t, "CameraGame");
		game.CameraGame.CameraObj = Child(game.CameraGame.transform, "CameraObj");
		game.CameraGame.shakeTransform = Child(game.CameraGame.CameraObj.transform, "Shake").transform;
		game.GameEffects = Add<GameEffectsCtrl>(t, "GameEffects");
		game.GameEffects.DeathPuff = Add<Animator>(game.GameEffects.transform, "DeathPuff", false).AddState("Puff", 1f);

		// The stats are loaded from JSON, then all seven variables are replaced with new
		// instances; GameSceneUI.Layout later binds the HUD to these same Points and Coins
		// objects.
		ActiveGameStats stats = game.Stats = LoadData<ActiveGameStats>("ActiveGameStats");
		stats.Rooms = ScriptableObject.CreateInstance<IntVariable>();
		stats.Points = ScriptableObject.CreateInstance<IntVariable>();
		stats.Coins = ScriptableObject.CreateInstance<IntVariable>();
		stats.Deaths = ScriptableObject.CreateInstance<IntVariable>();
		stats.RoomTutorialResets = ScriptableObject.CreateInstance<IntVariable>();
		stats.GameTime = ScriptableObject.CreateInstance<FloatVariable>();
		stats.RoomTime = ScriptableObject.CreateInstance<FloatVariable>();
	}

	private static void BuildMenu(Transform root)
	{
		MenuEnvironment menu = Add<MenuEnvironment>(root, "MenuEnvironment");
		Transform t = menu.transform;
		menu.environmentType = EnvironmentType.Menu;
		menu.lookPoint = Child(t, "LookPoint").transform;
		menu.lookPoint.localPosition = new Vector3(0f, 1f, -10f);
		menu.lookPointProfile = Child(t, "LookPointProfile").transform;
		menu.lookPointProfile.localPosition = new Vector3(10f, 1f, -4f);
		menu.Confetti = new[] { Add<ParticleSystem>(t, "ConfettiLeft"), Add<ParticleSystem>(t, "ConfettiRight") };
		menu.DoorsAnimator = Add<Animator>(t, "Doors").AddState("Closed", 1f);
		menu.factoryTexts = Add<FactoryTextsCtrl>(t, "FactoryTexts");
		menu.factoryTexts.NameText = Text(menu.factoryTexts.transform, "Name");
		menu.factoryTexts.DescriptionText = Text(menu.factoryTexts.transform, "Description");

		PlatformRotatorCtrl rotator = menu.PlatformRotator = Add<PlatformRotatorCtrl>(t, "Platforms");
		rotator.PlatformOffset = new Vector3(0f, 0.5f, 0f);
		// places and slots pair by index: FarmPig sits at Bottom, BadPig at Right, StylishPig at
		// Up and SuperPig at Left, each at GetTargetPosition(4, slot). Both arrays must keep the
		// same length, because the loop checks only places.
		CharacterType[] places = { CharacterType.FarmPig, CharacterType.BadPig, CharacterType.StylishPig, CharacterType.SuperPig };
		Direction[] slots = { Direction.Bottom, Direction.Right, Direction.Up, Direction.Left };
		rotator.Platforms = new PlatformCtrl[places.Length];
		for (int i = 0; i < places.Length; i++)
		{
			PlatformCtrl platform = rotator.Platforms[i] = Add<PlatformCtrl>(rotator.transform, "Platform" + places[i]);
			platform.characterForPlace = places[i];
			platform.transform.localPosition = GameUtility.GetTargetPosition(4f, slots[i]);
		}
	}

	/// <summary>
	/// Creates an empty instance of T, names it, and fills it from Data/&lt;name&gt;.json.
	/// </summary>
	public static T LoadData<T>(string name) where T : ScriptableObject
	{
		T asset = ScriptableObject.CreateInstance<T>();
		asset.name = name;
		LoadData(name, asset);
		return asset;
	}

	public static void LoadData(string name, object target)
	{
		// The path is built from the application base directory, so the Data folder must sit next
		// to the program; File.ReadAllText throws if the file is missing.
		string path = Path.Combine(System.AppContext.BaseDirectory, "Data", name + ".json");
		// FromJsonOverwrite writes only the fields present in the JSON, so fields absent from the
		// file keep what the target already held; it also accepts MonoBehaviour targets, as
		// GameSceneUI uses for the achievements popup.
		JsonUtility.FromJsonOverwrite(File.ReadAllText(path), target);
	}

	public static GameObject Child(Transform parent, string name, bool active = true)
	{
		GameObject go = new GameObject(name);
		// Passing false keeps the new object's local position, rotation and scale, so it starts at
		// the parent's origin; the active flag is applied after parenting.
		go.transform.SetParent(parent, false);
		go.SetActive(active);
		return go;
	}

	public static T Add<T>(Transform parent, string name, bool active = true) where T : Component
	{
		// The component goes on a new child with the given name, not on the parent.
		return Child(parent, name, active).AddComponent<T>();
	}

	public static TextMeshProUGUI Text(Transform parent, string name, string text = "", bool active = true)
	{
		TextMeshProUGUI label = Add<TextMeshProUGUI>(parent, name, active);
		label.text = text;
		return label;
	}

	public static Button Button(Transform parent, string name, UnityAction onClick)
	{
		Button button = Add<Button>(parent, name);
		button.onClick.AddListener(onClick);
		return button;
	}
}
