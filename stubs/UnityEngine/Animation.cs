// Stand-in for Unity's legacy Animation (engine not available here): a state per clip whose time advances by its speed while enabled; no pose is sampled.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum AnimationBlendMode { Blend = 0, Additive = 1 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AnimationClip : Object
    {
        // Settable here, as no curves are kept to measure it from.
        public float length { get; set; } = 1f;
        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; }
        public AnimationClip() { }
    }

    public class AnimationState
    {
        public AnimationClip clip { get; internal set; }
        public string name { get; set; }
        public bool enabled { get; set; }
        public float weight { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        public float normalizedTime { get { return length > 0 ? time / length : 0f; } set { time = value * length; } }
        public float normalizedSpeed { get { return length > 0 ? speed / length : 0f; } set { speed = value * length; } }
        public WrapMode wrapMode { get; set; }
        public AnimationBlendMode blendMode { get; set; }
        public int layer { get; set; }
        /// <summary>
        /// Mixing transforms are ignored here, so a state always covers the whole hierarchy; in
        /// Unity they limit the state to the given transform and, by default, its children.
        /// </summary>
        public void AddMixingTransform(Transform mix) { }
        public void AddMixingTransform(Transform mix, bool recursive) { }
        public void RemoveMixingTransform(Transform mix) { }
        internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
    }

    public class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool animatePhysics { get; set; }

        // A clone (Instantiate copies fields) shares the list until its first use, then copies the states.
        List<AnimationState> list = new List<AnimationState>();
        int listFor;
        internal int autoFor;

        List<AnimationState> States()
        {
            if (listFor != GetInstanceID())
            {
                list = list.ConvertAll(s => s.Copy());
                listFor = GetInstanceID();
            }
            if (clip != null && Find(clip.name) == null) list.Add(new AnimationState { clip = clip, name = clip.name });
            return list;
        }

        AnimationState Find(string name)
        {
            foreach (AnimationState s in list) if (s.name == name) return s;
            return null;
        }

        public AnimationState this[string name] { get { States(); return Find(name); } }

        public void AddClip(AnimationClip clip, string newName)
        {
            States();
            list.RemoveAll(s => s.name == newName);
            list.Add(new AnimationState { clip = clip, name = newName });
        }

        public void RemoveClip(string clipName) { States(); list.RemoveAll(s => s.name == clipName); }
        public int GetClipCount() { return States().Count; }

        public bool Play() { return clip != null && Play(clip.name); }

        public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
        {
            AnimationState st = this[animation];
            if (st == null) return false;
            foreach (AnimationState s in list)
                if (s != st && (mode == PlayMode.StopAll || s.layer == st.layer)) { s.enabled = false; s.time = 0f; }
            st.enabled = true;
            st.weight = 1f;
            return true;
        }

        // No fading here: a cross-fade is an immediate Play.
        public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) { Play(animation, mode); }

        /// <summary>
        /// The fadeLength is ignored here and the weight is set at once, whereas Unity fades the
        /// weight to targetWeight over fadeLength seconds.
        /// </summary>
        public void Blend(string animation, float targetWeight = 1f, float fadeLength = 0.3f)
        {
            AnimationState st = this[animation];
            if (st == null) return;
            st.enabled = true;
            st.weight = targetWeight;
        }

        public void Stop() { foreach (AnimationState s in States()) { s.enabled = false; s.time = 0f; } }

        public void Stop(string name)
        {
            AnimationState s = this[name];
            if (s != null) { s.enabled = false; s.time = 0f; }
        }

        public void Rewind() { foreach (AnimationState s in States()) s.time = 0f; }
        public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0f; }
        /// <summary>
        /// Sample does nothing here, whereas Unity applies the pose of the enabled states at their
        /// current time at once.
        /// </summary>
        public void Sample() { }

        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

        public bool isPlaying { get { foreach (AnimationState s in States()) if (s.enabled) return true; return false; } }

        public IEnumerator GetEnumerator() { return States().ToArray().GetEnumerator(); }

        // Time runs unbounded (Loop and ClampForever alike, as Unity's state time does); a Once state stops
        // and rewinds when it runs past its end.
        internal void Tick(float dt)
        {
            foreach (AnimationState s in States())
            {
                if (!s.enabled) continue;
                s.time += s.speed * dt;
                WrapMode m = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode != WrapMode.Default ? wrapMode : s.clip != null ? s.clip.wrapMode : WrapMode.Default;
                if (m == WrapMode.Once && (s.speed > 0 ? s.time >= s.length : s.speed < 0 && s.time <= 0))
                {
                    s.enabled = false;
                    s.time = 0f;
                }
            }
        }
    }
}
