// Stand-in for Unity's Input (engine not available here): tilt, axes and touches set by the host through StandIn; the mouse mirrors finger 0.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; internal set; }
        public Vector2 position { get; internal set; }
        public Vector2 deltaPosition { get; internal set; }
        public float deltaTime { get { return Time.deltaTime; } }
        /// <summary>
        /// tapCount is always 1 in this stub, unlike Unity, which counts quick repeated taps.
        /// </summary>
        public int tapCount { get { return 1; } }
        public TouchPhase phase { get; internal set; }
    }

    public sealed class Input
    {
        internal static Vector3 accel = new Vector3(0, 0, -1);
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly List<Touch> touchList = new List<Touch>();
        internal static Vector3 mouse;

        internal static void Clear()
        {
            accel = new Vector3(0, 0, -1);
            axes.Clear();
            touchList.Clear();
            mouse = Vector3.zero;
            multiTouchEnabled = true;
        }

        public static Vector3 acceleration { get { return accel; } }
        public static bool multiTouchEnabled { get; set; } = true;

        /// <summary>
        /// An axis name that was never set gives 0 in this stub, unlike Unity, which throws an
        /// ArgumentException.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            float v;
            axes.TryGetValue(axisName, out v);
            return v;
        }

        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }

        public static Touch[] touches { get { return touchList.ToArray(); } }
        public static int touchCount { get { return touchList.Count; } }
        public static Touch GetTouch(int index) { return touchList[index]; }

        public static Vector3 mousePosition { get { return mouse; } }

        static bool Finger0(int button, TouchPhase? phase)
        {
            if (button != 0) return false;
            foreach (Touch t in touchList)
                if (t.fingerId == 0) return phase == null ? t.phase != TouchPhase.Ended : t.phase == phase;
            return false;
        }

        public static bool GetMouseButton(int button) { return Finger0(button, null); }
        public static bool GetMouseButtonDown(int button) { return Finger0(button, TouchPhase.Began); }
        public static bool GetMouseButtonUp(int button) { return Finger0(button, TouchPhase.Ended); }
    }
}
