using FyberPlugin;
using UnityEngine;

/// <summary>
/// Keeps one requested interstitial until it is shown. Show without a loaded ad requests one and
/// reports AdNotLoaded at once. Between runs one is due once the session has played
/// GameConstants.maxAdsPerGame runs without an ad, unless ads were bought off.
/// </summary>
[RequireComponent(typeof(FyberManager))]
public class FyberInterstitial : MonoBehaviour
{
	FyberManager Manager;

	public Ad interstitialAd;
	System.Action<ShowVideoResult> interstitialCallback;
	bool showWhenAvailable;

	private void Awake()
	{
		Manager = GetComponent<FyberManager>();
	}

	/// <summary>
	/// Without loadAsync the due interstitial is shown as soon as it is available.
	/// </summary>
	public void RequestInterstitialIfHasTo(bool loadAsync)
	{
		if (Game.Manager.Data.NoAdsPurchased || Game.Manager.Session.timeForAdCounter.Value < Game.Constants.maxAdsPerGame)
		{
			return;
		}

		if (interstitialAd == null)
		{
			showWhenAvailable = !loadAsync;
			RequestInterstitial();
		}
		else if (!loadAsync)
		{
			Show(null);
		}
	}

	void RequestInterstitial()
	{
		Manager.lastTypeOfAdRequest = AdFormat.INTERSTITIAL;
		Debug.Log("Requesting interstitial");
		InterstitialRequester.Create().Request();
	}

	public void Show(System.Action<ShowVideoResult> cb)
	{
		interstitialCallback = cb;

		if (interstitialAd != null)
		{
			interstitialAd.Start();
		}
		else
		{
			RequestInterstitial();
			Report(ShowVideoResult.AdNotLoaded);
		}
	}

	public void OnAdAvailable(Ad ad)
	{
		if (ad.AdFormat == AdFormat.INTERSTITIAL)
		{
			interstitialAd = ad;
			if (showWhenAvailable)
			{
				showWhenAvailable = false;
				Show(null);
			}
		}
	}

	public void OnAdNotAvailable(AdFormat adFormat)
	{
		if (adFormat == AdFormat.INTERSTITIAL)
		{
			Debug.Log("interstitial not available");
			interstitialAd = null;
		}
	}

	public void OnAdStarted(Ad ad)
	{
	}

	/// <summary>
	/// The ad is used up whatever the result, so the next show needs a new request, and the session
	/// starts counting runs without an ad again.
	/// </summary>
	public void OnAdFinished(AdResult result)
	{
		if (result.AdFormat != AdFormat.INTERSTITIAL)
		{
			return;
		}
		interstitialAd = null;
		Game.Manager.Session.timeForAdCounter.Value = 0;
		Report(result.Status == AdStatus.OK ? ShowVideoResult.Watched : ShowVideoResult.NotWatched);
	}

	void Report(ShowVideoResult result)
	{
		if (interstitialCallback != null)
		{
			interstitialCallback(result);
			interstitialCallback = null;
		}
	}
}
