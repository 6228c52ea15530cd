/*
 * Runs one play session of a room-to-room chase. SetupGame resets stats, indexing, rooms, the
 * player character and the enemy, then OnLoadingReadyWithoutTutorial or OnComicsClosed calls
 * OnActualGameStart to enable input. Swipes store a pending direction, Update turns it into a move
 * once the character is centered, and OnCharacterReachedMiddle either advances a step or, when a
 * new room is entered, runs the room-change sequence (score, indexing, doors, speed, tutorial,
 * achievements). Enemy or obstacle hits either continue at once through JustContinue or mark the
 * player caught and hand off to the manager's continue flow three seconds later. The pause flag,
 * ignoreGameplayEvents and characterIsInMiddleAndReadyToMove are shared by all these paths and
 * decide whether input and collisions are acted on.
 */
using UnityEngine;
using System.Collections;

public class GameEnvironment : EnvironmentManagerBase {

	// public variables

	public static GameEnvironment Instance;
	
	[Header("References")]
	public GameObject ChristmasMode;
	
	public GameplaySnowController snowController;

	
	public RoomCtrl RoomController;
	
	[Space(5)]
	public Transform RoomCenterPivot;
	
	
	public Transform RoomStartPosition;												// position of first room segment object

	[Space(5)]
	public GameCameraCtrl CameraGame;

	[Space(5)]
	public GameEffectsCtrl GameEffects;


	[Header("Active game data")]
	public ActiveGameStats Stats;
	public GameSessionData Session;
	/// <summary>
	/// Both indexings are created in Awake and reset to 1 in SetupGame. ActiveGameIndexing is
	/// advanced on each room change and read for speed, camera and first-room checks.
	/// RoomGenerationIndexing only receives the floor from settings and the tutorial flag here.
	/// </summary>
	public ActiveGameRoomIndexing RoomGenerationIndexing;
	public ActiveGameRoomIndexing ActiveGameIndexing;
	public ActiveGameSettings GameSettings;
	[ShowOnlyAttribute]
	public bool gameIsPaused = false;
	/// <summary>
	/// Written by SetObstacleSpeed in the range 0.2 to 2.0 and sent with each death to analytics.
	/// </summary>
	public float obstacleSafePlaceTime = 1.0f;

	/// <summary>
	/// Counts room changes after the enemy has opened a door once; wraps to 0 on every fifth
	/// change, see RunButcherChatLogic.
	/// </summary>
	public int butcherChatIndex = 0;									// butcher/ger ahead message
	/// <summary>
	/// Written by SetButcherSpeed in the range 0.9 to 0.95; in this class it is only sent to
	/// analytics.
	/// </summary>
	public float butcherSpeedMultiplier = 1.0f;
	/// <summary>
	/// Unknown means no move is pending. It is cleared after every move, in SetupGame and in
	/// JustContinue.
	/// </summary>
	public Direction preSelectedDirection = Direction.Unknown;
	public bool HasMovedAfterStop = false;
	/// <summary>
	/// False from SetupGame until OnActualGameStart; OnSwipeEvent drops every swipe while it is
	/// false.
	/// </summary>
	public bool inputEnabled = false;

	[ShowOnlyAttribute]
	public bool _isCought = false;
	public bool tutorialIsActive = false;
	public bool quitToMainScreenAfterTutorial = false;
	/// <summary>
	/// Gates RunButcherChatLogic. It is set by OnButcherOpensDoor and by each real death, and
	/// cleared in SetupGame.
	/// </summary>
	private bool butcherHasOpenedDoorOnce = false;
	/// <summary>
	/// Makes LogGameData count a game once; reset in SetupGame.
	/// </summary>
	private bool gameIsLogged = false;
	/// <summary>
	/// True while the character stands on a step and may take a new move. MoveCharacterToDirection
	/// clears it, and it is set again when a step or room is reached or after a continue.
	/// </summary>
	public bool characterIsInMiddleAndReadyToMove = true;
	public CharacterType _selectedCharacter;
	
	[ShowOnlyAttribute]
	public bool ignoreGameplayEvents = true;								// used for showing update butcher message

	// setters & getters

	public CharacterPlayer CurrentCharacter;
	
	/// <summary>
	/// The getter ORs both flags. For example, with gameIsPaused false and ignoreGameplayEvents
	/// true it reads true, so setting false does not resume play until ignoreGameplayEvents is
	/// cleared. The setter raises the pause event first and stores the value after.
	/// </summary>
	public bool GameIsPaused {
		get { return gameIsPaused || ignoreGameplayEvents; }
		set {
			if (Game.Manager.EventCtrl.GameIsPaused != null) {
				Game.Manager.EventCtrl.GameIsPaused (value);
			}

			gameIsPaused = value;
		}
	}

	/// <summary>
	/// Setting true while the pause popup is open closes it; setting false only stores the value.
	/// </summary>
	public bool isCought {
		get { return _isCought; }
		set {
			// in case potion is used on game over screen (when pause popup would not be open)
			if (value && Game.Popups.GetPopup<PopupPause>().isOpen)
			{
				Game.Popups.ClosePause();
			}
			
			_isCought = value;

		}
	}


	public CharacterType SelectedCharacter {
		// None maps to FarmPig.
		get { return _selectedCharacter == CharacterType.None ? CharacterType.FarmPig : _selectedCharacter; 	}	// an unset selection gives FarmPig (the default character, owned by a new save)
	}
	
	private CharacterEnemy _butcher;
	/// <summary>
	/// Looked up lazily from the character controller and cached. While the lookup gives null, each
	/// access queries again.
	/// </summary>
	public CharacterEnemy Butcher {
		get { 
			if(_butcher == null)
			{
				_butcher = Game.Manager.CharacterCtrl.GetCharacterByType<CharacterEnemy>() as CharacterEnemy;
				return _butcher;
			}
			else
			{
				return _butcher;
			}
		} 
	}


	// engine methods

	protected override void Awake()
	{
		
		if (Instance == null) {
			Instance = this;
		}
		 

		// The environment-change handler is subscribed here and resets points when a game
		// environment starts.
		base.Awake();
		Game.Events.OnEnvironmentChange += OnEnvironmentChanged;
		RoomGenerationIndexing = new ActiveGameRoomIndexing();
		ActiveGameIndexing = new ActiveGameRoomIndexing();
		
		
		GameSettings = new ActiveGameSettings();

		// Goes through the property setter, so the pause event also fires once at startup.
		GameIsPaused = false;
	}

