using System;
using UnityEngine;

/// <summary>
/// Serializable record pairing a powerup type with its icon and background sprites.
/// </summary>
[Serializable]
public class PowerupIconContainer
{
	public PowerupType type;
	public Sprite icon;
	public Sprite background;
}
