// Stand-in for Unity's Social API: no sign-in service here, so authentication and score reports answer false a frame later.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
        string userName { get; }
        string id { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowLeaderboardUI();
    }

    class LocalUser : ILocalUser
    {
        public void Authenticate(Action<bool> callback) => PlayerLoop.Post(() => callback(false));
        public bool authenticated => false;
        public string userName => "";
        public string id => "0";
    }

    class LocalPlatform : ISocialPlatform
    {
        public ILocalUser localUser { get; } = new LocalUser();
        public void ReportScore(long score, string board, Action<bool> callback) => PlayerLoop.Post(() => callback?.Invoke(false));
        public void ShowLeaderboardUI() => Debug.Log("Social.ShowLeaderboardUI");
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active { get; set; } = new LocalPlatform();
        public static ILocalUser localUser => Active.localUser;
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
    }
}
