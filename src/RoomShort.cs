/*
 * Builds a short room's contents when Setup runs. It first fixes the entry side and gives the
 * visual a random quarter turn. It then picks the exit, an obstacle side, the corner props, and
 * either one powerup or a set of coins. The steps share NextDirection, PreviousDirection,
 * ObstacleDirection and GeneratedObstacles, so their order matters. Pieces come from the pools on
 * Game.Manager.ActivePrefabs and are parented to this room, and ReturnCorners gives the corner
 * props back to AllShortProps.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RoomShort : Room
{
	public GameObject RoomVisual;
	/// <summary>
	/// Each side maps to a point 22 units out on the x or z axis, with Up at +z and Bottom at -z;
	/// any other value gives the origin.
	/// </summary>
	public override Vector3 GetRoomStartPosition(Direction direction)
	{
		switch (direction)
		{
			/* Up
             * Right
             * Bottom
             * Left
             */
			case Direction.Up:
				return new Vector3(0, 0, 22f);

			case Direction.Right:
				return new Vector3(22, 0, 0);

			case Direction.Bottom:
				return new Vector3(0, 0, -22f);

			case Direction.Left:
				return new Vector3(-22, 0, 0);

			default: return Vector3.zero;
		}
	}

	/// <summary>
	/// A short room always ends at its origin, whatever the direction.
	/// </summary>
	public override Vector3 GetRoomEndPosition(Direction direction)
	{
		return Vector3.zero;
	}

	public override void Setup(GameStage stage, GameFloor floor, Direction next, bool isTutorialRoom, bool isVeryFirst)
	{
		base.Setup(stage, floor, next, isTutorialRoom, isVeryFirst);

		// The very first room and an Unknown stage value both fall back to Bottom, so later
		// filters that exclude PreviousDirection always get a concrete side.
		PreviousDirection = stage.PreviousDirection;

		if (isVeryFirst)
		{
			PreviousDirection = Direction.Bottom;
		}

		//Fallback
		if (PreviousDirection == Direction.Unknown)
		{
			PreviousDirection = Direction.Bottom;
		}

		//Check Visual
		int rotY = Random.Range(0, 4);
		// Random.Range with ints excludes the upper bound, so rotY is 0..3 and picks one of four
		// quarter turns.
		switch (rotY)
		{
			case 0: RoomVisual.transform.localEulerAngles = new Vector3(0, 90, 0); break;
			case 1: RoomVisual.transform.localEulerAngles = new Vector3(0, 180, 0); break;
			case 2: RoomVisual.transform.localEulerAngles = new Vector3(0, 270, 0); break;
			case 3: RoomVisual.transform.localEulerAngles = new Vector3(0, 0, 0); break;
			default: break;
		}

		// Generation comes after the PreviousDirection fallback because the pickup filter reads
		// that value.
		GenerateRoomBasedOnStageSettings(stage, floor, next, isVeryFirst);
	}

	void GenerateRoomBasedOnStageSettings(GameStage stage, GameFloor floor, Direction next, bool isVeryFirst)
	{
		// The very first room always exits Up; otherwise an Unknown next falls back to
		// GetAvailableDirection, and any other value is used as is.
		if (isVeryFirst)
		{
			NextDirection = Direction.Up;
		}
		else
		{
			if (next == Direction.Unknown)
			{
				NextDirection = GetAvailableDirection();
			}
			else
			{
				NextDirection = next;
			}
		}

		//2.Check Obstacles
		int randomObs = Random.Range(0, 101);//Do you want an obstacle
		// Random.Range(0, 101) yields 0..100, so a chance of 30 matches the 30 values 0..29; the
		// >= 0 test always holds.
		if (randomObs >= 0 && randomObs < stage.ObstaclesInFrontOfDoorsChance)
		{
			//Obstacle in front of NextDirection
			ObstacleDirection = NextDirection;
		}
		else
		{
			//Free direction
			List<Direction> freeDirections = GetFreeDirections();
			// This indexes the list directly, so GetFreeDirections must return at least one side.
			ObstacleDirection = freeDirections[Random.Range(0, freeDirections.Count())];
		}

		//3.Should there be an Obstacle?
		randomObs = Random.Range(0, 101);//Do you want an obstacle
		// A second, independent roll decides whether the obstacle exists; the very first room
		// never gets one, and a failed roll resets ObstacleDirection to Unknown.
		if (randomObs >= 0 && randomObs < stage.ObstacleDropChance && !isVeryFirst)
		{
			//Create an Obstacle 
			if (roomIndex == 1 && floorIndex == 1 && stageIndex == 1)
			{

			}
			else
			{
				// Room 1 of floor 1 of stage 1 skips creation even when the roll passes, while
				// ObstacleDirection keeps its chosen side.
				CreateObstacle(floor);
			}
		}
		else
		{
			ObstacleDirection = Direction.Unknown;
		}

		// Corners come after the obstacle step because CreateRoomCorners reads GeneratedObstacles
		// and ObstacleDirection.
		CreateRoomCorners(stage);

		//Powerups
		List<Direction> pickupDirections = GetFreeDirections();
		if (stage.PowerupDrop && roomIndex == 1)
		{
			//Depending on ObstacleDirection and NextDirection
			//One of the 2 remaining pickupSpots should be taken
			var availableSpots = pickupDirections.Where(m => m != NextDirection && m != ObstacleDirection && m != PreviousDirection).ToList();
			Direction randomDir = availableSpots[Random.Range(0, availableSpots.Count)];
			//Need to remove the direction and leave only 3 spots available
			pickupDirections.Remove(randomDir);

			//Which powerup to spawn?
			int powerupIndex = 0;
			// One available powerup always uses index 0; with more, one is picked uniformly; the
			// list must hold at least one entry.
			if (floor.AvailablePowerups.Count() > 1)
			{
				powerupIndex = Random.Range(0, floor.AvailablePowerups.Count);
			}

			PowerupType pt = floor.AvailablePowerups[powerupIndex];
			Element elem = null;
			// Only Magnet, Shield and IceBlock map to a pooled element, and IceBlock uses the
			// cage; any other type leaves elem null.
			switch (pt)
			{
				case PowerupType.Magnet: elem = Game.Manager.ActivePrefabs.GetMagnet(); break;
				case PowerupType.Shield: elem = Game.Manager.ActivePrefabs.GetShield(); break;
				case PowerupType.IceBlock: elem = Game.Manager.ActivePrefabs.GetCage(); break;
				default: break;
			}
			CreatePickupInDirection(randomDir, elem);
		}
		else
		{
			//Room has obstacle
			if (ObstacleDirection != Direction.Unknown)
				pickupDirections.Add(ObstacleDirection);
			//5.Generate Normal coins based on CoinsDropChance
			if (stage.simpleCoinsLogicOverride)
			{
				// Here coins go on every spot facing NextDirection, except in the first room of
				// stage 1 when that side is also PreviousDirection.
				for (int i = 0; i < Game.Constants.CoinsSpotsShort.Count(); i++)
				{
					if (Game.Constants.CoinsSpotsShort[i].direction == NextDirection)
					{
						if (stageIndex == 1 && roomIndex == 1 && floorIndex == 1 && Game.Constants.CoinsSpotsShort[i].direction == PreviousDirection)
						{
							continue;
						}
						CreateCoinInDirection(Game.Constants.CoinsSpotsShort[i].transform.localPosition);
					}
				}
			}
			else
			{
				// CoinsDropChance acts as a count of sides, capped at the candidates; for example,
				// 5 with 3 candidates gives 3 sides.
				int coinSides = (stage.CoinsDropChance >= pickupDirections.Count) ? pickupDirections.Count : stage.CoinsDropChance;
				List<Direction> dirs = new List<Direction>();
				for (int i = 0; i < coinSides; i++)
				{
					int rnd = Random.Range(0, pickupDirections.Count);
					dirs.Add(pickupDirections[rnd]);
					// Removing each picked side stops it from being chosen twice.
					pickupDirections.Remove(pickupDirections[rnd]);
				}

				for (int i = 0; i < Game.Constants.CoinsSpotsShort.Count(); i++)
				{
					if (dirs.Contains(Game.Constants.CoinsSpotsShort[i].direction))
					{
						CreateCoinInDirection(Game.Constants.CoinsSpotsShort[i].transform.localPosition);
					}
				}
			}
		}
	}

	/// <summary>
	/// Stages 1-2 use the floor's first obstacle type, stages 3-4 the second, and stage 5 a random
	/// one; stages 3-4 need at least two entries.
	/// </summary>
	void CreateObstacle(GameFloor floor)
	{
		ObstacleType obst = ObstacleType.None;
		if (stageIndex >= 1 && stageIndex <= 2)
		{
			obst = floor.AvailableObstacles[0];
		}
		else if (stageIndex >= 3 && stageIndex <= 4)
		{
			obst = floor.AvailableObstacles[1];
		}
		else if (stageIndex == 5)
		{
			obst = floor.AvailableObstacles[Random.Range(0, floor.AvailableObstacles.Count())];
		}

		Obstacle ob = null;
		switch (obst)
		{
			case ObstacleType.BBQ: ob = Game.Manager.ActivePrefabs.GetObstacle<ObstacleBBQ>(); break;
			case ObstacleType.ColdSteam: ob = Game.Manager.ActivePrefabs.GetObstacle<ObstacleColdSteam>(); break;
			case ObstacleType.SnowFlake: ob = Game.Manager.ActivePrefabs.GetObstacle<ObstacleSnowflake>(); break;
			case ObstacleType.Electricity: ob = Game.Manager.ActivePrefabs.GetObstacle<ObstacleElectricity>(); break;
			case ObstacleType.Grinder: ob = Game.Manager.ActivePrefabs.GetObstacle<ObstacleGrinder>(); break;
			case ObstacleType.Knives: if (this != null) { ob = Game.Manager.ActivePrefabs.GetObstacle<ObstacleKnives>(); } break;
			case ObstacleType.Saw: ob = Game.Manager.ActivePrefabs.GetObstacle<ObstacleSaw>(); break;
			default: break;
		}

		// The pooled instance is taken before it is parented, placed from ObstacleDirection and
		// activated.
		Game.Manager.ActivePrefabs.TakeObstacle(ob);

		ob.transform.SetParent(transform);

		//Position
		ob.transform.position = Vector3.zero;
		ob.transform.localPosition = GameUtility.GetObstaclePositionByDirection(ObstacleDirection);
		ob.transform.localEulerAngles = GameUtility.GetObstacleRotationByDirection(ObstacleDirection);

		ob.HasCollisionEnabled = true;

		// The room link and tutorial flag are set before SetActive and OnInitialize.
		ob.currentRoom = this;
		ob.isTutorialObstacle = IsTutorialRoom;

		// CreateRoomCorners checks this list to decide whether all four corner angles are used.
		GeneratedObstacles.Add(ob);

		ob.gameObject.SetActive(true);

		ob.OnInitialize();
	}

	/// <summary>
	/// All three branches call the same StartShake, so every door shakes.
	/// </summary>
	public void ShakeDoors()
	{
		for (int i = 0; i < Essensials.AvailableDirections.Length; i++)
		{
			if (Essensials.AvailableDirections[i].direction == NextDirection)
			{
				Essensials.AvailableDirections[i].DoorObject.StartShake();
			}
			else if (Essensials.AvailableDirections[i].direction == PreviousDirection)
			{
				Essensials.AvailableDirections[i].DoorObject.StartShake();
			}
			else
			{
				Essensials.AvailableDirections[i].DoorObject.StartShake();
			}
		}
	}

	public void StopShake()
	{
		for (int i = 0; i < Essensials.AvailableDirections.Length; i++)
		{
			Essensials.AvailableDirections[i].DoorObject.StopShakeShake();
		}
	}

	/// <summary>
	/// A coin is tracked in Coins, linked back to this room, and placed at the given local spot
	/// under the room.
	/// </summary>
	void CreateCoinInDirection(Vector3 position)
	{
		ElementCoin coin = Game.Manager.ActivePrefabs.GetCoin();
		Coins.Add(coin);
		coin.parent = this;
		coin.transform.SetParent(transform);
		coin.transform.position = Vector3.zero;
		coin.transform.localPosition = position;
		coin.gameObject.SetActive(true);
	}

	/// <summary>
	/// A pickup is tracked in Elements and placed at the obstacle spot for side d; element must not
	/// be null.
	/// </summary>
	void CreatePickupInDirection(Direction d, Element element)
	{
		Elements.Add(element);
		element.transform.SetParent(transform);
		element.transform.position = Vector3.zero;
		element.transform.localPosition = GameUtility.GetObstaclePositionByDirection(d);
		element.gameObject.SetActive(true);
	}

	/// <summary>
	/// Each angle gets one random short corner prop under this room.
	/// </summary>
	protected override void CreateRoomCorners(GameStage stage)
	{
		base.CreateRoomCorners(stage);

		List<int> angles = new List<int>();
		// && binds tighter than ||, so this reads as (tutorial active and totalRoomIndex 1..3) or
		// no obstacles, and either case uses all four angles.
		if (totalRoomIndex < 4 && totalRoomIndex > 0 && Game.EnvironmentGame.tutorialIsActive || GeneratedObstacles.Count == 0)
		{
			angles = new List<int>();
			angles.Add(0);
			angles.Add(90);
			angles.Add(180);
			angles.Add(270);
		}
		else
		{
			angles = GameUtility.GetAvailableCornerAnglesByDirection(ObstacleDirection).ToList();
		}

		List<GameObject> corners = new List<GameObject>();
		for (int i = 0; i < angles.Count; i++)
		{
			// One prop is drawn per angle, so corners and angles start with equal counts.
			corners.Add(Game.Manager.ActivePrefabs.GetRandomCornersShort());
		}

		//Look for first WantedCorner
		for (int i = 0; i < corners.Count; i++)
		{
			// Only the first CornerWanted prop is placed here, at 90 degrees if free, else at 0,
			// and is removed from both lists so the counts stay equal.
			if (corners[i].GetComponent<CornerWanted>() != null)
			{
				GameObject cor = corners[i];
				if (angles.Contains(90))
				{
					angles.Remove(90);
					cor.gameObject.SetActive(true);
					cor.transform.SetParent(transform);
					cor.transform.position = Vector3.zero;
					cor.transform.localPosition = Vector3.zero;
					cor.transform.localEulerAngles = new Vector3(0, 90, 0);
					GeneratedCorners.Add(cor);
					corners.Remove(cor);
					cor.GetComponent<CornerWanted>().Initialize(90);
				}
				else if (angles.Contains(0))//Up
				{
					angles.Remove(0);
					cor.gameObject.SetActive(true);
					cor.transform.SetParent(transform);
					cor.transform.position = Vector3.zero;
					cor.transform.localPosition = Vector3.zero;
					cor.transform.localEulerAngles = new Vector3(0, 0, 0);
					GeneratedCorners.Add(cor);
					corners.Remove(cor);
					cor.GetComponent<CornerWanted>().Initialize(0);
				}
				break;
			}
		}

		// The remaining props take the remaining angles in order, and CornerWanted props are told
		// their angle.
		for (int i = 0; i < corners.Count; i++)
		{
			GameObject cor = corners[i];

			cor.gameObject.SetActive(true);
			cor.transform.SetParent(transform);
			cor.transform.position = Vector3.zero;
			cor.transform.localPosition = Vector3.zero;
			// Relies on corners and angles having the same count after the step above.
			cor.transform.localEulerAngles = new Vector3(0, angles[i], 0);
			GeneratedCorners.Add(cor);

			if (cor.GetComponent<CornerWanted>() != null)
			{
				cor.GetComponent<CornerWanted>().Initialize(angles[i]);
			}
		}
	}

	/// <summary>
	/// Each corner is deactivated and returned to AllShortProps, then the list is cleared so a prop
	/// cannot be returned twice.
	/// </summary>
	public override void ReturnCorners()
	{
		base.ReturnCorners();
		for (int i = 0; i < GeneratedCorners.Count; i++)
		{
			GeneratedCorners[i].gameObject.SetActive(false);
			Game.Manager.ActivePrefabs.AllShortProps.Add(GeneratedCorners[i]);
		}
		GeneratedCorners.Clear();
	}
}
