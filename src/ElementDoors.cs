using UnityEngine;

/// <summary>
/// One door of a room. ClosedCollider carries the ElementClosedDoor that sends the pig back while
/// the door is shut; Visual holds the door leaves, which the Animator opens and closes.
/// </summary>
public class ElementDoors : Element
{
	public Animator DoorAnimator;
	public GameObject Visual;
	public GameObject ClosedCollider;

	public void OpenDoors(bool flag)
	{
		Visual.SetActive(true);
		ToggleCollider(false);
		DoorAnimator.Play("Open");
	}

	/// <summary>
	/// An instant close jumps to the end of the closing state.
	/// </summary>
	public void CloseDoors(bool isInstant)
	{
		Visual.SetActive(true);
		ToggleCollider(true);
		DoorAnimator.Play("Close", 0, isInstant ? 1f : 0f);
	}

	public void HideDoors()
	{
		Visual.SetActive(false);
		ToggleCollider(false);
	}

	public void StartShake()
	{
		LeanTween.cancel(Visual);
		LeanTween.rotateAroundLocal(Visual, Vector3.up, 3f, 0.1f).setLoopPingPong();
	}

	public void StopShakeShake()
	{
		LeanTween.cancel(Visual);
		Visual.transform.localEulerAngles = Vector3.zero;
	}

	public void ToggleCollider(bool state)
	{
		ClosedCollider.SetActive(state);
	}
}
