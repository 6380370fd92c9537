// Stand-in for Unity's rendering side: colours, materials, textures, meshes and renderers keep their values; nothing is drawn.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public sealed class Shader : Object
    {
    }

    public class Texture : Object
    {
    }

    public sealed class Texture2D : Texture
    {
    }

    public sealed class RenderTexture : Texture
    {
    }

    public sealed class Mesh : Object
    {
    }

    // Nothing is drawn: the values set on a material are only kept.
    public class Material : Object
    {
        private readonly System.Collections.Generic.Dictionary<string, object> m_values = new System.Collections.Generic.Dictionary<string, object>();

        private Material()
        {
        }

        /// <summary>
        /// The shader is dropped, whereas Unity's constructor makes a material that uses it.
        /// </summary>
        public Material(Shader shader)
        {
        }

        public void SetFloat(string name, float value) { m_values[name] = value; }
        public float GetFloat(string name) { object value; return m_values.TryGetValue(name, out value) ? (float)value : 0f; }
        public void SetTexture(string name, Texture value) { m_values[name] = value; }
        public Texture GetTexture(string name) { object value; return m_values.TryGetValue(name, out value) ? (Texture)value : null; }
        public void SetTextureOffset(string name, Vector2 value) { m_values[name + "_ST"] = value; }
        public Vector2 GetTextureOffset(string name) { object value; return m_values.TryGetValue(name + "_ST", out value) ? (Vector2)value : Vector2.zero; }
    }

    public class Renderer : Component
    {
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private Material[] m_Materials = new Material[0];

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        /// <summary>
        /// Returns the stored array itself, whereas Unity's getter returns a new array of materials
        /// instanced for this renderer.
        /// </summary>
        public Material[] materials { get { return m_Materials; } }

        public Material sharedMaterial
        {
            get { return m_Materials.Length == 0 ? null : m_Materials[0]; }
            set
            {
                if (m_Materials.Length == 0) m_Materials = new Material[1];
                m_Materials[0] = value;
            }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
    }

    public sealed class TrailRenderer : Renderer
    {
    }

    public static class Graphics
    {
        /// <summary>
        /// Does nothing here; Unity renders source into dest through mat.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }

    // Nothing is drawn, so there is no picture to save.
    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename) { }
        public static void CaptureScreenshot(string filename, int superSize) { }
    }
}
