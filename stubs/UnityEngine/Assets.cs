// Stand-in for the Unity engine: Resources and the assets it loads (text, textures with a real
// PNG codec, sprites, audio clips, views).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly string[] extensions = { ".prefab", ".txt", ".xml", ".bytes", ".json", ".wav", ".png" };

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        /// <summary>The file path.* under the resource folder, loaded once; null when none.</summary>
        public static Object Load(string path, Type type)
        {
            string key = path + "|" + (type == typeof(Sprite) ? "sprite" : "");
            Object asset;
            if (!cache.TryGetValue(key, out asset))
            {
                asset = Read(path, type == typeof(Sprite));
                cache[key] = asset;
            }
            return asset != null && type.IsInstanceOfType(asset) ? asset : null;
        }

        static Object Read(string path, bool sprite)
        {
            foreach (string extension in extensions)
            {
                string file = Path.Combine(Engine.ResourceFolder, path + extension);
                if (!File.Exists(file))
                    continue;
                byte[] bytes = File.ReadAllBytes(file);
                Object asset;
                if (extension == ".prefab")
                    asset = Views.Load(Encoding.UTF8.GetString(bytes));
                else if (extension == ".wav")
                    asset = AudioClip.FromWav(bytes);
                else if (extension == ".png")
                {
                    // Only 8-bit RGB or RGBA PNGs without interlace load in this stub, and other
                    // forms throw NotSupportedException; Unity's importer also reads other PNG
                    // forms, such as paletted ones.
                    Texture2D texture = Texture2D.DecodePNG(bytes);
                    asset = sprite ? Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f)) : (Object)texture;
                }
                else
                    asset = new TextAsset(bytes);
                asset.name = Path.GetFileName(path);
                return asset;
            }
            return null;
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;

        internal TextAsset(byte[] data)
        {
            this.data = data;
        }

        public byte[] bytes
        {
            get { return data; }
        }

        public string text
        {
            get { return new UTF8Encoding(false).GetString(data).TrimStart('\uFEFF'); }
        }
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4
    }

    public enum FilterMode
    {
        Point,
        Bilinear
    }

    public class Texture : Object
    {
        internal int w, h;
        /// <summary>
        /// A texture made here starts at Point, the enum's first value, while a texture Unity
        /// creates from code starts at Bilinear.
        /// </summary>
        public FilterMode filterMode;

        public int width
        {
            get { return w; }
        }

        public int height
        {
            get { return h; }
        }
    }

    public class Texture2D : Texture
    {
        readonly Color[] pixels;
        readonly TextureFormat format;
        static uint[] crcTable;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            w = width;
            h = height;
            format = textureFormat;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (format == TextureFormat.RGB24)
                color.a = 1;
            pixels[y * w + x] = color;
        }

        public Color GetPixel(int x, int y)
        {
            return pixels[y * w + x];
        }

        /// <summary>
        /// Apply does nothing in this stub because SetPixel and GetPixel share one array, whereas
        /// Unity's Apply uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply()
        {
        }

        /// <summary>An 8-bit RGBA PNG; rows run top to bottom, Unity's y runs up.</summary>
        public byte[] EncodeToPNG()
        {
            byte[] raw = new byte[(w * 4 + 1) * h];
            int p = 0;
            for (int y = h - 1; y >= 0; y--)
            {
                raw[p++] = 0;
                for (int x = 0; x < w; x++)
                {
                    Color c = pixels[y * w + x];
                    raw[p++] = ToByte(c.r);
                    raw[p++] = ToByte(c.g);
                    raw[p++] = ToByte(c.b);
                    raw[p++] = ToByte(c.a);
                }
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            MemoryStream header = new MemoryStream();
            WriteInt(header, w);
            WriteInt(header, h);
            header.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
            WriteChunk(png, "IHDR", header.ToArray());
            MemoryStream packed = new MemoryStream();
            using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Optimal, true))
                z.Write(raw, 0, raw.Length);
            WriteChunk(png, "IDAT", packed.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>Reads an 8-bit RGB or RGBA PNG without interlace.</summary>
        internal static Texture2D DecodePNG(byte[] png)
        {
            int width = 0, height = 0, channels = 4;
            MemoryStream packed = new MemoryStream();
            for (int pos = 8; pos + 8 <= png.Length;)
            {
                int length = ReadInt(png, pos);
                string type = Encoding.ASCII.GetString(png, pos + 4, 4);
                if (type == "IHDR")
                {
                    width = ReadInt(png, pos + 8);
                    height = ReadInt(png, pos + 12);
                    if (png[pos + 16] != 8 || (png[pos + 17] != 2 && png[pos + 17] != 6) || png[pos + 20] != 0)
                        throw new NotSupportedException("PNG: only 8-bit RGB or RGBA without interlace");
                    channels = png[pos + 17] == 6 ? 4 : 3;
                }
                else if (type == "IDAT")
                    packed.Write(png, pos + 8, length);
                pos += 12 + length;
            }
            packed.Position = 0;
            MemoryStream rawStream = new MemoryStream();
            using (ZLibStream z = new ZLibStream(packed, CompressionMode.Decompress))
                z.CopyTo(rawStream);
            byte[] raw = rawStream.ToArray();
            int stride = width * channels;
            byte[] previous = new byte[stride];
            byte[] row = new byte[stride];
            Texture2D texture = new Texture2D(width, height);
            for (int r = 0; r < height; r++)
            {
                int filter = raw[r * (stride + 1)];
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= channels ? row[i - channels] : 0;
                    int b = previous[i];
                    int c = i >= channels ? previous[i - channels] : 0;
                    int predictor = filter == 1 ? a : filter == 2 ? b : filter == 3 ? (a + b) / 2 : filter == 4 ? Paeth(a, b, c) : 0;
                    row[i] = (byte)(raw[r * (stride + 1) + 1 + i] + predictor);
                }
                for (int x = 0; x < width; x++)
                {
                    int i = x * channels;
                    texture.SetPixel(x, height - 1 - r, new Color(row[i] / 255f, row[i + 1] / 255f, row[i + 2] / 255f, channels == 4 ? row[i + 3] / 255f : 1));
                }
                byte[] swap = previous;
                previous = row;
                row = swap;
            }
            return texture;
        }

        static int Paeth(int a, int b, int c)
        {
            int p = a + b - c;
            int pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
            return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
        }

        static byte ToByte(float v)
        {
            return (byte)Math.Round(Math.Clamp(v, 0f, 1f) * 255);
        }

        static int ReadInt(byte[] data, int pos)
        {
            return (data[pos] << 24) | (data[pos + 1] << 16) | (data[pos + 2] << 8) | data[pos + 3];
        }

        static void WriteInt(Stream s, int v)
        {
            s.Write(new byte[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }, 0, 4);
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            WriteInt(s, data.Length);
            byte[] body = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type, 0, 4, body, 0);
            Array.Copy(data, 0, body, 4, data.Length);
            s.Write(body, 0, body.Length);
            WriteInt(s, (int)Crc(body));
        }

        static uint Crc(byte[] data)
        {
            if (crcTable == null)
            {
                crcTable = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    crcTable[n] = c;
                }
            }
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in data)
                crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFFu;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>
        /// The pivot argument is ignored in this stub, unlike Unity, whose Sprite keeps it as its
        /// pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite sprite = new Sprite();
            sprite.texture = texture;
            sprite.rect = rect;
            return sprite;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>The length comes from the header: data bytes over bytes a second.</summary>
        internal static AudioClip FromWav(byte[] wav)
        {
            int channels = 1, rate = 44100, bits = 16, data = 0;
            for (int pos = 12; pos + 8 <= wav.Length;)
            {
                string id = Encoding.ASCII.GetString(wav, pos, 4);
                int size = BitConverter.ToInt32(wav, pos + 4);
                if (id == "fmt ")
                {
                    channels = BitConverter.ToInt16(wav, pos + 10);
                    rate = BitConverter.ToInt32(wav, pos + 12);
                    bits = BitConverter.ToInt16(wav, pos + 22);
                }
                else if (id == "data")
                    data = size;
                pos += 8 + size + (size & 1);
            }
            AudioClip clip = new AudioClip();
            clip.length = (float)data / (rate * channels * bits / 8);
            return clip;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool loop;
        float startTime = -1;

        /// <summary>
        /// No sound plays in this stub; Play only records the start time and logs the clip's name.
        /// </summary>
        public void Play()
        {
            startTime = Time.time;
            Debug.Log("audio: " + (clip != null ? clip.name : "none") + (loop ? " (loop)" : ""));
        }

        /// <summary>Playing until the clip's length has passed, unless it loops.</summary>
        public bool isPlaying
        {
            // pitch is never read here, so a clip counts as playing for clip.length seconds of
            // Time.time; in Unity a pitch of 2 ends it in half that time.
            get { return clip != null && startTime >= 0 && !destroyed && (loop || Time.time - startTime < clip.length); }
        }
    }
}
