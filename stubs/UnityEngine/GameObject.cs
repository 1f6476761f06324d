// Stand-in for the Unity engine: GameObject (active state, tag, layer, components, messages, Find).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool m_Active = true, dontDestroyOnLoad, assetRoot;
        Transform m_Transform;

        public GameObject(string name) {
            this.name = name;
            tag = "Untagged";
            all.Add(this);
            m_Transform = (Transform)AddComponent(typeof(Transform));
        }

        /// <summary>
        /// Any string is accepted here, unlike Unity, which rejects a tag that is not defined in
        /// the tag manager.
        /// </summary>
        public string tag { get; set; }
        /// <summary>
        /// Any int is kept here; Unity allows only layers 0 to 31 and reports an error otherwise.
        /// </summary>
        public int layer { get; set; }
        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_Active; } }
        public bool activeInHierarchy {
            get { var p = m_Transform.parent; return m_Active && (p == null || p.gameObject.activeInHierarchy); }
        }
        // An asset (made by EngineHost.CreatePrefab) or a child of one: outside the scene.
        internal bool isPrefabAsset { get { return m_Transform.root.gameObject.assetRoot; } }
        // Gets lifecycle calls: in the scene, active in the hierarchy, not destroyed.
        internal bool live { get { return !destroyed && activeInHierarchy && !isPrefabAsset; } }
        public void SetActive(bool value) {
            if (m_Active == value) return;
            m_Active = value;
            Engine.Refresh(this);
        }
        internal IEnumerable<GameObject> Hierarchy() {
            yield return this;
            foreach (var c in m_Transform.children.ToArray()) foreach (var g in c.gameObject.Hierarchy()) yield return g;
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType) {
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var req in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (req != null && !req.IsAbstract && GetComponent(req) == null) AddComponent(req);
            Component c;
            try { c = (Component)Activator.CreateInstance(componentType, true); }
            catch (TargetInvocationException e) { throw e.InnerException; }
            c.m_GameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b) { Engine.behaviours.Add(b); Engine.UpdateState(b); }
            return c;
        }
        public Component GetComponent(Type type) {
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }
        public T[] GetComponents<T>() where T : Component { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
        public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type, false).FirstOrDefault(); }
        public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }
        // Unity 4: without includeInactive, objects that are not active in the hierarchy are skipped.
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) {
            var list = new List<Component>();
            Collect(type, includeInactive, list);
            return list.ToArray();
        }
        void Collect(Type type, bool includeInactive, List<Component> list) {
            if (!includeInactive && !activeInHierarchy) return;
            list.AddRange(GetComponents(type));
            foreach (var c in m_Transform.children) c.gameObject.Collect(type, includeInactive, list);
        }
        public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }

        // ---- Unity 4 shortcuts ----
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        // ---- messages ----
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) {
            if (!SendMessageInternal(methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        // Calls the method of that name (private too) on every behaviour of an active object; true if one had it.
        // As in Unity, disabled behaviours get messages (and collision events) too.
        internal bool SendMessageInternal(string method, object arg) {
            bool found = false;
            if (!live) return false;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed) found |= Engine.Call(b, method, arg, true);
            return found;
        }

        // ---- find ----
        internal static IEnumerable<GameObject> SceneObjects() { return all.ToArray().Where(g => g.live); }
        /// <summary>
        /// A tag that no live object carries, defined or not, gives null here, unlike Unity, which
        /// throws for a tag that is not defined.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return SceneObjects().FirstOrDefault(g => g.tag == tag); }
    }
}
