/*
 * RunTest starts runs the way a player does and swipes the pig between rooms; RunTests uses it to
 * check moving through rooms, scoring, coins, long rooms and the first-launch tutorial. StartRun
 * fixes the random seed, prepares a save, launches, turns the carousel to a character if one is
 * given and clicks Play. Swipe waits for the obstacles to be safe, and SwipeNow builds a screen
 * swipe from a room direction. The game, Primary and Pig shortcuts read through
 * Game.EnvironmentGame on every access, so they follow room changes.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// A run from the start: the pig is swiped from room to room as a player does.
/// </summary>
public abstract class RunTest : SceneTest
{
	protected static GameEnvironment game => Game.EnvironmentGame;
	protected static Room Primary => game.RoomController.PrimaryRoom;
	protected static Vector3 Pig => game.CurrentCharacter.transform.position;

	// A save with nothing due in the menu, so Play starts the run at once, with the character if one
	// is given; the level design and the run's settings can be changed before its rooms are made.
	protected GameObject StartRun(System.Action<StageDesignData> design = null, System.Action<GameSaveData> save = null, CharacterType? character = null)
	{
		// A fixed seed makes the generated rooms the same every time a test runs.
		Random.InitState(7);
		MenuSave(d => { if (character != null) d.GetCharacter(character.Value).isAvailable = true; save?.Invoke(d); });
		GameObject scene = Launch();
		if (character != null)
			Turn(scene, character.Value);
		// Zero seconds here, because the design edit must come after Play is clicked and before
		// the 5 seconds in which the rooms are made.
		Click(scene, "Play", 0f);
		design?.Invoke(Game.Constants.BalancingData.LevelDesign);
		PlayerLoop.Run(5f);
		return scene;
	}

	// As a player does, it waits until the hazards of the pig's room are safe for long enough to pass.
	protected static void Swipe(Direction direction, float seconds = 2.2f)
	{
		// Waits up to 5 seconds until no obstacle is dangerous and each one has at least 0.8
		// seconds left in its phase.
		WaitUntil(() => !Primary.GeneratedObstacles.Any(o => o.isDangerous || o.PhaseTimeLeft < 0.8f), 5f);
		SwipeNow(direction, seconds);
	}

	protected static void SwipeNow(Direction direction, float seconds)
	{
		// A 300-unit world offset in the swipe direction. Its x and z become the screen swipe's x
		// and y, starting at the fixed point (540, 960).
		Vector3 way = GameUtility.GetTargetPosition(300f, direction);
		Vector2 centre = new Vector2(540f, 960f);
		Input.Swipe(centre, centre + new Vector2(way.x, way.z));
		PlayerLoop.Run(seconds);
	}
}

public class RunTests : RunTest
{
	[Fact]
	public void PlayCarriesThePigThroughTheRoomsItIsSwipedOutOf()
	{
		GameObject scene = StartRun();
		Assert.Equal(EnvironmentType.Game, Game.Manager.Session.CurrentEnvironment);
		List<Room> entered = new List<Room>();

		for (int rooms = 1; rooms <= 6; rooms++)
		{
			Room next = game.RoomController.SecondaryRoom;
			Swipe(Primary.NextDirection);
			Assert.Same(next, Primary);
			Assert.Equal(next.GetTargetStepPosition(0), Pig);
			Assert.Equal(rooms, game.Stats.Rooms.Value);
			// Each room is worth 100 points, so six rooms make 600.
			Assert.Equal(100 * rooms, game.Stats.Points.Value);
			entered.Add(next);
		}

		PlayerLoop.Run(1f);
		Assert.Equal("600", TextOf(Game.HUD.GameHud.gameObject, "Score"));
		Assert.Equal(game.Stats.Coins.Value.ToString(), Game.HUD.GameHud.gameCoins.TextUpdator.GetComponent<TextMeshProUGUI>().text);
		// With events off, setting 700 never reaches the HUD, which still shows 600; the score
		// text follows only the event.
		game.Stats.Points.UseEvent = State.Off;
		game.Stats.Points.Value = 700;
		PlayerLoop.Run(1f);
		Assert.Equal("600", TextOf(Game.HUD.GameHud.gameObject, "Score"));
		// Fewer distinct rooms than entries shows that room objects are used again.
		Assert.True(entered.Distinct().Count() < entered.Count);
		// Six rooms at five per stage put the run in stage 2.
		Assert.Equal(2, game.ActiveGameIndexing.stageIndexing);
		AssertNoErrors();
	}

	[Fact]
	public void ASwipeThatRestsBeforeTheFingerLiftsCountsOnce()
	{
		StartRun();
		int swipes = 0;
		Game.Events.OnSwipe += d => swipes++;
		Vector3 way = GameUtility.GetTargetPosition(300f, Primary.NextDirection);
		Vector2 centre = new Vector2(540f, 960f), end = centre + new Vector2(way.x, way.z);
		// One frame per phase at 60 frames a second. The rests before the finger lifts must not
		// produce a second swipe.
		foreach (TouchPhase phase in new[] { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Stationary, TouchPhase.Stationary, TouchPhase.Ended })
		{
			Input.InjectTouch(phase, phase == TouchPhase.Began ? centre : end);
			PlayerLoop.Frame(1f / 60f);
		}
		Assert.Equal(1, swipes);
		AssertNoErrors();
	}

	[Fact]
	public void SwipeTowardAClosedDoorBouncesThePigBackToTheCentre()
	{
		StartRun();
		Room room = Primary;
		// The first of left, right and up that is not the way out is a closed door.
		Direction closed = new[] { Direction.Left, Direction.Right, Direction.Up }.First(d => d != room.NextDirection);

		Swipe(closed, 3f);
		Assert.Same(room, Primary);
		Assert.Equal(room.GetTargetStepPosition(0), Pig);
		Assert.Equal(0, game.Stats.Rooms.Value);

		Swipe(room.NextDirection);
		Assert.Equal(1, game.Stats.Rooms.Value);
		AssertNoErrors();
	}

	[Fact]
	public void CoinsOnThePigsWayAreCollected()
	{
		StartRun();
		int expected = 0;
		for (int i = 0; i < 4; i++)
		{
			Vector3 from = Pig, to = game.RoomController.SecondaryRoom.GetTargetStepPosition(0);
			// A coin lies on the way when the two distances through it exceed the direct distance
			// by less than 0.1. From (0, 0, 0) to (0, 0, 4), a coin at (0.1, 0, 2) gives about
			// 4.005, so it counts.
			List<ElementCoin> onWay = Primary.Coins.Concat(game.RoomController.SecondaryRoom.Coins)
				.Where(c => Vector3.Distance(from, c.transform.position) + Vector3.Distance(c.transform.position, to) < Vector3.Distance(from, to) + 0.1f).ToList();
			// Each coin's room is recorded before the swipe, so the check afterwards does not
			// depend on the coin's parent.
			Dictionary<ElementCoin, Room> rooms = onWay.ToDictionary(c => c, c => c.parent);
			expected += onWay.Count;

			Swipe(Primary.NextDirection);
			Assert.Equal(expected, game.Stats.Coins.Value);
			Assert.All(onWay, c => Assert.DoesNotContain(c, rooms[c].Coins));
		}
		Assert.True(expected > 0);
		AssertNoErrors();
	}

	[Fact]
	public void ALongRoomIsCrossedStepByStep()
	{
		// Putting a long room into the first stage makes one appear early in the run.
		StartRun(d => d.AllFloors[0].AllStages[0].IncludeLongRoom = true);
		while (!(game.RoomController.SecondaryRoom is RoomLong))
			Swipe(Primary.NextDirection);

		Room room = game.RoomController.SecondaryRoom;
		Swipe(Primary.NextDirection);
		Assert.Same(room, Primary);
		Assert.Equal(room.GetTargetStepPosition(0), Pig);

		// Each swipe in a long room advances one step: entering puts the pig at step position 0,
		// the next swipe at position 1 with roomStep 2, and the third leaves for a short kitchen
		// with 5 rooms counted.
		Swipe(room.NextDirection, 1.5f);
		Assert.Same(room, Primary);
		Assert.Equal(room.GetTargetStepPosition(1), Pig);
		Assert.Equal(2, room.roomStep);

		Swipe(room.NextDirection, 3f);
		Assert.IsType<ShortKitchen>(Primary);
		Assert.Equal(5, game.Stats.Rooms.Value);
		AssertNoErrors();
	}

	[Fact]
	public void FirstLaunchPlaysTheTutorialRunUntilRoomSix()
	{
		// With no save, the first launch goes straight into the tutorial run, which stays paused
		// behind the comic until it is skipped.
		GameObject scene = Launch();
		Assert.Equal(EnvironmentType.Game, Game.Manager.Session.CurrentEnvironment);
		Assert.True(Game.Popups.GetPopup<PopupComics>().isOpen);
		Assert.True(game.tutorialIsActive && game.GameIsPaused);

		Click(scene, "Skip");
		Assert.False(game.GameIsPaused);
		GameObject hint = Game.HUD.GameHud.tutorialCtrl.TutorialHint;
		for (int rooms = 1; rooms <= 6; rooms++)
		{
			// The hint shows for the first three rooms only, and the tutorial ends after the sixth
			// room.
			Assert.Equal(rooms < 4, hint.activeSelf);
			Assert.True(game.tutorialIsActive);
			Swipe(Primary.NextDirection);
			Assert.Equal(rooms, game.Stats.Rooms.Value);
		}

		Assert.False(game.tutorialIsActive);
		// Quitting saves that the game has been opened before.
		PlayerLoop.SendToAll("OnApplicationQuit");
		Assert.True(Game.Load().GameIsOpenedBefore);
		AssertNoErrors();
	}
}
