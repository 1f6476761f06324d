// Stand-in for the Unity engine: rendering stand-ins that keep their values (nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }

    public class Renderer : Component {
        bool m_Enabled = true;
        Material m_Material, m_SharedMaterial;
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isVisible { get { return m_Enabled && gameObject.activeInHierarchy; } }
        // A unit box scaled and placed by the transform.
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
        public Material sharedMaterial { get { return m_SharedMaterial; } set { m_SharedMaterial = value; m_Material = null; } }
        // The renderer's own copy of the shared material, made on first use (as Unity does).
        public Material material {
            get { if (m_Material == null) m_Material = m_SharedMaterial != null ? new Material(m_SharedMaterial) { name = m_SharedMaterial.name + " (Instance)" } : new Material(); return m_Material; }
            set { m_Material = value; m_SharedMaterial = value; }
        }
    }
    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer {
        public float time { get; set; } = 5f;
    }

    public class Material : Object {
        [NonSerialized] Dictionary<string, object> props = new Dictionary<string, object>();
        public Material() { }
        public Material(Material source) { name = source.name; props = new Dictionary<string, object>(source.props); }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public void SetFloat(string propertyName, float value) { props[propertyName] = value; }
        public void SetColor(string propertyName, Color color) { props[propertyName] = color; }
        public void SetTexture(string propertyName, Texture texture) { props[propertyName] = texture; }
        public float GetFloat(string propertyName) { return props.TryGetValue(propertyName, out var v) && v is float f ? f : 0f; }
        public Color GetColor(string propertyName) { return props.TryGetValue(propertyName, out var v) && v is Color c ? c : Color.white; }
    }

    public class Texture : Object {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }
    public class Texture2D : Texture {
        Color[] pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        public Color GetPixel(int x, int y) { return pixels.Length == 0 ? Color.white : pixels[Clamp(y, height) * width + Clamp(x, width)]; }
        public void Apply() { }
        static int Clamp(int v, int n) { return v < 0 ? 0 : v >= n ? n - 1 : v; }
        // Bilinear sample between pixel centres, clamped at the edges.
        public Color GetPixelBilinear(float u, float v) {
            if (pixels.Length == 0) return Color.white;
            float x = u * width - 0.5f, y = v * height - 0.5f;
            int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
            float fx = x - x0, fy = y - y0;
            var a = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx);
            var b = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx);
            return Color.Lerp(a, b, fy);
        }
    }

    public class ParticleSystem : Component {
        bool playing = true;
        public bool isPlaying { get { return playing; } }
        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;
        public float duration { get; set; } = 5f;
        public Color startColor { get; set; } = Color.white;
        public void Play(bool withChildren = true) { playing = true; }
        public void Stop(bool withChildren = true) { playing = false; }
        public void Pause(bool withChildren = true) { playing = false; }
        public void Clear(bool withChildren = true) { }
    }

    public enum LightType { Spot = 0, Directional = 1, Point = 2 }
    public sealed class Light : Behaviour {
        public Color color { get; set; } = Color.white;
        public float range { get; set; } = 10f;
        public LightType type { get; set; } = LightType.Point;
    }

    public static class RenderSettings {
        public static Material skybox { get; set; }
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = Color.gray;
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
        public static float fogDensity { get; set; } = 0.01f;
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
    }

    public sealed class TerrainData : Object {
        public Color wavingGrassTint { get; set; } = Color.white;
        public Vector3 size { get; set; } = new Vector3(1000, 600, 1000);
    }
    public sealed class Terrain : Behaviour {
        public TerrainData terrainData { get; set; }
        // The first enabled terrain on an active scene object.
        public static Terrain activeTerrain {
            get {
                foreach (var t in FindObjectsOfType<Terrain>()) if (t.enabled) return t;
                return null;
            }
        }
    }

    public static class Gizmos {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }

    public static class GUI {
        public static Color color { get; set; } = Color.white;
        public static void Label(Rect position, string text) { }
        public static bool Button(Rect position, string text) { return false; }
    }
    public static class GUILayoutUtility {
        public static Rect GetRect(float width, float height) { return new Rect(0, 0, width, height); }
    }
}
