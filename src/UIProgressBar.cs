/*
 * Progress bar with a "current/total" label, whose overlay width is the background's width times
 * current over total.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIProgressBar : MonoBehaviour
{
	public Image background;

	public Image overlay;

	public TextMeshProUGUI text;

	private float maxWidth;

	private void Awake ()
	{
		// The full width is read once in Awake, so the background must not resize afterwards.
		maxWidth = background.GetComponent<RectTransform>().rect.width;
	}

	public void Initialize (int current, int total)
	{
		text.text = string.Format("{0}/{1}", current, total);
		Vector2 sizeDelta = overlay.GetComponent<RectTransform>().sizeDelta;
		// Example: maxWidth 200, total 4, current 3 gives 200/4*3 = 150. Total must be nonzero.
		sizeDelta.x = maxWidth / total * current;
		overlay.GetComponent<RectTransform>().sizeDelta = sizeDelta;
	}
}
