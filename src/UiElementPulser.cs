/*
 * Pulses the object's scale between 1 and 1.1 while it is enabled.
 */
using UnityEngine;

public class UiElementPulser : MonoBehaviour
{
	private void OnEnable ()
	{
		LeanTween.cancel(this.gameObject);
		// Resets the scale so each enable starts the ping-pong from 1.
		base.transform.localScale = Vector3.one;
		LeanTween.scale(this.gameObject, new Vector3(1.1f, 1.1f, 1.1f), 1f).setLoopPingPong();
	}

	private void OnDisable ()
	{
		LeanTween.cancel(this.gameObject);
	}
}
