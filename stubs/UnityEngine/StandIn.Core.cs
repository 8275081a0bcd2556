// Stand-in host (engine not available here): the core of the host's own calls, the frame loop, lifecycle, messages, Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static partial class StandIn
    {
        internal sealed class Invocation { internal MonoBehaviour owner; internal string method; internal float time, rate; }

        internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<GameObject> assets = new List<GameObject>();
        internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        internal static int pendingLevel = -1;
        static int suspend;
        static double now, fixedNow, fixedAcc, real;

        public static float FrameTime = 1f / 30f;
        public static Action<string> Log = Console.WriteLine;
        public static readonly List<string> LogLines = new List<string>();

        static partial void ResetPhysics();
        static partial void ResetMedia();
        static partial void PhysicsStep(float dt);
        static partial void FrameBegin();
        static partial void MediaTick(float dt);
        static partial void RenderCameras();
        static partial void GUIBegin();
        static partial void GUIEnd();
        static partial void PhysicsSceneCleared();
        static partial void MediaSceneCleared();

        static void ResetParts() { ResetPhysics(); ResetMedia(); }

        // ---- host calls ----

        public static void Reset()
        {
            foreach (var go in objects) Kill(go);
            foreach (var go in assets) Kill(go);
            foreach (var r in resources.Values) if ((object)r != null) r.destroyed = true;
            objects.Clear(); assets.Clear(); scripts.Clear(); routines.Clear(); invokes.Clear(); doomed.Clear();
            scenes.Clear(); resources.Clear(); LogLines.Clear();
            pendingLevel = -1; suspend = 0; now = fixedNow = fixedAcc = real = 0;
            FrameTime = 1f / 30f;
            Time.time = Time.deltaTime = Time.fixedTime = Time.realtimeSinceStartup = Time.levelLoadTime = 0f;
            Time.frameCount = 0; Time.timeScale = 1f; Time.fixedDeltaTime = 0.02f;
            Application.loadedLevel = -1; Application.loadedLevelName = "";
            PlayerPrefs.file = null; PlayerPrefs.prefs.Clear();
            // Unity seeds Random differently on each run. Here every reset starts from the same
            // seed, so the sequence of random values repeats from run to run.
            Random.seed = 0;
            ResetParts();
        }

        static void Kill(GameObject go) { go.destroyed = true; foreach (var c in go.comps) c.destroyed = true; }

        public static void RegisterScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        public static void RegisterResource(string path, Object asset) { resources[path] = asset; }

        public static GameObject MakePrefab(string name) { return new GameObject(name, true); }

        public static bool IsAsset(Object o)
        {
            var go = o as GameObject ?? (o is Component ? ((Component)o).gameObject : null);
            return (object)go != null && go.isAsset;
        }

        public static string PrefsFile
        {
            get { return PlayerPrefs.file; }
            set { PlayerPrefs.file = value; PlayerPrefs.Load(); }
        }

        public static IEnumerable<string> PrefsLines()
        {
            var keys = new List<string>(PlayerPrefs.prefs.Keys);
            keys.Sort(StringComparer.Ordinal);
            foreach (var k in keys) yield return k + " = " + PlayerPrefs.Text(PlayerPrefs.prefs[k]);
        }

        public static void Pause(bool paused)
        {
            foreach (var mb in scripts.ToArray())
                if (Live(mb) && mb.awoken) Message(mb, "OnApplicationPause", paused);
        }

        public static void LoadScene(int index) { LoadNow(index); }

        public static void LoadScene(string name)
        {
            int i = scenes.FindIndex(s => s.Key == name);
            if (i < 0) throw new ArgumentException("no scene " + name);
            LoadNow(i);
        }

        public static void Run(float seconds)
        {
            int n = (int)Math.Ceiling(seconds / FrameTime - 1e-4);
            for (int i = 0; i < n; i++) Step();
        }

        public static void Step()
        {
            FrameBegin();
            Time.frameCount++;
            // Real time advances by exactly FrameTime, and game time by FrameTime times timeScale,
            // instead of by measured clock time as in Unity, so runs repeat exactly. At the
            // default 1/30 s frame and 0.02 s fixed step, successive frames get 1, 2, 2 fixed
            // steps in turn.
            real += FrameTime;
            Time.realtimeSinceStartup = (float)real;
            float dt = FrameTime * Time.timeScale;
            now += dt;
            Time.time = (float)now;
            Time.deltaTime = dt;
            StartPass();
            fixedAcc += dt;
            float fdt = Time.fixedDeltaTime;
            // Nothing caps the fixed steps per frame. With FrameTime set to 1 s and a 0.02 s fixed
            // step, one frame runs 50 FixedUpdates, while Unity limits a frame's catch-up by
            // Time.maximumDeltaTime.
            while (Time.timeScale > 0f && fdt > 0f && fixedAcc >= fdt - 1e-6)
            {
                fixedAcc -= fdt;
                fixedNow += fdt;
                Time.time = Time.fixedTime = (float)fixedNow;
                Time.deltaTime = fdt;
                Pass("FixedUpdate");
                PhysicsStep(fdt);
                Resume(Coroutine.Wait.Fixed);
                StartPass();
            }
            Time.time = (float)now;
            Time.deltaTime = dt;
            StartPass();
            Pass("Update");
            Resume(Coroutine.Wait.Frame);
            RunInvokes();
            Pass("LateUpdate");
            MediaTick(dt);
            RenderCameras();
            GUIBegin();
            Pass("OnGUI");
            GUIEnd();
            Resume(Coroutine.Wait.EndOfFrame);
            // Objects doomed by Destroy here outlive rendering, OnGUI and end-of-frame coroutines
            // of the frame in which they fall due. Unity destroys them after the Update loop and
            // before rendering.
            DestroyPass();
            if (pendingLevel >= 0) { int l = pendingLevel; pendingLevel = -1; LoadNow(l); }
        }

        // ---- registry and lifecycle ----

        internal static void Register(GameObject go) { (go.assetFlag ? assets : objects).Add(go); }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            for (int i = 0; i < objects.Count; i++)
            {
                var go = objects[i];
                if (!go.destroyed && !go.isAsset) yield return go;
            }
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.go.activeInHierarchy && !mb.go.isAsset; }

        internal static void Added(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb == null || c.gameObject.isAsset) return;
            scripts.Add(mb);
            WakeOne(mb);
        }

        internal static void Wake(GameObject go)
        {
            if (suspend > 0 || go.destroyed) return;
            foreach (var c in go.comps.ToArray()) if (c is MonoBehaviour) WakeOne((MonoBehaviour)c);
            foreach (var t in go.transform.children.ToArray()) Wake(t.gameObject);
        }

        internal static void WakeOne(MonoBehaviour mb)
        {
            if (suspend > 0 || mb.destroyed) return;
            bool live = Live(mb);
            if (live && !mb.awoken) { mb.awoken = true; Message(mb, "Awake", null); live = Live(mb); }
            if (live && mb.enabled && !mb.onEnabled) { mb.onEnabled = true; Message(mb, "OnEnable", null); }
            else if ((!live || !mb.enabled) && mb.onEnabled) { mb.onEnabled = false; Message(mb, "OnDisable", null); }
            if (!live) mb.StopAllCoroutines();
        }

        static void StartPass()
        {
            for (bool again = true; again;)
            {
                again = false;
                foreach (var mb in scripts.ToArray())
                {
                    if (mb.started || !mb.onEnabled || mb.destroyed) continue;
                    mb.started = again = true;
                    Message(mb, "Start", null);
                }
            }
        }

        static void Pass(string name)
        {
            foreach (var mb in scripts.ToArray())
                if (mb.onEnabled && mb.started && !mb.destroyed) Message(mb, name, null);
        }

        static void Resume(Coroutine.Wait kind)
        {
            foreach (var c in routines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed) { c.Stop(); continue; }
                bool due = kind != Coroutine.Wait.Frame ? c.wait == kind
                    : c.wait == Coroutine.Wait.Frame ? c.frame < Time.frameCount
                    : c.wait == Coroutine.Wait.Time ? c.frame < Time.frameCount && Time.time >= c.until
                    : c.wait == Coroutine.Wait.Child && c.child.done;
                if (due) c.Advance();
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour mb, IEnumerator e, string method)
        {
            if (!mb.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = mb, routine = e, method = method };
            mb.routines.Add(c);
            routines.Add(c);
            c.Advance();
            return c;
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
        {
            invokes.Add(new Invocation { owner = mb, method = method, time = Time.time + time, rate = rate });
        }

        static void RunInvokes()
        {
            foreach (var inv in invokes.ToArray())
            {
                for (int n = 0; n < 1000 && invokes.Contains(inv) && inv.time <= Time.time; n++)
                {
                    if (inv.owner.destroyed) { invokes.Remove(inv); break; }
                    if (inv.rate < 0) invokes.Remove(inv); else inv.time += inv.rate;
                    var m = FindMethod(inv.owner.GetType(), inv.method);
                    if (m == null) { Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called."); invokes.Remove(inv); break; }
                    Call(inv.owner, m, null);
                }
            }
        }

        // ---- destroy and scenes ----

        internal static void ScheduleDestroy(Object o, float t) { doomed.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }

        static void DestroyPass()
        {
            for (int round = 0; round < 100; round++)
            {
                var due = doomed.FindAll(d => d.Value <= Time.time || d.Key.destroyed);
                if (due.Count == 0) return;
                doomed.RemoveAll(d => d.Value <= Time.time || d.Key.destroyed);
                foreach (var d in due) if (!d.Key.destroyed) DestroyNow(d.Key);
            }
        }

        internal static void DestroyNow(Object o)
        {
            var go = o as GameObject;
            var c = o as Component;
            if ((go != null && go.isAsset) || (c != null && c.go.isAsset))
            {
                Debug.LogError("Destroying assets is not permitted to avoid data loss.");
                return;
            }
            if (go != null)
            {
                Farewell(go);
                var p = go.transform.parentTr;
                if (p != null) { p.children.Remove(go.transform); go.transform.parentTr = null; }
                Bury(go);
            }
            else if (c is Transform) Debug.LogError("Can't destroy Transform component of '" + c.name + "'.");
            else if (c != null)
            {
                var mb = c as MonoBehaviour;
                if (mb != null) { Goodbye(mb); scripts.Remove(mb); Forget(mb); }
                c.go.comps.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        static void Goodbye(MonoBehaviour mb)
        {
            if (mb.onEnabled) { mb.onEnabled = false; Message(mb, "OnDisable", null); }
            if (mb.awoken) { mb.awoken = false; Message(mb, "OnDestroy", null); }
        }

        static void Forget(MonoBehaviour mb) { mb.StopAllCoroutines(); invokes.RemoveAll(i => i.owner == mb); }

        static void Farewell(GameObject go)
        {
            foreach (var c in go.comps.ToArray()) if (c is MonoBehaviour) Goodbye((MonoBehaviour)c);
            foreach (var t in go.transform.children.ToArray()) Farewell(t.gameObject);
        }

        static void Bury(GameObject go)
        {
            foreach (var t in go.transform.children.ToArray()) Bury(t.gameObject);
            foreach (var c in go.comps)
            {
                c.destroyed = true;
                var mb = c as MonoBehaviour;
                if (mb != null) { scripts.Remove(mb); Forget(mb); }
            }
            go.destroyed = true;
            objects.Remove(go);
        }

        static void LoadNow(int index)
        {
            if (index < 0 || index >= scenes.Count) { Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings."); return; }
            var scene = scenes[index];
            Print("LOAD: " + scene.Key);
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.transform.parentTr == null && !go.keepOnLoad && !go.isAsset) DestroyNow(go);
            doomed.RemoveAll(d => d.Key.destroyed);
            PhysicsSceneCleared();
            MediaSceneCleared();
            Application.loadedLevel = index;
            Application.loadedLevelName = scene.Key;
            Time.levelLoadTime = Time.time;
            suspend++;
            try { scene.Value(); }
            catch (Exception e) { LogException(e); }
            finally { suspend--; }
            foreach (var go in objects.ToArray()) if (go.transform.parentTr == null) Wake(go);
            foreach (var mb in scripts.ToArray()) if (Live(mb)) Message(mb, "OnLevelWasLoaded", index);
        }

        // ---- messages and reflection ----

        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static MethodInfo[] Methods(Type type, string name)
        {
            MethodInfo[] r;
            var key = (type, name);
            if (methods.TryGetValue(key, out r)) return r;
            var l = new List<MethodInfo>();
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(All))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition && !m.IsAbstract) l.Add(m);
            return methods[key] = l.ToArray();
        }

        internal static MethodInfo FindMethod(Type type, string name) { var a = Methods(type, name); return a.Length > 0 ? a[0] : null; }

        internal static object Call(MonoBehaviour mb, MethodInfo m, object value)
        {
            var ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                var pt = ps[0].ParameterType;
                if (value == null) value = pt.IsValueType ? Activator.CreateInstance(pt) : null;
                else if (!pt.IsInstanceOfType(value))
                {
                    try { value = Convert.ChangeType(value, pt); }
                    catch (Exception) { Debug.LogError("Failed to call function " + m.Name + " of class " + mb.GetType().Name + ": wrong parameter type"); return null; }
                }
                args = new[] { value };
            }
            try { return m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { LogException(e); return null; }
        }

        static bool Message(MonoBehaviour mb, string name, object value)
        {
            var a = Methods(mb.GetType(), name);
            if (a.Length == 0) return false;
            var m = a[0];
            foreach (var x in a) if (x.GetParameters().Length == (value != null ? 1 : 0)) { m = x; break; }
            var e = Call(mb, m, value) as IEnumerator;
            if (e != null && !mb.destroyed) StartRoutine(mb, e, name);
            return true;
        }

        internal static bool Deliver(GameObject go, string name, object value)
        {
            if (go.destroyed || !go.activeInHierarchy) return false;
            bool got = false;
            foreach (var c in go.comps.ToArray())
                if (c is MonoBehaviour && !c.destroyed) got |= Message((MonoBehaviour)c, name, value);
            return got;
        }

        internal static void NoReceiver(bool got, string name, SendMessageOptions options)
        {
            if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        internal static void Print(string line) { LogLines.Add(line); if (Log != null) Log(line); }

        internal static void LogException(Exception e)
        {
            var f = new System.Diagnostics.StackTrace(e, false).GetFrame(0);
            var m = f == null ? null : f.GetMethod();
            Print("ERROR: " + e.GetType().Name + ": " + e.Message + (m == null ? "" : " (at " + (m.DeclaringType == null ? "" : m.DeclaringType.Name + ".") + m.Name + ")"));
        }

        internal static bool TypeNamed(Type t, string name) { return t.Name == name || t.FullName == name; }

        internal static Type FindType(string name)
        {
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                foreach (var t in a.GetTypes())
                    if (TypeNamed(t, name) && typeof(Component).IsAssignableFrom(t)) return t;
            return null;
        }

        // ---- Instantiate: deep copy of the hierarchy, references into it pointed at the copy ----

        internal static Object Clone(Object original, bool pose, Vector3 pos, Quaternion rot)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (src == null)
            {
                var o = original.ShallowCopy();
                CopyFields(original, o, map, 0);
                o.objName = original.objName + "(Clone)";
                return o;
            }
            GameObject root;
            suspend++;
            try
            {
                root = CopyTree(src, null, map);
                foreach (var kv in new List<KeyValuePair<object, object>>(map))
                    if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map, 0);
                root.objName = src.objName + "(Clone)";
                var t = root.transform;
                t.localPosition = pose ? pos : src.transform.position;
                t.localRotation = pose ? rot : src.transform.rotation;
                t.localScale = src.transform.localScale;
                foreach (var kv in map) if (kv.Value is Component) ((Component)kv.Value).Cloned((Component)kv.Key);
            }
            finally { suspend--; }
            Wake(root);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(src.objName, false) { tag = src.tag, layer = src.layer, isStatic = src.isStatic };
            go.selfActive = src.selfActive;
            go.hideFlags = src.hideFlags;
            var t = go.transform;
            map[src] = go;
            map[src.transform] = t;
            t.localPosition = src.transform.localPosition;
            t.localRotation = src.transform.localRotation;
            t.localScale = src.transform.localScale;
            if (parent != null) { t.parentTr = parent; parent.children.Add(t); }
            foreach (var c in src.comps)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)New(c.GetType());
                n.gameObject = go;
                go.comps.Add(n);
                map[c] = n;
                if (c is Behaviour) ((Behaviour)n).enabled = ((Behaviour)c).enabled;
                Added(n);
            }
            foreach (var ch in src.transform.children) CopyTree(ch.gameObject, t, map);
            return go;
        }

        static object New(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        static readonly HashSet<Type> core = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(object) };

        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            bool engine = src.GetType().Assembly == typeof(Object).Assembly;
            for (var t = src.GetType(); t != null && !core.Contains(t); t = t.BaseType)
                foreach (var f in t.GetFields(All))
                {
                    if (!engine && !Serialized(f)) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, engine, depth));
                }
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsNotSerialized || f.IsLiteral) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) return false;
            return Serializable(f.FieldType);
        }

        static bool Serializable(Type t)
        {
            // Any struct counts, even a user struct without [Serializable] that Unity would not
            // serialize. Its whole value is copied, private fields included.
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return UserSerializable(t);
        }

        static bool UserSerializable(Type t)
        {
            return t.IsClass && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly && t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object CopyValue(object v, Dictionary<object, object> map, bool engine, int depth)
        {
            // A null reference field stays null in the copy. Unity's serializer would give a null
            // field of a user [Serializable] class a new default instance instead.
            if (v == null || v is string || v.GetType().IsValueType) return v;
            object m;
            if (v is Object) return map.TryGetValue(v, out m) ? m : v;
            var a = v as Array;
            if (a != null && a.Rank == 1)
            {
                var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, engine, depth), i);
                return n;
            }
            var t = v.GetType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var x in (IList)v) l.Add(CopyValue(x, map, engine, depth));
                return l;
            }
            if (engine && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>)) return Activator.CreateInstance(t, v);
            if (UserSerializable(t) && depth < 7)
            {
                var n = New(t);
                CopyFields(v, n, map, depth + 1);
                return n;
            }
            return v;
        }
    }
}
