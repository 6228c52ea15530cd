using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rooms of the run: the one the character is in, the next one, and a pool of free rooms.
/// </summary>
public class RoomCtrl : MonoBehaviour
{
	public List<Room> ActiveRooms = new List<Room>();
	public List<Room> FreeRooms = new List<Room>();

	public Room PrimaryRoom;
	public Room SecondaryRoom;

	public void SetFirstRooms()
	{
		ReturnRooms();
		PrimaryRoom = TakeFreeRoom();
		SecondaryRoom = TakeFreeRoom();
	}

	/// <summary>
	/// The character has entered the secondary room: it becomes primary and the old primary goes
	/// back to the pool.
	/// </summary>
	public void HandleRooms()
	{
		Room previous = PrimaryRoom;
		PrimaryRoom = SecondaryRoom;

		ActiveRooms.Remove(previous);
		previous.Reset();
		PlaceInFreeRooms(previous);

		SecondaryRoom = TakeFreeRoom();
	}

	public bool IsDifferentRoom(Room a, Room b)
	{
		return a != b;
	}

	/// <summary>
	/// roomStep counts the steps already reached, so a target of roomStep - 1 is the step the
	/// character stands on (it was put back there after a catch).
	/// </summary>
	public bool IsSameStep(Room room, Room targetRoom, int targetStep)
	{
		return room == targetRoom && room.roomStep - 1 == targetStep;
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

	private Room TakeFreeRoom()
	{
		if (FreeRooms.Count == 0)
			return null;

		Room room = FreeRooms[0];
		FreeRooms.RemoveAt(0);
		room.gameObject.SetActive(true);
		ActiveRooms.Add(room);
		return room;
	}
}
