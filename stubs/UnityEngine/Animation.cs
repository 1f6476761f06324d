// Stand-in for the Unity engine: Animation and Animator keep their states and values (nothing moves).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine {
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
    public enum AnimatorCullingMode { AlwaysAnimate = 0, BasedOnRenderers = 1 }

    public sealed class AnimationClip : Object {
        float m_Length;
        public float length { get { return m_Length; } }
        public float frameRate { get; set; } = 30f;
        public WrapMode wrapMode { get; set; }
        // The host's part: a named clip of the given length in seconds.
        public static AnimationClip Create(string name, float length) { return new AnimationClip { name = name, m_Length = length }; }
    }

    [Serializable]
    public sealed class AnimationState {
        public AnimationClip clip;
        public string name;
        public float speed = 1f, weight, time;
        public bool enabled;
        public WrapMode wrapMode;
        public float length { get { return clip != null ? clip.length : 0f; } }
        public float normalizedTime { get { return length > 0 ? time / length : 0f; } set { time = value * length; } }
        internal double started;
        // Playing while enabled and (looping or not past its length at its speed).
        internal bool Playing(WrapMode fallback) {
            var mode = wrapMode == WrapMode.Default ? fallback : wrapMode;
            return enabled && (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever
                || speed == 0 || (Engine.time - started) * Math.Abs(speed) < length);
        }
    }

    public sealed class Animation : Behaviour, IEnumerable {
        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        public List<AnimationState> states = new List<AnimationState>();

        public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
        public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
        public int GetClipCount() { return states.Count; }
        public AnimationClip GetClip(string name) { return this[name]?.clip; }
        public void AddClip(AnimationClip clip, string newName) {
            RemoveClip(newName);
            states.Add(new AnimationState { clip = clip, name = newName });
            if (this.clip == null) this.clip = clip;
        }
        public void RemoveClip(string clipName) { states.RemoveAll(s => s.name == clipName); }

        public bool isPlaying { get { return states.Any(s => s.Playing(wrapMode)); } }
        public bool IsPlaying(string name) { var s = this[name]; return s != null && s.Playing(wrapMode); }
        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(PlayMode mode) { return Play(); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
        public bool Play(string animation, PlayMode mode) {
            var s = this[animation];
            if (s == null) { Debug.Log("The animation state " + animation + " could not be played because it couldn't be found!"); return false; }
            Stop();
            s.enabled = true; s.weight = 1f; s.time = 0f; s.started = Engine.time;
            return true;
        }
        public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) { Play(animation, mode); }
        public void Blend(string animation, float targetWeight = 1f, float fadeLength = 0.3f) { Play(animation); }
        public void Stop() { foreach (var s in states) { s.enabled = false; s.time = 0f; } }
        public void Stop(string name) { var s = this[name]; if (s != null) s.enabled = false; }
        public void Sample() { }
    }

    public struct AnimatorStateInfo {
        internal string m_Name;
        internal float m_NormalizedTime;
        public int nameHash { get { return Animator.StringToHash("Base Layer." + m_Name); } }
        public int tagHash { get { return 0; } }
        public float normalizedTime { get { return m_NormalizedTime; } }
        public bool loop { get { return false; } }
        public bool IsName(string name) { return name == m_Name || name == "Base Layer." + m_Name; }
        public bool IsTag(string tag) { return false; }
    }

    public sealed class Animator : Behaviour {
        [NonSerialized] Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state = "";
        double stateStarted;
        public AnimatorCullingMode cullingMode { get; set; }
        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }

        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = true; }
        public void ResetTrigger(string name) { parameters[name] = false; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out var v) && v is float f ? f : 0f; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out var v) && v is bool b && b; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out var v) && v is int i ? i : 0; }
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { state = stateName; stateStarted = Engine.time; }
        public void CrossFade(string stateName, float transitionDuration, int layer = -1) { Play(stateName); }
        public void StopPlayback() { }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
            return new AnimatorStateInfo { m_Name = state, m_NormalizedTime = (float)(Engine.time - stateStarted) };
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
