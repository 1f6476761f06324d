// Stand-in for the Unity engine: rendering stand-ins that keep their values (nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public enum FogMode { Linear = 1, ExponentialSquared = 3 }

    public class Renderer : Component {
        Material m_Material, m_SharedMaterial;
        // A unit box scaled and placed by the transform.
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
        public Material sharedMaterial { get { return m_SharedMaterial; } set { m_SharedMaterial = value; m_Material = null; } }
        // The renderer's own copy of the shared material, made on first use (as Unity does).
        public Material material {
            get { if (m_Material == null) m_Material = m_SharedMaterial != null ? new Material(m_SharedMaterial) { name = m_SharedMaterial.name + " (Instance)" } : new Material(); return m_Material; }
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
        public void SetFloat(string propertyName, float value) { props[propertyName] = value; }
        public void SetColor(string propertyName, Color color) { props[propertyName] = color; }
        public void SetTexture(string propertyName, Texture texture) { props[propertyName] = texture; }
    }

    public class Texture : Object { }
    // Nothing writes pixels, so every sample is the blank (clear) colour a new texture starts with.
    public class Texture2D : Texture {
        public Texture2D(int width, int height) { }
        public Color GetPixelBilinear(float u, float v) { return Color.clear; }
    }

    // No particles exist, so there is nothing to clear.
    public class ParticleSystem : Component {
        public void Clear() { }
    }

    public sealed class Light : Behaviour {
        public Color color { get; set; } = Color.white;
    }

    public static class RenderSettings {
        public static Material skybox { get; set; }
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static Color fogColor { get; set; } = Color.gray;
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
        public static float fogDensity { get; set; } = 0.01f;
        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
    }

    public sealed class TerrainData : Object {
        public Color wavingGrassTint { get; set; } = Color.white;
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
        // The texts this frame's OnGUI calls showed (nothing is drawn).
        internal static readonly List<string> texts = new List<string>();
        public static void Label(Rect position, string text) { texts.Add(text); }
    }
    public static class GUILayoutUtility {
        public static Rect GetRect(float width, float height) { return new Rect(0, 0, width, height); }
    }
}
