// Stand-in for the Unity engine's Application, Screen, SystemInfo and QualitySettings.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WP8Player = 20 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
    public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }

    public static class Application
    {
        public static RuntimePlatform platform =>
            Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_PLATFORM"), out RuntimePlatform p) ? p
            : OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static NetworkReachability internetReachability =>
            Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_INTERNET_REACHABILITY"), out NetworkReachability r) ? r : NetworkReachability.NotReachable;
        public static int targetFrameRate { get; set; } = -1;
        public static int loadedLevel { get; internal set; }

        public static void LoadLevel(int index) => Host.Load(index, false, false);
        public static void LoadLevel(string name) => Host.Load(name, false, false);
        public static void LoadLevelAdditive(string name) => Host.Load(name, true, false);
        public static AsyncOperation LoadLevelAsync(int index) => Host.Load(index, false, true);
        public static AsyncOperation LoadLevelAsync(string name) => Host.Load(name, false, true);
        public static AsyncOperation LoadLevelAdditiveAsync(string name) => Host.Load(name, true, true);

        /// <summary>
        /// OpenURL prints the address to standard output instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);

        public static void Quit()
        {
            Host.quitRequested = true;
            foreach (Component c in Host.components.ToArray())
                if (!c.destroyed && c.gameObject.activeInHierarchy) Host.Send(c, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        // A blank 1x1 PNG stands in for the picture.
        public static void CaptureScreenshot(string filename, int superSize = 0) => File.WriteAllBytes(filename, Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg=="));
    }

    public static class Screen
    {
        /// <summary>
        /// Screen size is fixed at 1280 by 720 here, whatever the window, unlike Unity.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Reports the memory the .NET collector may use, in megabytes (bytes shifted right by 20),
        /// which need not be the device's RAM that Unity reports.
        /// </summary>
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
    }

    public static class QualitySettings
    {
        // The standalone player keeps the chosen level in its preferences.
        public static string[] names => new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        public static int GetQualityLevel() => PlayerPrefs.GetInt("UnityGraphicsQuality", 3);
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => PlayerPrefs.SetInt("UnityGraphicsQuality", Mathf.Clamp(index, 0, names.Length - 1));
    }
}
