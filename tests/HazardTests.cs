/*
 * Checks the dangers of a run and the aids against them. ObstaclesAhead edits the level design so
 * that obstacles always appear, fixes the single power-up on offer and can take the butcher out.
 * TakePowerup steers the pig to a room's only pick-up. The tests time their swipes against an
 * obstacle's dangerous phase, watch the butcher catch, freeze or spare the pig, use a character's
 * special ability, and walk to the exit that closes a floor.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The run's hazards: obstacles, the butcher, power-ups, the special ability and the floor's exit.
/// </summary>
public class HazardTests : RunTest
{
	// Every room after the first has an obstacle in front of its way out; the first room of stage 2
	// drops the given power-up. Without the butcher the pig can take its time.
	private static System.Action<StageDesignData> ObstaclesAhead(PowerupType powerup = PowerupType.Magnet, bool butcher = true)
	{
		return d =>
		{
			game.GameSettings.HasButcher = butcher;
			GameFloor floor = d.AllFloors[0];
			// Only this one power-up type can drop on the first floor.
			floor.AvailablePowerups = new System.Collections.Generic.List<PowerupType> { powerup };
			foreach (GameStage stage in floor.AllStages)
			{
				// Both chances at 100 make the obstacles certain rather than likely.
				stage.ObstacleDropChance = 100;
				stage.ObstaclesInFrontOfDoorsChance = 100;
			}
		};
	}

	// Swipes toward the side where the room's power-up lies; the closed door there sends the pig back.
	private static Element TakePowerup()
	{
		// Single throws unless the room holds exactly one element, the power-up.
		Element pickup = Primary.Elements.Single();
		Vector3 offset = pickup.transform.position - Primary.transform.position;
		// The larger axis of the offset picks the side: an offset of (-2, 0, 0.5) gives Left, and
		// (0.3, 0, 1.5) gives Up.
		Direction side = Mathf.Abs(offset.x) > Mathf.Abs(offset.z) ? (offset.x > 0 ? Direction.Right : Direction.Left) : (offset.z > 0 ? Direction.Up : Direction.Bottom);
		// Three seconds cover the walk out to the pick-up and back.
		Swipe(side, 3f);
		return pickup;
	}

	[Fact]
	public void RunningIntoADangerousObstacleKillsThePigAndOffersAContinue()
	{
		// The first room has no obstacle; the pig moves into the second room, whose one obstacle
		// is a BBQ.
		StartRun(ObstaclesAhead());
		Swipe(Primary.NextDirection);
		Obstacle obstacle = Primary.GeneratedObstacles.Single();
		Assert.IsType<ObstacleBBQ>(obstacle);

		// Waits up to 30 seconds for the dangerous phase. SwipeNow then skips the safety wait that
		// Swipe would apply.
		WaitUntil(() => obstacle.isDangerous, 30f);
		SwipeNow(Primary.NextDirection, 1f);

		Assert.Equal(1, game.Stats.Deaths.Value);
		Assert.Equal(DeathReason.BBQ, game.Stats.ReasonForDeath);
		// The fire effect shows and the pig's visuals are hidden; the continue offer opens within
		// 2.5 more seconds.
		Assert.True(game.CurrentCharacter.Fire.gameObject.activeSelf);
		Assert.False(game.CurrentCharacter.VisualParent.activeSelf);
		PlayerLoop.Run(2.5f);
		Assert.True(Game.Popups.GetPopup<PopupContinuation>().isOpen);
		AssertNoErrors();
	}

	[Fact]
	public void ObstaclesArePassedSafelyInTheirSafePhaseOrWithTheShield()
	{
		StartRun(ObstaclesAhead(PowerupType.Shield, false));
		// Five rooms at five per stage lead into the first room of stage 2, which holds the
		// shield. No death happens on the way, because Swipe only passes in a safe phase.
		for (int rooms = 1; rooms <= 5; rooms++)
			Swipe(Primary.NextDirection);
		Assert.Equal(0, game.Stats.Deaths.Value);

		// The picked-up shield leaves the room and shows as the active power-up and on the pig.
		Element shield = TakePowerup();
		Assert.False(shield.gameObject.activeSelf);
		Assert.Equal(PowerupType.Shield, Game.HUD.GameHud.timerCtrl.activePowerup);
		Assert.True(game.CurrentCharacter.Shield.gameObject.activeSelf);

		Obstacle obstacle = Primary.GeneratedObstacles.Single();
		WaitUntil(() => obstacle.isDangerous, 30f);
		// Crossing while the obstacle is dangerous uses up the shield instead of the pig: the room
		// count rises to 6, the power-up ends and the obstacle stops colliding.
		SwipeNow(Primary.NextDirection, 2.5f);

		Assert.Equal(0, game.Stats.Deaths.Value);
		Assert.Equal(6, game.Stats.Rooms.Value);
		Assert.Equal(PowerupType.None, Game.HUD.GameHud.timerCtrl.activePowerup);
		Assert.False(obstacle.HasCollisionEnabled);
		AssertNoErrors();
	}

	[Fact]
	public void StandingStillLetsTheButcherCatchThePig()
	{
		StartRun();
		Swipe(Primary.NextDirection);
		// Six seconds of standing still are enough for the butcher to catch the pig.
		PlayerLoop.Run(6f);

		Assert.Equal(1, game.Stats.Deaths.Value);
		Assert.Equal(DeathReason.Butcher, game.Stats.ReasonForDeath);
		Assert.True(game.Butcher.coughtPig);
		Assert.True(Game.Popups.GetPopup<PopupContinuation>().isOpen);
		AssertNoErrors();
	}

	[Fact]
	public void TheMagnetPullsEveryCoinOfTheNextRoom()
	{
		StartRun(ObstaclesAhead(PowerupType.Magnet, false));
		for (int rooms = 1; rooms <= 5; rooms++)
			Swipe(Primary.NextDirection);
		// The count before the magnet, so that the next room's coins can be added to it.
		int coins = game.Stats.Coins.Value;

		TakePowerup();
		Assert.Equal(PowerupType.Magnet, Game.HUD.GameHud.timerCtrl.activePowerup);
		Room next = game.RoomController.SecondaryRoom;
		int inNext = next.Coins.Count;
		// More than one coin in the next room shows a pull beyond the single coin on the way.
		Assert.True(inNext > 1);

		Swipe(Primary.NextDirection);
		Assert.Same(next, Primary);
		Assert.Empty(next.Coins);
		// Every coin of the entered room is gone and counted: 12 before plus 5 in the room gives
		// 17.
		Assert.Equal(coins + inNext, game.Stats.Coins.Value);
		AssertNoErrors();
	}

	[Fact]
	public void TheIceBlockFreezesTheButcherUntilItsTimerEnds()
	{
		StartRun(ObstaclesAhead(PowerupType.IceBlock));
		for (int rooms = 1; rooms <= 5; rooms++)
			Swipe(Primary.NextDirection);

		TakePowerup();
		Assert.Equal(PowerupType.IceBlock, Game.HUD.GameHud.timerCtrl.activePowerup);
		// The freeze gets up to 3 seconds to take hold. The butcher then stays put for 5 seconds,
		// and 5 seconds more end the power-up and free it.
		WaitUntil(() => game.Butcher.isCought, 3f);
		Assert.True(game.Butcher.isCought);
		Vector3 frozenAt = game.Butcher.transform.position;

		PlayerLoop.Run(5f);
		Assert.Equal(frozenAt, game.Butcher.transform.position);
		Assert.Equal(0, game.Stats.Deaths.Value);

		PlayerLoop.Run(5f);
		Assert.Equal(PowerupType.None, Game.HUD.GameHud.timerCtrl.activePowerup);
		Assert.False(game.Butcher.isCought);
		AssertNoErrors();
	}

	[Fact]
	public void TheBikersAbilityIsReadyAfterItsCooldownAndRunsThePigOnItsOwn()
	{
		GameObject scene = StartRun(character: CharacterType.BadPig);
		Assert.IsType<CharacterBadPig>(game.CurrentCharacter);
		SpecialAbilityCtrl ability = Game.HUD.GameHud.SpecialAbility;
		Assert.True(ability.transform.GetChild(0).gameObject.activeSelf);

		// Rooms are passed until the cooldown ends, which takes at least 8 rooms.
		while (ability.abilityState == SpecialAbilityState.OnCooldown)
			Swipe(Primary.NextDirection);
		Assert.True(game.Stats.Rooms.Value >= 8);

		int rooms = game.Stats.Rooms.Value;
		// Within 2.9 seconds of the click, the ability is active and has carried the pig at least
		// two rooms with no swipe. Half a second later it is cooling down again.
		Click(scene, "Special", 2.9f);
		Assert.Equal(SpecialAbilityState.Active, ability.abilityState);
		Assert.True(game.Stats.Rooms.Value >= rooms + 2);
		PlayerLoop.Run(0.5f);
		Assert.Equal(SpecialAbilityState.OnCooldown, ability.abilityState);
		AssertNoErrors();
	}

	[Fact]
	public void TheExitOfStageFiveRoomFiveFinishesTheFloorAndTheNextFloorFollows()
	{
		StartRun();
		// Loops until both the stage index and the room index reach 5, the floor's 25th room.
		while (game.ActiveGameIndexing.stageIndexing < 5 || game.ActiveGameIndexing.roomIndexing < 5)
			Swipe(Primary.NextDirection);
		Room exit = Primary;
		Assert.IsAssignableFrom<RoomLong>(exit);
		Assert.True(exit.ExitSign.activeSelf);

		// The first swipe takes the long room to its second step, where a finish collider is
		// turned on.
		Swipe(exit.NextDirection);
		Assert.Equal(2, exit.roomStep);
		Assert.True(exit.Essensials.RoomFinishLeftCollider.activeSelf || exit.Essensials.RoomFinishRightRight.activeSelf);

		// No extra time passes here; instead the test waits for the pause that finishing the floor
		// brings. Six seconds later play resumes on floor 2, in a room made for that floor.
		Swipe(exit.NextDirection, 0f);
		WaitUntil(() => game.GameIsPaused, 3f);
		Assert.True(game.GameIsPaused);
		Assert.True(exit.Essensials.RoomFinishLeft.activeSelf || exit.Essensials.RoomFinishRight.activeSelf);
		PlayerLoop.Run(6f);
		Assert.False(game.GameIsPaused);
		Assert.Equal(2, game.ActiveGameIndexing.floorIndexing);
		Assert.Equal(2, Primary.floorIndex);
		AssertNoErrors();
	}
}
