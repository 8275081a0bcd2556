// Stand-in for Unity's Debug (engine not available here): log lines through the host's log; drawing is a no-op.
namespace UnityEngine
{
    public sealed class Debug
    {
        public static void Log(object message) { StandIn.Print("LOG: " + message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { StandIn.Print("WARNING: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { StandIn.Print("ERROR: " + message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(System.Exception exception) { StandIn.LogException(exception); }
        /// <summary>
        /// The draw calls do nothing here. Unity draws these lines in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void Break() { }
        /// <summary>
        /// Always false here. Unity reports true in the editor and in development builds.
        /// </summary>
        public static bool isDebugBuild { get { return false; } }
    }
}
