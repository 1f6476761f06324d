// Stand-in for the Unity engine: Object (null on destroy, Instantiate with reference remapping, Destroy, Find).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
#pragma warning disable SYSLIB0050 // NotSerialized/Serializable flags: the marks Unity serialization reads

namespace UnityEngine {
    public class Object {
        string m_Name = "";
        internal bool destroyed, destroyPending;

        public string name {
            get { return this is Component c ? c.gameObject.name : m_Name; }
            set { if (this is Component c) c.gameObject.name = value; else m_Name = value; }
        }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        // As Unity: a destroyed object equals null, but two distinct objects never equal each other.
        public static bool operator ==(Object x, Object y) {
            if (ReferenceEquals(y, null)) return !x;
            if (ReferenceEquals(x, null)) return !y;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        // ---- Destroy ----
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) {
            if (!obj) return;
            if (t > 0f) { Engine.timedDestroys.Add(new KeyValuePair<Object, double>(obj, Engine.time + t)); return; }
            if (obj is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
            if (obj.destroyPending) return;
            obj.destroyPending = true;
            if (obj is GameObject go) foreach (var g in go.Hierarchy()) g.destroyPending = true;
            Engine.pendingDestroys.Add(obj);
        }
        public static void DontDestroyOnLoad(Object target) {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        // ---- Find ----
        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type) {
            var list = new List<Object>();
            foreach (var go in GameObject.SceneObjects()) {
                if (type.IsInstanceOfType(go)) list.Add(go);
                foreach (var c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) list.Add(c);
            }
            return list.ToArray();
        }

        // ---- Instantiate ----
        public static Object Instantiate(Object original) {
            return Clone(original, null, null);
        }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }

        static Object Clone(Object original, Vector3? position, Quaternion? rotation) {
            // The game instantiates game objects and components only.
            var map = new Dictionary<Object, Object>();
            if (original is GameObject go) return CloneGameObject(go, map, position, rotation);
            // Any other Object subtype fails this cast with InvalidCastException, and a null
            // original fails on the next line with NullReferenceException. Unity can clone other
            // Object types such as materials, and throws ArgumentException for a null original.
            var c = (Component)original;
            CloneGameObject(c.gameObject, map, position, rotation);
            return map[c];
        }
        static GameObject CloneGameObject(GameObject original, Dictionary<Object, Object> map, Vector3? position, Quaternion? rotation) {
            GameObject clone = null;
            Engine.BuildDeferred(() => {
                clone = CloneTree(original, null, map);
                clone.name = original.name + "(Clone)";
                clone.transform.m_LocalPosition = position ?? original.transform.position;
                clone.transform.m_LocalRotation = rotation ?? original.transform.rotation;
                foreach (var pair in map) if (pair.Key is Component src && !(src is Transform)) CopyFields(src, (Component)pair.Value, map);
            });
            return clone;
        }
        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map) {
            var go = new GameObject(src.name);
            go.tag = src.tag; go.layer = src.layer; go.m_Active = src.activeSelf;
            map[src] = go; map[src.transform] = go.transform;
            if (parent != null) { go.transform.m_Parent = parent; parent.children.Add(go.transform); }
            go.transform.m_LocalPosition = src.transform.m_LocalPosition;
            go.transform.m_LocalRotation = src.transform.m_LocalRotation;
            go.transform.m_LocalScale = src.transform.m_LocalScale;
            foreach (var c in src.components.ToArray()) {
                if (c is Transform || c.destroyed) continue;
                // A [RequireComponent] may already have added a component of this type: reuse it.
                var made = go.components.FirstOrDefault(x => x.GetType() == c.GetType() && !map.ContainsValue(x)) ?? go.AddComponent(c.GetType());
                map[c] = made;
            }
            foreach (var child in src.transform.children.ToArray()) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        // Unity-serialized fields: public or [SerializeField], not static/readonly/[NonSerialized]/delegates.
        // Engine components (AudioSource, Collider...) copy all their own fields.
        static FieldInfo[] SerializedFields(Type type) {
            if (fieldCache.TryGetValue(type, out var fields)) return fields;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && !engineBases.Contains(t) && t != typeof(object); t = t.BaseType) {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!engine && !Serializable(f.FieldType)) continue;
                    list.Add(f);
                }
            }
            return fieldCache[type] = list.ToArray();
        }
        static bool Serializable(Type t) {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.IsValueType && t.Namespace == "UnityEngine") return true;
            return !t.IsAbstract && !t.IsInterface && !t.IsGenericType && (t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Delegate).IsAssignableFrom(t);
        }
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0) {
            foreach (var f in SerializedFields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
            if (src is Behaviour b) ((Behaviour)dst).m_Enabled = b.m_Enabled;
        }
        static object CopyValue(object v, Dictionary<Object, Object> map, int depth) {
            // A null value stays null in the clone here. Unity's serializer turns a null string,
            // array, list or serializable plain object in such a field into an empty one.
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (v is Array a) {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                return na;
            }
            if (v is IList l && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var e in l) nl.Add(CopyValue(e, map, depth));
                return nl;
            }
            if (t.IsValueType && t.Namespace == "UnityEngine") return v;
            if (depth > 7) return null;
            var copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }
    }

}
