/*
 * Builds the floor database: seven obstacle templates shared by both floors, plus one short and
 * one long room template for each floor type. Each room has doors, walk steps and finish triggers
 * placed from GameUtility's room distances. Floors is the entry point, and the other methods each
 * build one piece and attach it to the room they are given.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start's floor data: a short and a long room prefab for each floor type and the obstacle
/// prefabs. Rooms sit GameUtility's distances apart, so a short room's doors are half that
/// distance from its centre and a long room's reach to the short room beyond.
/// </summary>
public static class GameSceneRooms
{
	/// <summary>
	/// Static fields initialise in textual order, so shortDoor must stay above longDoor, which
	/// reads it; with a short distance of 10 and a long one of 30, short doors sit 5 from the
	/// centre and long doors 25.
	/// </summary>
	static readonly float shortDoor = GameUtility.shortRoomDistance / 2f;
	static readonly float longDoor = GameUtility.longRoomDistance - shortDoor;
	/// <summary>
	/// Spacing of the three walk steps in a long room, at -12, 0 and 12 along X.
	/// </summary>
	const float longStep = 12f;

	public static List<FloorData> Floors(Transform prefabs)
	{
		// One array of seven obstacles is passed to both floors, so Standard and Freezer share the
		// same obstacle templates.
		GameObject[] obstacles =
		{
			Obstacle<ObstacleBBQ>(prefabs), Obstacle<ObstacleColdSteam>(prefabs), Obstacle<ObstacleSnowflake>(prefabs),
			Obstacle<ObstacleElectricity>(prefabs), Obstacle<ObstacleGrinder>(prefabs), Obstacle<ObstacleKnives>(prefabs), Obstacle<ObstacleSaw>(prefabs)
		};
		return new List<FloorData>
		{
			Floor(FloorType.Standard, ShortRoom<ShortKitchen>(prefabs), LongRoom<LongKitchen>(prefabs), obstacles),
			Floor(FloorType.Freezer, ShortRoom<ShortFreezer>(prefabs), LongRoom<LongFreezer>(prefabs), obstacles)
		};
	}

	static FloorData Floor(FloorType type, Room shortRoom, Room longRoom, GameObject[] obstacles)
	{
		// Each floor gets one skin whose five materials are separate blank Standard materials.
		SkinData skin = new SkinData { Long = Blank(), Short = Blank(), Doors = Blank(), RailsLong = Blank(), RailsShort = Blank() };
		return new FloorData
		{
			Name = type.ToString(), typeOfFloor = type, ShortRoomPrefab = shortRoom.gameObject, LongRoomPrefab = longRoom.gameObject,
			Skins = new List<SkinData> { skin }, RoomObstacles = obstacles
		};
	}

	static Material Blank()
	{
		return new Material(Shader.Find("Standard"));
	}

	// Its collider is live only while the hazard is dangerous.
	static GameObject Obstacle<T>(Transform prefabs) where T : Obstacle
	{
		// Named after the obstacle type; the obstacle and its collider child both start inactive,
		// and the 4 by 3 by 1 trigger points back to its obstacle through ReferencedObject.
		T obstacle = GameScene.Add<T>(prefabs, typeof(T).Name, false);
		ObstacleCollider hit = obstacle.DangerCollider = GameScene.Add<ObstacleCollider>(obstacle.transform, "Collider", false);
		hit.ReferencedObject = obstacle;
		BoxCollider box = hit.gameObject.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(4f, 3f, 1f);
		return obstacle.gameObject;
	}

	static T NewRoom<T>(Transform prefabs, out GameObject visual) where T : Room
	{
		// Rooms are created active but sit under the inactive Prefabs holder; floor and rails
		// renderers go under Visual, and the coin and element lists start empty.
		T room = GameScene.Add<T>(prefabs, typeof(T).Name);
		visual = GameScene.Child(room.transform, "Visual");
		room.Coins = new List<ElementCoin>();
		room.Elements = new List<Element>();
		room.ChristmasTheme = GameScene.Child(room.transform, "ChristmasTheme", false);
		room.SkinReferences = new SkinReferenceData
		{
			MainTexture = new[] { GameScene.Add<MeshRenderer>(visual.transform, "Floor") },
			RailwayTexture = new[] { GameScene.Add<MeshRenderer>(visual.transform, "Rails") }
		};
		room.Essensials = new DoorEssensials();
		return room;
	}

	static Room ShortRoom<T>(Transform prefabs) where T : RoomShort
	{
		T room = NewRoom<T>(prefabs, out GameObject visual);
		room.RoomVisual = visual;
		// Four doors, one per direction, each at shortDoor from the centre.
		room.Essensials.AvailableDirections = new DoorDirection[4];
		for (int d = 0; d < 4; d++)
			room.Essensials.AvailableDirections[d] = Door(room, (Direction)d, GameUtility.GetTargetPosition(shortDoor, (Direction)d));

		room.Essensials.WalkStepsLeft = new List<GameObject> { Step(room.transform, Vector3.zero) };
		// Both directions share one list holding the single centre step, so a change to either
		// list changes the other.
		room.Essensials.WalkStepsRight = room.Essensials.WalkStepsLeft;
		return room;
	}

	// Laid along X: entered from the left it walks WalkStepsRight, left to right.
	static Room LongRoom<T>(Transform prefabs) where T : RoomLong
	{
		T room = NewRoom<T>(prefabs, out GameObject visual);
		DoorEssensials doors = room.Essensials;
		doors.AvailableDirections = new[]
		{
			Door(room, Direction.Left, new Vector3(-longDoor, 0f, 0f)), Door(room, Direction.Right, new Vector3(longDoor, 0f, 0f))
		};
		// Steps are placed at x = -12, 0 and 12; the left list is a reversed copy, 12, 0, -12,
		// holding the same step objects.
		doors.WalkStepsRight = new List<GameObject>();
		for (int i = -1; i <= 1; i++)
			doors.WalkStepsRight.Add(Step(room.transform, new Vector3(i * longStep, 0f, 0f)));
		doors.WalkStepsLeft = new List<GameObject>(doors.WalkStepsRight);
		doors.WalkStepsLeft.Reverse();

		// Midway between the outer step and the door; with longDoor at 25, this is (12 + 25) / 2 =
		// 18.5.
		float finish = (longStep + longDoor) / 2f;
		doors.RoomFinishLeftCollider = Finish(room.transform, "FinishLeftCollider", -finish);
		doors.RoomFinishRightRight = Finish(room.transform, "FinishRightCollider", finish);
		// The finish triggers sit at minus and plus finish, while FinishLeft and FinishRight are
		// separate inactive children.
		doors.RoomFinishLeft = GameScene.Child(room.transform, "FinishLeft", false);
		doors.RoomFinishRight = GameScene.Child(room.transform, "FinishRight", false);
		return room;
	}

	static GameObject Finish(Transform room, string name, float x)
	{
		RoomFinishCollider finish = GameScene.Add<RoomFinishCollider>(room, name, false);
		finish.transform.localPosition = new Vector3(x, 0f, 0f);
		BoxCollider box = finish.gameObject.AddComponent<BoxCollider>();
		box.isTrigger = true;
		// Thin along X and 6 wide along Z, the same orientation as the Left and Right door
		// colliders.
		box.size = new Vector3(1f, 3f, 6f);
		return finish.gameObject;
	}

	// Where the pig stops: swipes are taken inside its trigger.
	static GameObject Step(Transform room, Vector3 position)
	{
		RoomCenterTrigger step = GameScene.Add<RoomCenterTrigger>(room, "Step");
		step.transform.localPosition = position;
		SphereCollider trigger = step.gameObject.AddComponent<SphereCollider>();
		trigger.isTrigger = true;
		trigger.radius = 2.5f;
		return step.gameObject;
	}

	// A door across the opening on one side; its closed collider turns the pig back.
	static DoorDirection Door(Room room, Direction direction, Vector3 position)
	{
		ElementDoors door = GameScene.Add<ElementDoors>(room.transform, "Door" + direction);
		door.transform.localPosition = position;
		door.Visual = GameScene.Child(door.transform, "Visual");
		door.DoorAnimator = door.gameObject.AddComponent<Animator>().AddState("Open", 0.3f).AddState("Close", 0.3f);

		ElementClosedDoor closed = GameScene.Add<ElementClosedDoor>(door.transform, "Closed", false);
		BoxCollider box = closed.gameObject.AddComponent<BoxCollider>();
		box.isTrigger = true;
		// Up and Bottom doors get a box 6 wide along X and 1 deep; Left and Right doors get the
		// same box turned, 1 along X and 6 along Z.
		bool across = direction == Direction.Up || direction == Direction.Bottom;
		box.size = across ? new Vector3(6f, 3f, 1f) : new Vector3(1f, 3f, 6f);
		door.ClosedCollider = closed.gameObject;

		// The sign marker is a child of the room, not of the door, placed three units above the
		// door's position.
		GameObject sign = GameScene.Child(room.transform, "ExitSignPosition" + direction);
		sign.transform.localPosition = position + Vector3.up * 3f;
		return new DoorDirection { direction = direction, DoorObject = door, ExitSignPosition = sign };
	}
}
