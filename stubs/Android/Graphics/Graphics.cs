// Stands in for Mono.Android's Android.Graphics. There is no image codec here: a Bitmap is its size (read from
// a PNG or JPEG header; a resource's is scaled to the screen's density) and the encoded bytes it was decoded
// from; scaling or creating gives a blank image of the new size, which Compress writes as a PNG. Drawing on a
// canvas draws nothing.
using System;
using System.IO;
using System.IO.Compression;
using Android.Content.Res;

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;

        public Color(int argb)
        {
            this.argb = argb;
        }

        public static Color Transparent => new Color(0);
        public static Color White => new Color(unchecked((int)0xffffffff));

        public int ToArgb() => argb;

        public static Color ParseColor(string colorString)
        {
            var hex = colorString.TrimStart('#');
            var value = Convert.ToUInt32(hex, 16);
            return new Color(unchecked((int)(hex.Length == 6 ? 0xff000000 | value : value)));
        }

        public static implicit operator int(Color color) => color.argb;
    }

    public class Bitmap : Java.Lang.Object
    {
        byte[] encoded;

        Bitmap(int width, int height, Config config, byte[] encoded)
        {
            Width = width;
            Height = height;
            this.config = config;
            this.encoded = encoded;
        }

        readonly Config config;

        public int Width { get; }

        public int Height { get; }

        public Config GetConfig() => config;

        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            if (width <= 0 || height <= 0)
                throw new Java.Lang.IllegalArgumentException("width and height must be > 0");
            return new Bitmap(width, height, config, null);
        }

        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
        {
            var rotated = m != null && Math.Abs(m.Degrees % 180) == 90;
            return CreateBitmap(rotated ? height : width, rotated ? width : height, source.config);
        }

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) =>
            dstWidth == src.Width && dstHeight == src.Height ? src : CreateBitmap(dstWidth, dstHeight, src.config);

        internal static Bitmap Decoded(int width, int height, byte[] encoded) => new Bitmap(width, height, Config.Argb8888, encoded);

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            var bytes = encoded ?? BlankPng(Width, Height);
            stream.Write(bytes, 0, bytes.Length);
            return true;
        }

        static byte[] BlankPng(int width, int height)
        {
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var header = new MemoryStream();
            WriteInt(header, width);
            WriteInt(header, height);
            header.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
            Chunk(png, "IHDR", header.ToArray());
            var pixels = new MemoryStream();
            using (var z = new ZLibStream(pixels, CompressionLevel.Optimal, true))
            {
                var row = new byte[1 + width * 4];
                for (var y = 0; y < height; y++)
                    z.Write(row, 0, row.Length);
            }
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void Chunk(Stream png, string type, byte[] data)
        {
            WriteInt(png, data.Length);
            var typeAndData = new byte[4 + data.Length];
            System.Text.Encoding.ASCII.GetBytes(type, 0, 4, typeAndData, 0);
            data.CopyTo(typeAndData, 4);
            png.Write(typeAndData, 0, typeAndData.Length);
            WriteInt(png, (int)Crc32(typeAndData));
        }

        static void WriteInt(Stream s, int value)
        {
            s.WriteByte((byte)(value >> 24));
            s.WriteByte((byte)(value >> 16));
            s.WriteByte((byte)(value >> 8));
            s.WriteByte((byte)value);
        }

        static uint Crc32(byte[] data)
        {
            var crc = 0xffffffffu;
            foreach (var b in data)
            {
                crc ^= b;
                for (var k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xedb88320u ^ (crc >> 1) : crc >> 1;
            }
            return ~crc;
        }

        public sealed class CompressFormat : Java.Lang.Object
        {
            readonly string name;

            CompressFormat(string name)
            {
                this.name = name;
            }

            public static CompressFormat Jpeg { get; } = new CompressFormat("JPEG");
            public static CompressFormat Png { get; } = new CompressFormat("PNG");

            public override string ToString() => name;
        }

        public sealed class Config : Java.Lang.Object
        {
            public static Config Argb8888 { get; } = new Config();
        }
    }

    public class BitmapFactory : Java.Lang.Object
    {
        public class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds { get; set; }
            public int InSampleSize { get; set; }
            public int OutHeight { get; set; }
            public int OutWidth { get; set; }
        }

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length) =>
            Decode(new ReadOnlySpan<byte>(data, offset, length).ToArray(), null);

        public static Bitmap DecodeResource(Resources res, int id) => DecodeResource(res, id, null);

        /// <summary>The app's drawables are at the baseline density (160 dpi), so they are scaled to the screen's.</summary>
        public static Bitmap DecodeResource(Resources res, int id, Options opts)
        {
            var file = res.FilePath(id);
            var bitmap = file == null ? null : Decode(System.IO.File.ReadAllBytes(file), opts);
            var density = res.DisplayMetrics.Density;
            if (opts != null && opts.OutWidth > 0)
            {
                opts.OutWidth = (int)(opts.OutWidth * density + 0.5f);
                opts.OutHeight = (int)(opts.OutHeight * density + 0.5f);
            }
            return bitmap == null ? null : Bitmap.CreateScaledBitmap(bitmap, (int)(bitmap.Width * density + 0.5f), (int)(bitmap.Height * density + 0.5f), true);
        }

        public static Bitmap DecodeStream(Stream @is, Rect outPadding, Options opts)
        {
            var bytes = new MemoryStream();
            @is.CopyTo(bytes);
            return Decode(bytes.ToArray(), opts);
        }

        /// <summary>Reads the size from a PNG or JPEG header; anything else does not decode (null, as Android).</summary>
        static Bitmap Decode(byte[] data, Options opts)
        {
            if (opts != null)
                opts.OutWidth = opts.OutHeight = -1;
            if (!Size(data, out var width, out var height))
                return null;
            var sample = Math.Max(1, opts?.InSampleSize ?? 1);
            for (var power = 1; power * 2 <= sample; power *= 2)
                sample = power * 2;
            var scaled = sample > 1;
            if (scaled)
            {
                width = Math.Max(1, width / sample);
                height = Math.Max(1, height / sample);
            }
            if (opts != null)
            {
                opts.OutWidth = width;
                opts.OutHeight = height;
                if (opts.InJustDecodeBounds)
                    return null;
            }
            return scaled ? Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888) : Bitmap.Decoded(width, height, data);
        }

        static bool Size(byte[] d, out int width, out int height)
        {
            width = height = 0;
            if (d.Length >= 24 && d[0] == 137 && d[1] == 80 && d[2] == 78 && d[3] == 71)
            {
                width = d[16] << 24 | d[17] << 16 | d[18] << 8 | d[19];
                height = d[20] << 24 | d[21] << 16 | d[22] << 8 | d[23];
                return true;
            }
            if (d.Length < 4 || d[0] != 0xff || d[1] != 0xd8)
                return false;
            for (var i = 2; i + 9 < d.Length;)
            {
                if (d[i] != 0xff)
                    return false;
                var marker = d[i + 1];
                var length = d[i + 2] << 8 | d[i + 3];
                if (marker >= 0xc0 && marker <= 0xcf && marker != 0xc4 && marker != 0xc8 && marker != 0xcc)
                {
                    height = d[i + 5] << 8 | d[i + 6];
                    width = d[i + 7] << 8 | d[i + 8];
                    return true;
                }
                i += 2 + length;
            }
            return false;
        }
    }

    public class Matrix : Java.Lang.Object
    {
        internal float Degrees { get; private set; }

        public bool PreRotate(float degrees)
        {
            Degrees += degrees;
            return true;
        }
    }

    public class Canvas : Java.Lang.Object
    {
        public Canvas(Bitmap bitmap)
        {
        }

        public void DrawARGB(int a, int r, int g, int b)
        {
        }

        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint)
        {
        }

        public void DrawBitmap(Bitmap bitmap, Rect src, Rect dst, Paint paint)
        {
        }

        public void DrawBitmap(Bitmap bitmap, Rect src, RectF dst, Paint paint)
        {
        }

        public void DrawCircle(float cx, float cy, float radius, Paint paint)
        {
        }

        public void DrawColor(Color color)
        {
        }
    }

    public class Paint : Java.Lang.Object
    {
        public bool AntiAlias { get; set; }
        public Color Color { get; set; }
        public bool Dither { get; set; }
        public bool FilterBitmap { get; set; }
        public float StrokeWidth { get; set; }

        public void SetShadowLayer(float radius, float dx, float dy, Color shadowColor)
        {
        }

        public void SetStyle(Style style)
        {
        }

        public Xfermode SetXfermode(Xfermode xfermode) => xfermode;

        public sealed class Style : Java.Lang.Object
        {
            public static Style Fill { get; } = new Style();
            public static Style Stroke { get; } = new Style();
        }
    }

    public class Xfermode : Java.Lang.Object
    {
    }

    public class PorterDuff : Java.Lang.Object
    {
        public sealed class Mode : Java.Lang.Object
        {
            public static Mode SrcIn { get; } = new Mode();
        }
    }

    public class PorterDuffXfermode : Xfermode
    {
        public PorterDuffXfermode(PorterDuff.Mode mode)
        {
        }
    }

    public sealed class Rect : Java.Lang.Object
    {
        public Rect()
        {
        }

        public Rect(int left, int top, int right, int bottom)
        {
            Set(left, top, right, bottom);
        }

        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }

        public void Set(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }

    public class RectF : Java.Lang.Object
    {
        public RectF(float left, float top, float right, float bottom)
        {
        }
    }
}
