/*
 * Serializable link of a door direction to its door and exit-sign spot.
 */
using System;
using UnityEngine;

[Serializable]
public class DoorDirection
{
	public Direction direction;
	public ElementDoors DoorObject;
	public GameObject ExitSignPosition;
}
