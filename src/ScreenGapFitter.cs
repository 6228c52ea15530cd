/*
 * When SystemData reports an iPhone X, this RectTransform is inset by 85 units at the top and
 * bottom. If useVisuals is set, the top and bottom filler objects are also sized to that 85-unit
 * height.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenGapFitter : MonoBehaviour
{
	public GameSystemData SystemData;

	public bool useVisuals;
	public GameObject GapFitterBottom;
	public GameObject GapFitterTop;
	float fitSize = 85;

	// Use this for initialization
	void Start()
	{
		if (SystemData.IsIPhoneX())
		{
			// A positive offsetMin.y raises the bottom edge and a negative offsetMax.y lowers the
			// top edge; x is kept.
			GetComponent<RectTransform>().offsetMin = new Vector2(GetComponent<RectTransform>().offsetMin.x, fitSize);
			GetComponent<RectTransform>().offsetMax = new Vector2(GetComponent<RectTransform>().offsetMax.x, -fitSize);
			if (useVisuals)
			{
				FillGap();
			}
		}
		else
		{
		}
	}

	private void FillGap()
	{
		if (GapFitterBottom != null)
		{
			GapFitterBottom.GetComponent<RectTransform>().sizeDelta = new Vector2(GapFitterBottom.GetComponent<RectTransform>().sizeDelta.x, fitSize);
		}
		if (GapFitterTop != null)
		{
			GapFitterTop.GetComponent<RectTransform>().sizeDelta = new Vector2(GapFitterTop.GetComponent<RectTransform>().sizeDelta.x, fitSize);
		}
	}

}
