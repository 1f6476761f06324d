// Stand-in for the Unity engine: Camera (main camera, plain perspective or orthographic projection, full screen).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public sealed class Camera : Behaviour {
        internal static readonly List<Camera> cameras = new List<Camera>();
        public Camera() { cameras.Add(this); }
        internal override void OnInternalDestroy() { cameras.Remove(this); }

        public float fieldOfView = 60f, nearClipPlane = 0.3f, orthographicSize = 5f;
        public bool orthographic;
        public int cullingMask = -1;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        /// <summary>
        /// Always the fixed 1024 by 768 screen here, so 4:3; in Unity it follows the camera's
        /// viewport rect and can be set.
        /// </summary>
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        static bool Usable(Camera c) { return c.m_Enabled && c.gameObject.live; }
        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main { get { return cameras.FirstOrDefault(c => Usable(c) && c.gameObject.tag == "MainCamera"); } }

        // Half sizes of the view at distance 1 (perspective) or of the view box (orthographic).
        float HalfHeight(float z) { return orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * Math.PI / 360.0); }

        public Vector3 WorldToViewportPoint(Vector3 position) {
            var t = transform;
            var v = Quaternion.Inverse(t.rotation) * (position - t.position);
            float hh = HalfHeight(v.z), hw = hh * aspect;
            if (hh == 0) return new Vector3(0.5f, 0.5f, v.z);
            return new Vector3(0.5f + v.x / (2 * hw), 0.5f + v.y / (2 * hh), v.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 position) {
            var t = transform;
            float hh = HalfHeight(position.z), hw = hh * aspect;
            var v = new Vector3((position.x - 0.5f) * 2 * hw, (position.y - 0.5f) * 2 * hh, position.z);
            return t.position + t.rotation * v;
        }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
        public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
        public Ray ViewportPointToRay(Vector3 position) {
            var a = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            var b = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
            return new Ray(a, b - a);
        }
        public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }
    }
}
