// Stand-in for the Unity engine: Animation and Animator keep their states and values (nothing moves); a playing clip sends its events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine {
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum AnimatorCullingMode { AlwaysAnimate = 0 }

    public sealed class AnimationEvent {
        public float time { get; set; }
        public string functionName { get; set; }
        public int intParameter { get; set; }
    }

    public sealed class AnimationClip : Object {
        float m_Length;
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();
        public float length { get { return m_Length; } }
        public void AddEvent(AnimationEvent evt) { events.Add(evt); }
        // The host's part: a named clip of the given length in seconds.
        public static AnimationClip Create(string name, float length) { return new AnimationClip { name = name, m_Length = length }; }
    }

    [Serializable]
    public sealed class AnimationState {
        public AnimationClip clip;
        public string name;
        public float speed = 1f;
        public bool enabled;
        public float length { get { return clip != null ? clip.length : 0f; } }
        internal double started, sampled;
        // Playing while enabled and not past its length at its speed.
        internal bool Playing() { return enabled && (speed == 0 || (Engine.time - started) * Math.Abs(speed) < length); }
        // Sends each event of the clip once, when the state's time passes it.
        internal void SendEvents(GameObject go) {
            double from = sampled, to = sampled = Math.Min((Engine.time - started) * Math.Abs(speed), length);
            foreach (var e in clip.events.ToArray()) if (enabled && e.time > from && e.time <= to) go.SendMessage(e.functionName, e.intParameter);
        }
    }

    public sealed class Animation : Behaviour {
        readonly List<AnimationState> states = new List<AnimationState>();
        // Each frame after Update, as Unity samples animations: the events of the enabled states.
        internal static void SendEvents() {
            foreach (var a in FindObjectsOfType<Animation>())
                if (a.enabled) foreach (var s in a.states.ToArray()) if (s.enabled && s.clip != null) s.SendEvents(a.gameObject);
        }

        public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
        public void AddClip(AnimationClip clip, string newName) {
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState { clip = clip, name = newName });
        }

        public bool isPlaying { get { return states.Any(s => s.Playing()); } }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
        public bool Play(string animation, PlayMode mode) {
            var s = this[animation];
            if (s == null) { Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
            Stop();
            s.enabled = true; s.started = Engine.time; s.sampled = -1;
            return true;
        }
        /// <summary>
        /// This switches at once and ignores fadeLength and mode; Unity blends the two states over
        /// fadeLength seconds.
        /// </summary>
        public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) { Play(animation, mode); }
        public void Stop() { foreach (var s in states) s.enabled = false; }
    }

    public struct AnimatorStateInfo {
        internal string m_Name;
        public int nameHash { get { return Animator.StringToHash("Base Layer." + m_Name); } }
    }

    public sealed class Animator : Behaviour {
        [NonSerialized] Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state = "";
        public AnimatorCullingMode cullingMode { get; set; }

        public void SetInteger(string name, int value) { parameters[name] = value; }
        /// <summary>
        /// The trigger stays set here; in Unity a transition that consumes it resets it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; }
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { state = stateName; }
        public void StopPlayback() { }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
            return new AnimatorStateInfo { m_Name = state };
        }
        // Unity hashes state and parameter names with CRC-32.
        public static int StringToHash(string name) {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in Encoding.UTF8.GetBytes(name)) {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return (int)~crc;
        }
    }
}
