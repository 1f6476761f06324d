// Stand-in for the Unity engine: Physics queries against collider bounds, and the overlap events of each fixed step.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine {
    public struct RaycastHit {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public struct ContactPoint {
        public Vector3 point { get; internal set; }
    }

    // What one side of a collision learns about the other.
    public class Collision {
        public Collider collider { get; internal set; }
        public Vector3 relativeVelocity { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static class Physics {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        static bool[,] ignoredLayers = new bool[32, 32];
        static HashSet<Pair> ignoredPairs = new HashSet<Pair>();
        static Dictionary<Pair, bool> touching = new Dictionary<Pair, bool>();   // pair -> began as trigger

        struct Pair : IEquatable<Pair> {
            public Collider a, b;
            public Pair(Collider a, Collider b) { this.a = a; this.b = b; }
            public bool Equals(Pair o) { return (ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b)) || (ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a)); }
            public override bool Equals(object o) { return o is Pair p && Equals(p); }
            public override int GetHashCode() { return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b); }
        }

        internal static void ResetState() {
            ignoredLayers = new bool[32, 32];
            ignoredPairs.Clear();
            touching.Clear();
            gravity = new Vector3(0f, -9.81f, 0f);
        }

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true) {
            if (ignore) ignoredPairs.Add(new Pair(collider1, collider2)); else ignoredPairs.Remove(new Pair(collider1, collider2));
        }
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) {
            ignoredLayers[layer1, layer2] = ignoredLayers[layer2, layer1] = ignore;
        }

        static List<Collider> Live(int layerMask) {
            List<Collider> list = new List<Collider>();
            foreach (Collider c in Collider.all)
                if (c.counts && (layerMask & (1 << c.gameObject.layer)) != 0) list.Add(c);
            return list;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
            RaycastHit hit;
            return Raycast(origin, direction, out hit, distance, layerMask);
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
            return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask);
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
            return Cast(origin, 0f, direction, out hitInfo, distance, layerMask);
        }
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
            return Cast(origin, radius, direction, out hitInfo, distance, layerMask);
        }

        // Nearest collider whose bounds (grown by radius) the ray enters; colliders around the origin are not hit, as in Unity.
        static bool Cast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) {
            hitInfo = new RaycastHit();
            Ray ray = new Ray(origin, direction);
            float best = distance;
            bool found = false;
            foreach (Collider c in Live(layerMask)) {
                // Every shape is tested as its axis-aligned bounds, so spheres, capsules and
                // rotated boxes are hit at box corners Unity would miss.
                Bounds b = c.bounds, grown = b;
                grown.Expand(radius * 2f);
                float d;
                if (grown.Contains(origin) || !grown.IntersectRay(ray, out d) || d > best) continue;
                best = d;
                found = true;
                Vector3 p = ray.GetPoint(d), n = Vector3.zero, e = grown.extents, rel = p - grown.center;
                int axis = 0;
                for (int i = 1; i < 3; i++) if (Math.Abs(rel[i]) / e[i] > Math.Abs(rel[axis]) / e[axis]) axis = i;
                n[axis] = Math.Sign(rel[axis]);
                hitInfo = new RaycastHit { point = radius > 0f ? b.ClosestPoint(p) : p, normal = n, collider = c };
            }
            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers) {
            List<Collider> hits = new List<Collider>();
            // Measured to the bounds, not to the collider's shape as in Unity.
            foreach (Collider c in Live(layerMask))
                if (c.bounds.SqrDistance(position) <= radius * radius) hits.Add(c);
            return hits.ToArray();
        }

        // One fixed step: move rigidbodies, then report colliders that began or stopped overlapping.
        internal static void Simulate(float dt) {
            foreach (Rigidbody rb in Rigidbody.all.ToArray())
                if (rb.counts) rb.Step(dt);

            List<Collider> live = Live(AllLayers);
            int n = live.Count;
            Bounds[] bounds = new Bounds[n];
            Rigidbody[] bodies = new Rigidbody[n];
            for (int i = 0; i < n; i++) { bounds[i] = live[i].bounds; bodies[i] = live[i].attachedRigidbody; }

            Dictionary<Pair, bool> now = new Dictionary<Pair, bool>();
            List<Action> events = new List<Action>();
            for (int i = 0; i < n; i++)
                for (int j = i + 1; j < n; j++) {
                    Collider a = live[i], b = live[j];
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool body = bodies[i] != null || bodies[j] != null
                        || (trigger && (a is CharacterController || b is CharacterController));
                    if (!body || (bodies[i] != null && bodies[i] == bodies[j]) || !bounds[i].Intersects(bounds[j])) continue;
                    Pair p = new Pair(a, b);
                    if (ignoredPairs.Contains(p) || ignoredLayers[a.gameObject.layer, b.gameObject.layer]) continue;
                    bool was;
                    if (touching.TryGetValue(p, out was)) { now[p] = was; continue; }
                    now[p] = trigger;
                    if (trigger) {
                        events.Add(() => { Send(a, "OnTriggerEnter", b); Send(b, "OnTriggerEnter", a); });
                    } else {
                        Collision ca = Describe(b, bounds[j], bounds[i], bodies[j], bodies[i]);
                        Collision cb = Describe(a, bounds[i], bounds[j], bodies[i], bodies[j]);
                        events.Add(() => { Send(a, "OnCollisionEnter", ca); Send(b, "OnCollisionEnter", cb); });
                    }
                }
            // Ended overlaps; a pair whose collider went away (disabled, inactive, destroyed) ends silently, as in Unity 4.
            foreach (KeyValuePair<Pair, bool> kv in touching) {
                Pair p = kv.Key;
                // Only trigger pairs report an exit here, and no Stay message is ever sent, while
                // Unity also sends OnTriggerStay, OnCollisionStay and OnCollisionExit.
                if (now.ContainsKey(p) || !kv.Value || p.a == null || p.b == null || !p.a.counts || !p.b.counts) continue;
                events.Add(() => { Send(p.a, "OnTriggerExit", p.b); Send(p.b, "OnTriggerExit", p.a); });
            }
            touching = now;
            foreach (Action e in events) e();
        }

        // The collision as seen by 'self': the other collider, velocities relative, one contact between the two bounds.
        static Collision Describe(Collider other, Bounds ob, Bounds sb, Rigidbody orb, Rigidbody srb) {
            Vector3 lo = Vector3.Max(ob.min, sb.min), hi = Vector3.Min(ob.max, sb.max);
            Vector3 vo = orb != null ? orb.velocity : Vector3.zero, vs = srb != null ? srb.velocity : Vector3.zero;
            // One contact at the middle of the bounds overlap, where Unity reports the real
            // contact points.
            ContactPoint cp = new ContactPoint { point = (lo + hi) * 0.5f };
            return new Collision { collider = other, relativeVelocity = vs - vo, contacts = new[] { cp } };
        }

        // Unity sends the messages to the collider's object and to its rigidbody's object when that is another one.
        static void Send(Collider to, string method, object arg) {
            if (to == null) return;
            GameObject go = to.gameObject;
            go.SendMessageInternal(method, arg);
            Rigidbody rb = to.attachedRigidbody;
            if (rb != null && rb.gameObject != go) rb.gameObject.SendMessageInternal(method, arg);
        }
    }
}
