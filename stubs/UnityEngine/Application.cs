// Stand-in for Unity's Application (engine not available here): scene loading through the host's scenes, a phone platform, URLs and quit logged.
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
        WindowsEditor = 7, IPhonePlayer = 8, PS3 = 9, XBOX360 = 10, Android = 11, LinuxPlayer = 13, FlashPlayer = 15,
        MetroPlayerX86 = 18, MetroPlayerX64 = 19, MetroPlayerARM = 20, WP8Player = 21, BB10Player = 22
    }

    public sealed class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.IPhonePlayer; } }
        public static bool isEditor { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static bool isWebPlayer { get { return false; } }
        public static int targetFrameRate { get; set; } = -1;
        public static int loadedLevel { get; internal set; } = -1;
        public static string loadedLevelName { get; internal set; } = "";
        public static int levelCount { get { return StandIn.scenes.Count; } }
        public static bool runInBackground { get; set; }

        /// <summary>
        /// The index is stored here without a range check, whereas Unity logs an error for a level
        /// that is not in the build.
        /// </summary>
        public static void LoadLevel(int index) { StandIn.pendingLevel = index; }

        public static void LoadLevel(string name)
        {
            int i = StandIn.scenes.FindIndex(s => s.Key == name);
            if (i < 0) Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
            else LoadLevel(i);
        }

        public static void OpenURL(string url) { StandIn.Print("URL: " + url); }

        public static void Quit() { StandIn.Print("QUIT"); }
    }
}
