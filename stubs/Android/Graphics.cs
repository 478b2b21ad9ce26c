// Stand-in for Android.Graphics and Android.Graphics.Drawables (Mono.Android): colours computed for
// real, bitmaps that hold the bytes of the picture they were decoded from, typefaces that keep
// their style and asset, and paint and canvas types that draw nothing (there is no renderer).
using System;
using System.IO;
using Android.Content.Res;
using StandIn;

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;

        public Color(int argb) { this.argb = argb; }

        public byte A => (byte)(argb >> 24);
        public byte R => (byte)(argb >> 16);
        public byte G => (byte)(argb >> 8);
        public byte B => (byte)argb;

        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static Color Red => new Color(unchecked((int)0xFFFF0000));

        public static Color Rgb(int red, int green, int blue) => new Color(unchecked((int)0xFF000000) | (red << 16) | (green << 8) | blue);

        public static explicit operator int(Color color) => color.argb;

        /// <summary>Hue in degrees [0, 360), saturation and value in [0, 1], as Android computes them.</summary>
        public static void ColorToHSV(Color color, float[] hsv)
        {
            float r = color.R / 255f, g = color.G / 255f, b = color.B / 255f;
            float max = Math.Max(r, Math.Max(g, b)), delta = max - Math.Min(r, Math.Min(g, b));
            float hue = delta == 0 ? 0 : max == r ? (g - b) / delta : max == g ? (b - r) / delta + 2 : (r - g) / delta + 4;
            hsv[0] = (hue * 60 + 360) % 360;
            hsv[1] = max == 0 ? 0 : delta / max;
            hsv[2] = max;
        }

        public override string ToString() => $"Color [A={A}, R={R}, G={G}, B={B}]";
    }

    public class Bitmap : Java.Lang.Object
    {
        readonly byte[] bytes;

        internal Bitmap(byte[] bytes, string source) { this.bytes = bytes; Source = source; }

        /// <summary>Where the picture came from: a drawable's name, a file or a URL.</summary>
        internal string Source { get; }

        public static Bitmap CreateBitmap(Bitmap src) => new Bitmap(src.bytes, src.Source);

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            // The stored bytes are written as they are, whatever the format and quality, where
            // Android re-encodes the pixels.
            stream.Write(bytes, 0, bytes.Length);
            return true;
        }

        public enum CompressFormat { Jpeg }
    }

    public static class BitmapFactory
    {
        public static Bitmap DecodeResource(Resources res, int id)
        {
            var name = Phone.Name("Drawable", id);
            return new Bitmap(File.ReadAllBytes(Phone.File("Resources/drawable/" + name + ".png")), name);
        }

        /// <summary>
        /// Any bytes make a Bitmap here, even ones that hold no picture, where Android's
        /// BitmapFactory returns null when it cannot decode.
        /// </summary>
        internal static Bitmap DecodeStream(Stream stream, string source)
        {
            var copy = new MemoryStream();
            stream.CopyTo(copy);
            return new Bitmap(copy.ToArray(), source);
        }
    }

    public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2, BoldItalic = 3 }

    public class Typeface : Java.Lang.Object
    {
        readonly TypefaceStyle style;

        internal Typeface(string source, TypefaceStyle style) { Source = source; this.style = style; }

        internal string Source { get; }
        public bool IsBold => (style & TypefaceStyle.Bold) != 0;
        public bool IsItalic => (style & TypefaceStyle.Italic) != 0;

        /// <summary>Opens the asset, so a missing font fails here as on a phone.</summary>
        public static Typeface CreateFromAsset(AssetManager mgr, string path)
        {
            mgr.Open(path).Dispose();
            return new Typeface(path, TypefaceStyle.Normal);
        }

        public override string ToString() => Source + (style == TypefaceStyle.Normal ? "" : " " + style.ToString().ToLower());
    }

    [Flags]
    public enum PaintFlags { AntiAlias = 1, UnderlineText = 8 }

    public class Paint : Java.Lang.Object
    {
        public Paint(PaintFlags flags) { }

        public Align TextAlign { get; set; }
        public float TextSize { get; set; }
        public Color Color { get; set; }
        public float StrokeWidth { get; set; }
        public Shader SetShader(Shader shader) => shader;
        public void SetStyle(Style style) { }

        public enum Align { Center = 1 }

        public enum Style { Fill, Stroke }
    }

    public class Shader : Java.Lang.Object
    {
        public enum TileMode { Repeat = 1 }
    }

    public class LinearGradient : Shader
    {
        public LinearGradient(float x0, float y0, float x1, float y1, int[] colors, float[] positions, TileMode tile) { }
    }

    public class Canvas : Java.Lang.Object
    {
        public void Scale(float sx, float sy) { }
        public void DrawLine(float startX, float startY, float stopX, float stopY, Paint paint) { }
        public void DrawCircle(float cx, float cy, float radius, Paint paint) { }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object { }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }

        public Bitmap Bitmap { get; }
    }
}
