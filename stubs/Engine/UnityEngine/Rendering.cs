// Stand-in for UnityEngine.Material, Texture, Texture2D, Renderer, MeshRenderer, SkinnedMeshRenderer, ParticleEmitter, GUIText and Gizmos: nothing is drawn; they keep their state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        Color _color = Color.white;

        public Color color { get { return _color; } set { _color = value; } }
        public Texture mainTexture { get; set; }
    }

    public class Texture : Object
    {
    }

    public sealed class Texture2D : Texture
    {
        /// <summary>The image file's bytes (not decoded).</summary>
        public byte[] bytes { get; private set; }

        public Texture2D(byte[] bytes) { this.bytes = bytes; }
    }

    public class Renderer : Component
    {
        bool _enabled = true;
        Material[] _shared = new Material[0];
        Material[] _instances;

        public bool enabled { get { return _enabled; } set { _enabled = value; } }

        public Material sharedMaterial
        {
            get { return _shared.Length == 0 ? null : _shared[0]; }
            set { sharedMaterials = new[] { value }; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])_shared.Clone(); }
            set { _shared = (Material[])value.Clone(); _instances = null; }
        }

        /// <summary>The renderer's own copies of its shared materials (made on first use, as the engine does).</summary>
        public Material[] materials
        {
            get
            {
                if (_instances == null)
                {
                    var copies = new List<Material>();
                    foreach (Material m in _shared) copies.Add(m == null ? null : (Material)Object.Instantiate(m));
                    _shared = _instances = copies.ToArray();
                }
                return (Material[])_instances.Clone();
            }
        }
    }

    public sealed class MeshRenderer : Renderer
    {
    }

    public sealed class SkinnedMeshRenderer : Renderer
    {
    }

    public class ParticleEmitter : Component
    {
        public bool emit { get; set; }
    }

    public sealed class GUIText : Behaviour
    {
        public string text { get; set; }
    }

    /// <summary>Editor-only drawing (OnDrawGizmos is never called in a player): keeps the colour, draws nothing.</summary>
    public sealed class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
