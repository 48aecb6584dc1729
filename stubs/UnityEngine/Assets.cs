// Stand-in for Unity's assets and placeholder components (text, textures, sprites, materials, sound, renderers,
// colliders, animation, particles, physics): they hold their properties; nothing is drawn, heard or simulated.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;
        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
        public byte[] bytes { get { return m_Bytes; } }
        public string text { get { return new UTF8Encoding(false).GetString(m_Bytes).TrimStart('\uFEFF'); } }
    }

    public class Texture : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
    }

    // Keeps its size and pixels; LoadImage decodes a PNG, and reads a JPEG's size only (its pixels stay blank).
    public class Texture2D : Texture
    {
        Color[] m_Pixels;
        public TextureFormat format { get; private set; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height, format, mipmap, false) { }
        /// <summary>
        /// The mipmap and linear arguments are ignored, so one level of pixels is kept; Unity
        /// builds a mip chain when mipmap is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) { Resize(width, height); this.format = format; }
        void Resize(int w, int h) { width = w; height = h; m_Pixels = new Color[w * h]; }
        public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight, int miplevel = 0)
        {
            var r = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++) Array.Copy(m_Pixels, (y + j) * width + x, r, j * blockWidth, blockWidth);
            return r;
        }
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) m_Pixels[y * width + x] = color; }
        public void SetPixels(Color[] colors) { Array.Copy(colors, m_Pixels, m_Pixels.Length); }
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++) Array.Copy(colors, j * blockWidth, m_Pixels, (y + j) * width + x, blockWidth);
        }
        /// <summary>
        /// Does nothing, since the pixels live only in the array; in Unity it uploads the changed
        /// pixels to the GPU.
        /// </summary>
        public void Apply() { }
        /// <summary>
        /// Gives four bytes per pixel in RGBA order whatever format was given, with no mip levels;
        /// Unity returns the data in the texture's own format.
        /// </summary>
        public byte[] GetRawTextureData()
        {
            return m_Pixels.SelectMany(c => new[] { (byte)(Mathf.Clamp01(c.r) * 255), (byte)(Mathf.Clamp01(c.g) * 255), (byte)(Mathf.Clamp01(c.b) * 255), (byte)(Mathf.Clamp01(c.a) * 255) }).ToArray();
        }
        public bool LoadImage(byte[] data)
        {
            // Data that is neither a PNG nor a JPEG with a size marker returns false and leaves
            // the texture as it was; Unity also returns false but replaces the texture with a
            // small red question-mark image.
            if (data == null || data.Length < 24) return false;
            Func<int, int> be16 = i => data[i] << 8 | data[i + 1];
            if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G') return LoadPng(data);
            for (int i = 2; data[0] == 0xFF && data[1] == 0xD8 && i + 8 < data.Length; i += 2 + be16(i + 2))
                if (data[i + 1] >= 0xC0 && data[i + 1] <= 0xC2) { Resize(be16(i + 7), be16(i + 5)); return true; }
            return false;
        }
        // Decodes an 8-bit, non-interlaced PNG (grey, RGB, palette, grey+alpha, RGBA); other PNGs keep only their size.
        bool LoadPng(byte[] d)
        {
            Func<int, int> be32 = i => d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3];
            var idat = new System.IO.MemoryStream();
            byte[] plte = null;
            int depth = 0, type = 0, interlace = 0;
            for (int pos = 8; pos + 8 <= d.Length;)
            {
                int len = be32(pos), p = pos + 8;
                string kind = Encoding.ASCII.GetString(d, pos + 4, 4);
                if (kind == "IHDR") { Resize(be32(p), be32(p + 4)); depth = d[p + 8]; type = d[p + 9]; interlace = d[p + 12]; }
                else if (kind == "PLTE") plte = d.Skip(p).Take(len).ToArray();
                else if (kind == "IDAT") idat.Write(d, p, len);
                else if (kind == "IEND") break;
                pos = p + len + 4;
            }
            if (depth != 8 || interlace != 0) return true;
            int ch = type == 2 ? 3 : type == 4 ? 2 : type == 6 ? 4 : 1, stride = width * ch;
            idat.Position = 0;
            var raw = new System.IO.MemoryStream();
            using (var z = new System.IO.Compression.ZLibStream(idat, System.IO.Compression.CompressionMode.Decompress)) z.CopyTo(raw);
            byte[] r = raw.ToArray(), prev = new byte[stride], cur = new byte[stride];
            for (int y = 0, i = 0; y < height; y++, prev = (byte[])cur.Clone())
            {
                int f = r[i++];
                for (int x = 0; x < stride; x++, i++)
                {
                    int a = x >= ch ? cur[x - ch] : 0, b = prev[x], c = x >= ch ? prev[x - ch] : 0, pa = Math.Abs(b - c), pb = Math.Abs(a - c), pc = Math.Abs(a + b - 2 * c);
                    cur[x] = (byte)(r[i] + (f == 1 ? a : f == 2 ? b : f == 3 ? (a + b) / 2 : f == 4 ? (pa <= pb && pa <= pc ? a : pb <= pc ? b : c) : 0));
                }
                for (int x = 0; x < width; x++)
                {
                    int o = x * ch;
                    Func<int, float> v = k => cur[o + k] / 255f;
                    m_Pixels[(height - 1 - y) * width + x] = type == 2 || type == 6 ? new Color(v(0), v(1), v(2), type == 6 ? v(3) : 1f)
                        : type == 3 ? new Color(plte[cur[o] * 3] / 255f, plte[cur[o] * 3 + 1] / 255f, plte[cur[o] * 3 + 2] / 255f, 1f)
                        : new Color(v(0), v(0), v(0), type == 4 ? v(1) : 1f);
                }
            }
            return true;
        }
    }

    /// <summary>A w x h PNG of one colour: the device's pictures (AndroidDevice) and the server stand-in's drawn images.</summary>
    internal static class Png
    {
        public static byte[] Plain(int w, int h, byte red, byte green, byte blue)
        {
            var raw = new System.IO.MemoryStream();
            for (int y = 0; y < h; y++) { raw.WriteByte(0); for (int x = 0; x < w; x++) raw.Write(new[] { red, green, blue }); }
            var z = new System.IO.MemoryStream();
            using (var zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Fastest, true)) raw.WriteTo(zs);
            var png = new System.IO.MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            void Chunk(string t, byte[] d)
            {
                byte[] td = new byte[4 + d.Length];
                Encoding.ASCII.GetBytes(t).CopyTo(td, 0);
                d.CopyTo(td, 4);
                uint crc = 0xFFFFFFFF;
                foreach (byte b in td) { crc ^= b; for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1)); }
                png.Write(Be((uint)d.Length)); png.Write(td); png.Write(Be(~crc));
            }
            byte[] ihdr = new byte[13];
            Be((uint)w).CopyTo(ihdr, 0); Be((uint)h).CopyTo(ihdr, 4); ihdr[8] = 8; ihdr[9] = 2;
            Chunk("IHDR", ihdr); Chunk("IDAT", z.ToArray()); Chunk("IEND", new byte[0]);
            return png.ToArray();
        }
        static byte[] Be(uint v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture == null ? "" : texture.name }; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Gives a new Shader for any name; Unity returns null when no shader has that name.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public Color color { get; set; } = Color.white;
        public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
        public Material(Material source) { shader = source.shader; mainTexture = source.mainTexture; color = source.color; name = source.name; }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    // Plays nothing: it keeps its clip and settings, and isPlaying while a clip would be sounding.
    public class AudioSource : Behaviour
    {
        float m_Start = float.NegativeInfinity;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float pitch { get; set; } = 1f;
        public float volume { get; set; } = 1f;
        public bool isPlaying { get { return clip != null && (loop || Time.time - m_Start < clip.length / Math.Max(pitch, 1e-3f)); } }
        public void Play() { m_Start = Time.time; }
        public void Stop() { m_Start = float.NegativeInfinity; }
        /// <summary>
        /// Does nothing here; Unity creates a temporary object with an AudioSource at the position,
        /// plays the clip and then destroys that object.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material[] materials { get; set; } = new Material[0];
        /// <summary>
        /// The getter returns the shared first material, or null when there is none; Unity's getter
        /// hands out the renderer's own copy, so here a change reaches every renderer sharing it.
        /// </summary>
        public Material material { get { return materials.FirstOrDefault(); } set { materials = new[] { value }; } }
    }
    public class MeshRenderer : Renderer { }
    public class LineRenderer : Renderer { }
    public class Camera : Behaviour { }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class Rigidbody : Component
    {
        public float mass { get; set; } = 1f;
        public Vector3 velocity { get; set; }
        /// <summary>
        /// Changes velocity at once by one fixed step's worth of force, e.g. force 10, mass 2 and
        /// fixedDeltaTime 0.02 give +0.1; Unity gathers the force and applies it at the next
        /// physics step.
        /// </summary>
        public void AddForce(Vector3 force) { velocity = velocity + force * (Time.fixedDeltaTime / mass); }
    }

    // Keeps named clips (set by a view: "clips": [{ "name": "Fly", "length": 1, "loop": true }]); a clip plays by the
    // frame loop's clock.
    public class Animation : Behaviour
    {
        AnimationState[] clips = new AnimationState[0];
        public AnimationState this[string name] { get { return clips.FirstOrDefault(c => c.name == name); } }
        public bool Play(string name)
        {
            AnimationState s = this[name];
            if (s == null) return false;
            foreach (AnimationState c in clips) c.playing = false;
            s.playing = true; s.start = Time.time;
            return true;
        }
        /// <summary>
        /// Switches at once with no blending; fadeLength is ignored.
        /// </summary>
        public void CrossFade(string name, float fadeLength) { Play(name); }
        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.playing && (s.loop || s.time < s.length); }
    }
    [Serializable]
    public class AnimationState
    {
        public string name;
        public float length, speed = 1f;
        public bool loop;
        internal bool playing;
        internal float start;
        public float time { get { return playing ? (Time.time - start) * speed : 0f; } set { start = Time.time - value / speed; } }
        public float normalizedTime { get { return length > 0 ? time / length : 1f; } set { time = value * length; } }
    }

    // Holds its settings and the particles that SetParticles gave it; it emits nothing by itself.
    public class ParticleSystem : Component
    {
        Particle[] m_Particles = new Particle[0];
        public struct Particle
        {
            public Vector3 position;
            public float rotation, size;
            public Color color;
        }
        public float time { get; set; }
        public bool enableEmission { get; set; } = true;
        public float emissionRate { get; set; }
        public float startLifetime { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Clear() { m_Particles = new Particle[0]; }
        public int GetParticles(Particle[] particles)
        {
            int n = Math.Min(particles.Length, m_Particles.Length);
            Array.Copy(m_Particles, particles, n);
            return n;
        }
        public void SetParticles(Particle[] particles, int size) { m_Particles = particles.Take(size).ToArray(); }
    }
}
