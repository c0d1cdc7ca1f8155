// Stands in for Mono.Android's Android.Graphics. A Bitmap's pixels, their decoding (BitmapFactory; a resource's is
// scaled to the screen's density), scaling, rotating and encoding (Compress) are SkiaSharp's. Drawing on a canvas
// draws nothing.
using System;
using System.IO;
using Android.Content.Res;
using SkiaSharp;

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

        /// <summary>
        /// Only hex is read here: the '#' is optional, six digits get full alpha and other lengths
        /// up to eight are used as they stand. Android instead needs '#' with six or eight digits,
        /// or a color name such as "red", and throws IllegalArgumentException otherwise, where this
        /// stub throws FormatException.
        /// </summary>
        public static Color ParseColor(string colorString)
        {
            var hex = colorString.TrimStart('#');
            var value = Convert.ToUInt32(hex, 16);
            return new Color(unchecked((int)(hex.Length == 6 ? 0xff000000 | value : value)));
        }

        public static implicit operator int(Color color) => color.argb;
    }

    /// <summary>Pixels in memory (a SkiaSharp bitmap), as Android's.</summary>
    public class Bitmap : Java.Lang.Object
    {
        readonly SKBitmap pixels;
        readonly Config config;

        Bitmap(SKBitmap pixels, Config config)
        {
            this.pixels = pixels;
            this.config = config;
        }

        public int Width => pixels.Width;

        public int Height => pixels.Height;

        public Config GetConfig() => config;

        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            if (width <= 0 || height <= 0)
                throw new Java.Lang.IllegalArgumentException("width and height must be > 0");
            var pixels = new SKBitmap(width, height);
            pixels.Erase(SKColors.Transparent);
            return new Bitmap(pixels, config);
        }

        /// <summary>The source's part (x, y, width, height) drawn through the matrix; the new bitmap is just as big as
        /// what the matrix makes of that part.</summary>
        public static Bitmap CreateBitmap(Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
        {
            // Unlike Android, which throws IllegalArgumentException when x + width or y + height
            // runs past the source, this stub checks no bounds.
            var matrix = m?.Value ?? SKMatrix.Identity;
            var bounds = matrix.MapRect(SKRect.Create(width, height));
            var pixels = new SKBitmap((int)Math.Round(bounds.Width), (int)Math.Round(bounds.Height));
            pixels.Erase(SKColors.Transparent);
            using (var canvas = new SKCanvas(pixels))
            using (var image = SKImage.FromBitmap(source.pixels))
            {
                canvas.Translate(-bounds.Left, -bounds.Top);
                canvas.Concat(ref matrix);
                canvas.DrawImage(image, SKRect.Create(x, y, width, height), SKRect.Create(width, height), Sampling(filter));
            }
            return new Bitmap(pixels, source.config);
        }

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) =>
            dstWidth == src.Width && dstHeight == src.Height ? src : new Bitmap(src.pixels.Resize(new SKImageInfo(dstWidth, dstHeight), Sampling(filter)), src.config);

        static SKSamplingOptions Sampling(bool filter) => filter ? new SKSamplingOptions(SKFilterMode.Linear) : new SKSamplingOptions(SKFilterMode.Nearest);

        internal static Bitmap Decoded(SKBitmap pixels) => new Bitmap(pixels, Config.Argb8888);

        /// <summary>Encodes the pixels as a JPEG or PNG of that quality (0-100) into the stream.</summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            // A quality outside 0-100 is handed to SkiaSharp as it is, whereas Android's Compress
            // throws IllegalArgumentException for it.
            using (var image = SKImage.FromBitmap(pixels))
            using (var data = image.Encode(format == CompressFormat.Png ? SKEncodedImageFormat.Png : SKEncodedImageFormat.Jpeg, quality))
            {
                if (data == null)
                    return false;
                data.SaveTo(stream);
                return true;
            }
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
            // outPadding is never set here; Android fills it with the image's nine-patch padding,
            // or with -1 on every side when there is none.
            var bytes = new MemoryStream();
            @is.CopyTo(bytes);
            return Decode(bytes.ToArray(), opts);
        }

        /// <summary>Decodes an image (JPEG, PNG, ...; anything else gives null, as on Android); InSampleSize is rounded
        /// down to a power of two and divides both sides; InJustDecodeBounds gives only the size.</summary>
        static Bitmap Decode(byte[] data, Options opts)
        {
            if (opts != null)
                opts.OutWidth = opts.OutHeight = -1;
            using (var codec = SKCodec.Create(new MemoryStream(data)))
            {
                if (codec == null)
                    return null;
                var sample = 1;
                while (sample * 2 <= (opts?.InSampleSize ?? 1))
                    sample *= 2;
                var width = Math.Max(1, codec.Info.Width / sample);
                var height = Math.Max(1, codec.Info.Height / sample);
                if (opts != null)
                {
                    opts.OutWidth = width;
                    opts.OutHeight = height;
                    if (opts.InJustDecodeBounds)
                        return null;
                }
                var pixels = SKBitmap.Decode(codec);
                if (pixels == null)
                    return null;
                var bitmap = Bitmap.Decoded(pixels);
                return sample > 1 ? Bitmap.CreateScaledBitmap(bitmap, width, height, true) : bitmap;
            }
        }
    }

    public class Matrix : Java.Lang.Object
    {
        internal SKMatrix Value { get; private set; } = SKMatrix.Identity;

        public bool PreRotate(float degrees)
        {
            Value = Value.PreConcat(SKMatrix.CreateRotationDegrees(degrees));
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

        /// <summary>
        /// The style is dropped, unlike Android's Paint, which keeps it for drawing and for
        /// GetStyle.
        /// </summary>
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
        /// <summary>
        /// The coordinates are dropped, whereas Android's RectF keeps them as Left, Top, Right and
        /// Bottom.
        /// </summary>
        public RectF(float left, float top, float right, float bottom)
        {
        }
    }
}
