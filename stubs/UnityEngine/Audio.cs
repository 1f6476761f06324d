// Stand-in for the Unity engine: audio (no sound: a clip "plays" for its length in real time).
using System;

namespace UnityEngine {
    public sealed class AudioClip : Object {
        float m_Length;
        public float length { get { return m_Length; } }
        // The host's part: a named clip of the given length in seconds.
        public static AudioClip Create(string name, float seconds) { return new AudioClip { name = name, m_Length = seconds }; }
    }

    public sealed class AudioSource : Behaviour {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        bool playing;
        double playEnd, oneShotEnd;

        static double Now { get { return Engine.realtime; } }
        static double Length(AudioClip c) { return c == null ? 0 : c.length; }
        public bool isPlaying {
            get { return (playing && clip != null && (loop || Now < playEnd)) || Now < oneShotEnd; }
        }
        public void Play() { playing = true; playEnd = Now + Length(clip); }
        public void Stop() { playing = false; oneShotEnd = 0; }
        public void PlayOneShot(AudioClip clip) { oneShotEnd = Math.Max(oneShotEnd, Now + Length(clip)); }
        // A temporary "One shot audio" object at the position, destroyed when the clip ends.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) {
            if (clip == null) return;
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            var s = go.AddComponent<AudioSource>();
            s.clip = clip; s.volume = volume;
            s.Play();
            Object.Destroy(go, clip.length);
        }
    }

    public sealed class AudioListener : Behaviour {
    }
}
