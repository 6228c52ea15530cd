// Stand-in for Unity's Application: fixed device facts, a data folder, reachability from a setting, OpenURL that logs and, as a phone does while another app is in front, pauses the scene until the next frame.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// These values are fixed here, whereas Unity reports whether play mode is on, whether the
        /// editor is running, and the real platform, identifier and version.
        /// </summary>
        public static bool isPlaying => true;
        public static bool isEditor => false;
        public static string identifier => "com.game.app";
        public static string version => "1.0";
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// The setter exists only here, since Unity's property is read-only.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } = Reachability();

        public static string persistentDataPath
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Path.GetTempPath(), "game-data");
                Directory.CreateDirectory(p);
                return p;
            }
        }

        /// <summary>
        /// Only logs the URL, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
            PlayerLoop.SendToAll("OnApplicationPause", true);
            PlayerLoop.Post(() => PlayerLoop.SendToAll("OnApplicationPause", false));
        }
        public static void Quit() => Debug.Log("Application.Quit");

        static NetworkReachability Reachability() =>
            string.Equals(Environment.GetEnvironmentVariable("UNITY_INTERNET"), "none", StringComparison.OrdinalIgnoreCase)
                ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;

        internal static void Reset()
        {
            internetReachability = Reachability();
            targetFrameRate = -1;
        }
    }
}
