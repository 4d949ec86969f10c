// Stand-in for the Unity engine (not the real engine): asset objects (blank placeholders, no pixels drawn or sounds played).
using System;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, BGRA32 = 14 }

    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }

    public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2, MirrorOnce = 3 }

    public class Texture : Object
    {
        protected Texture() { }
        int w = 2, h = 2;
        public virtual int width { get { return w; } set { w = value; } }
        public virtual int height { get { return h; } set { h = value; } }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
    }

    /// <summary>Keeps the encoded image bytes it was given; reads the size from a PNG or JPEG header.</summary>
    public sealed class Texture2D : Texture
    {
        byte[] encoded;

        internal Texture2D() : this(2, 2) { }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
        }

        public TextureFormat format { get; private set; }

        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            int w, h;
            if (!ImageSize(data, out w, out h)) return false;
            encoded = (byte[])data.Clone();
            width = w;
            height = h;
            return true;
        }

        /// <summary>
        /// markNonReadable is ignored here; in Unity, true drops the CPU copy and the pixels can no
        /// longer be read.
        /// </summary>
        public bool LoadImage(byte[] data, bool markNonReadable) { return LoadImage(data); }

        /// <summary>The stand-in gives back the image it loaded (a PNG stays the same bytes); a blank texture gives a minimal PNG header only.</summary>
        public byte[] EncodeToPNG()
        {
            // Gives back the loaded bytes unchanged, so a loaded JPEG comes back as JPEG; Unity
            // encodes the texture's pixels into a new PNG.
            if (encoded != null) return (byte[])encoded.Clone();
            return new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
        }

        public void Apply() { }
        public void Apply(bool updateMipmaps) { }

        static bool ImageSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d[0] == 0x89 && d[1] == 0x50 && d[2] == 0x4E && d[3] == 0x47)
            {
                w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return w > 0 && h > 0;
            }
            if (d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF) { i++; continue; }
                    byte marker = d[i + 1];
                    int len = (d[i + 2] << 8) | d[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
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

    public sealed class Sprite : Object
    {
        public Sprite() { }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public Rect textureRect { get { return rect; } }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite s = new Sprite();
            s.texture = texture;
            s.rect = rect;
            s.pivot = pivot;
            s.name = texture == null ? "" : texture.name;
            return s;
        }

        /// <summary>
        /// pixelsPerUnit is ignored here; Unity uses it to size the sprite in world units.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot); }
    }

    public sealed class AudioClip : Object
    {
        public AudioClip() { }
        public float length { get; set; } = 1f;
        public int samples { get { return (int)(length * frequency); } }
        public int frequency { get; set; } = 44100;
        public int channels { get; set; } = 2;
    }

    public class Material : Object
    {
        public Material() { }
        public Material(Material source) { if (source != null) color = source.color; }
        public Color color { get; set; } = Color.white;
    }

    public class Font : Object
    {
        public Font() { }
    }

    public class TextAsset : Object
    {
        byte[] data = new byte[0];
        public TextAsset() { }
        public TextAsset(string text) { data = System.Text.Encoding.UTF8.GetBytes(text ?? ""); }
        public string text { get { return System.Text.Encoding.UTF8.GetString(data); } }
        public byte[] bytes { get { return data; } }
    }
}
