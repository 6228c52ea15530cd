/*
 * Handles one rewarded video at a time. Show either starts an ad it already holds or requests one,
 * opens a loading overlay and lets Update wait for the ad. FyberManager forwards the SDK callbacks
 * here: OnAdAvailable stores the ad and sets foundAd, which Update polls each frame to start the
 * ad and close the overlay. If no ad arrives within _timeToWait seconds, Update gives up. The
 * caller's callback is invoked at most once, with Watched, NotWatched or AdNotLoaded, and is then
 * cleared. Each finished ad is dropped, so the next Show has to request again.
 */
using System.IO;
using FyberPlugin;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// RequireComponent keeps this on the same object as FyberManager, which Awake fetches.
/// </summary>
[RequireComponent(typeof(FyberManager))]
public class FyberRewaded : MonoBehaviour {

    FyberManager Manager;


    public Ad rewardedVideoAd;
    /// <summary>
    /// Result callback for the current Show. It is nulled after each invocation, so a second finish
    /// or abort cannot report twice.
    /// </summary>
    System.Action<ShowVideoResult> rewardedCallback;



    [ShowOnly]
    public bool isRewardedLoadingHappening = false;
    [ShowOnly]
    public bool foundAd = false;
    [ShowOnly]
    public  float timeout = 0.0f;
    [ShowOnly]
    public  float _timeToWait;


    private void Awake()
    {

        Manager = GetComponent<FyberManager>();
    }


    #region rewarded
    public void OnAdAvailable(Ad ad)
    {
        Debug.Log("OnFoundRewardedAd");

        rewardedVideoAd = ad;
        foundAd = true;
    }

    public void OnAdNotAvailable(AdFormat adFormat)
    {
        Debug.Log("rewarded not available");

        AbortRewardedAd();

    }

    public void Show(System.Action<ShowVideoResult> cb,float timeToWait)
    {
        
        rewardedCallback = cb;

        // With a stored ad the video starts at once and no loading overlay is shown.
        if (rewardedVideoAd != null)
        {
            Debug.Log("starting rewarded");

            rewardedVideoAd.Start();
        }
        else
        {
            Debug.Log("loading rewarded with wait time " + timeToWait);

            LoadRewardedAd(timeToWait);
        }

    }



    void RequestRewardedVideo()
    {
        // Recorded before the request so that a RequestFail or native error from the SDK is routed
        // back to OnAdFail.
        Manager.lastTypeOfAdRequest = AdFormat.REWARDED_VIDEO;
        Debug.Log("Requesting rewarded video");
        RewardedVideoRequester.Create().Request();
    }

    void Update()
    {
        if (isRewardedLoadingHappening)
        {
           
            // Time advances before the checks, so a wait of 0 ends on the first frame without an
            // ad. Example: a timeToWait of 5 at 60 fps gives up after about 300 frames.
            timeout += Time.deltaTime;
            // foundAd is checked first, so an ad that arrives on the frame the wait runs out is
            // still started.
            if (foundAd)
            {
                Debug.Log("Update/isRewardedLoadingHappening/foundRewardedAd");
                isRewardedLoadingHappening = false;
                if (rewardedVideoAd != null)
                {
                    rewardedVideoAd.Start();
                }
                CloseLoadWindow();
            }
            else if (timeout >= _timeToWait && rewardedVideoAd == null)
            {
                Debug.Log("Update/timeout >= " + _timeToWait);

                isRewardedLoadingHappening = false;
                AbortRewardedAd();
              

            }

        }
    }


    /// <summary>
    /// When loadAsync is true, only the request is sent: there is no overlay and no wait, and an ad
    /// that arrives is kept for a later Show. Show passes the default, false.
    /// </summary>
    void LoadRewardedAd(float timeToWait, bool loadAsync = false)
    {
        Debug.Log("LoadRewardedAd/" + loadAsync);
        if (rewardedVideoAd == null)
        {
            Debug.Log("rewardedVideoAd null");

            RequestRewardedVideo();
            if (!loadAsync)
            {
                Debug.Log("rewardedVideoAd  null 2" + loadAsync);
                Game.Overlay.InappLoading.SetActive(true);

                // All wait state is reset so that a previous attempt's foundAd or elapsed time
                // cannot end this wait early.
                isRewardedLoadingHappening = true;
                foundAd = false;
                timeout = 0.0f;
                _timeToWait = timeToWait;
            }
        }
        else
        {
            Debug.Log("rewardedVideoAd not  null");

            if (!loadAsync)
            {
                Debug.Log("rewardedVideoAd not  null 2 " + loadAsync);
                isRewardedLoadingHappening = false;
                rewardedVideoAd.Start();

            }


        }
    }
    public void OnAdFail()
    {
        // A failure is acted on only when there is no internet, a blocking load is running and the
        // continuation popup is open. Otherwise the wait runs on until Update's timeout.
        if (!Game.Manager.HasInternet())
        {
            Debug.Log("OnAdFail");

            if (isRewardedLoadingHappening && Game.Popups.GetPopup<PopupContinuation>().isOpen)
            {
                Debug.Log("abort");

                AbortRewardedAd();
            }
        }
    }

    public void OnAdStarted(Ad ad)
    {
        Debug.Log("Started Rewarded");


    }

    public void OnAdFinished(AdResult result)
    {
        Debug.Log("ad finished");


        // A non-OK status answers no callback. The callback stays pending until the next Show
        // replaces it or an abort reports AdNotLoaded.
        if (result.Status == AdStatus.OK)
        {
            // Only the SDK message CLOSE_FINISHED counts as a full view; any other OK message
            // reports NotWatched.
            if (result.Message == "CLOSE_FINISHED")
            {
                if (rewardedCallback != null)
                {
                    Debug.Log("doing callback");


                    rewardedCallback(ShowVideoResult.Watched);
                    rewardedCallback = null;
                }

              


            }
            else
            {
                if (rewardedCallback != null)
                {
                    Debug.Log("doing callback not positive");


                    rewardedCallback(ShowVideoResult.NotWatched);
                    rewardedCallback = null;
                }

             
            }
        }

        // The played ad is dropped whatever the status, so a later Show or RequestRewardedIfHasTo
        // requests a fresh one.
        if (rewardedVideoAd != null)
        {
            rewardedVideoAd = null;
        }
    }


    /// <summary>
    /// Preload entry point: it requests without the overlay or the wait, and only when no ad is
    /// stored.
    /// </summary>
    public void RequestRewardedIfHasTo()
    {
        if (rewardedVideoAd == null)
        {
            Debug.Log("RequestRewardedIfHasTo/rewardedVideoAd null");

            RequestRewardedVideo();
        }
    }

    private void CloseLoadWindow()
    {
        Debug.Log("CloseLoadWindow");


        Game.Overlay.InappLoading.SetActive(false);
        isRewardedLoadingHappening = false;
        timeout = 0.0f;

    }

    /// <summary>
    /// Shared by unavailability, failure and timeout. It closes the overlay and answers any pending
    /// callback with AdNotLoaded.
    /// </summary>
    void AbortRewardedAd()
    {
        Debug.Log("AbortRewardedAd");

        isRewardedLoadingHappening = false;
        foundAd = false;
        CloseLoadWindow();

        if (rewardedCallback != null)
        {
            Debug.Log("killing callback");


            rewardedCallback(ShowVideoResult.AdNotLoaded);
            rewardedCallback = null;
        }
    }

    #endregion
}
