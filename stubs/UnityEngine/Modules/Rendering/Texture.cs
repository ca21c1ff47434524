// Stand-in for the Unity engine (rendering module): Texture, Texture2D, RenderTexture and ImageConversion. A
// Texture2D keeps its pixels in memory; PNG is read and written for real, a JPEG gives its size only. Nothing is
// drawn.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, R16 = 9, DXT1 = 10, DXT5 = 12,
        RGBA4444 = 13, BGRA32 = 14, RHalf = 15, RGHalf = 16, RGBAHalf = 17, RFloat = 18, RGFloat = 19, RGBAFloat = 20,
        YUY2 = 21, RGB9e5Float = 22, BC4 = 26, BC5 = 27, BC6H = 24, BC7 = 25, DXT1Crunched = 28, DXT5Crunched = 29,
        PVRTC_RGB2 = 30, PVRTC_RGBA2 = 31, PVRTC_RGB4 = 32, PVRTC_RGBA4 = 33, ETC_RGB4 = 34, EAC_R = 41, EAC_R_SIGNED = 42,
        EAC_RG = 43, EAC_RG_SIGNED = 44, ETC2_RGB = 45, ETC2_RGBA1 = 46, ETC2_RGBA8 = 47, ASTC_RGB_4x4 = 48,
        ASTC_RGB_5x5 = 49, ASTC_RGB_6x6 = 50, ASTC_RGB_8x8 = 51, ASTC_RGB_10x10 = 52, ASTC_RGB_12x12 = 53,
        ASTC_RGBA_4x4 = 54, ASTC_RGBA_5x5 = 55, ASTC_RGBA_6x6 = 56, ASTC_RGBA_8x8 = 57, ASTC_RGBA_10x10 = 58,
        ASTC_RGBA_12x12 = 59, RG16 = 62, R8 = 63, ETC_RGB4Crunched = 64, ETC2_RGBA8Crunched = 65
    }

    public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2, MirrorOnce = 3 }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }

    public enum RenderTextureFormat
    {
        ARGB32 = 0, Depth = 1, ARGBHalf = 2, Shadowmap = 3, RGB565 = 4, ARGB4444 = 5, ARGB1555 = 6, Default = 7,
        ARGB2101010 = 8, DefaultHDR = 9, ARGB64 = 10, ARGBFloat = 11, RGFloat = 12, RGHalf = 13, RFloat = 14, RHalf = 15,
        R8 = 16, ARGBInt = 17, RGInt = 18, RInt = 19, BGRA32 = 20
    }

    public enum RenderTextureReadWrite { Default = 0, Linear = 1, sRGB = 2 }

    public class Texture : Object
    {
        protected int width_;
        protected int height_;

        public virtual int width { get { return width_; } set { width_ = value; } }
        public virtual int height { get { return height_; } set { height_ = value; } }
        public TextureWrapMode wrapMode { get; set; }
        /// <summary>
        /// All three axes share the one wrapMode here, so setting wrapModeU also changes V and W;
        /// in Unity each axis keeps its own mode.
        /// </summary>
        public TextureWrapMode wrapModeU { get { return wrapMode; } set { wrapMode = value; } }
        public TextureWrapMode wrapModeV { get { return wrapMode; } set { wrapMode = value; } }
        public TextureWrapMode wrapModeW { get { return wrapMode; } set { wrapMode = value; } }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public int anisoLevel { get; set; } = 1;
        public float mipMapBias { get; set; }
        public virtual int mipmapCount { get { return 1; } }
        /// <summary>
        /// Always true here, even after Apply was told to make the texture no longer readable; in
        /// Unity that call makes it false.
        /// </summary>
        public virtual bool isReadable { get { return true; } }
        public Vector2 texelSize { get { return new Vector2(width > 0 ? 1f / width : 0f, height > 0 ? 1f / height : 0f); } }
        public uint updateCount { get; protected set; }
        public static int masterTextureLimit { get; set; }
        public static AnisotropicFiltering anisotropicFiltering { get; set; } = AnisotropicFiltering.Enable;

        /// <summary>
        /// Always IntPtr.Zero here, as no graphics resource exists; Unity returns the graphics
        /// API's handle for the texture.
        /// </summary>
        public IntPtr GetNativeTexturePtr() { return IntPtr.Zero; }
        public void IncrementUpdateCount() { updateCount++; }
    }

    public enum AnisotropicFiltering { Disable = 0, Enable = 1, ForceEnable = 2 }

    public class Texture2D : Texture
    {
        private Color32[] pixels_;
        private static Texture2D white_, black_;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true, false) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height, textureFormat, mipChain, false) { }

        /// <summary>
        /// linear is ignored here; Unity uses it to choose between linear and sRGB sampling.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
        {
            width_ = width;
            height_ = height;
            format = textureFormat;
            mipChain_ = mipChain;
        }

        private bool mipChain_;

        internal override Object CloneAsset()
        {
            Texture2D t = new Texture2D(width_, height_, format, mipChain_);
            t.name = name;
            t.wrapMode = wrapMode;
            t.filterMode = filterMode;
            t.anisoLevel = anisoLevel;
            if (pixels_ != null) t.pixels_ = (Color32[])pixels_.Clone();
            return t;
        }

        public TextureFormat format { get; private set; }
        public override int mipmapCount { get { return mipChain_ ? 1 + (int)Math.Floor(Math.Log(Math.Max(1, Math.Max(width_, height_)), 2)) : 1; } }
        public bool alphaIsTransparency { get; set; }

        public static Texture2D whiteTexture { get { return white_ ?? (white_ = Filled(Color.white, "UnityWhite")); } }
        public static Texture2D blackTexture { get { return black_ ?? (black_ = Filled(Color.black, "UnityBlack")); } }

        private static Texture2D Filled(Color c, string name)
        {
            Texture2D t = new Texture2D(4, 4);
            t.name = name;
            Color32 c32 = c;
            for (int i = 0; i < 16; i++) t.Pixels[i] = c32;
            return t;
        }

        internal Color32[] Pixels
        {
            get
            {
                int n = Math.Max(0, width_ * height_);
                if (pixels_ == null || pixels_.Length != n) pixels_ = new Color32[n];
                return pixels_;
            }
        }

        internal void Reset(int width, int height, Color32[] pixels)
        {
            width_ = width;
            height_ = height;
            pixels_ = pixels;
        }

        private int Index(int x, int y)
        {
            if (wrapMode == TextureWrapMode.Repeat)
            {
                x = ((x % width_) + width_) % width_;
                y = ((y % height_) + height_) % height_;
            }
            else
            {
                x = Mathf.Clamp(x, 0, width_ - 1);
                y = Mathf.Clamp(y, 0, height_ - 1);
            }
            return y * width_ + x;
        }

        public Color GetPixel(int x, int y) { return width_ <= 0 || height_ <= 0 ? Color.clear : (Color)Pixels[Index(x, y)]; }
        /// <summary>
        /// Only one level of pixels is kept, so this and every other overload with a mip level
        /// ignores it and works on the full-size pixels; Unity reads or writes the level asked for.
        /// </summary>
        public Color GetPixel(int x, int y, int mipLevel) { return GetPixel(x, y); }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= width_ || y >= height_) return;
            Pixels[y * width_ + x] = color;
        }

        public void SetPixel(int x, int y, Color color, int mipLevel) { SetPixel(x, y, color); }

        public Color GetPixelBilinear(float u, float v)
        {
            if (width_ <= 0 || height_ <= 0) return Color.clear;
            float x = u * width_ - 0.5f, y = v * height_ - 0.5f;
            int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
            float fx = x - x0, fy = y - y0;
            Color a = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx);
            Color b = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx);
            return Color.Lerp(a, b, fy);
        }

        public Color[] GetPixels() { return GetPixels(0, 0, width_, height_); }
        public Color[] GetPixels(int miplevel) { return GetPixels(); }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            Color[] result = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++) result[j * blockWidth + i] = GetPixel(x + i, y + j);
            return result;
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight, int miplevel) { return GetPixels(x, y, blockWidth, blockHeight); }

        public Color32[] GetPixels32() { return (Color32[])Pixels.Clone(); }
        public Color32[] GetPixels32(int miplevel) { return GetPixels32(); }

        public void SetPixels(Color[] colors) { SetPixels(0, 0, width_, height_, colors); }
        public void SetPixels(Color[] colors, int miplevel) { SetPixels(colors); }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                {
                    int k = j * blockWidth + i;
                    if (k < colors.Length) SetPixel(x + i, y + j, colors[k]);
                }
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors, int miplevel) { SetPixels(x, y, blockWidth, blockHeight, colors); }

        public void SetPixels32(Color32[] colors) { SetPixels32(0, 0, width_, height_, colors); }
        public void SetPixels32(Color32[] colors, int miplevel) { SetPixels32(colors); }

        public void SetPixels32(int x, int y, int blockWidth, int blockHeight, Color32[] colors)
        {
            Color32[] p = Pixels;
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                {
                    int k = j * blockWidth + i, px = x + i, py = y + j;
                    if (k < colors.Length && px >= 0 && py >= 0 && px < width_ && py < height_) p[py * width_ + px] = colors[k];
                }
        }

        /// <summary>
        /// Only updateCount changes here, as there is nothing to upload; Unity copies the pixels to
        /// the graphics card and, unless told not to, rebuilds the mip levels.
        /// </summary>
        public void Apply() { updateCount++; }
        public void Apply(bool updateMipmaps) { updateCount++; }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { updateCount++; }

        public bool Resize(int width, int height)
        {
            width_ = width;
            height_ = height;
            pixels_ = null;
            return true;
        }

        public bool Resize(int width, int height, TextureFormat format, bool hasMipMap)
        {
            this.format = format;
            mipChain_ = hasMipMap;
            return Resize(width, height);
        }

        /// <summary>
        /// Empty here, so format and pixels stay as they were; Unity compresses the texture and
        /// changes its format.
        /// </summary>
        public void Compress(bool highQuality) { }

        // Copies from the active render target, which holds nothing: the area is cleared.
        public void ReadPixels(Rect source, int destX, int destY) { ReadPixels(source, destX, destY, true); }

        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            SetPixels32(destX, destY, (int)source.width, (int)source.height, new Color32[(int)source.width * (int)source.height]);
        }

        /// <summary>
        /// Always four bytes per pixel in r, g, b, a order here, whatever format says; Unity
        /// returns the bytes in the texture's own format. For example, a 2×2 texture gives 16
        /// bytes.
        /// </summary>
        public byte[] GetRawTextureData()
        {
            Color32[] p = Pixels;
            byte[] data = new byte[p.Length * 4];
            for (int i = 0; i < p.Length; i++) { data[i * 4] = p[i].r; data[i * 4 + 1] = p[i].g; data[i * 4 + 2] = p[i].b; data[i * 4 + 3] = p[i].a; }
            return data;
        }

        public void LoadRawTextureData(byte[] data)
        {
            // Data too short for every pixel fills only as many whole pixels as it holds and
            // leaves the rest, with no error; Unity reports an error when too little data is
            // given.
            Color32[] p = Pixels;
            for (int i = 0; i < p.Length && i * 4 + 3 < data.Length; i++) p[i] = new Color32(data[i * 4], data[i * 4 + 1], data[i * 4 + 2], data[i * 4 + 3]);
        }
    }

    public class RenderTexture : Texture
    {
        private bool created_;

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth, format, RenderTextureReadWrite.Default) { }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite)
        {
            width_ = width;
            height_ = height;
            // readWrite is ignored here, and sRGB below is always false; in Unity readWrite
            // decides whether the texture uses sRGB conversion, which sRGB then reports.
            this.depth = depth;
            this.format = format;
        }

        public RenderTexture(RenderTexture textureToCopy) : this(textureToCopy.width, textureToCopy.height, textureToCopy.depth, textureToCopy.format) { }

        public static RenderTexture active { get; set; }

        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public int antiAliasing { get; set; } = 1;
        public bool useMipMap { get; set; }
        public bool autoGenerateMips { get; set; } = true;
        public bool enableRandomWrite { get; set; }
        public bool sRGB { get { return false; } }

        /// <summary>
        /// Only a flag is set here, as nothing is allocated; Unity creates the texture on the
        /// graphics card.
        /// </summary>
        public bool Create() { created_ = true; return true; }
        public void Release() { created_ = false; }
        public bool IsCreated() { return created_; }
        public void DiscardContents() { }
        public void MarkRestoreExpected() { }
        public void GenerateMips() { }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0, RenderTextureFormat format = RenderTextureFormat.Default, RenderTextureReadWrite readWrite = RenderTextureReadWrite.Default, int antiAliasing = 1)
        {
            // A new texture is made on every call here; Unity keeps released temporaries in a pool
            // and hands a matching one back.
            return new RenderTexture(width, height, depthBuffer, format, readWrite) { antiAliasing = antiAliasing };
        }

        /// <summary>
        /// Here the texture is only marked not created; Unity returns it to the pool of
        /// temporaries.
        /// </summary>
        public static void ReleaseTemporary(RenderTexture temp) { if (temp != null) temp.Release(); }
    }

    public static class ImageConversion
    {
        public static bool LoadImage(this Texture2D tex, byte[] data) { return LoadImage(tex, data, false); }

        // Reads PNG (8-bit, non-interlaced) pixels; a JPEG or other PNG gives its size and blank pixels.
        public static bool LoadImage(this Texture2D tex, byte[] data, bool markNonReadable)
        {
            if (tex == null || data == null) return false;
            int w, h;
            Color32[] pixels;
            if (ImageCodec.TryReadPng(data, out w, out h, out pixels) || ImageCodec.TryReadJpegSize(data, out w, out h))
            {
                tex.Reset(w, h, pixels);
                tex.Apply();
                return true;
            }
            return false;
        }

        public static byte[] EncodeToPNG(this Texture2D tex) { return ImageCodec.WritePng(tex.width, tex.height, tex.Pixels); }

        // Stored as PNG: there is no JPEG encoder here.
        public static byte[] EncodeToJPG(this Texture2D tex) { return EncodeToPNG(tex); }
        public static byte[] EncodeToJPG(this Texture2D tex, int quality) { return EncodeToPNG(tex); }
    }

    internal static class ImageCodec
    {
        private static readonly byte[] PngSignature = { 137, 80, 78, 71, 13, 10, 26, 10 };

        public static bool IsPng(byte[] d)
        {
            if (d.Length < 8) return false;
            for (int i = 0; i < 8; i++) if (d[i] != PngSignature[i]) return false;
            return true;
        }

        private static int BE32(byte[] d, int o) { return (d[o] << 24) | (d[o + 1] << 16) | (d[o + 2] << 8) | d[o + 3]; }

        public static bool TryReadPng(byte[] d, out int w, out int h, out Color32[] pixels)
        {
            w = h = 0; pixels = null;
            if (!IsPng(d) || d.Length < 33) return false;
            w = BE32(d, 16); h = BE32(d, 20);
            int depth = d[24], colorType = d[25], interlace = d[28];
            if (depth != 8 || interlace != 0) return true;
            int channels = colorType == 0 ? 1 : colorType == 2 ? 3 : colorType == 3 ? 1 : colorType == 4 ? 2 : colorType == 6 ? 4 : 0;
            if (channels == 0) return true;
            byte[] palette = null, trns = null;
            MemoryStream idat = new MemoryStream();
            int pos = 8;
            while (pos + 8 <= d.Length)
            {
                int len = BE32(d, pos);
                string type = System.Text.Encoding.ASCII.GetString(d, pos + 4, 4);
                if (len < 0 || pos + 12 + len > d.Length) break;
                if (type == "IDAT") idat.Write(d, pos + 8, len);
                else if (type == "PLTE") { palette = new byte[len]; Array.Copy(d, pos + 8, palette, 0, len); }
                else if (type == "tRNS") { trns = new byte[len]; Array.Copy(d, pos + 8, trns, 0, len); }
                else if (type == "IEND") break;
                pos += 12 + len;
            }
            int stride = w * channels;
            byte[] raw = new byte[(stride + 1) * h];
            idat.Position = 0;
            using (ZLibStream z = new ZLibStream(idat, CompressionMode.Decompress))
            {
                int read = 0, n;
                while (read < raw.Length && (n = z.Read(raw, read, raw.Length - read)) > 0) read += n;
            }
            byte[] prev = new byte[stride], cur = new byte[stride];
            pixels = new Color32[w * h];
            for (int row = 0; row < h; row++)
            {
                int filter = raw[row * (stride + 1)];
                Array.Copy(raw, row * (stride + 1) + 1, cur, 0, stride);
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= channels ? cur[i - channels] : 0, b = prev[i], c = i >= channels ? prev[i - channels] : 0;
                    int add;
                    switch (filter)
                    {
                        case 1: add = a; break;
                        case 2: add = b; break;
                        case 3: add = (a + b) / 2; break;
                        case 4:
                        {
                            int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
                            add = pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
                            break;
                        }
                        default: add = 0; break;
                    }
                    cur[i] = (byte)(cur[i] + add);
                }
                // PNG rows run top to bottom; Unity's texture rows run bottom to top.
                int y = h - 1 - row;
                for (int x = 0; x < w; x++)
                {
                    int o = x * channels;
                    Color32 px;
                    switch (colorType)
                    {
                        case 0: px = new Color32(cur[o], cur[o], cur[o], 255); break;
                        case 2: px = new Color32(cur[o], cur[o + 1], cur[o + 2], 255); break;
                        case 3:
                        {
                            int k = cur[o];
                            byte alpha = trns != null && k < trns.Length ? trns[k] : (byte)255;
                            px = palette != null && k * 3 + 2 < palette.Length ? new Color32(palette[k * 3], palette[k * 3 + 1], palette[k * 3 + 2], alpha) : new Color32(0, 0, 0, alpha);
                            break;
                        }
                        case 4: px = new Color32(cur[o], cur[o], cur[o], cur[o + 1]); break;
                        default: px = new Color32(cur[o], cur[o + 1], cur[o + 2], cur[o + 3]); break;
                    }
                    pixels[y * w + x] = px;
                }
                byte[] t = prev; prev = cur; cur = t;
            }
            return true;
        }

        public static bool TryReadJpegSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8) return false;
            int pos = 2;
            while (pos + 9 < d.Length)
            {
                if (d[pos] != 0xFF) { pos++; continue; }
                int marker = d[pos + 1];
                if (marker == 0xD8 || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7)) { pos += 2; continue; }
                int len = (d[pos + 2] << 8) | d[pos + 3];
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                {
                    h = (d[pos + 5] << 8) | d[pos + 6];
                    w = (d[pos + 7] << 8) | d[pos + 8];
                    return true;
                }
                pos += 2 + len;
            }
            return false;
        }

        public static byte[] WritePng(int w, int h, Color32[] pixels)
        {
            MemoryStream raw = new MemoryStream();
            for (int row = 0; row < h; row++)
            {
                raw.WriteByte(0);
                int y = h - 1 - row;
                for (int x = 0; x < w; x++)
                {
                    Color32 c = pixels[y * w + x];
                    raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a);
                }
            }
            MemoryStream z = new MemoryStream();
            using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            MemoryStream o = new MemoryStream();
            o.Write(PngSignature, 0, 8);
            byte[] ihdr = new byte[13];
            PutBE32(ihdr, 0, w); PutBE32(ihdr, 4, h);
            ihdr[8] = 8; ihdr[9] = 6;
            Chunk(o, "IHDR", ihdr);
            Chunk(o, "IDAT", z.ToArray());
            Chunk(o, "IEND", new byte[0]);
            return o.ToArray();
        }

        private static void PutBE32(byte[] d, int o, int v) { d[o] = (byte)(v >> 24); d[o + 1] = (byte)(v >> 16); d[o + 2] = (byte)(v >> 8); d[o + 3] = (byte)v; }

        private static void Chunk(Stream o, string type, byte[] data)
        {
            byte[] len = new byte[4];
            PutBE32(len, 0, data.Length);
            o.Write(len, 0, 4);
            byte[] t = System.Text.Encoding.ASCII.GetBytes(type);
            o.Write(t, 0, 4);
            o.Write(data, 0, data.Length);
            uint crc = 0xffffffffu;
            foreach (byte b in t) crc = Crc(crc, b);
            foreach (byte b in data) crc = Crc(crc, b);
            byte[] c = new byte[4];
            PutBE32(c, 0, (int)~crc);
            o.Write(c, 0, 4);
        }

        private static uint Crc(uint crc, byte b)
        {
            crc ^= b;
            for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            return crc;
        }
    }
}
