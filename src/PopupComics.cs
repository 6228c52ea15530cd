/*
 * Comics popup that hides its animator while opening and shows and restarts it once opening
 * finishes, and scales it down on narrow phones. Closing starts by firing the animator's Close
 * trigger.
 */
using UnityEngine;

public class PopupComics : Popup
{
    [SerializeField] public Animator animComics;
	[SerializeField] public ComicsAnimationListener listener;
	private bool canClose;

	protected override void OnOpenFinished()
	{
		base.OnOpenFinished();

		animComics.gameObject.SetActive(true);
		animComics.Rebind();
		Game.Overlay.ToggleHelperOverlay(false);

		canClose = true;
	}

	protected override void OnOpenStarted()
	{
		base.OnOpenStarted();

		animComics.gameObject.SetActive(false);

		// The comic is scaled down on narrow phones and kept at full scale otherwise.
		if (Game.Manager.gameSystemData.IsNarrowPhone())
			animComics.transform.localScale = new Vector3(0.8158579f, 0.8158579f, 0.8158579f);
		else
			animComics.transform.localScale = Vector3.one;
	}

	public void CloseComicByAnimator()
	{
		Game.Popups.CloseComics();
	}

	public void StartToCloseComic()
	{
		// canClose is set only when opening finishes and is cleared here, so the Close trigger
		// fires once per opening.
		if (canClose)
		{
			listener.StopButtonAnim();
			canClose = false;
			animComics.SetTrigger("Close");
		}
	}
}