	/// <summary>
	/// Runs each frame only while the current environment is Game and GameIsPaused is false. It
	/// adds game and room time unless the character is caught, then moves the centered character
	/// along a pending direction. Under auto movement or an active special ability it uses the
	/// room's own next direction instead. Last, it restarts an enemy that waits for a powerup to
	/// end once ice block is no longer active.
	/// </summary>
	private void Update () {

		if (Game.Manager.Session.CurrentEnvironment != EnvironmentType.Game)
			return;

		if (GameIsPaused) {
			return;
		}
		
		// Time.deltaTime is scaled, so changes to Time.timeScale also change the recorded game and
		// room times.
		if (CurrentCharacter != null && !CurrentCharacter.isCought)
		{
			Stats.GameTime.Value += Time.deltaTime;
			Stats.RoomTime.Value += Time.deltaTime;
		}


		if (characterIsInMiddleAndReadyToMove)
		{
			// handles swipe freedom after tutorial
			if (ignoreGameplayEvents) {
				return;
			}
			
			// This path overrides any swipe and sets lastDecisionMadeBySuperPower, so an obstacle
			// hit after such a move only disables that obstacle.
			if (GameSettings.AutoBotMovement || Game.HUD.GameHud.SpecialAbility.abilityState == SpecialAbilityState.Active)
			{
				preSelectedDirection = RoomController.PrimaryRoom.NextDirection;
				lastDecisionMadeBySuperPower = true;
				MoveCharacterToDirection(preSelectedDirection);
			}
			else if (preSelectedDirection != Direction.Unknown)
			{
				lastDecisionMadeBySuperPower = false;
				MoveCharacterToDirection(preSelectedDirection);
			}
		}

		// Once ice block ends, an enemy that is waiting is reset and started again on the next
		// frame.
		if(Butcher != null && Butcher.waitForPowerupOff && Game.HUD.GameHud.timerCtrl.activePowerup != PowerupType.IceBlock)
		{
			Butcher.Reset();
			Butcher.SetupRun();
		}

	}
		
		
	// game beginning

	public void SetupGame()
	{

		// Order matters. Indexing and stats are reset first, SetFirstRooms places the rooms before
		// the character is put at step 0 of PrimaryRoom, and speeds are set last from the indexing
		// that was just reset.
		RoomGenerationIndexing.Reset(1);
		ActiveGameIndexing.Reset(1);
		Stats.Reset();

		// The Christmas theme turns on both the themed object and the snow; any other theme turns
		// both off.
		ChristmasMode.SetActive(Session.gameTheme == GameTheme.Christmas);
		snowController.ToggleSnow(Session.gameTheme == GameTheme.Christmas);

		RoomGenerationIndexing.floorIndexing = GameSettings.floorId;
		
		Game.Manager.ActivePrefabs.ReturnTheMeat();
		Game.Manager.ActivePrefabs.GetCageDrop().gameObject.SetActive(false);
		

		// Until the game has been opened once, every run starts as the tutorial with the banner
		// hidden.
		if (!Game.Manager.Data.GameIsOpenedBefore)
		{
			tutorialIsActive = true;
			RoomGenerationIndexing.isTutorialIndexing = true;
			Game.Manager.AnalyticsCtrl.LogTutorialStarted();
			FyberManager.Instance.Banner.SetBannerState(false);
		}
		else
		{
			FyberManager.Instance.Banner.SetBannerState(true);
			tutorialIsActive = false;
		}
		
		
		// Looks up the object for SelectedCharacter, so an unset selection plays FarmPig.
		// SetupCharacter then parents it under RoomParent at step 0 of the first room.
		CurrentCharacter = Game.Manager.CharacterCtrl.GetCharacterByType(SelectedCharacter) as CharacterPlayer;
		RoomController.SetFirstRooms();
		CurrentCharacter.SetupCharacter(RoomParent.transform, RoomController.PrimaryRoom.GetTargetStepPosition(0));
		CurrentCharacter.ResetAnimator();
		CurrentCharacter.ActivateShadow();
		
		CurrentCharacter.VisualParent.transform.localScale = new Vector3(CharacterPlayer.smallScale, CharacterPlayer.smallScale, CharacterPlayer.smallScale);		// ads minigame reset
		CurrentCharacter.ActivateVisual();

		CurrentCharacter.UnsetTarget();
		// The target is the current room and its current step, so the first arrival counts as a
		// sub-step, not a room change.
		CurrentCharacter.SetTarget(RoomController.PrimaryRoom, RoomController.PrimaryRoom, RoomController.PrimaryRoom.roomStep, RoomController.PrimaryRoom.GetTargetStepPosition(0), true, true);

		// moved here to allow butcher behaviour changes after open comics/transition popup in/out
		{
			Butcher.Reset();
			Butcher.SetupRun();

		}

		// These assignments come after SetupRun, so they are the values in effect when setup
		// finishes.
		Butcher.isRunning = false;
		Butcher.specialSlowMode = false;
		Butcher.coughtPig = true;

		Game.Manager.Session.AddToPlayedGames();
		
		


		// Only CharacterStylishPig shows the double-coin indicator, and only CharacterBadPig gets
		// the special ability button.
		Game.HUD.GameHud.gameCoins.ToggleDoubleIndicator(CurrentCharacter is CharacterStylishPig);
		Game.HUD.GameHud.timerCtrl.Reset();
		Game.HUD.GameHud.SetAlphaSlowly(1.0f);
		Game.HUD.GameHud.SpecialAbility.ToggleAvailability(CurrentCharacter is CharacterBadPig);
		Game.HUD.GameHud.SpecialAbility.Reset();


		Session.GameMusicState = true;
		Session.GameSoundState = true;
		Game.Manager.UpdateMusic();
		Game.Manager.UpdateSound();
		

		// Per-game flags go back to their start values so nothing carries over from the previous
		// run.
		preSelectedDirection = Direction.Unknown;
		butcherChatIndex = 0;
		gameIsCompleted = false;
		HasMovedAfterStop = false;
		butcherHasOpenedDoorOnce = false;
		gameIsLogged = false;
		
		
		CameraGame.SetDefaultTargetZoom();
		CameraGame.SetFollowCharacter();


		// Input stays off until OnActualGameStart, so swipes made during comics or loading are
		// ignored.
		Time.timeScale = 1;
		characterIsInMiddleAndReadyToMove = true;
		inputEnabled = false;




		// Both calls set the enemy speed from the same indexing. IncreaseSpeed runs second, so the
		// obstacle time finally comes from the current stage and floor, not from stage (1,1).
		ResetSpeed();
		IncreaseSpeed();
	}


