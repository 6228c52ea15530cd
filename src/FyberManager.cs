/*
 * Keeps one persistent object that starts the Fyber ad SDK and passes its global callbacks to the
 * banner, rewarded and interstitial components referenced on it. Awake keeps the first instance
 * across scene loads and destroys later copies before they start the SDK. OnEnable subscribes the
 * handlers to FyberCallback and OnDisable removes the same set. Availability, start and finish
 * events are routed by the ad's own format. Request failures and native errors carry no format, so
 * they are routed by lastTypeOfAdRequest, which the requesting component sets. Non-banner ads mute
 * the session's music and sound on start and restore them on finish.
 */
using UnityEngine;
using System.IO;
using FyberPlugin;
using TMPro;

public class FyberManager : MonoBehaviour
{


    /// <summary>
    /// Set by the first Awake. It is static, so other code reaches the manager without holding a
    /// reference.
    /// </summary>
    public static FyberManager Instance;

    /// <summary>
    /// Optional: when null, ad start and finish skip the audio muting and restoring.
    /// </summary>
    public GameSessionData Session;
    public GameSystemData SystemData;


    public FyberBanner Banner;
    public FyberRewaded Rewarded;
    public FyberInterstitial Interstitial;

    public string androidAppId = "YOUR_ANDROID_APP_ID";
    public string androidSecToken = "YOUR_ANDROID_SECURITY_TOKEN";

    public string iosAppId = "YOUR_IOS_APP_ID";
    public string iosSecToken = "YOUR_IOS_SECURITY_TOKEN";

    /// <summary>
    /// Format of the most recent request, written by the requester just before it asks the SDK. The
    /// failure handlers read it because neither RequestError nor a native error message says which
    /// format failed. It starts as UNKNOWN, which those handlers only log.
    /// </summary>
    [ShowOnly]
    public AdFormat lastTypeOfAdRequest = AdFormat.UNKNOWN;
    void Awake()
    {

        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);

            // Install reporting and the SDK start both use the Android app id; the security token
            // goes only to the SDK start.
            InstallReporter.Create(androidAppId).Report();

