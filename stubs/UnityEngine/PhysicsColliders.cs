// Stand-in for the Unity engine: colliders as world-space bounds, CharacterController and Rigidbody, moved plainly.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public class PhysicMaterial : Object { }

    public class Collider : Component {
        internal static List<Collider> all = new List<Collider>();
        public Collider() { all.Add(this); }
        internal override void OnInternalDestroy() { all.Remove(this); }

        public bool enabled = true;
        public bool isTrigger;
        public PhysicMaterial sharedMaterial;

        internal bool counts { get { return enabled && gameObject.live; } }

        public Rigidbody attachedRigidbody {
            get {
                for (Transform t = transform; t != null; t = t.parent) {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        // Half size of the shape at this scale, before rotation, and its centre in the transform's space.
        internal virtual Vector3 HalfSize(Vector3 scale) { return Vector3.zero; }
        internal virtual Vector3 Center() { return Vector3.zero; }

        public Bounds bounds {
            get {
                Transform t = transform;
                Vector3 h = HalfSize(Abs(t.lossyScale));
                Quaternion q = t.rotation;
                Vector3 ax = Abs(q * Vector3.right), ay = Abs(q * Vector3.up), az = Abs(q * Vector3.forward);
                return new Bounds(t.TransformPoint(Center()), (ax * h.x + ay * h.y + az * h.z) * 2f);
            }
        }
        internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }

        public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }
    }

    public class BoxCollider : Collider {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 Center() { return center; }
        internal override Vector3 HalfSize(Vector3 s) { return Abs(Vector3.Scale(size, s) * 0.5f); }
    }

    public class SphereCollider : Collider {
        public float radius = 0.5f;
        internal override Vector3 HalfSize(Vector3 s) {
            float r = Math.Abs(radius) * Math.Max(s.x, Math.Max(s.y, s.z));
            return new Vector3(r, r, r);
        }
    }

    // No ground exists in the stand-in: a move is grounded when it did not go up.
    // The shape is Unity's default upright capsule: radius 0.5, height 2.
    public class CharacterController : Collider {
        bool grounded;
        public bool isGrounded { get { return grounded; } }
        internal override Vector3 HalfSize(Vector3 s) {
            float r = 0.5f * Math.Max(s.x, s.z);
            return new Vector3(r, Math.Max(s.y, r), r);
        }

        public void Move(Vector3 motion) {
            if (!enabled) return;
            transform.position += motion;
            grounded = motion.y <= 0f;
        }
        public bool SimpleMove(Vector3 speed) {
            Move(new Vector3(speed.x, 0f, speed.z) * Time.deltaTime);
            return grounded;
        }
    }

    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public class Rigidbody : Component {
        internal static List<Rigidbody> all = new List<Rigidbody>();
        public Rigidbody() { all.Add(this); }
        internal override void OnInternalDestroy() { all.Remove(this); }

        Vector3 v;
        bool sleeping;
        public Vector3 velocity { get { return v; } set { v = value; if (value != Vector3.zero) sleeping = false; } }
        public Vector3 angularVelocity;
        public bool isKinematic;
        public bool useGravity = true;
        public float drag, angularDrag = 0.05f;

        internal bool counts { get { return gameObject.live; } }

        public void Sleep() { sleeping = true; v = angularVelocity = Vector3.zero; }
        public void WakeUp() { sleeping = false; }

        public void MovePosition(Vector3 position) { transform.position = position; }

        public void AddForce(Vector3 force, ForceMode mode) {
            if (isKinematic) return;
            if (mode == ForceMode.Force || mode == ForceMode.Acceleration) force *= Time.fixedDeltaTime;
            sleeping = false;
            v += force;
        }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier) {
            AddExplosionForce(explosionForce, explosionPosition, explosionRadius, upwardsModifier, ForceMode.Force);
        }
        // Pushes away from the explosion (moved down by upwardsModifier), falling off linearly to the radius.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode) {
            Vector3 pos = transform.position, d = pos - explosionPosition;
            float dist = d.magnitude;
            if (explosionRadius > 0f && dist > explosionRadius) return;
            float f = explosionRadius > 0f ? explosionForce * (1f - dist / explosionRadius) : explosionForce;
            Vector3 dir = (pos - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
            AddForce(dir * f, mode);
        }

        // One fixed step: no gravity, no collision response; drag slows the body.
        internal void Step(float dt) {
            if (isKinematic || sleeping) return;
            Transform t = transform;
            t.position += v * dt;
            if (angularVelocity != Vector3.zero)
                t.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * t.rotation;
            v *= Math.Max(0f, 1f - drag * dt);
            angularVelocity *= Math.Max(0f, 1f - angularDrag * dt);
        }
    }
}
