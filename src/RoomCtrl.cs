using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rooms of the run, made from the floor prefabs and reused through a pool: the one behind,
/// the one the character is in and the next one (ActiveRooms in that order).
/// </summary>
public class RoomCtrl : MonoBehaviour
{
	public List<Room> ActiveRooms = new List<Room>();
	public List<Room> FreeRooms = new List<Room>();

	public Room PrimaryRoom;
	public Room SecondaryRoom;

	/// <summary>
	/// The run starts in the very first room; the butcher sets off from the one below it
	/// (CharacterEnemy.SetupRun takes ActiveRooms[0]). The very first room is room 1 of the run,
	/// as ActiveGameIndexing counts it, so the next room is generated as room 2.
	/// </summary>
	public void SetFirstRooms()
	{
		ReturnRooms();
		Room start = NextRoom(null, true);
		PrimaryRoom = NextRoom(start, true);
		Game.EnvironmentGame.RoomGenerationIndexing.IncreaseIndex();
		SecondaryRoom = NextRoom(PrimaryRoom, false);
	}

	/// <summary>
	/// The character has entered the secondary room: it becomes primary, the room two behind goes
	/// back to the pool and a new secondary room is set up beyond the new primary.
	/// </summary>
	public void HandleRooms()
	{
		Room behind = ActiveRooms[0];
		ActiveRooms.RemoveAt(0);
		behind.Reset();
		PlaceInFreeRooms(behind);

		PrimaryRoom = SecondaryRoom;
		SecondaryRoom = NextRoom(PrimaryRoom, false);
	}

	public bool IsDifferentRoom(Room a, Room b)
	{
		return a != b;
	}

	/// <summary>
	/// A target of the room's current step is where the character already stood: it was put back
	/// there by a closed door or after a catch.
	/// </summary>
	public bool IsSameStep(Room room, Room targetRoom, int targetStep)
	{
		return room == targetRoom && room.roomStep == targetStep;
	}

	public void PlaceInFreeRooms(Room room)
	{
		room.gameObject.SetActive(false);
		if (!FreeRooms.Contains(room))
			FreeRooms.Add(room);
	}

	public void ReturnRooms()
	{
		for (int i = 0; i < ActiveRooms.Count; i++)
		{
			ActiveRooms[i].Reset();
			PlaceInFreeRooms(ActiveRooms[i]);
		}

		ActiveRooms.Clear();
		PrimaryRoom = null;
		SecondaryRoom = null;
	}

	/// <summary>
	/// The stage and floor come from the generation indexing; while it is the tutorial's, its
	/// floor's stages are its first rooms, one a room. A stage with a long room has it last.
	/// </summary>
	private Room NextRoom(Room previous, bool isVeryFirst)
	{
		ActiveGameRoomIndexing indexing = Game.EnvironmentGame.RoomGenerationIndexing;
		StageDesignData design = Game.Constants.BalancingData.LevelDesign;
		if (indexing.isTutorialIndexing && indexing.stageIndexing > 1)
			indexing.isTutorialIndexing = false;

		bool tutorial = indexing.isTutorialIndexing;
		GameFloor floor = tutorial ? design.TutorialFloor : design.GetFloor(indexing.floorIndexing);
		GameStage stage = tutorial ? floor.AllStages[indexing.roomIndexing - 1] : design.GetStage(indexing.stageIndexing, indexing.floorIndexing);
		bool isLong = !isVeryFirst && stage.IncludeLongRoom && indexing.roomIndexing == ActiveGameRoomIndexing.RoomsInStage;

		FloorData floorData = Game.Constants.PrefabDatabase.GetFloorDataByType(floor.FloorVisual);
		Room room = TakeFreeRoom(isLong ? floorData.LongRoomPrefab : floorData.ShortRoomPrefab);

		// Entered from the side facing the previous room.
		stage.PreviousDirection = Direction.Unknown;
		room.transform.position = Game.EnvironmentGame.RoomStartPosition.position;
		if (previous != null)
		{
			float distance = previous is RoomLong || room is RoomLong ? GameUtility.longRoomDistance : GameUtility.shortRoomDistance;
			room.transform.position = previous.transform.position + GameUtility.GetTargetPosition(distance, previous.NextDirection);
			stage.PreviousDirection = GameUtility.GetInvertDirection(previous.NextDirection);
		}

		room.Setup(stage, floor, Direction.Unknown, tutorial, isVeryFirst);
		room.ReplaceSkin(floor.FloorSkin);
		room.SetTheme();
		return room;
	}

	private Room TakeFreeRoom(GameObject prefab)
	{
		System.Type type = prefab.GetComponent<Room>().GetType();
		Room room = FreeRooms.Find(m => m.GetType() == type);
		if (room == null)
			room = Instantiate(prefab, Game.EnvironmentGame.RoomParent.transform).GetComponent<Room>();
		else
			FreeRooms.Remove(room);

		room.gameObject.SetActive(true);
		ActiveRooms.Add(room);
		return room;
	}
}
