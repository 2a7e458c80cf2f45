// Stand-in for the LEADTOOLS .NET image-processing commands (Leadtools.ImageProcessing*.dll),
// computed on the pixels of the RasterImage stand-in. Values follow the toolkit's scales:
// -1000..1000 (tenths of a percent), hue and rotation angles, gamma times 100.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Leadtools.ImageProcessing
{
    public abstract class RasterCommand
    {
        public void Run(IRasterImage image) { Apply((RasterImage)image); }

        internal abstract void Apply(RasterImage image);

        internal delegate void PixelOp(ref int r, ref int g, ref int b);

        /// <summary>Runs op on every pixel of the 24 bpp bitmap (stored B, G, R).</summary>
        internal static void ForEachPixel(RasterImage image, PixelOp op)
        {
            Bitmap bmp = image.Bitmap;
            var rect = new Rectangle(0, 0, bmp.Width, bmp.Height);
            BitmapData data = bmp.LockBits(rect, ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            try
            {
                var row = new byte[data.Stride];
                for (int y = 0; y < data.Height; y++)
                {
                    IntPtr line = data.Scan0 + y * data.Stride;
                    Marshal.Copy(line, row, 0, row.Length);
                    for (int x = 0; x < data.Width * 3; x += 3)
                    {
                        int b = row[x], g = row[x + 1], r = row[x + 2];
                        op(ref r, ref g, ref b);
                        row[x] = Clamp(b); row[x + 1] = Clamp(g); row[x + 2] = Clamp(r);
                    }
                    Marshal.Copy(row, 0, line, row.Length);
                }
            }
            finally
            {
                bmp.UnlockBits(data);
            }
        }

        /// <summary>Builds a width x height image whose pixel (x, y) is the source pixel source(x, y).</summary>
        internal static void Remap(RasterImage image, int width, int height, Func<int, int, Point> source)
        {
            Bitmap src = image.Bitmap, dst = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            BitmapData s = src.LockBits(new Rectangle(0, 0, src.Width, src.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            BitmapData d = dst.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            var sb = new byte[s.Stride * s.Height];
            var db = new byte[d.Stride * d.Height];
            Marshal.Copy(s.Scan0, sb, 0, sb.Length);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Point p = source(x, y);
                    Buffer.BlockCopy(sb, p.Y * s.Stride + p.X * 3, db, y * d.Stride + x * 3, 3);
                }
            Marshal.Copy(db, 0, d.Scan0, db.Length);
            src.UnlockBits(s);
            dst.UnlockBits(d);
            image.Replace(dst);
        }

        internal static byte Clamp(double v) { return (byte)(v < 0 ? 0 : v > 255 ? 255 : Math.Round(v)); }
    }

    public enum RotateCommandFlags { None = 0, Resize = 1 }

    public class FlipCommand : RasterCommand
    {
        public FlipCommand() { }
        public FlipCommand(bool horizontal) { Horizontal = horizontal; }
        /// <summary>True mirrors left to right, false turns the image upside down.</summary>
        public bool Horizontal { get; set; }
        internal override void Apply(RasterImage image)
        {
            int w = image.Width, h = image.Height;
            if (Horizontal) Remap(image, w, h, (x, y) => new Point(w - 1 - x, y));
            else Remap(image, w, h, (x, y) => new Point(x, h - 1 - y));
        }
    }

    public class RotateCommand : RasterCommand
    {
        /// <summary>Hundredths of a degree, clockwise.</summary>
        public int Angle { get; set; }
        public RotateCommandFlags Flags { get; set; }
        internal override void Apply(RasterImage image)
        {
            double degrees = Angle / 100.0;
            Bitmap src = image.Bitmap;
            if (Angle % 9000 == 0 && ((Flags & RotateCommandFlags.Resize) != 0 || Angle % 18000 == 0))
            {
                int quarter = ((Angle / 9000) % 4 + 4) % 4, sw = src.Width, sh = src.Height;
                if (quarter == 1) Remap(image, sh, sw, (x, y) => new Point(y, sh - 1 - x));
                else if (quarter == 2) Remap(image, sw, sh, (x, y) => new Point(sw - 1 - x, sh - 1 - y));
                else if (quarter == 3) Remap(image, sh, sw, (x, y) => new Point(sw - 1 - y, x));
                return;
            }
            int w = src.Width, h = src.Height;
            if ((Flags & RotateCommandFlags.Resize) != 0)
            {
                double rad = degrees * Math.PI / 180;
                double c = Math.Abs(Math.Cos(rad)), s = Math.Abs(Math.Sin(rad));
                w = (int)Math.Round(src.Width * c + src.Height * s);
                h = (int)Math.Round(src.Width * s + src.Height * c);
            }
            var dst = new Bitmap(w, h, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(dst))
            {
                // The corners the turn leaves uncovered are always black in this stub; the toolkit
                // fills them with the command's FillColor, which this stub does not have.
                g.Clear(System.Drawing.Color.Black);
                g.InterpolationMode = InterpolationMode.Bilinear;
                g.TranslateTransform(w / 2f, h / 2f);
                g.RotateTransform((float)degrees);
                g.DrawImage(src, -src.Width / 2f, -src.Height / 2f, src.Width, src.Height);
            }
            image.Replace(dst);
        }
    }

    public class CropCommand : RasterCommand
    {
        public CropCommand() { }
        public CropCommand(Rectangle rectangle) { Rectangle = rectangle; }
        public Rectangle Rectangle { get; set; }
        internal override void Apply(RasterImage image)
        {
            Rectangle r = Rectangle.Intersect(Rectangle, new Rectangle(0, 0, image.Width, image.Height));
            if (r.Width > 0 && r.Height > 0)
                image.Replace(image.Bitmap.Clone(r, PixelFormat.Format24bppRgb));
        }
    }

    public class ResizeCommand : RasterCommand
    {
        /// <summary>
        /// Flags is never read here, so scaling is always bilinear; the toolkit picks its
        /// resampling method from these flags.
        /// </summary>
        public int Flags { get; set; }
        public RasterImage DestinationImage { get; set; }
        internal override void Apply(RasterImage image)
        {
            using (Graphics g = Graphics.FromImage(DestinationImage.Bitmap))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBilinear;
                g.DrawImage(image.Bitmap, new Rectangle(0, 0, DestinationImage.Width, DestinationImage.Height));
            }
        }
    }

    public class ColorResolutionCommand : RasterCommand
    {
        public int BitsPerPixel { get; set; }
        /// <summary>The pixels are kept at 24 bpp already; 8 bpp and below reduce to grey levels.</summary>
        internal override void Apply(RasterImage image)
        {
            // The toolkit's command reduces to a palette of colours rather than to grey, and it
            // changes the depth of the stored pixels; here only the reported depth changes.
            if (BitsPerPixel <= 8)
            {
                ForEachPixel(image, (ref int r, ref int g, ref int b) => r = g = b = (int)Math.Round(0.299 * r + 0.587 * g + 0.114 * b));
                image.SetDepth(BitsPerPixel, RasterByteOrder.Gray);
            }
            else
            {
                image.SetDepth(BitsPerPixel, RasterByteOrder.Bgr);
            }
        }
    }
}

namespace Leadtools.ImageProcessing.Color
{
    using Leadtools.ImageProcessing;

    public class InvertCommand : RasterCommand
    {
        internal override void Apply(RasterImage image)
        {
            ForEachPixel(image, (ref int r, ref int g, ref int b) => { r = 255 - r; g = 255 - g; b = 255 - b; });
        }
    }

    /// <summary>Turns the image grey (luminance) while keeping its colour depth.</summary>
    public class ConvertToColoredGrayCommand : RasterCommand
    {
        internal override void Apply(RasterImage image)
        {
            ForEachPixel(image, (ref int r, ref int g, ref int b) => r = g = b = (int)Math.Round(0.299 * r + 0.587 * g + 0.114 * b));
        }
    }

    /// <summary>Brightness -1000..1000: scales each channel by (1000 + Brightness) / 1000.</summary>
    public class ChangeIntensityCommand : RasterCommand
    {
        public ChangeIntensityCommand() { }
        public ChangeIntensityCommand(int brightness) { Brightness = brightness; }
        public int Brightness { get; set; }
        internal override void Apply(RasterImage image)
        {
            double f = (1000 + Brightness) / 1000.0;
            ForEachPixel(image, (ref int r, ref int g, ref int b) => { r = (int)(r * f + 0.5); g = (int)(g * f + 0.5); b = (int)(b * f + 0.5); });
        }
    }

    /// <summary>Contrast -1000..1000: stretches each channel about mid-grey 128.</summary>
    public class ChangeContrastCommand : RasterCommand
    {
        public int Contrast { get; set; }
        internal override void Apply(RasterImage image)
        {
            double f = (1000 + Contrast) / 1000.0;
            ForEachPixel(image, (ref int r, ref int g, ref int b) =>
            {
                r = (int)Math.Round(128 + (r - 128) * f); g = (int)Math.Round(128 + (g - 128) * f); b = (int)Math.Round(128 + (b - 128) * f);
            });
        }
    }

    /// <summary>Brightness adds up to a full scale (255 at 1000), then contrast and intensity as their own commands.</summary>
    public class ContrastBrightnessIntensityCommand : RasterCommand
    {
        public int Contrast { get; set; }
        public int Brightness { get; set; }
        public int Intensity { get; set; }
        internal override void Apply(RasterImage image)
        {
            double add = 255.0 * Brightness / 1000, c = (1000 + Contrast) / 1000.0, i = (1000 + Intensity) / 1000.0;
            ForEachPixel(image, (ref int r, ref int g, ref int b) =>
            {
                r = (int)Math.Round((128 + (r + add - 128) * c) * i);
                g = (int)Math.Round((128 + (g + add - 128) * c) * i);
                b = (int)Math.Round((128 + (b + add - 128) * c) * i);
            });
        }
    }

    /// <summary>Gamma is the value times 100; 100 leaves the image as it is, more brightens.</summary>
    public class GammaCorrectCommand : RasterCommand
    {
        public int Gamma { get; set; }
        internal override void Apply(RasterImage image)
        {
            var lut = new int[256];
            for (int v = 0; v < 256; v++) lut[v] = (int)Math.Round(255 * Math.Pow(v / 255.0, 100.0 / Gamma));
            ForEachPixel(image, (ref int r, ref int g, ref int b) => { r = lut[r]; g = lut[g]; b = lut[b]; });
        }
    }

    /// <summary>Angle in degrees: turns each pixel's hue round the colour wheel.</summary>
    public class ChangeHueCommand : RasterCommand
    {
        public int Angle { get; set; }
        internal override void Apply(RasterImage image) { Hsv.Apply(image, Angle, 0, 0); }
    }

    /// <summary>Change -1000..1000: scales the saturation by (1000 + Change) / 1000.</summary>
    public class ChangeSaturationCommand : RasterCommand
    {
        public int Change { get; set; }
        internal override void Apply(RasterImage image) { Hsv.Apply(image, 0, Change, 0); }
    }

    /// <summary>Hue in hundredths of a degree; saturation and intensity -1000..1000.</summary>
    public class ChangeHueSaturationIntensityCommand : RasterCommand
    {
        /// <summary>
        /// The data argument is dropped here, so only the three whole-image values take effect; the
        /// toolkit uses it for adjustments to hue ranges.
        /// </summary>
        public ChangeHueSaturationIntensityCommand(int hue, int saturation, int intensity, object data)
        {
            Hue = hue; Saturation = saturation; Intensity = intensity;
        }
        public int Hue { get; set; }
        public int Saturation { get; set; }
        public int Intensity { get; set; }
        internal override void Apply(RasterImage image) { Hsv.Apply(image, Hue / 100.0, Saturation, Intensity); }
    }

    static class Hsv
    {
        internal static void Apply(RasterImage image, double hueShift, int saturation, int intensity)
        {
            double sf = (1000 + saturation) / 1000.0, vf = (1000 + intensity) / 1000.0;
            RasterCommand.ForEachPixel(image, (ref int r, ref int g, ref int b) =>
            {
                // Saturation as in HSI: each channel moves towards the pixel's intensity (the mean of the three),
                // which stays; the saturation, 1 - min / intensity, goes no higher than 1.
                double i = (r + g + b) / 3.0, lo = Math.Min(r, Math.Min(g, b)), k = lo < i ? Math.Min(sf, i / (i - lo)) : 1;
                r = (int)Math.Round(i + (r - i) * k); g = (int)Math.Round(i + (g - i) * k); b = (int)Math.Round(i + (b - i) * k);
                double max = Math.Max(r, Math.Max(g, b)), min = Math.Min(r, Math.Min(g, b));
                double v = max, s = max == 0 ? 0 : (max - min) / max, h = 0;
                if (max != min)
                {
                    if (max == r) h = 60 * (g - b) / (max - min);
                    else if (max == g) h = 60 * (2 + (b - r) / (max - min));
                    else h = 60 * (4 + (r - g) / (max - min));
                }
                h = ((h + hueShift) % 360 + 360) % 360;
                v = Math.Min(255, v * vf);
                double c = v * s, x = c * (1 - Math.Abs(h / 60 % 2 - 1)), m = v - c;
                double rr, gg, bb;
                if (h < 60) { rr = c; gg = x; bb = 0; }
                else if (h < 120) { rr = x; gg = c; bb = 0; }
                else if (h < 180) { rr = 0; gg = c; bb = x; }
                else if (h < 240) { rr = 0; gg = x; bb = c; }
                else if (h < 300) { rr = x; gg = 0; bb = c; }
                else { rr = c; gg = 0; bb = x; }
                r = (int)Math.Round(rr + m); g = (int)Math.Round(gg + m); b = (int)Math.Round(bb + m);
            });
        }
    }
}
