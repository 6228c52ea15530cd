using UnityEngine;

/// <summary>
/// A character effect (fire, shield, ...) shown while its GameObject is active. Stop has no
/// fade-out yet and hides it at once like StopInstant.
/// </summary>
public class Effect : MonoBehaviour
{
	public void Run()
	{
		gameObject.SetActive(true);
	}

	public void Stop()
	{
		StopInstant();
	}

	public void StopInstant()
	{
		gameObject.SetActive(false);
	}
}
