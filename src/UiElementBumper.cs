/*
 * Periodically bumps its object's scale while enabled, after RunBumps starts it.
 */
using UnityEngine;

public class UiElementBumper : MonoBehaviour
{
	private bool doBumps;

	public float offSetTime = 5f;

	public void RunBumps ()
	{
		doBumps = true;
		// First bump after 1 s, then every offSetTime seconds.
		InvokeRepeating("Bump", 1f, offSetTime);
	}

	private void OnDisable ()
	{
		doBumps = false;
		CancelInvoke("Bump");
	}

	private void Bump ()
	{
		// Cancels running tweens, scales up to 1.3 over 0.25 s, then back to 1 over 0.25 s.
		LeanTween.cancel(this.gameObject);
		LeanTween.scale(this.gameObject, new Vector3(1.3f, 1.3f, 1.3f), 0.25f).setOnComplete(delegate
		{
			LeanTween.scale(this.gameObject, Vector3.one, 0.25f);
		});
	}
}
