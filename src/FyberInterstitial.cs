using FyberPlugin;
using UnityEngine;

/// <summary>
/// Keeps one requested interstitial until it is shown. Show without a loaded ad requests one and
/// reports AdNotLoaded at once.
/// </summary>
[RequireComponent(typeof(FyberManager))]
public class FyberInterstitial : MonoBehaviour
{
	FyberManager Manager;

	public Ad interstitialAd;
	System.Action<ShowVideoResult> interstitialCallback;

	private void Awake()
	{
		Manager = GetComponent<FyberManager>();
	}

	public void RequestInterstitialIfHasTo(bool loadAsync)
	{
		if (interstitialAd == null)
		{
			RequestInterstitial();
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
	/// The ad is used up whatever the result, so the next show needs a new request.
	/// </summary>
	public void OnAdFinished(AdResult result)
	{
		if (result.AdFormat != AdFormat.INTERSTITIAL)
		{
			return;
		}
		interstitialAd = null;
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
