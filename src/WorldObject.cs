using UnityEngine;

/// <summary>
/// Base object that reports DeathReason.None unless a subclass overrides GetDeathReason.
/// </summary>
public class WorldObject : MonoBehaviour
{
	public virtual DeathReason GetDeathReason ()
	{
		return DeathReason.None;
	}
}
