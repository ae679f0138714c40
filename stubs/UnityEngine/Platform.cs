// Stand-in for the Unity engine (UnityEngine): the device as the game sees it, a portrait phone of
// 1080x1920 whose language follows LANG, and the touches the host feeds in.
using System;

namespace UnityEngine
{
    public enum SystemLanguage { Chinese, English, ChineseSimplified, ChineseTraditional, Unknown }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static string persistentDataPath = "save";
        public static string streamingAssetsPath { get { return "StreamingAssets"; } }

        /// <summary>Raised after OnApplicationQuit when the game quits; the host ends then.</summary>
        public static event Action quitting;

        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                if (lang.StartsWith("zh_TW") || lang.StartsWith("zh_HK")) return SystemLanguage.ChineseTraditional;
                if (lang.StartsWith("zh")) return SystemLanguage.ChineseSimplified;
                if (lang.StartsWith("en") || lang == "" || lang == "C" || lang.StartsWith("C.")) return SystemLanguage.English;
                return SystemLanguage.Unknown;
            }
        }

        public static void Quit()
        {
            Engine.Broadcast("OnApplicationQuit");
            if (quitting != null) quitting();
        }
    }

    public static class Screen
    {
        public static int width = 1080, height = 1920;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    /// <summary>The host sets the touches of each frame and the pointer position.</summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 mousePosition;
        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
    }
}
