// Stands in for the Google Play Games plugin: Activate makes it Social.Active; sign-in and scores fall through to Social's own stand-in.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static bool DebugLogEnabled { get; set; }
        public static PlayGamesPlatform Instance { get; private set; }

        ISocialPlatform inner;

        public static PlayGamesPlatform Activate()
        {
            if (Instance == null)
                Instance = new PlayGamesPlatform { inner = Social.Active };
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => inner.localUser;
        public void ReportScore(long score, string board, Action<bool> callback) => inner.ReportScore(score, board, callback);
        public void ShowLeaderboardUI() => inner.ShowLeaderboardUI();
    }
}