	/// <summary>
	/// Start path when no comics are shown; it turns the banner on and starts play.
	/// </summary>
	public void OnLoadingReadyWithoutTutorial()
	{
		FyberManager.Instance.Banner.SetBannerState(true);
		OnActualGameStart();
	}



	/// <summary>
	/// Start path after the comics close. In the tutorial, while the first room is still active,
	/// the enemy is restarted in special slow mode before play begins.
	/// </summary>
	public void OnComicsClosed()
	{
		Game.Audio.ToggleBackgroundVolumeLevel(true);
		Game.HUD.GameHud.tutorialCtrl.TryShowTutorial();

		if (tutorialIsActive && ActiveGameIndexing.totalRoomNumber == 1)
		{
			
			Butcher.Reset();
			Butcher.SetupRun();
			Butcher.specialSlowMode = true;
			
		}
		OnActualGameStart();
	}
		


	// MAIN GAME LOGIC

	void OnActualGameStart()
	{
		
		// setup
		ManageDoors();
		// Obstacles are switched on in the current room and in the prepared next room at the same
		// time.
		RoomController.PrimaryRoom.ActivateObstacles();
		RoomController.SecondaryRoom.ActivateObstacles();
		

		Game.HUD.GameHud.gameNotifications.DoGoAniamtion();
		Game.HUD.GameHud.chatCtrl.ShowStartMessage();

	
		// Clearing pause, caught and ignoreGameplayEvents here is what lets Update, swipes and
		// collision handlers act.
		Game.EnvironmentGame.GameIsPaused = false;
	
		inputEnabled = true;
		isCought = false;
		ignoreGameplayEvents = false;
		Game.Manager.AnalyticsCtrl.LogLevelStart();
	}
	
	/// <summary>
	/// In a long room, and in a short room during the tutorial, only the room's NextDirection is
	/// stored. Otherwise any direction is stored and the latest swipe wins. A wrong direction still
	/// moves the character, but it does not open doors early.
	/// </summary>
	public override void OnSwipeEvent (Direction direction) {
		
		if (!inputEnabled)
			return;

		if (RoomController.PrimaryRoom is RoomLong)
		{
			if (direction == RoomController.PrimaryRoom.NextDirection) 							// only accept first swiped direction
				preSelectedDirection = direction;				
		}
		else
		{	
				if (Game.HUD.GameHud.tutorialCtrl.tutorialIsActive)
				{
					// is on obstacle tower tutorial
					if (direction == RoomController.PrimaryRoom.NextDirection) {
						preSelectedDirection = direction;
					}
				}
				else
				{
					preSelectedDirection = direction;
				}
		}
		
	}


	// setup Game

	void OnEnvironmentChanged (EnvironmentType type) {
		// for Pause
		if (type == EnvironmentType.Game) {
			// reset points to 0 on every new game
			Stats.Points.Value = 0;
			GameIsPaused = false;
		}
		else if (type == EnvironmentType.Menu) {
			GameIsPaused = false;
		}
	}


	// detect character collides with next room

