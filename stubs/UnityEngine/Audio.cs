// Stand-in for Unity's audio (engine not available here): sources keep their play state and time, which advances in game frames; no sound is made.
namespace UnityEngine
{
    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int frequency { get; private set; }
        public int channels { get; private set; }
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }
        public bool isReadyToPlay { get { return true; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
        }
    }

    public class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
        public static float volume { get; set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool ignoreListenerPause { get; set; }
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public AudioRolloffMode rolloffMode { get; set; }
        public float dopplerLevel { get; set; } = 1f;
        public int priority { get; set; } = 128;
        public float panLevel { get; set; } = 1f;
        public float time { get; set; }

        bool playing, paused;
        float oneShotLeft;
        internal int autoFor;

        // Also true while a one-shot sounds.
        public bool isPlaying { get { return playing && !paused || oneShotLeft > 0; } }

        // Starts from the current time (set it first to seek); playing again restarts. A source without a
        // clip plays on with no end.
        public void Play()
        {
            if (playing && !paused) time = 0f;
            playing = true;
            paused = false;
        }

        public void Play(ulong delay) { Play(); }
        public void Stop() { playing = paused = false; time = 0f; oneShotLeft = 0f; }
        public void Pause() { paused = playing; }
        public void UnPause() { paused = false; }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null) oneShotLeft = Mathf.Max(oneShotLeft, clip.length / Mathf.Max(Mathf.Abs(pitch), 0.01f));
        }

        // playOnAwake: the first time the host sees the source live and enabled.
        internal void Tick(float dt)
        {
            if (!enabled) return;
            if (autoFor != GetInstanceID())
            {
                autoFor = GetInstanceID();
                if (playOnAwake && clip != null) Play();
            }
            if (AudioListener.pause && !ignoreListenerPause) return;
            oneShotLeft -= dt;
            if (!playing || paused) return;
            time += dt * Mathf.Abs(pitch);
            float len = clip != null ? clip.length : 0f;
            if (len > 0f && time >= len)
            {
                if (loop) time %= len;
                else { playing = false; time = 0f; }
            }
        }
    }
}