            Fyber.With(androidAppId).WithSecurityToken(androidSecToken).Start();
        }
        else
        {
            // A later copy removes its whole object, leaving Instance pointing at the first
            // manager.
            Destroy(gameObject);
        }

    }

    void OnEnable()
    {
        // These are static events, so every subscription here is matched in OnDisable; otherwise
        // the events would keep references to this component after it is destroyed.
        FyberCallback.AdAvailable += OnAdAvailable;
        FyberCallback.AdNotAvailable += OnAdNotAvailable;
        FyberCallback.RequestFail += OnRequestFail;
        FyberCallback.NativeError += OnNativeExceptionReceivedFromSDK;

        FyberCallback.AdStarted += OnAdStarted;
        FyberCallback.AdFinished += OnAdFinished;

        FyberCallback.BannerAdError += OnBannerAdError;
        FyberCallback.BannerAdLoaded += OnBannerAdLoaded;
        FyberCallback.BannerAdClicked += OnBannerClicked;


    }

    void OnDisable()
    {
        FyberCallback.AdAvailable -= OnAdAvailable;
        FyberCallback.AdNotAvailable -= OnAdNotAvailable;
        FyberCallback.RequestFail -= OnRequestFail;
        FyberCallback.NativeError -= OnNativeExceptionReceivedFromSDK;

        FyberCallback.AdStarted -= OnAdStarted;
        FyberCallback.AdFinished -= OnAdFinished;

        FyberCallback.BannerAdError -= OnBannerAdError;
        FyberCallback.BannerAdLoaded -= OnBannerAdLoaded;
        FyberCallback.BannerAdClicked -= OnBannerClicked;
    }

    #region BANNER

    /// <summary>
    /// Banner events have no format switch and go straight to the banner component.
    /// </summary>
    private void OnBannerAdError(BannerAd ad, string error)
    {

        Banner.OnBannerAdError(ad, error);
    }

    private void OnBannerAdLoaded(BannerAd ad)
    {

        Banner.OnBannerAdLoaded(ad);
    }



    #endregion


    #region Base and errors

    private void OnNativeExceptionReceivedFromSDK(string message)
    {

        Debug.Log("Native exc: " + message);


        // Only a pending rewarded request is acted on, by failing it through OnAdFail.
        // Interstitial, banner and UNKNOWN requests are only logged.
        switch (lastTypeOfAdRequest)
        {


            case AdFormat.INTERSTITIAL:
                break;
            case AdFormat.REWARDED_VIDEO:
                Debug.Log("FyberManager/OnNativeExceptionReceivedFromSDK/Rewarded");
                Rewarded.OnAdFail();
                break;
            case AdFormat.BANNER:
                break;
            default:
                break;
        }

        Debug.Log("Native fyber exception: " + message);
    }


    private void OnRequestFail(RequestError error)
    {
        // Routed by the stored request format, as native errors are; the RequestError supplies
        // only the description that is logged.
        Debug.Log("Last request type" + lastTypeOfAdRequest + "  " + error.Description);

        switch (lastTypeOfAdRequest)
        {


            case AdFormat.INTERSTITIAL:
                break;
            case AdFormat.REWARDED_VIDEO:
                Debug.Log("FyberManager/OnRequestFail/Rewarded");
                Rewarded.OnAdFail();
                break;
            case AdFormat.BANNER:
                break;
            default:
                break;
        }




        Debug.Log(" " + error.Description);
    }

    #endregion
    private void OnAdAvailable(Ad ad)
    {
        // The rewarded component stores the ad and marks it found so its wait loop can start it.
        // Formats outside the three handled ones are dropped.
        switch (ad.AdFormat)
        {
            case AdFormat.REWARDED_VIDEO:
                Rewarded.OnAdAvailable(ad);
                break;
            case AdFormat.INTERSTITIAL:
                Interstitial.OnAdAvailable(ad);
                break;
            case AdFormat.BANNER:
                Banner.OnAdAvailable(ad);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Same three-way routing, keyed on the format the SDK reports as unavailable.
    /// </summary>
    private void OnAdNotAvailable(AdFormat adFormat)
    {
        switch (adFormat)
        {
            case AdFormat.BANNER:
                Banner.OnAdNotAvailable(adFormat);
                break;
            case AdFormat.REWARDED_VIDEO:
                Rewarded.OnAdNotAvailable(adFormat);
                break;
            case AdFormat.INTERSTITIAL:
                Interstitial.OnAdNotAvailable(adFormat);
                break;
            default:
                break;
        }
    }


    private void OnBannerClicked(Ad ad)
    {
        Banner.OnBannerClicked(ad);
    }



    private void OnAdStarted(Ad ad)
    {

        // Each component is notified before the audio change below.
        switch (ad.AdFormat)
        {

            case AdFormat.BANNER:
                Banner.OnAdStarted(ad);
                break;
            case AdFormat.REWARDED_VIDEO:
                Rewarded.OnAdStarted(ad);
                break;
            case AdFormat.INTERSTITIAL:
                Interstitial.OnAdStarted(ad);
                break;
            default:
                break;

        }



        // Banners leave audio alone. For the other formats both session states are set before
        // UpdateMusic and UpdateSound run, so those calls see the muted values.
        if (ad.AdFormat != AdFormat.BANNER)
        {
            if (Session != null)
            {
                Session.GameMusicState = false;
                Session.GameSoundState = false;
                Game.Manager.UpdateMusic();
                Game.Manager.UpdateSound();
            }
        }





    }

    /// <summary>
    /// Audio comes back on after any non-banner ad, whatever the result: the session's states go
    /// back to true, and the player's own music and sound settings in the save still apply.
    /// </summary>
    private void OnAdFinished(AdResult result)
    {
        Debug.Log("OnAdFinished. Ad " + result.AdFormat + " finished with status: " + result.Status + " and message: " + result.Message);

        switch (result.AdFormat)
        {

            case AdFormat.BANNER:
                Banner.OnAdFinished(result);
                break;
            case AdFormat.REWARDED_VIDEO:
                Rewarded.OnAdFinished(result);
                break;
            case AdFormat.INTERSTITIAL:
                Interstitial.OnAdFinished(result);
                break;
            default:
                break;

        }



        // The component handlers above run first, so a rewarded callback fires while the session
        // is still muted and audio returns only afterwards.
        if (result.AdFormat != AdFormat.BANNER)
        {
            if (Session != null)
            {
                Session.GameMusicState = true;
                Session.GameSoundState = true;
                Game.Manager.UpdateMusic();
                Game.Manager.UpdateSound();
            }
        }

    }

}
