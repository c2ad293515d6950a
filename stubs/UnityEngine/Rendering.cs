// Stand-in for the Unity engine: data-only holders for what would draw (Texture, Texture2D,
// Material, Renderer, SkinnedMeshRenderer, LineRenderer). Nothing is drawn; textures and renderers
// keep the values the code sets so it can read them back.
namespace UnityEngine
{
    public class Texture : Object
    {
        internal int m_Width, m_Height;

        public virtual int width { get => m_Width; set => m_Width = value; }
        public virtual int height { get => m_Height; set => m_Height = value; }
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) { m_Width = width; m_Height = height; }

        // For Resources.Load of a blank texture.
        Texture2D() { }

        /// <summary>
        /// Takes the size from PNG or JPEG data; other data gives the engine's 8x8 "bad image"
        /// texture and false.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            if (ImageSize(data, out int w, out int h)) { m_Width = w; m_Height = h; return true; }
            m_Width = 8; m_Height = 8;
            return false;
        }

        internal static bool ImageSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d == null) return false;
            // PNG: signature, then the IHDR chunk with big-endian width and height.
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 0x50 && d[2] == 0x4E && d[3] == 0x47)
            {
                w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return w > 0 && h > 0;
            }
            // JPEG: walk the segments to a start-of-frame marker.
            if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF) { i++; continue; }
                    byte m = d[i + 1];
                    if (m == 0xFF) { i++; continue; }
                    int len = (d[i + 2] << 8) | d[i + 3];
                    if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
                    {
                        h = (d[i + 5] << 8) | d[i + 6];
                        w = (d[i + 7] << 8) | d[i + 8];
                        return w > 0 && h > 0;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }
    }

    public class Material : Object
    {
        // For Resources.Load of a blank material, and a material field's placeholder.
        internal Material() { }
    }

    /// <summary>
    /// A renderer keeps its material list. As in the engine, `material`/`materials` and
    /// `sharedMaterial`/`sharedMaterials` read the same list here (no per-renderer copies are made).
    /// </summary>
    public class Renderer : Component
    {
        [SerializeField] Material[] m_Materials = new Material[0];

        public Material sharedMaterial
        {
            get => m_Materials.Length > 0 ? m_Materials[0] : null;
            set
            {
                if (m_Materials.Length == 0) m_Materials = new Material[1];
                m_Materials[0] = value;
            }
        }

        public Material material { get => sharedMaterial; set => sharedMaterial = value; }

        public Material[] sharedMaterials
        {
            get => (Material[])m_Materials.Clone();
            set => m_Materials = value == null ? new Material[0] : (Material[])value.Clone();
        }

        public Material[] materials { get => sharedMaterials; set => sharedMaterials = value; }
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public sealed class LineRenderer : Renderer
    {
        public void SetPosition(int index, Vector3 position) { }
    }
}
