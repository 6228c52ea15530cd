using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A room's doors, floor-finish objects and walk steps. RoomShort walks only WalkStepsLeft[0];
/// RoomLong walks one list by entry side.
/// </summary>
[Serializable]
public class DoorEssensials
{
	public DoorDirection[] AvailableDirections;
	public GameObject RoomFinishLeft;
	public GameObject RoomFinishLeftCollider;
	public GameObject RoomFinishRight;
	public GameObject RoomFinishRightRight;
	public List<GameObject> WalkStepsLeft;
	public List<GameObject> WalkStepsRight;
}
