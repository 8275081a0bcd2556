// Stand-in for Unity's Camera (engine not available here): view settings and Unity's projections (screen origin bottom-left, z = distance along forward); nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);

        float aspectSet = -1f;
        public float aspect { get { return aspectSet > 0 ? aspectSet : (float)pixelWidth / pixelHeight; } set { aspectSet = value; } }
        public void ResetAspect() { aspectSet = -1f; }

        public Rect pixelRect { get { Rect r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); } }
        public int pixelWidth { get { return (int)pixelRect.width; } }
        public int pixelHeight { get { return (int)pixelRect.height; } }

        public static Camera current { get; internal set; }

        // Enabled cameras of active objects, in creation order.
        static List<Camera> Enabled()
        {
            var list = new List<Camera>();
            foreach (Object o in FindObjectsOfType(typeof(Camera)))
                if (((Camera)o).enabled) list.Add((Camera)o);
            return list;
        }

        public static Camera main
        {
            get
            {
                foreach (Camera c in Enabled()) if (c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        public static Camera mainCamera { get { return main; } }

        // Sorted by depth (stable), as Unity renders them.
        public static Camera[] allCameras
        {
            get
            {
                List<Camera> list = Enabled();
                var sorted = new List<Camera>();
                foreach (Camera c in list)
                {
                    int i = sorted.Count;
                    while (i > 0 && sorted[i - 1].depth > c.depth) i--;
                    sorted.Insert(i, c);
                }
                return sorted.ToArray();
            }
        }

        // Half the view height at distance z along forward.
        float HalfHeight(float z) { return orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = HalfHeight(l.z), w = h * aspect;
            return new Vector3(0.5f + 0.5f * l.x / w, 0.5f + 0.5f * l.y / h, l.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float h = HalfHeight(v.z), w = h * aspect;
            return transform.position + transform.rotation * new Vector3((v.x - 0.5f) * 2f * w, (v.y - 0.5f) * 2f * h, v.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            Rect r = pixelRect;
            return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 s)
        {
            Rect r = pixelRect;
            return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }

        // From the near plane, away from the eye (perspective) or along forward (orthographic).
        public Ray ScreenPointToRay(Vector3 s)
        {
            Vector3 o = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
            return new Ray(o, orthographic ? transform.forward : (o - transform.position).normalized);
        }

        internal bool Sees(GameObject go)
        {
            Vector3 v = WorldToViewportPoint(go.transform.position);
            return (cullingMask & (1 << go.layer)) != 0 && v.z >= nearClipPlane && v.z <= farClipPlane
                && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
        }
    }

    /// <summary>
    /// An empty class in this stub, unlike Unity's GUILayer, whose HitTest returns the GUIElement
    /// at a screen position.
    /// </summary>
    public class GUILayer : Behaviour { }
}
