/*
 * Passes an OnCompleted call on to the assigned GameNotificationCtrl.
 */
using UnityEngine;

public class TextAnimatorMsger : MonoBehaviour
{
	public GameNotificationCtrl gameNotifs;

	public void OnCompleted()
	{
		gameNotifs.OnCompleted();
	}
}
