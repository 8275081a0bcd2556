// Stand-in for Unity's GameObject (engine not available here): components, activity, tags, find, messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool assetFlag, keepOnLoad, selfActive = true;
        Transform tr;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (var t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asset)
        {
            objName = name;
            assetFlag = asset;
            tr = new Transform();
            tr.gameObject = this;
            comps.Add(tr);
            StandIn.Register(this);
        }

        /// <summary>
        /// Any string is kept. Unity throws when the tag is not defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is kept. Unity refuses layers outside 0 to 31 with an error.
        /// </summary>
        public int layer { get; set; }
        public bool isStatic { get; set; }
        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        internal void SetTransform(Transform t) { tr = t; }

        internal bool isAsset { get { for (var t = tr; t != null; t = t.parentTr) if (t.gameObject.assetFlag) return true; return false; } }

        public bool activeSelf { get { return selfActive; } }

        public bool activeInHierarchy
        {
            get { for (var t = tr; t != null; t = t.parentTr) if (!t.gameObject.selfActive) return false; return true; }
        }

        [Obsolete("use activeSelf / activeInHierarchy / SetActive")]
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            selfActive = value;
            StandIn.Wake(this);
        }

        /// <summary>
        /// This is a plain string comparison. Unity logs an error for a tag that is not defined.
        /// </summary>
        public bool CompareTag(string t) { return tag == t; }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var rt in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (rt != null && GetComponent(rt) == null) AddComponent(rt);
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            comps.Add(c);
            StandIn.Added(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(string className) { var t = StandIn.FindType(className); return t == null ? null : AddComponent(t); }

        public Component GetComponent(Type type)
        {
            foreach (var c in comps) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public Component GetComponent(string type)
        {
            foreach (var c in comps) if (!c.destroyed && StandIn.TypeNamed(c.GetType(), type)) return c;
            return null;
        }

        public Component[] GetComponents(Type type)
        {
            var l = new List<Component>();
            foreach (var c in comps) if (type.IsInstanceOfType(c) && !c.destroyed) l.Add(c);
            return l.ToArray();
        }

        public T[] GetComponents<T>() where T : Component { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)c); }

        public Component GetComponentInChildren(Type type)
        {
            if (!activeInHierarchy) return null;
            var c = GetComponent(type);
            if (c != null) return c;
            foreach (Transform ch in tr) { c = ch.gameObject.GetComponentInChildren(type); if (c != null) return c; }
            return null;
        }

        public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var l = new List<Component>();
            if (includeInactive || activeInHierarchy) Collect(type, includeInactive, l);
            return l.ToArray();
        }

        void Collect(Type type, bool inactive, List<Component> l)
        {
            if (!inactive && !selfActive) return;
            l.AddRange(GetComponents(type));
            foreach (Transform ch in tr) ch.gameObject.Collect(type, inactive, l);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
        {
            return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)c);
        }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        public static GameObject Find(string name)
        {
            foreach (var go in StandIn.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (name.IndexOf('/') < 0) { if (go.objName == name) return go; continue; }
                var path = name.TrimStart('/');
                int i = path.IndexOf('/');
                if (go.tr.parentTr == null && go.objName == path.Substring(0, i))
                {
                    var t = go.tr.Find(path.Substring(i + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in StandIn.SceneObjects()) if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var l = new List<GameObject>();
            foreach (var go in StandIn.SceneObjects()) if (go.tag == tag && go.activeInHierarchy) l.Add(go);
            return l.ToArray();
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool got = StandIn.Deliver(this, methodName, value);
            StandIn.NoReceiver(got, methodName, options);
        }

        public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool got = false;
            for (var t = tr; t != null; t = t.parentTr) got |= StandIn.Deliver(t.gameObject, methodName, value);
            StandIn.NoReceiver(got, methodName, options);
        }

        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object value) { BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
        {
            StandIn.NoReceiver(Broadcast(methodName, value), methodName, options);
        }

        bool Broadcast(string methodName, object value)
        {
            if (!activeInHierarchy) return false;
            bool got = StandIn.Deliver(this, methodName, value);
            foreach (Transform ch in tr) got |= ch.gameObject.Broadcast(methodName, value);
            return got;
        }
    }
}