	private bool IsFirstRoomInGame()
	{
		// True only when floor, room and stage indices are all 1.
		if (ActiveGameIndexing.floorIndexing == 1 && ActiveGameIndexing.roomIndexing == 1 && ActiveGameIndexing.stageIndexing == 1) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Called when the character reaches its target, and decides among three cases. If the target
	/// room differs from PrimaryRoom, the room-change sequence runs: the room is counted while the
	/// old room is still primary, HandleRooms swaps the rooms, the new room is prepared and room
	/// data is cleared. If the target is the current step, the character is re-centering after a
	/// catch. Otherwise a sub-step has finished, so the step index advances.
	/// </summary>
	public void OnCharacterReachedMiddle() {
		bool isFirstRoomInGame = IsFirstRoomInGame();

		if (RoomController.IsDifferentRoom(RoomController.PrimaryRoom, CurrentCharacter.movementTargetRoom))			// changes to next room
		{
			OnChangingRoomsBefore();
			
			RoomController.HandleRooms();

			OnChangingRoomsAfter();
			OnResetRoomData();
			return;
		}

		if (isFirstRoomInGame)
		{
			// Tutorial hints are offered in the first room only while fewer than three rooms have
			// been passed.
			if (tutorialIsActive && Stats.Rooms.Value < 3)
			{
				Game.HUD.GameHud.tutorialCtrl.TryShowTutorial();
			}
		}

		if (RoomController.IsSameStep(RoomController.PrimaryRoom, CurrentCharacter.movementTargetRoom, CurrentCharacter.movementTargetStep))		// center after cought
		{
			CheckPowerupStates();
			characterIsInMiddleAndReadyToMove = true;
		}
		
		else {		// finished sub step movement (like first play in game)
			
			// autobot trigger 
			{
				// The enemy is started if idle; otherwise the character's current position is
				// added to its route.
				if (GameSettings.HasButcher)
				{
					
					if (!Butcher.isRunning)
					{
						Butcher.SetupRun();
					}
					else
					{
						Butcher.AddRoutePoint(CurrentCharacter.transform.position);
					}
					
				}
				
			}
			
			characterIsInMiddleAndReadyToMove = true;
			// roomStep counts steps already reached, so it moves up only after the character
			// arrives.
			RoomController.PrimaryRoom.roomStep++;
			
			
			// On the last room of the last stage in a floor, reaching step 2 zooms to the exit,
			// turns on the floor-finish colliders and slows the enemy.
			if (ActiveGameIndexing.stageIndexing == ActiveGameRoomIndexing.StagesInFloor && ActiveGameIndexing.roomIndexing == ActiveGameRoomIndexing.RoomsInStage && RoomController.PrimaryRoom.roomStep == 2)
			{
				CameraGame.SetExitZoom();
				RoomController.PrimaryRoom.ActivateFloorFinishColliders();
				Butcher.specialSlowMode = true;
			}
		}
	}
	
	/// <summary>
	/// With Magnet active in a short room, every coin still in the room is collected. ToArray
	/// copies the list because OnCoinCollected removes coins from it during the loop.
	/// </summary>
	private void CheckPowerupStates()
	{
		if (Game.HUD.GameHud.timerCtrl.activePowerup == PowerupType.Magnet && RoomController.PrimaryRoom is RoomShort)
		{
			var coins = RoomController.PrimaryRoom.Coins.ToArray();
			foreach (var coin in coins)
			{
				OnCoinCollected(coin, true);
			}
		}
	}
	
	/// <summary>
	/// Same sweep while the special ability is active, in any room type.
	/// </summary>
	private void CheckBoostStates()
	{
		if (Game.HUD.GameHud.SpecialAbility.abilityState == SpecialAbilityState.Active)
		{
			var coins = RoomController.PrimaryRoom.Coins.ToArray();

			foreach (var coin in coins)
			{
				OnCoinCollected(coin, true);
			}
		}
	}

	// main logic (opening doors, increasing speed)
	// called in different actions

	// before reseting rooms to keep reference to previous room
	private void OnChangingRoomsBefore()
	{
		// Runs before HandleRooms. For example, after the third room change Rooms is 3 and the
		// room score has added 300 points.
		Stats.Rooms.Value++;
		Stats.Points.Value += 100;										// every room currently gets the same
		ActiveGameIndexing.IncreaseIndex();
		
	}
	/// <summary>
	/// Prepares the room just entered: its step, the next room's obstacles and door shake, then
	/// doors, speed from the new indexing, chat and achievements. Enemy and tutorial state are
	/// handled last.
	/// </summary>
	private void OnChangingRoomsAfter()
	{
		RoomController.PrimaryRoom.roomStep++;
		RoomController.SecondaryRoom.ActivateObstacles();

		if (RoomController.SecondaryRoom is RoomShort)
		(RoomController.SecondaryRoom as RoomShort).ShakeDoors();

		// powerup/cage
		Game.Manager.ActivePrefabs.GetCageDrop().gameObject.SetActive(false);

		ManageDoors();
		IncreaseSpeed();
		RunButcherChatLogic();
		CheckIfAchievementCompleted();
		

		// Runs before OnResetRoomData, so the logged RoomTime and resets belong to the room just
		// left.
		OnTutorialCheck();


		// Entering the first room of a stage undoes the exit zoom set at the end of the previous
		// floor.
		if (ActiveGameIndexing.stageIndexing == 1 && ActiveGameIndexing.roomIndexing == 1 && RoomController.PrimaryRoom.roomStep > 0)
		{
			CameraGame.SetDefaultTargetZoom();
		}


		characterIsInMiddleAndReadyToMove = true;
		CheckPowerupStates();
		CheckBoostStates();

		if (GameSettings.HasButcher)
		{
			
			if (!Butcher.isRunning)
			{
				Butcher.SetupRun(); 
			}else
			{
				Butcher.AddRoutePoint(CurrentCharacter.transform.position);
			}
		}

		// In the tutorial, rooms 1 and 2 keep the enemy slow and show hints, and rooms 3 to 5
		// deactivate it. At room 6 OnTutorialCheck has already ended the tutorial, so neither
		// branch runs.
		if (tutorialIsActive && Stats.Rooms.Value < 3)
		{
			Butcher.specialSlowMode = true;
			Game.HUD.GameHud.tutorialCtrl.TryShowTutorial();
		}




		if (tutorialIsActive && Stats.Rooms.Value >= 3 && Stats.Rooms.Value <= 5)
		{
			Butcher.Deactivate();
		}
	}

	public void OnResetRoomData()
	{
		Stats.RoomTime.Value = 0;
		Stats.RoomTutorialResets.Value = 0;
	}

	/// <summary>
	/// During the tutorial it logs analytics for room counts 1 to 6; counts 3 and 4 also show
	/// obstacle messages. Count 6 ends the tutorial, marks the game as opened before, asks to
	/// return to the main screen and turns the banner on.
	/// </summary>
	void OnTutorialCheck()
	{
		if (tutorialIsActive)
		{
			switch (Stats.Rooms.Value)
			{
				case 1:
					Game.Manager.AnalyticsCtrl.LogTutorial(1, (int)Stats.RoomTime.Value, Stats.RoomTutorialResets.Value);
					break;
				case 2:
					Game.Manager.AnalyticsCtrl.LogTutorial(2, (int)Stats.RoomTime.Value, Stats.RoomTutorialResets.Value);
					break;
				case 3:
					Game.HUD.GameHud.chatCtrl.ShowObstacleMessage();
					Game.Manager.AnalyticsCtrl.LogTutorial(3, (int)Stats.RoomTime.Value, Stats.RoomTutorialResets.Value);
					break;
				case 4:
					Game.HUD.GameHud.chatCtrl.ShowObstacleDefeatedMessage();
					Game.Manager.AnalyticsCtrl.LogTutorial(4, (int)Stats.RoomTime.Value, Stats.RoomTutorialResets.Value);
					break;
				case 5:
					Game.Manager.AnalyticsCtrl.LogTutorial(5, (int)Stats.RoomTime.Value, Stats.RoomTutorialResets.Value);
					break;
				case 6:
					tutorialIsActive = false;
					quitToMainScreenAfterTutorial = true;
					Game.Manager.Data.GameIsOpenedBefore = true;			// fix for restriction that menu is always visible
					Game.Manager.AnalyticsCtrl.LogTutorial(6, (int)Stats.RoomTime.Value, Stats.RoomTutorialResets.Value);
					FyberManager.Instance.Banner.SetBannerState(true);
					break;
			}
			
			
			
		}
	}

	/// <summary>
	/// Closes the doors behind the character and prepares the next room. With CharacterBadPig's
	/// ability active the next doors open at once; otherwise they open after 0.4 s, or sooner
	/// through OnWalkedToRightDirection. The flag is cleared first so the early path can fire once.
	/// </summary>
	void ManageDoors()
	{
		RoomController.PrimaryRoom.ClosePreviousDoorsOnWalkIn();
		RoomController.SecondaryRoom.ManageDoorsOnPrepare();

		doorsOpenedInMainRoom = false;
		
		// character feature used
		if (CurrentCharacter is CharacterBadPig && Game.HUD.GameHud.SpecialAbility.abilityState == SpecialAbilityState.Active)							// special case for biker
		{
			OpenNextDoorsNow();
		}
		
		// character not used
		else																									
		{
			doorOpeningCoroutine = StartCoroutine(DelayedOpen());
		}
	}
	
	
	
	/// <summary>
	/// Acts only while the delayed open is still pending. The handle is not cleared, so
	/// doorsOpenedInMainRoom is what stops a second early open.
	/// </summary>
	void OnWalkedToRightDirection()
	{
		if (doorOpeningCoroutine != null && !doorsOpenedInMainRoom)
		{
			StopCoroutine(doorOpeningCoroutine);
			OpenNextDoorsNow();
		}
	}
	
	/// <summary>
	/// Records whether the last move was chosen by auto movement or the ability rather than by a
	/// swipe.
	/// </summary>
	bool lastDecisionMadeBySuperPower;
	bool doorsOpenedInMainRoom;
	Coroutine doorOpeningCoroutine;
	
	IEnumerator DelayedOpen()
	{
		yield return new WaitForSeconds(.4f);			// delay so that character first runs to next door
	
		OpenNextDoorsNow();
	}

	void OpenNextDoorsNow()
	{
		// Set before opening so a later OnWalkedToRightDirection does nothing.
		doorsOpenedInMainRoom = true;
		RoomController.PrimaryRoom.OpenNextDoorsOnWalkIn();
		
		if (RoomController.PrimaryRoom is RoomShort)
		(RoomController.PrimaryRoom as RoomShort).StopShake();
	}



	// react to events

	void MoveCharacterToDirection (Direction dir) {
		
		// safety if event is triggered delayed
		if (!characterIsInMiddleAndReadyToMove)
		{
			return;
		}

		// In a short room only the matching direction hides the hint, opens doors early and sets
		// HasMovedAfterStop; in a long room any move sets it.
		if (RoomController.PrimaryRoom is RoomShort)
		{
			
			if (dir == RoomController.PrimaryRoom.NextDirection)
			{
				Game.HUD.GameHud.tutorialCtrl.HideTutorial();
				OnWalkedToRightDirection();

				HasMovedAfterStop = true;
				
				
			}
		}
		else
		{
			HasMovedAfterStop = true;
		}


		// CharacterBadPig plays its own swipe sound, and none while its ability is active.
		if (CurrentCharacter is CharacterBadPig)			// calm sound prepared for boost
		{
			if (Game.HUD.GameHud.SpecialAbility.abilityState != SpecialAbilityState.Active)
			Game.Audio.PlayAudio("Swipe", "Biker");
		}
		else
		{
			Game.Audio.PlayAudio("Swipe", "Default");
		}

		// Cleared before the target is set so a second call in the same frame returns at the
		// guard.
		characterIsInMiddleAndReadyToMove = false;

		// Each branch measures the distance to the next step position and sets the target to the
		// current position plus GameUtility.GetTargetPosition for that distance and the chosen
		// direction. The character therefore covers that distance along the swiped direction.
		Vector3 targetPosition = Vector3.zero;
		// set target
		if (RoomController.PrimaryRoom is RoomLong)
		{
			
			// In a long room, step 1 leads to step 2 of the same room, and step 2 leads into step
			// 0 of the next room.
			if (RoomController.PrimaryRoom.roomStep == 1)					// upper half of current room	
			{	
				Vector3 pos = RoomController.PrimaryRoom.GetTargetStepPosition (1);
				float distance = Vector3.Distance (CurrentCharacter.transform.position, pos);
					
				targetPosition = GameUtility.GetTargetPosition (distance, dir) + CurrentCharacter.transform.position;
		
				CurrentCharacter.SetTarget (RoomController.PrimaryRoom, RoomController.PrimaryRoom, RoomController.PrimaryRoom.roomStep+1, targetPosition, true, true);				// _targetStepIndex
			}
			else if (RoomController.PrimaryRoom.roomStep == 2)				// lower half of secondary room
			{
				if (RoomController.SecondaryRoom is RoomLong)				// not yet implemented
				{
					Debug.LogError("Not implemented");
				}
				else
				{
					Vector3 pos = RoomController.SecondaryRoom.GetTargetStepPosition (0);
					float distance = Vector3.Distance (CurrentCharacter.transform.position, pos);

					targetPosition = GameUtility.GetTargetPosition (distance, dir) + CurrentCharacter.transform.position;
					
					CurrentCharacter.SetTarget (RoomController.PrimaryRoom, RoomController.SecondaryRoom, RoomController.SecondaryRoom.roomStep, targetPosition, true, true);			// _targetStepIndex
				}
			}
		}
		else
		{			
			// From a short room into a long one, a target is set only while the next room's step
			// is still 0.
			if (RoomController.SecondaryRoom is RoomLong)				// move on to upper half of secondary room
			{
				if (RoomController.SecondaryRoom.roomStep == 0)						// upper half of current room	
				{	
					Vector3 pos = RoomController.SecondaryRoom.GetTargetStepPosition (0);
					float distance = Vector3.Distance (CurrentCharacter.transform.position, pos);
						
					targetPosition = GameUtility.GetTargetPosition (distance, dir) + CurrentCharacter.transform.position;
			
					CurrentCharacter.SetTarget (RoomController.PrimaryRoom, RoomController.SecondaryRoom, RoomController.SecondaryRoom.roomStep, targetPosition, true, true);														// _targetStepIndex
				}
			}
			else
			{
				Vector3 pos = RoomController.SecondaryRoom.GetTargetStepPosition (0);
				float distance = Vector3.Distance (CurrentCharacter.transform.position, pos);
				targetPosition = GameUtility.GetTargetPosition (distance, dir) + CurrentCharacter.transform.position;
					
				CurrentCharacter.SetTarget (RoomController.PrimaryRoom, RoomController.SecondaryRoom, RoomController.SecondaryRoom.roomStep, targetPosition, true, true);											// _targetStepIndex
			}
		}

		preSelectedDirection = Direction.Unknown;
	}

	public void CollidedWithSomething()
	{
	}


	/// <summary>
	/// Ignored while the character is already caught or gameplay events are ignored. Tutorial rooms
	/// 0 to 6, god mode and the active ability all continue at once with the enemy reactivated.
	/// Otherwise it is a death: Deaths goes up, the camera follows the enemy, the character is
	/// caught, and OnCatchedFail runs 3 s later.
	/// </summary>
	public void OnPlayerCatchedByButcher (WorldObject collider) {
	
		if (!CurrentCharacter.isCought)
		{
			// safety during auto resets (swipe)
			if (ignoreGameplayEvents)
			{
				return;
			}
			

			HasMovedAfterStop = false;

			// one tutorial step
			if(tutorialIsActive && Stats.Rooms.Value >= 0 && Stats.Rooms.Value <= 6)
			{
				Stats.RoomTutorialResets.Value++;
				JustContinue(true);
				return;
			}
			
		   // continue without loosing heart when godmode or ignore butcher feature is enables
		   if (GameSettings.GodMode || Game.HUD.GameHud.SpecialAbility.abilityState == SpecialAbilityState.Active)
		   {
			   JustContinue(true);
			   return;
		   }
		   
		   
		   
			// otherwise move on as normal
			Stats.Deaths.Value++;
			Stats.ReasonForDeath = collider.GetDeathReason();

			CameraGame.SetFailZoom();
			CameraGame.SetFollowButcher();
			

			// do death animation
			butcherHasOpenedDoorOnce = true;
			CurrentCharacter.isCought = true;
			isCought = true; 
			

			CurrentCharacter.PlayDeathAnimation (collider);
			Game.HUD.GameHud.chatCtrl.ShowCatchedByButcher();
			
			Game.Audio.PlayAudio("Death", "Default");

			LeanTween.delayedCall(3f, OnCatchedFail);
			Game.HUD.GameHud.timerCtrl.Reset();
			
			// analytics
			Game.Manager.AnalyticsCtrl.LogDeath(Butcher.GetDeathReason(), obstacleSafePlaceTime, butcherSpeedMultiplier, Stats.Rooms.Value);
			
		}
	}

	/// <summary>
	/// Same gate as the enemy catch, but ReasonForDeath is stored even when play continues. God
	/// mode, auto movement, the active ability or a move made by those only disable this obstacle.
	/// Shield is used up the same way. Otherwise the enemy stops and it is a death, with the camera
	/// left on the character.
	/// </summary>
	public void OnPlayerCatchedByObstacle (WorldObject collider) {
		

		if (!CurrentCharacter.isCought)
		{
			// safety during auto resets (swipe)
			if (ignoreGameplayEvents)
			{
				return;
			}
			
			
			HasMovedAfterStop = false;

			Stats.ReasonForDeath = collider.GetDeathReason();
			
			if(tutorialIsActive && Stats.Rooms.Value >= 0 && Stats.Rooms.Value <= 6)
			{
				Stats.RoomTutorialResets.Value++;
				JustContinue(false);
				return;
			}
			
			
			// continue without loosing heart when godmode or ignore butcher feature is enables
			if (GameSettings.GodMode || GameSettings.AutoBotMovement || Game.HUD.GameHud.SpecialAbility.abilityState == SpecialAbilityState.Active || lastDecisionMadeBySuperPower)
			{
				(collider as Obstacle).HasCollisionEnabled = false;
				
				return;
			}

			// feature can be used by calm player as well
			if(Game.HUD.GameHud.timerCtrl.activePowerup == PowerupType.Shield)
			{
				Game.HUD.GameHud.timerCtrl.EndPowerup();
				(collider as Obstacle).HasCollisionEnabled = false;
				
				
				
				return;
			}


			Butcher.StopAndBeAngry();
			
			// otherwise move on as normal
			Stats.Deaths.Value++;

			CameraGame.SetFailZoom();


			// do death animation 
			butcherHasOpenedDoorOnce = true;
			isCought = true;
			CurrentCharacter.isCought = true;
			CurrentCharacter.PlayDeathAnimation (collider);
			Game.HUD.GameHud.chatCtrl.ShowCatchedByObstacle();

			// analytics
			Game.Manager.AnalyticsCtrl.LogDeath(collider.GetDeathReason(), obstacleSafePlaceTime, butcherSpeedMultiplier, Stats.Rooms.Value);

		   	LeanTween.delayedCall(3f, OnCatchedFail);		// starts Continue Logic later
		}
		
	}

	/// <summary>
	/// Pauses play, then asks the manager to continue with the current death count.
	/// </summary>
	public void OnCatchedFail()
	{
		// freeze while continue dialog/notification is open
		Game.EnvironmentGame.GameIsPaused = true;
		
		Debug.Log ("GameEnvironment/OnCatchedFail");
		Game.Manager.TryContinueGame(Stats.Deaths.Value);
		
	}


	// mostly in case of player kill
	bool gameIsCompleted = false;
	/// <summary>
	/// Runs once per game, guarded by gameIsCompleted, which SetupGame clears. It sets
	/// ignoreGameplayEvents first so moves and collisions stop, passes the final totals to the
	/// manager and logs the game.
	/// </summary>
	public void CompleteGame (bool quitToMainScreen = false, bool isFromAppQuit = false) {

		if (!gameIsCompleted)
		{
			ignoreGameplayEvents = true;
			gameIsCompleted = true;
			
			
			Debug.Log("Compelting game");
			
			Game.Manager.CompleteGame(Stats.Points.Value, Stats.Rooms.Value, Stats.Coins.Value, quitToMainScreen);

			LogGameData(isFromAppQuit);
			
			
		}
	}

	/// <summary>
	/// isCollected stops a coin from being counted twice, for example by a magnet sweep and a
	/// touch. With checkDistance the collect animation gets the real distance to the character,
	/// otherwise 0.
	/// </summary>
	public void OnCoinCollected (WorldObject collider, bool checkDistance) {
		ElementCoin coin = collider as ElementCoin;

		if (!coin.isCollected) {

			Stats.Coins.Value++;
			
			CheckIfAchievementCompleted();

			coin.isCollected = true;

			Game.Audio.PlayAudio("CoinCollect");		
			coin.parent.Coins.Remove(coin);
			
			
			float distance;
			if (checkDistance)					
				distance =	Vector3.Distance (CurrentCharacter.transform.position, coin.transform.position);
			else
				distance = 0.0f;

			coin.Collect(CurrentCharacter.transform, coin.transform.position, distance, 0f);
		
		}
	}



	/// <summary>
	/// Starts the Shield powerup and hides the pickup object.
	/// </summary>
	public void OnShieldCollected (WorldObject collider) {
		ElementShield shield = collider as ElementShield;

		Game.HUD.GameHud.timerCtrl.StartPowerup(PowerupType.Shield);
		
		shield.gameObject.SetActive(false);		

		Game.Audio.PlayAudio("PowerupPick", "Helmet");
		
	}

	public void OnMagnetCollected (WorldObject collider) {
		
		ElementMagnet magnet = collider as ElementMagnet;

		Game.HUD.GameHud.timerCtrl.StartPowerup(PowerupType.Magnet);

		
		magnet.gameObject.SetActive(false);
		
		Game.Audio.PlayAudio("PowerupPick", "Magnet");
	}
	
	public void StopButcher()
	{
		Game.HUD.GameHud.chatCtrl.ShowWhoDidThis();
		Butcher.FreezePosition();
	}

	/// <summary>
	/// Starts ice block, then reuses the single cage drop. It is reset and hidden, parented to
	/// PrimaryRoom and placed at the obstacle position for the room's PreviousDirection, raised to
	/// y = 4, then shown again. The drop sound follows 0.25 s later.
	/// </summary>
	public void OnCageCollected(WorldObject collider)
	{
		collider.gameObject.SetActive(false);
		Game.HUD.GameHud.timerCtrl.StartPowerup(PowerupType.IceBlock);
		Game.HUD.GameHud.gameNotifications.PowerupActivated(PowerupType.IceBlock);
		
		GameObject cage = Game.Manager.ActivePrefabs.GetCageDrop();
		cage.GetComponent<CageDropParent>().coughtSomething = false;
		cage.SetActive(false);
		cage.transform.SetParent(RoomController.PrimaryRoom.transform);
		cage.transform.position = Vector3.zero;
		
		Vector3 startPositionLocal = GameUtility.GetObstaclePositionByDirection(RoomController.PrimaryRoom.PreviousDirection);
		startPositionLocal.y = 4;
		cage.transform.localPosition = startPositionLocal;
		cage.SetActive(true);


		Game.Audio.PlayAudio("PowerupPick", "Ice");
		LeanTween.delayedCall(.25f, () =>
		{
			Game.Audio.PlayIceBlockDrop();
		});

	}

	// debug
	// setup by powerup states
	public void ToggleEffectsBasedOnState()
	{
		var character = CurrentCharacter;
		
		// Magnet and Shield each show only their own effect, and any other powerup, ice block
		// included, shows neither. The cage drop is hidden in every case.
		switch (Game.HUD.GameHud.timerCtrl.activePowerup)
		{
			case PowerupType.Magnet:
			character.ActivateMagnetEffect();
					character.DisableShieldEffect();
				Game.Manager.ActivePrefabs.GetCageDrop().SetActive(false);
					break;
			case PowerupType.Shield:
				character.ActivateShieldEffect();
				character.DisableMagnetEffect();
				Game.Manager.ActivePrefabs.GetCageDrop().SetActive(false);
				break;
			
			case PowerupType.None:
			default:
				character.DisableMagnetEffect();
				character.DisableShieldEffect();
				Game.Manager.ActivePrefabs.GetCageDrop().SetActive(false);
				break;	
		}
	}
	
	// debug
	public void ToggleEffectsOff()
	{
		CurrentCharacter.DisableMagnetEffect();
		CurrentCharacter.DisableShieldEffect();
	}

	/// <summary>
	/// After the enemy has opened a door, and outside the tutorial, every fifth call shows the
	/// chase message. For example, starting from 0, calls 1 to 4 only count and call 5 shows it and
	/// wraps to 0.
	/// </summary>
	public void RunButcherChatLogic()
	{
		// also called when rooms was the first of level
		if (!butcherHasOpenedDoorOnce)
			return;
		
		if (tutorialIsActive)
			return;

		butcherChatIndex ++;
		
		if (butcherChatIndex >= 5)
		{
			Game.HUD.GameHud.chatCtrl.ShowWhileCatch();
			butcherChatIndex = 0;
		}
		
		
	}



	// continue on death events
	public void ContinueGame()
	{
		Game.HUD.GameHud.gameNotifications.DoGoAniamtion();
		JustContinue();
	}

	/// <summary>
	/// Resumes play after a catch. It unpauses, clears both caught flags, picks the exit or default
	/// zoom and resets the enemy and powerups. In the tutorial the character glides back and
	/// OnSlowCenteringFinished later marks it ready. Outside the tutorial it is placed at once and
	/// is ready immediately. Passing true also restarts the enemy, unless tutorial rooms 3 to 5
	/// keep it deactivated.
	/// </summary>
	void JustContinue(bool reactivateButcher = false)
	{			                           
		Debug.Log ("2");
		GameIsPaused = false;
		isCought = false;
		ignoreGameplayEvents = false;
		
		Time.timeScale = 1;

		if (ActiveGameIndexing.stageIndexing == ActiveGameRoomIndexing.StagesInFloor && ActiveGameIndexing.roomIndexing == ActiveGameRoomIndexing.RoomsInStage && RoomController.PrimaryRoom.roomStep == 2)
		{
			CameraGame.SetExitZoom();
			RoomController.PrimaryRoom.ActivateFloorFinishColliders();
		}
		else
		{
			CameraGame.SetDefaultTargetZoom();
		}
		

		Butcher.Reset();
		
		if (tutorialIsActive) 
		{
			Vector3 deathPosition = CurrentCharacter.transform.position;
				deathPosition.y += 2.5f; // height
			GameEffects.PlayDeathPuff(deathPosition);
		}
		else
		{
			Butcher.specialSlowMode = false;
		}

        if (tutorialIsActive && Stats.Rooms.Value >= 3 && Stats.Rooms.Value <= 5)
		{
			Butcher.Deactivate();
		}
		else if (reactivateButcher && GameSettings.HasButcher)
		{
			
			if (!Butcher.isRunning)
			{
				Butcher.SetupRun(); 
			}else
			{
				Butcher.AddRoutePoint(CurrentCharacter.transform.position);
			}
		}


		CameraGame.SetFollowCharacter();


		// spawn character in center after cought
		Game.Manager.ActivePrefabs.ReturnTheMeat();
		Game.HUD.GameHud.timerCtrl.Reset();						// resets active powerup
		preSelectedDirection = Direction.Unknown;
		
		// special case tutorial continue to center
		if (tutorialIsActive)
		{
			CurrentCharacter.SetPositionByLerp();
		}
		else
		{
			// roomStep counts steps already reached, so roomStep - 1 is the step the character
			// last stood on; for example roomStep 2 places it at step 1.
			Vector3 roomCenter = RoomController.PrimaryRoom.GetTargetStepPosition(RoomController.PrimaryRoom.roomStep - 1);
			CurrentCharacter.transform.position = roomCenter;
			CurrentCharacter.isCought = false;
			characterIsInMiddleAndReadyToMove = true;
		}
		
		
		// reset visual transformation
		CurrentCharacter.transform.localEulerAngles = Vector3.zero;
		CurrentCharacter.transform.localScale = Vector3.one;
		
		CurrentCharacter.ResetAnimator();
		CurrentCharacter.ActivateVisual();
		
		
		CurrentCharacter.UnsetTarget();
		
		CurrentCharacter.RunTutorialDeathGlow();				// does nothing if not in Tutorial
	
		// Closes the doors behind the character in the current room.
		RoomController.PrimaryRoom.CloseDoors(RoomController.PrimaryRoom.PreviousDirection, false);
		
		Game.HUD.GameHud.timerCtrl.Reset();
	}

	/// <summary>
	/// End of the tutorial glide back; it marks the character ready and plays the try-again
	/// animation 0.5 s later.
	/// </summary>
	public void OnSlowCenteringFinished()
	{
		Debug.Log ("1");
		CurrentCharacter.isCought = false;
		characterIsInMiddleAndReadyToMove = true;
		LeanTween.delayedCall(.5f, Game.HUD.GameHud.gameNotifications.DoTryAgainAniamtion);
	}


	/// <summary>
	/// The first door opened by the enemy in a game shows its first-appearance message and enables
	/// RunButcherChatLogic.
	/// </summary>
	public void OnButcherOpensDoor()
	{
		// only once inside game (after hitting obstacle first time)
		if (!butcherHasOpenedDoorOnce)
		{
			
			butcherHasOpenedDoorOnce = true;
			
			Game.HUD.GameHud.chatCtrl.ShowFirstAppearanceMessage();
		}
	}


	public void ReactivateGameAfterFloorFinish()
	{
		// wait while happy animation & girl logo animation runs
		StartCoroutine(DelayedExecute());
	}


	/// <summary>
	/// After 2.3 s it unpauses, runs the character again, clears the enemy slow mode, resets the
	/// zoom and restores normal time scale.
	/// </summary>
	IEnumerator DelayedExecute()
	{
		yield return new WaitForSeconds(2.3f);
		GameIsPaused = false;
		Game.EnvironmentGame.CurrentCharacter.PlayAnimationRun();
		Butcher.specialSlowMode = false;
		
		// reset camea zoom
		CameraGame.SetDefaultTargetZoom();
		Time.timeScale = 1;
	}


	// called by room change events & death events
	void CheckIfAchievementCompleted()
	{
		for (int index = 0; index < Game.Popups.GetPopup<PopupAchievements>().AllAchievements.Count; index++)
		{
			AchievementData achievement = Game.Popups.GetPopup<PopupAchievements>().AllAchievements[index];
			
			for (int levelIndex = 0; levelIndex < achievement.Levels.Count; levelIndex++)
			{
				var currentLevelOfAchievement = Game.Manager.Data.AchievementData.GetAchievementData(achievement.id, levelIndex);
			
				// Only NotColected levels are checked, so each level switches to CollectedButNotClaimed
				// and notifies once. This runs on every coin and every room change.
				if (currentLevelOfAchievement.state == AchievementState.NotColected)
				{
					bool currentTaskIsReached = false;
				
					// check for specific data type value(started, tasks, etc)
					switch (index)
					{
						case 0:
							if (Stats.Rooms.Value > achievement.GetGoalByLevel(levelIndex))
							currentTaskIsReached = true;
							
						break;
						case 1:
							if (Stats.Points.Value > achievement.GetGoalByLevel(levelIndex))
							currentTaskIsReached = true;
							break;
						case 2:
							if (Stats.Coins.Value > achievement.GetGoalByLevel(levelIndex))
							currentTaskIsReached = true;
							break;
							
							
						default:
							currentTaskIsReached = false;
							break;
					}
				
					if (currentTaskIsReached)
					{
						currentLevelOfAchievement.state = AchievementState.CollectedButNotClaimed;
						Game.HUD.GameHud.gameNotifications.DoCompletedAchievement(currentLevelOfAchievement);
					}
				
				}
			}			
		}
	}


	// tutorial and surviving calm character survivies
	public void ResetSpeed()
	{
		SetButcherSpeed();
		SetObstacleSpeed(Game.Constants.BalancingData.LevelDesign.GetStage(1, 1).obstacleSpeed);
	}


	/// <summary>
	/// Pauses play, switches to the cut-scene HUD and hides the enemy with its caught flag and
	/// animator speed reset.
	/// </summary>
	public void OpenCutScene()
	{
		GameIsPaused = true;
		
		Game.HUD.SetCutSceneHud();
		Game.EnvironmentCutScene.Activate();
		
		Butcher.gameObject.SetActive(false);
		Butcher.isCought = false;
		Butcher._Animator.speed = 1;
	}

	// normal level difficult increaseing
	
	public void IncreaseSpeed()
	{
		SetButcherSpeed();
		SetObstacleSpeed(Game.Constants.BalancingData.LevelDesign.GetStage((ActiveGameIndexing.stageIndexing), (ActiveGameIndexing.floorIndexing)).obstacleSpeed);
	}

	/// <summary>
	/// Mathf.Lerp clamps value to 0..1, so 0 gives 2.0, 0.5 gives 1.1 and 1 gives 0.2.
	/// </summary>
	void SetObstacleSpeed(float value) {

		obstacleSafePlaceTime = Mathf.Lerp(2.0f, .2f, value);
	}


	/// <summary>
	/// The factor 0.04 times roomInFloor is clamped to 1. For example, room 0 gives 0.9, room 10
	/// gives 0.92, and room 25 or later gives 0.95.
	/// </summary>
	void SetButcherSpeed()
	{
		butcherSpeedMultiplier = Mathf.Lerp(0.9f, .95f, 0.04f * ActiveGameIndexing.roomInFloor);
	}
	

	/// <summary>
	/// Unity calls this on exit; an already completed game is not completed or logged again.
	/// </summary>
	void OnApplicationQuit()
	{
		// just count this game and total entry in logger
		CompleteGame(false, true);
	}


	/// <summary>
	/// Counts and saves the game once. Run analytics are sent only when a character exists and more
	/// than 1 s of game time has passed.
	/// </summary>
	public void LogGameData(bool isAppQuit = false)
	{
		if (!gameIsLogged)
		{
			Game.Manager.Data.TotalGamesPlayed++;
			Game.Save(Game.Manager.Data);
			
			gameIsLogged = true;

			if (CurrentCharacter != null && Stats.GameTime.Value > 1f)
			{
				string character = GameUtility.GetCharacterLoggingName(CurrentCharacter.Type);
				Game.Manager.AnalyticsCtrl.LogCompletedRun(Stats.Coins.Value, Stats.Points.Value, Stats.Rooms.Value, Stats.Deaths.Value, character, (int)Stats.GameTime.Value, Stats.ReasonForDeath);
			}
		}
	}

}
