// Stand-in for Mono.Android's Android.Graphics: Color (a struct with the ARGB int), Bitmap, Canvas, Paint, Typeface,
// Point and Rect keep their values; nothing is drawn.
using System;
using System.Globalization;
using Android.Content.Res;
using Android.Runtime;

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;

        public Color(int argb)
        {
            this.argb = argb;
        }

        public Color(byte r, byte g, byte b) : this(r, g, b, (byte)255)
        {
        }

        public Color(byte r, byte g, byte b, byte a)
        {
            argb = (a << 24) | (r << 16) | (g << 8) | b;
        }

        public Color(int r, int g, int b) : this((byte)r, (byte)g, (byte)b)
        {
        }

        public Color(int r, int g, int b, int a) : this((byte)r, (byte)g, (byte)b, (byte)a)
        {
        }

        public byte A => (byte)(argb >> 24);
        public byte R => (byte)(argb >> 16);
        public byte G => (byte)(argb >> 8);

        public int ToArgb() => argb;

        public static implicit operator int(Color color) => color.argb;

        public static bool operator ==(Color left, Color right) => left.argb == right.argb;
        public static bool operator !=(Color left, Color right) => left.argb != right.argb;

        public override bool Equals(object obj) => obj is Color other && other.argb == argb;
        public override int GetHashCode() => argb;
        public override string ToString() => "#" + argb.ToString("X8", CultureInfo.InvariantCulture);

        /// <summary>
        /// Android accepts only #RRGGBB and #AARRGGBB, but this stub also widens 3- and 4-digit
        /// forms by doubling each digit, so "#F0A" reads as FF00AA and gains alpha FF. Other
        /// lengths still throw, and non-hex digits throw FormatException from long.Parse.
        /// </summary>
        public static Color ParseColor(string colorString)
        {
            if (string.IsNullOrEmpty(colorString))
                throw new ArgumentException("Unknown color");
            if (colorString[0] == '#')
            {
                string hex = colorString.Substring(1);
                if (hex.Length == 3 || hex.Length == 4)
                {
                    string wide = "";
                    foreach (char c in hex)
                        wide += new string(c, 2);
                    hex = wide;
                }
                long value = long.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                if (hex.Length == 6)
                    value |= 0xFF000000L;
                else if (hex.Length != 8)
                    throw new ArgumentException("Unknown color");
                return new Color(unchecked((int)value));
            }
            // Only these names are known here, though Android knows more, such as cyan and
            // magenta. Android's green and gray are 0xFF00FF00 and 0xFF888888, not the Green and
            // Gray values returned here.
            switch (colorString.ToLowerInvariant())
            {
                case "black": return Black;
                case "white": return White;
                case "red": return Red;
                case "green": return Green;
                case "blue": return Blue;
                case "gray": case "grey": return Gray;
                case "yellow": return Yellow;
                case "transparent": return Transparent;
            }
            throw new ArgumentException("Unknown color");
        }

        static Color Of(uint argb) => new Color(unchecked((int)argb));

        public static Color Transparent => Of(0x00000000);
        public static Color Black => Of(0xFF000000);
        public static Color White => Of(0xFFFFFFFF);
        public static Color Red => Of(0xFFFF0000);
        public static Color Green => Of(0xFF008000);
        public static Color Blue => Of(0xFF0000FF);
        public static Color Yellow => Of(0xFFFFFF00);
        public static Color Gray => Of(0xFF808080);
        public static Color LightGray => Of(0xFFD3D3D3);
        public static Color ForestGreen => Of(0xFF228B22);
    }

    [Register("android/graphics/Bitmap", DoNotGenerateAcw = true)]
    public sealed class Bitmap : Java.Lang.Object
    {
        Bitmap(int width, int height, Config config)
        {
            Width = width;
            Height = height;
            GetConfig = config;
        }

        public int Width { get; }
        public int Height { get; }
        internal Config GetConfig { get; }
        public bool IsRecycled { get; private set; }

        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            return new Bitmap(width, height, config);
        }

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            // A null source gives a bitmap with a null config here, where Android throws.
            return new Bitmap(dstWidth, dstHeight, src?.GetConfig);
        }

        public void Recycle()
        {
            IsRecycled = true;
        }

        [Register("android/graphics/Bitmap$Config", DoNotGenerateAcw = true)]
        public sealed class Config : Java.Lang.Enum
        {
            readonly string name;

            Config(string name) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                this.name = name;
            }

            public static Config Argb4444 { get; } = new Config("ARGB_4444");
            public static Config Argb8888 { get; } = new Config("ARGB_8888");

            public override string ToString() => name;
        }

        [Register("android/graphics/Bitmap$CompressFormat", DoNotGenerateAcw = true)]
        public sealed class CompressFormat : Java.Lang.Enum
        {
            readonly string name;

            CompressFormat(string name) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                this.name = name;
            }

            public override string ToString() => name;
        }
    }

    [Register("android/graphics/BitmapFactory", DoNotGenerateAcw = true)]
    public class BitmapFactory : Java.Lang.Object
    {
        public static Bitmap DecodeFile(string pathName)
        {
            // Any existing file gives a 1×1 bitmap, whatever the file holds; Android decodes the
            // image and returns null for a file it cannot decode.
            return System.IO.File.Exists(pathName) ? Bitmap.CreateBitmap(1, 1, Bitmap.Config.Argb8888) : null;
        }
    }

    [Register("android/graphics/Canvas", DoNotGenerateAcw = true)]
    public class Canvas : Java.Lang.Object
    {
        public Canvas()
        {
        }

        public Canvas(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        internal Bitmap Bitmap { get; }

        public int Width => Bitmap?.Width ?? 0;
        public int Height => Bitmap?.Height ?? 0;

        public void DrawLines(float[] pts, Paint paint)
        {
        }

        public void DrawText(string text, float x, float y, Paint paint)
        {
        }

        public void DrawRect(float left, float top, float right, float bottom, Paint paint)
        {
        }

        public void DrawRect(Rect r, Paint paint)
        {
        }

        public void DrawRect(RectF rect, Paint paint)
        {
        }

        public void DrawBitmap(Bitmap bitmap, float left, float top, Paint paint)
        {
        }
    }

    [Register("android/graphics/Paint", DoNotGenerateAcw = true)]
    public class Paint : Java.Lang.Object
    {
        Typeface typeface;
        Style style = Style.Fill;

        public Paint()
        {
        }

        public Paint(PaintFlags flags)
        {
            Flags = flags;
        }

        public bool AntiAlias { get; set; }
        /// <summary>
        /// Color starts at 0 (transparent) here, and Alpha and AntiAlias are kept apart from Color
        /// and Flags. On Android a new Paint is opaque black, its alpha is the colour's alpha byte,
        /// and AntiAlias is a bit of Flags.
        /// </summary>
        public Color Color { get; set; }
        public bool SubpixelText { get; set; }
        public Align TextAlign { get; set; }
        /// <summary>
        /// TextSize starts at 0 and TextAlign at null here; Android starts them at 12 and Left.
        /// </summary>
        public float TextSize { get; set; }
        public PaintFlags Flags { get; set; }
        public int Alpha { get; set; } = 255;
        public Typeface Typeface => typeface;

        public void SetStyle(Style style)
        {
            this.style = style;
        }

        public Typeface SetTypeface(Typeface typeface)
        {
            this.typeface = typeface;
            return typeface;
        }

        [Register("android/graphics/Paint$Align", DoNotGenerateAcw = true)]
        public sealed class Align : Java.Lang.Enum
        {
            readonly string name;

            Align(string name) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                this.name = name;
            }

            public static Align Left { get; } = new Align("LEFT");
            public static Align Center { get; } = new Align("CENTER");
            public static Align Right { get; } = new Align("RIGHT");

            public override string ToString() => name;
        }

        [Register("android/graphics/Paint$Style", DoNotGenerateAcw = true)]
        public sealed class Style : Java.Lang.Enum
        {
            readonly string name;

            Style(string name) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                this.name = name;
            }

            public static Style Fill { get; } = new Style("FILL");

            public override string ToString() => name;
        }
    }

    [Flags]
    public enum PaintFlags
    {
        AntiAlias = 1,
        FilterBitmap = 2,
        Dither = 4,
        UnderlineText = 8,
        StrikeThruText = 16,
        FakeBoldText = 32,
        LinearText = 64,
        SubpixelText = 128,
    }

    [Register("android/graphics/Point", DoNotGenerateAcw = true)]
    public class Point : Java.Lang.Object
    {
        public Point()
        {
        }

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; set; }
        public int Y { get; set; }
    }

    [Register("android/graphics/Rect", DoNotGenerateAcw = true)]
    public sealed class Rect : Java.Lang.Object
    {
        public Rect()
        {
        }

        public Rect(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }

        public int Width() => Right - Left;
        public int Height() => Bottom - Top;
        public bool Contains(int x, int y) => x >= Left && x < Right && y >= Top && y < Bottom;
    }

    [Register("android/graphics/RectF", DoNotGenerateAcw = true)]
    public class RectF : Java.Lang.Object
    {
        public RectF()
        {
        }

        public RectF(float left, float top, float right, float bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public float Left { get; set; }
        public float Top { get; set; }
        public float Right { get; set; }
        public float Bottom { get; set; }
    }

    [Register("android/graphics/Typeface", DoNotGenerateAcw = true)]
    public class Typeface : Java.Lang.Object
    {
        Typeface(string name, TypefaceStyle style)
        {
            Name = name;
            Style = style;
        }

        internal string Name { get; }
        public TypefaceStyle Style { get; }

        public static Typeface Default { get; } = new Typeface("sans-serif", TypefaceStyle.Normal);

        public static Typeface Create(Typeface family, TypefaceStyle style)
        {
            return new Typeface(family?.Name ?? "sans-serif", style);
        }

        public static Typeface Create(string familyName, TypefaceStyle style)
        {
            return new Typeface(familyName, style);
        }

        // Fonts are not loaded: any asset path gives a typeface of that name.
        public static Typeface CreateFromAsset(AssetManager mgr, string path)
        {
            return new Typeface(path, TypefaceStyle.Normal);
        }
    }

    [Flags]
    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3,
    }

    [Register("android/graphics/PorterDuff", DoNotGenerateAcw = true)]
    public class PorterDuff : Java.Lang.Object
    {
        [Register("android/graphics/PorterDuff$Mode", DoNotGenerateAcw = true)]
        public sealed class Mode : Java.Lang.Enum
        {
            readonly string name;

            Mode(string name) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                this.name = name;
            }

            public override string ToString() => name;
        }
    }
}
