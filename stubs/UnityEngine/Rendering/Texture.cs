// Stand-in for Unity's texture, sprite and mesh assets: sizes, a real pixel buffer and PNG encode/decode.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        internal int w = 1, h = 1;
        protected Texture() { }
        public int width => w;
        public int height => h;
    }

    public class RenderTexture : Texture
    {
        /// <summary>
        /// RenderTexture.active is a plain static field in this stub, so setting it changes nothing
        /// else; in Unity, setting it also switches the GPU's current render target.
        /// </summary>
        public static RenderTexture active;
        public int depth;

        RenderTexture() { }
        public RenderTexture(int width, int height, int depth) { w = width; h = height; this.depth = depth; }
    }

    public class Sprite : Object
    {
        Sprite() { }
    }

    public class Mesh : Object { }

    public class Texture2D : Texture
    {
        static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
        Color[] pixels = new Color[1];
        public TextureFormat format { get; private set; } = TextureFormat.RGBA32;

        Texture2D() { }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        /// <summary>
        /// mipChain is ignored here: Unity builds a chain of mipmap levels when it is true, while
        /// this stub keeps only the one full-size pixel array.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            w = width; h = height; format = textureFormat;
            pixels = new Color[width * height];
        }

        // Pixels run row by row from the bottom-left, as in Unity.
        public Color[] GetPixels() => (Color[])pixels.Clone();

        // Copies from RenderTexture.active; nothing is rendered here, so the frame read is black.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height && destY + y < h; y++)
                for (int x = 0; x < (int)source.width && destX + x < w; x++)
                    pixels[(destY + y) * w + destX + x] = Color.black;
        }

        public byte[] EncodeToPNG()
        {
            bool alpha = format != TextureFormat.RGB24;
            int bpp = alpha ? 4 : 3, k = 0;
            var raw = new byte[h * (1 + w * bpp)];
            for (int y = h - 1; y >= 0; y--)
            {
                raw[k++] = 0;
                for (int x = 0; x < w; x++)
                {
                    var c = pixels[y * w + x];
                    raw[k++] = ToByte(c.r); raw[k++] = ToByte(c.g); raw[k++] = ToByte(c.b);
                    if (alpha) raw[k++] = ToByte(c.a);
                }
            }
            var header = new byte[13];
            WriteInt(header, 0, w); WriteInt(header, 4, h);
            header[8] = 8; header[9] = (byte)(alpha ? 6 : 2);
            var packed = new MemoryStream();
            using (var z = new ZLibStream(packed, CompressionLevel.Optimal, true)) z.Write(raw, 0, raw.Length);
            var png = new MemoryStream();
            png.Write(Signature, 0, Signature.Length);
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", packed.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        // Decodes 8-bit RGB or RGBA non-interlaced PNGs; the texture takes the image's size.
        public bool LoadImage(byte[] data)
        {
            // Only the PNG signature is accepted, so JPG data, which Unity's LoadImage also
            // decodes, gives false in this stub; a false return here leaves size, format and
            // pixels as they were.
            if (data == null || data.Length < 8 || !data.AsSpan(0, 8).SequenceEqual(Signature)) return false;
            int width = 0, height = 0, bpp = 0, pos = 8;
            var packed = new MemoryStream();
            while (pos + 8 <= data.Length)
            {
                int length = ReadInt(data, pos);
                string type = Encoding.ASCII.GetString(data, pos + 4, 4);
                if (type == "IHDR")
                {
                    width = ReadInt(data, pos + 8); height = ReadInt(data, pos + 12);
                    bool plain = data[pos + 16] == 8 && data[pos + 20] == 0;
                    bpp = !plain ? 0 : data[pos + 17] == 6 ? 4 : data[pos + 17] == 2 ? 3 : 0;
                }
                else if (type == "IDAT") packed.Write(data, pos + 8, length);
                pos += 12 + length;
            }
            if (bpp == 0 || width <= 0 || height <= 0) return false;
            var raw = new MemoryStream();
            packed.Position = 0;
            using (var z = new ZLibStream(packed, CompressionMode.Decompress)) z.CopyTo(raw);
            byte[] bytes = raw.GetBuffer();
            int stride = width * bpp;
            var prev = new byte[stride];
            var cur = new byte[stride];
            var result = new Color[width * height];
            for (int row = 0; row < height; row++)
            {
                int filter = bytes[row * (stride + 1)];
                Array.Copy(bytes, row * (stride + 1) + 1, cur, 0, stride);
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= bpp ? cur[i - bpp] : 0, b = prev[i], c = i >= bpp ? prev[i - bpp] : 0;
                    int p = filter == 1 ? a : filter == 2 ? b : filter == 3 ? (a + b) / 2 : filter == 4 ? Paeth(a, b, c) : 0;
                    cur[i] = (byte)(cur[i] + p);
                }
                int y = height - 1 - row;
                for (int x = 0; x < width; x++)
                {
                    int i = x * bpp;
                    result[y * width + x] = new Color(cur[i] / 255f, cur[i + 1] / 255f, cur[i + 2] / 255f, bpp == 4 ? cur[i + 3] / 255f : 1f);
                }
                (prev, cur) = (cur, prev);
            }
            w = width; h = height; pixels = result;
            format = bpp == 4 ? TextureFormat.RGBA32 : TextureFormat.RGB24;
            return true;
        }

        static byte ToByte(float v) => (byte)Math.Round(Mathf.Clamp01(v) * 255f);
        static int Paeth(int a, int b, int c)
        {
            int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
            return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
        }
        static int ReadInt(byte[] d, int i) => d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3];
        static void WriteInt(byte[] d, int i, int v) { d[i] = (byte)(v >> 24); d[i + 1] = (byte)(v >> 16); d[i + 2] = (byte)(v >> 8); d[i + 3] = (byte)v; }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            WriteInt(head, 0, data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            var crc = new byte[4];
            WriteInt(crc, 0, (int)Crc32Hash.Compute(data, Crc32Hash.Compute(head, 0, 4, 4)));
            s.Write(head, 0, 8); s.Write(data, 0, data.Length); s.Write(crc, 0, 4);
        }
    }

    // CRC-32 (IEEE), used by PNG chunks and Animator.StringToHash.
    internal static class Crc32Hash
    {
        static readonly uint[] table = BuildTable();

        static uint[] BuildTable()
        {
            var t = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                t[n] = c;
            }
            return t;
        }

        public static uint Compute(byte[] data, uint seed = 0, int offset = 0, int count = -1)
        {
            uint c = ~seed;
            int end = count < 0 ? data.Length : offset + count;
            for (int i = offset; i < end; i++) c = table[(c ^ data[i]) & 0xFF] ^ (c >> 8);
            return ~c;
        }
    }
}
