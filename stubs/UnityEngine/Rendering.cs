// Stand-in for the Unity engine's meshes, text meshes, renderers and colliders: data only, no
// drawing. A renderer measures the text mesh on its object with a fixed glyph width.
using System.Linq;

namespace UnityEngine
{
    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Color[] colors = new Color[0];
        public int[] triangles = new int[0];
        public Vector3[] normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0];

        public void Clear()
        {
            vertices = new Vector3[0];
            colors = new Color[0];
            triangles = new int[0];
            normals = new Vector3[0];
            uv = new Vector2[0];
        }
    }

    public class MeshFilter : Component
    {
        private Mesh current;

        /// <summary>
        /// As in the engine, reading it when there is none gives a new empty mesh.
        /// </summary>
        public Mesh mesh
        {
            get { return current ?? (current = new Mesh()); }
            set { current = value; }
        }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public class Renderer : Component
    {
        public const float GlyphWidth = 5f;

        public Bounds bounds
        {
            get
            {
                TextMesh text = GetComponent<TextMesh>();
                if (text == null || string.IsNullOrEmpty(text.text))
                {
                    return new Bounds();
                }
                string[] lines = text.text.Split('\n');
                return new Bounds { size = new Vector3(lines.Max(l => l.Length) * text.characterSize * GlyphWidth, lines.Length * text.lineSpacing, 0f) };
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
        public Color color = Color.white;
        public float characterSize = 1f;
        public float lineSpacing = 1f;
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;
        public Vector2 offset;
    }
}
