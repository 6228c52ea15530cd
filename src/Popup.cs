/*
 * Base popup that shows and hides a child Canvas. It animates a scaler object from a point near
 * startingPosition to the center, growing from quarter scale and fading in over 0.35 s, and
 * reverses this on close. Subclasses hook in through OnOpenStarted, called before the animation,
 * and OnOpenFinished, called when it ends. DisableCanvas runs when closing ends and rechecks
 * conditions when the menu is the current environment.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class Popup : MonoBehaviour
{
	[HideInInspector]
	public Canvas Canvas;
	public PopupScalerIdentity scalerParent;
	public Vector3 startingPosition;

	[ReadOnly]
	public bool isOpen;

	public bool userCanCloseThisWindow = true;
	private float animTime = 0.35f;

	protected virtual void Awake()
    {
		// Requires the first child to carry the Canvas that opening and closing toggle.
		Canvas = transform.GetChild(0).GetComponent<Canvas>();
	}

	/// <summary>
	/// Opens the popup with a scale, move and fade-in animation
	/// </summary>
	public void Open()
	{
		isOpen = true;
		Canvas.gameObject.SetActive(true);
		scalerParent.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);

        //calculate start posision
        Vector3 startPos = Vector3.Lerp(startingPosition, Vector3.zero, 0.15f);

		// Lerp at 0.15 places the start 15% of the way from startingPosition toward the center;
		// for example (0, -1000, 0) gives (0, -850, 0).
		scalerParent.transform.localPosition = startPos;

        OnOpenStarted();

        Vector3 scale = Vector3.one;
        // Comics keep full scale; other popups open at 0.75 on wide phones.
        if (this is PopupComics) { } 
        else if (Game.Manager.gameSystemData.IsWidePhone()) { scale = new Vector3(0.75f, 0.75f, 0.75f); }

        LeanTween.scale(scalerParent.gameObject, scale, animTime).setEaseOutCubic();
		LeanTween.moveLocal(scalerParent.gameObject, Vector3.zero, animTime).setOnComplete(OnOpenFinished).setEaseOutCubic();

		// Alpha is zeroed before tweening so the fade starts from transparent even if a previous
		// fade was cut short.
		scalerParent.GetComponent<CanvasGroup>().alpha = 0;

		// The fade lasts 0.30 s and ends 0.05 s before the scale and move tweens.
		LeanTween.alphaCanvas(scalerParent.GetComponent<CanvasGroup>(), 1, animTime - 0.05f).setEaseOutCubic();
	}

	public void OpenInstant()
	{
		isOpen = true;
		Canvas.gameObject.SetActive(true);

		OnOpenStarted();

        Vector3 scale = Vector3.one;
        if (Game.Manager.gameSystemData.IsWidePhone()) { scale = new Vector3(0.75f, 0.75f, 0.75f); }

        scalerParent.transform.localScale = scale;
		scalerParent.transform.localPosition = Vector3.zero;
		scalerParent.GetComponent<CanvasGroup>().alpha = 1;

		OnOpenFinished();
	}

	protected virtual void OnOpenFinished()
    {
    }
    protected virtual void OnOpenStarted()
    {
    }

    /// <summary>
    /// Closes the popup with an animation and disables its canvas afterwards
    /// </summary>
    public void Close()
	{
		// Plays the Christmas close sound when the session theme is Christmas, otherwise the
		// regular one.
		Game.Audio.PlayAudio("UI", Game.Manager.Session.gameTheme == GameTheme.Christmas ? "UI_christmas" : "UI2");

        isOpen = false;

        Vector3 endPos = Vector3.Lerp(startingPosition, Vector3.zero, 0.15f);

        LeanTween.scale(scalerParent.gameObject, new Vector3(0.25f, 0.25f, 0.25f), animTime).setEaseInCubic();
		// The canvas is turned off from the move tween's completion, so it stays visible for the
		// whole 0.35 s closing animation.
		LeanTween.moveLocal(scalerParent.gameObject, endPos, animTime).setOnComplete(DisableCanvas).setEaseInCubic();

		LeanTween.alphaCanvas(scalerParent.GetComponent<CanvasGroup>(), 0, animTime - 0.05f).setEaseInCubic();
	}

	public void CloseInstant()
	{
		isOpen = false;
		scalerParent.transform.localScale = Vector3.zero;

		DisableCanvas();
	}

	public void DisableCanvas()
	{
		Canvas.gameObject.SetActive(false);

		if(Game.Manager.Session.CurrentEnvironment == EnvironmentType.Menu)
        {
			Game.Manager.CheckConditionsByCurrentEnvironment();
        }
	}
}
