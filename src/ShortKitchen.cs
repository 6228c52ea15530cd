/*
 * A RoomShort subclass with no members of its own, so all behavior is inherited.
 */
using UnityEngine;

public class ShortKitchen : RoomShort
{

}
