// Stand-in for Unity's device APIs: SystemInfo, Screen, ScreenCapture (writes a blank 1x1 PNG) and Handheld.
using System;
using System.IO;

namespace UnityEngine
{
    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        public static string deviceModel = "Stand-in device";
        public static string deviceUniqueIdentifier = "00000000-0000-0000-0000-000000000000";
        public static string operatingSystem = "Stand-in OS";
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
        public static float dpi = 420f;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
    }

    public static class ScreenCapture
    {
        static readonly byte[] blankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR42mNgAAIAAAUAAen63NgAAAAASUVORK5CYII=");

        /// <summary>
        /// Writes the fixed bytes at once, while Unity saves the rendered frame after rendering
        /// ends.
        /// </summary>
        public static void CaptureScreenshot(string filename)
        {
            string path = Path.IsPathRooted(filename) ? filename : Path.Combine(Application.persistentDataPath, filename);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, blankPng);
        }
    }

    public static class Handheld
    {
        /// <summary>
        /// Does nothing, where Unity vibrates the device.
        /// </summary>
        public static void Vibrate() { }
    }
}
