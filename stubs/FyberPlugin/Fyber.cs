// Stands in for the Fyber ads SDK: requests fill (unless FyberSettings.Fill is false) and ads play to the end, answered a frame later.
using System;
using UnityEngine;

namespace FyberPlugin
{
    public enum AdFormat { UNKNOWN, INTERSTITIAL, REWARDED_VIDEO, BANNER }
    public enum AdStatus { OK, ERROR }

    public static class FyberSettings
    {
        /// <summary>
        /// The field is set from FYBER_NO_FILL when the class loads and can be changed after that.
        /// Any value but "1", unset included, makes every request fill, whereas the SDK's fill
        /// depends on the ad networks.
        /// </summary>
        public static bool Fill = Environment.GetEnvironmentVariable("FYBER_NO_FILL") != "1";
    }

    public class Settings { }

    public class Fyber
    {
        string appId;

        public static Fyber With(string appId) { return new Fyber { appId = appId }; }
        public Fyber WithSecurityToken(string token) { return this; }

        public Settings Start()
        {
            Debug.Log("[Fyber] started with app id " + appId);
            return new Settings();
        }
    }

    public class AdResult
    {
        public AdFormat AdFormat;
        public AdStatus Status;
        public string Message;
    }

    public class RequestError
    {
        public string Description;
    }

    public class Ad
    {
        public AdFormat AdFormat;

        /// <summary>
        /// Every ad reports started, then finished with OK and CLOSE_FINISHED, and nothing is
        /// shown; the SDK shows the ad and reports how it was closed.
        /// </summary>
        public virtual void Start()
        {
            Debug.Log("[Fyber] playing " + AdFormat);
            PlayerLoop.Post(() =>
            {
                FyberCallback.Started(this);
                PlayerLoop.Post(() => FyberCallback.Finished(new AdResult { AdFormat = AdFormat, Status = AdStatus.OK, Message = "CLOSE_FINISHED" }));
            });
        }
    }

    public class BannerAd : Ad
    {
        public bool shown;

        public override void Start()
        {
            PlayerLoop.Post(() => FyberCallback.Loaded(this));
        }

        /// <summary>
        /// These only flip shown, and no banner appears on screen.
        /// </summary>
        public void Show() { shown = true; }
        public void Hide() { shown = false; }
        public void Destroy() { shown = false; }
    }

    public static class FyberCallback
    {
        public static event Action<Ad> AdAvailable;
        public static event Action<AdFormat> AdNotAvailable;
        public static event Action<RequestError> RequestFail;
        public static event Action<string> NativeError;
        public static event Action<Ad> AdStarted;
        public static event Action<AdResult> AdFinished;
        public static event Action<BannerAd, string> BannerAdError;
        public static event Action<BannerAd> BannerAdLoaded;
        public static event Action<BannerAd> BannerAdClicked;

        internal static void Started(Ad ad) { AdStarted?.Invoke(ad); }
        internal static void Finished(AdResult result) { AdFinished?.Invoke(result); }
        internal static void Loaded(BannerAd ad) { BannerAdLoaded?.Invoke(ad); }

        internal static void Answer(AdFormat format, Ad ad)
        {
            PlayerLoop.Post(() =>
            {
                if (FyberSettings.Fill)
                    AdAvailable?.Invoke(ad);
                else
                    AdNotAvailable?.Invoke(format);
            });
        }
    }

    public class InterstitialRequester
    {
        public static InterstitialRequester Create() { return new InterstitialRequester(); }
        public void Request() { FyberCallback.Answer(AdFormat.INTERSTITIAL, new Ad { AdFormat = AdFormat.INTERSTITIAL }); }
    }

    public class RewardedVideoRequester
    {
        public static RewardedVideoRequester Create() { return new RewardedVideoRequester(); }
        public void Request() { FyberCallback.Answer(AdFormat.REWARDED_VIDEO, new Ad { AdFormat = AdFormat.REWARDED_VIDEO }); }
    }

    public class BannerAdRequester
    {
        public static BannerAdRequester Create() { return new BannerAdRequester(); }
        public void Request() { FyberCallback.Answer(AdFormat.BANNER, new BannerAd { AdFormat = AdFormat.BANNER }); }
    }

    public class InstallReporter
    {
        string appId;

        public static InstallReporter Create(string appId) { return new InstallReporter { appId = appId }; }
        public void Report() { Debug.Log("[Fyber] install reported for " + appId); }
    }

    public static class IntegrationAnalyzer
    {
        public static void ShowTestSuite() { Debug.Log("[Fyber] integration test suite"); }
    }
}
