// Stand-in host, media part (engine not available here): screen, tilt, axes, touches, GUI clicks and typing, and the per-frame camera, animation and audio hooks.
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class StandIn
    {
        // What OnGUI drew last frame: "Button: text", "Label: text", "TextField: text", "Window: title", "Texture: name", "Box: text".
        public static readonly List<string> GUIItems = new List<string>();
        internal static string clickText, typedText;

        struct TouchEvent { public int id, kind; public Vector2 pos; }
        const int Down = 0, Move = 1, Up = 2;
        static readonly List<TouchEvent> touchEvents = new List<TouchEvent>();

        public static void SetScreen(int w, int h) { Screen.width = w; Screen.height = h; }
        public static void Tilt(Vector3 acc) { Input.accel = acc; }
        public static void SetAxis(string name, float v) { Input.axes[name] = v; }

        // Touches take effect at the next frame's start: Began, then Moved (moves in between merge) or
        // Stationary, then Ended for one frame, then gone. A lift right after moves waits a frame so the
        // Moved frame is seen.
        public static void TouchDown(int fingerId, Vector2 pos) { touchEvents.Add(new TouchEvent { id = fingerId, kind = Down, pos = pos }); }
        public static void TouchMove(int fingerId, Vector2 pos) { touchEvents.Add(new TouchEvent { id = fingerId, kind = Move, pos = pos }); }
        public static void TouchUp(int fingerId) { touchEvents.Add(new TouchEvent { id = fingerId, kind = Up }); }

        // The next frame's first GUI.Button with this text returns true; says whether one was drawn last frame.
        public static bool ClickButton(string text)
        {
            clickText = text;
            return GUIItems.Contains("Button: " + text);
        }

        // The next frame's first GUI.TextField returns this text (cut to its maxLength).
        public static void TypeText(string text) { typedText = text; }

        // Where the main camera sees it, else the top-most enabled camera that does (else the main or first camera's projection).
        public static Vector2 ScreenPoint(GameObject go)
        {
            Camera main = Camera.main, cam = main != null && main.Sees(go) ? main : null;
            Camera[] all = Camera.allCameras;
            for (int i = all.Length - 1; i >= 0 && cam == null; i--) if (all[i].Sees(go)) cam = all[i];
            if (cam == null) cam = main != null ? main : all.Length > 0 ? all[0] : null;
            if (cam == null) return Vector2.zero;
            Vector3 s = cam.WorldToScreenPoint(go.transform.position);
            return new Vector2(s.x, s.y);
        }

        static partial void FrameBegin()
        {
            List<Touch> list = Input.touchList;
            list.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < list.Count; i++) { Touch t = list[i]; t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero; list[i] = t; }
            var done = new HashSet<int>();
            var later = new List<TouchEvent>();
            foreach (TouchEvent e in touchEvents)
            {
                int i = list.FindIndex(t => t.fingerId == e.id);
                if (done.Contains(e.id) || (e.kind == Up && i >= 0 && list[i].phase == TouchPhase.Moved)) { later.Add(e); done.Add(e.id); continue; }
                if (e.kind == Down && i < 0)
                {
                    list.Add(new Touch { fingerId = e.id, position = e.pos, phase = TouchPhase.Began });
                    done.Add(e.id);
                }
                else if (i >= 0 && e.kind != Up)
                {
                    Touch t = list[i];
                    t.deltaPosition += e.pos - t.position;
                    t.position = e.pos;
                    t.phase = TouchPhase.Moved;
                    list[i] = t;
                }
                else if (i >= 0)
                {
                    Touch t = list[i];
                    t.phase = TouchPhase.Ended;
                    list[i] = t;
                    done.Add(e.id);
                }
            }
            touchEvents.Clear();
            touchEvents.AddRange(later);
            foreach (Touch t in list) if (t.fingerId == 0) Input.mouse = new Vector3(t.position.x, t.position.y, 0f);
        }

        // playAutomatically and playOnAwake act the first time a component is seen live and enabled (a
        // default clip's state is started without stopping the states the scripts' Start set up).
        static partial void MediaTick(float dt)
        {
            foreach (Object o in Object.FindObjectsOfType(typeof(Animation)))
            {
                var a = (Animation)o;
                if (!a.enabled) continue;
                if (a.autoFor != a.GetInstanceID()) { a.autoFor = a.GetInstanceID(); if (a.playAutomatically && a.clip != null) a.Blend(a.clip.name); }
                a.Tick(dt);
            }
            // Sound runs on while game time is scaled (paused games mute through AudioListener.pause).
            foreach (Object o in Object.FindObjectsOfType(typeof(AudioSource))) ((AudioSource)o).Tick(FrameTime);
        }

        static partial void RenderCameras()
        {
            Camera[] cams = Camera.allCameras;
            if (cams.Length == 0) return;
            var seen = new HashSet<GameObject>();
            var gos = new List<GameObject>();
            foreach (Object o in Object.FindObjectsOfType(typeof(Renderer)))
            {
                var r = (Renderer)o;
                if (r.enabled && seen.Add(r.gameObject)) gos.Add(r.gameObject);
            }
            foreach (Camera c in cams)
            {
                if (c == null || !c.enabled) continue;
                Camera.current = c;
                foreach (GameObject g in gos)
                    if (g != null && g.activeInHierarchy && (c.cullingMask & (1 << g.layer)) != 0) g.SendMessage("OnWillRenderObject", SendMessageOptions.DontRequireReceiver);
            }
            Camera.current = null;
        }

        static partial void GUIBegin()
        {
            GUIItems.Clear();
            GUI.ResetState();
        }

        static partial void GUIEnd() { clickText = typedText = null; }

        static partial void ResetMedia()
        {
            SetScreen(960, 640);
            Input.Clear();
            touchEvents.Clear();
            GUIItems.Clear();
            clickText = typedText = null;
            GUI.ResetState();
            GUI.skin = null;
            Camera.current = null;
            AudioListener.pause = false;
            AudioListener.volume = 1f;
            RenderSettings.Clear();
            Gizmos.color = Color.white;
        }

        static partial void MediaSceneCleared()
        {
            RenderSettings.Clear();
            Camera.current = null;
        }
    }
}
