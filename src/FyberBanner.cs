using FyberPlugin;
using UnityEngine;

/// <summary>
/// Requests one banner on the first show and keeps it, showing or hiding it as bannerVisible
/// says. No banner shows once no-ads is purchased.
/// </summary>
[RequireComponent(typeof(FyberManager))]
public class FyberBanner : MonoBehaviour
{
	FyberManager Manager;

	public BannerAd bannerAd;

	[ShowOnly]
	public bool bannerVisible = false;
	[ShowOnly]
	public bool isBannerLoading = false;

	private void Awake()
	{
		Manager = GetComponent<FyberManager>();
	}

	public void SetBannerState(bool state)
	{
		bannerVisible = state && !Game.Manager.Data.NoAdsPurchased;

		if (bannerAd != null)
		{
			UpdateBanner();
		}
		else if (bannerVisible && !isBannerLoading)
		{
			RequestBanner();
		}
	}

	public void ForcedSwitch()
	{
		SetBannerState(!bannerVisible);
	}

	void RequestBanner()
	{
		Manager.lastTypeOfAdRequest = AdFormat.BANNER;
		Debug.Log("Requesting banner");
		isBannerLoading = true;
		BannerAdRequester.Create().Request();
	}

	void UpdateBanner()
	{
		if (bannerVisible)
		{
			bannerAd.Show();
		}
		else
		{
			bannerAd.Hide();
		}
	}

	/// <summary>
	/// Starting a banner ad loads it; OnBannerAdLoaded then shows or hides it.
	/// </summary>
	public void OnAdAvailable(Ad ad)
	{
		if (ad.AdFormat == AdFormat.BANNER)
		{
			ad.Start();
		}
	}

	public void OnAdNotAvailable(AdFormat adFormat)
	{
		if (adFormat == AdFormat.BANNER)
		{
			Debug.Log("banner not available");
			isBannerLoading = false;
		}
	}

	public void OnBannerAdLoaded(BannerAd ad)
	{
		isBannerLoading = false;
		bannerAd = ad;
		UpdateBanner();
	}

	public void OnBannerAdError(BannerAd ad, string error)
	{
		Debug.Log("Banner error: " + error);
		isBannerLoading = false;
		bannerAd = null;
	}

	public void OnAdStarted(Ad ad)
	{
	}

	public void OnAdFinished(AdResult result)
	{
	}

	public void OnBannerClicked(Ad ad)
	{
		Debug.Log("Banner clicked");
	}
}
