// Stands in for the Facebook Unity SDK: sign-in is not rebuilt, so logins and shares answer "cancelled" a frame later.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);

    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string RawResult { get; }
        string Error { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult { }
    public interface IGraphResult : IResult { }
    public interface IShareResult : IResult { }

    class FbResult : ILoginResult, IGraphResult, IShareResult
    {
        public string RawResult { get; set; }
        public string Error { get; set; }
        public bool Cancelled { get; set; }

        internal static FbResult Cancel() { return new FbResult { Cancelled = true, RawResult = "{\"cancelled\":true}" }; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public IEnumerable<string> Permissions { get; internal set; }
        public string UserId { get; internal set; }
        public string TokenString { get; internal set; }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        /// <summary>
        /// onHideUnity is never called here, whereas the SDK calls it when its dialogs cover the
        /// game.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            PlayerLoop.Post(() =>
            {
                IsInitialized = true;
                onInitComplete?.Invoke();
            });
        }

        public static void ActivateApp() { Debug.Log("[FB] ActivateApp"); }
        public static void LogOut() { AccessToken.CurrentAccessToken = null; }

        /// <summary>
        /// Neither login sets CurrentAccessToken, so IsLoggedIn stays false, unlike the SDK after a
        /// successful sign-in.
        /// </summary>
        public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback = null) { Answer(callback); }
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback = null) { Answer(callback); }

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Debug.Log("[FB] ShareLink " + contentURL);
            Answer(callback);
        }

        /// <summary>
        /// Every Graph call here answers a "not logged in" error, whatever the query, while the SDK
        /// sends the request to the Graph API.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            PlayerLoop.Post(() => callback?.Invoke(new FbResult { Error = "not logged in", RawResult = "{\"error\":\"not logged in\"}" }));
        }

        static void Answer<T>(FacebookDelegate<T> callback) where T : IResult
        {
            PlayerLoop.Post(() => callback?.Invoke((T)(IResult)FbResult.Cancel()));
        }
    }
}
