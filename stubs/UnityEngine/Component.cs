// Stand-in for the Unity engine: Component, Behaviour, MonoBehaviour (coroutines, Invoke) and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Component : Object {
        internal GameObject m_GameObject;
        public Component() { m_GameObject = GameObject.constructing; }

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return this as Transform ?? m_GameObject.transform; } }
        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
        public bool CompareTag(string t) { return m_GameObject.tag == t; }
        public Rigidbody rigidbody { get { return m_GameObject.rigidbody; } }
        public Collider collider { get { return m_GameObject.collider; } }
        public AudioSource audio { get { return m_GameObject.audio; } }
        public Animation animation { get { return m_GameObject.animation; } }
        public Renderer renderer { get { return m_GameObject.renderer; } }
        public Light light { get { return m_GameObject.light; } }
        public Camera camera { get { return m_GameObject.camera; } }

        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return m_GameObject.GetComponent<T>(); }
        public Component[] GetComponents(Type type) { return m_GameObject.GetComponents(type); }
        public T[] GetComponents<T>() where T : Component { return m_GameObject.GetComponents<T>(); }
        public Component GetComponentInChildren(Type type) { return m_GameObject.GetComponentInChildren(type); }
        public T GetComponentInChildren<T>() where T : Component { return m_GameObject.GetComponentInChildren<T>(); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return m_GameObject.GetComponentsInChildren(type, includeInactive); }
        public T[] GetComponentsInChildren<T>() where T : Component { return m_GameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() where T : Component { return m_GameObject.GetComponentInParent<T>(); }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_GameObject.SendMessage(methodName, value, options); }
        public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_GameObject.BroadcastMessage(methodName, value, options); }

        // Called once when the component is really destroyed (physics leaves its lists here).
        internal virtual void OnInternalDestroy() { }
    }

    public class Behaviour : Component {
        internal bool m_Enabled = true;
        public bool enabled {
            get { return m_Enabled; }
            set { if (m_Enabled == value) return; m_Enabled = value; if (this is MonoBehaviour b) Engine.UpdateState(b); }
        }
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, started, enabledState, deferredMark;
        internal readonly List<Coroutine> routines = new List<Coroutine>();

        public bool useGUILayout { get; set; }
        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName, object value = null) {
            var r = Engine.Invoke(this, methodName, value) as IEnumerator;
            return r == null ? null : Engine.StartCoroutine(this, r, methodName);
        }
        public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
        public void StopCoroutine(string methodName) { foreach (var c in routines.Where(c => c.method == methodName && !c.invoke)) c.done = true; }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in routines.Where(c => c.root == routine)) c.done = true; }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        public void StopAllCoroutines() { foreach (var c in routines.Where(c => !c.invoke)) c.done = true; }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) {
            var c = Engine.StartCoroutine(this, InvokeRoutine(methodName, time, repeatRate), methodName);
            if (c != null) c.invoke = true;
        }
        public void CancelInvoke() { foreach (var c in routines.Where(c => c.invoke)) c.done = true; }
        public void CancelInvoke(string methodName) { foreach (var c in routines.Where(c => c.invoke && c.method == methodName)) c.done = true; }
        public bool IsInvoking(string methodName) { return routines.Any(c => c.invoke && !c.done && c.method == methodName); }
        IEnumerator InvokeRoutine(string methodName, float time, float repeatRate) {
            yield return time > 0 ? new WaitForSeconds(time) : null;
            while (true) {
                Engine.Call(this, methodName, null, false);
                if (repeatRate < 0) yield break;
                yield return repeatRate > 0 ? new WaitForSeconds(repeatRate) : null;
            }
        }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal string method;
        internal bool done, invoke;
        internal object wait;
        internal int frame;
        internal double until;
    }
    public sealed class WaitForSeconds : YieldInstruction {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
