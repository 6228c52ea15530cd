using UnityEngine;

/// <summary>
/// Screens drawn over everything: loading, flying coins, purchase wait, first-run helper and the
/// new-version notice.
/// </summary>
public class OverlayManager : MonoBehaviour
{
	public static OverlayManager Instance;

	public LoadingCtrl _Loading;
	public UIAnimationCoins CoinAnimations;
	public GameObject InappLoading;
	public GameObject HelperOverlay;
	public GameObject NewVersion;

	private void Awake()
	{
		Instance = this;
	}

	public void ToggleHelperOverlay(bool state)
	{
		HelperOverlay.SetActive(state);
	}

	public void CloseNewVersion()
	{
		NewVersion.SetActive(false);
	}
}
