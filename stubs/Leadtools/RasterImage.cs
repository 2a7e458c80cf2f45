// Stand-in for the LEADTOOLS .NET kernel (Leadtools.dll): RasterImage on a System.Drawing bitmap.
// Only the members the program calls. Toolkit unlock keys are ignored: nothing is locked here.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Leadtools
{
    public enum RasterByteOrder { Rgb = 0, Bgr = 1, Gray = 2 }
    public enum RasterViewPerspective { TopLeft = 1, BottomLeft = 4 }
    public enum RasterGrayScaleMode { None = 0, OrderedNormal = 1 }
    public enum RasterMemoryFlags { Conventional = 1 }
    public enum RasterConvertToDibType { BitmapInfoHeader = 0 }
    public enum RasterGdiPlusIncompatibleReason { None = 0 }
    public enum RasterSupportType { Medical, TIFLZW, GIFLZW }

    public struct RasterColor
    {
        public byte R, G, B;
        public RasterColor(int r, int g, int b) { R = (byte)r; G = (byte)g; B = (byte)b; }
    }

    public static class RasterSupport
    {
        public static bool IsLocked(RasterSupportType type) { return false; }
        public static void Unlock(RasterSupportType type, string key) { }
    }

    public interface IRasterImage : IDisposable
    {
        int Width { get; }
        int Height { get; }
        Size ImageSize { get; }
        int BitsPerPixel { get; }
        RasterByteOrder Order { get; }
        RasterViewPerspective ViewPerspective { get; }
        RasterColor[] Palette { get; }
        RasterGrayScaleMode GrayScaleMode { get; }
        IRasterImage Clone();
        IntPtr ToDib(RasterConvertToDibType type);
        RasterGdiPlusIncompatibleReason TestGdiPlusCompatible(bool testAlpha);
        RasterImageGdiPlusGraphicsContainer CreateGdiPlusGraphics();
        Image ConvertToGdiPlusImage();
    }

    /// <summary>The pixels live in a 24 bpp bitmap; BitsPerPixel/Order tell the depth the image came with.</summary>
    public class RasterImage : IRasterImage
    {
        internal Bitmap Bitmap;
        int _bitsPerPixel;
        RasterByteOrder _order;

        public RasterImage(Image image)
        {
            Bitmap = To24(image);
            bool gray = IsGray(image);
            _bitsPerPixel = gray ? 8 : 24;
            _order = gray ? RasterByteOrder.Gray : RasterByteOrder.Bgr;
        }

        /// <summary>
        /// Only width and height are used: the pixels are always 24 bpp, and flags, perspective,
        /// palette and user data are dropped, where the toolkit allocates at the given depth and
        /// keeps the palette.
        /// </summary>
        public RasterImage(RasterMemoryFlags flags, int width, int height, int bitsPerPixel, RasterByteOrder order,
            RasterViewPerspective viewPerspective, RasterColor[] palette, object userData)
        {
            Bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            _bitsPerPixel = bitsPerPixel;
            _order = order;
        }

        internal RasterImage(Bitmap bitmap, int bitsPerPixel, RasterByteOrder order)
        {
            Bitmap = bitmap; _bitsPerPixel = bitsPerPixel; _order = order;
        }

        public int Width { get { return Bitmap.Width; } }
        public int Height { get { return Bitmap.Height; } }
        public Size ImageSize { get { return Bitmap.Size; } }
        public int BitsPerPixel { get { return _bitsPerPixel; } }
        public RasterByteOrder Order { get { return _order; } }
        /// <summary>
        /// This is always TopLeft here, whatever the file; the toolkit reports the image's own
        /// perspective, which can be BottomLeft.
        /// </summary>
        public RasterViewPerspective ViewPerspective { get { return RasterViewPerspective.TopLeft; } }
        /// <summary>
        /// This is always null here, even for 8 bpp grey images; the toolkit returns the palette of
        /// images at 8 bpp and below.
        /// </summary>
        public RasterColor[] Palette { get { return null; } }
        public RasterGrayScaleMode GrayScaleMode
        {
            get { return _order == RasterByteOrder.Gray ? RasterGrayScaleMode.OrderedNormal : RasterGrayScaleMode.None; }
        }

        internal void SetDepth(int bitsPerPixel, RasterByteOrder order) { _bitsPerPixel = bitsPerPixel; _order = order; }

        /// <summary>Puts new pixels in place of the old ones (the commands work in place).</summary>
        internal void Replace(Bitmap bitmap)
        {
            Bitmap old = Bitmap;
            Bitmap = bitmap;
            if (old != null && old != bitmap) old.Dispose();
        }

        public RasterColor GetPixelColor(int row, int column)
        {
            Color c = Bitmap.GetPixel(column, row);
            return new RasterColor(c.R, c.G, c.B);
        }

        public void SetPixelColor(int row, int column, RasterColor color)
        {
            Bitmap.SetPixel(column, row, Color.FromArgb(color.R, color.G, color.B));
        }

        public RasterImage Clone() { return new RasterImage(To24(Bitmap), _bitsPerPixel, _order); }
        IRasterImage IRasterImage.Clone() { return Clone(); }

        public void Dispose()
        {
            if (Bitmap != null) Bitmap.Dispose();
            Bitmap = null;
        }

        /// <summary>
        /// Returns global memory holding a BITMAPINFOHEADER; the pixels stay with the handle table, so the
        /// 32-bit handle the viewer's SetDIB gets finds them again. The caller frees the memory.
        /// </summary>
        public IntPtr ToDib(RasterConvertToDibType type)
        {
            IntPtr dib = Marshal.AllocHGlobal(40);
            int[] header = { 40, Width, Height, 1 | (24 << 16), 0, 0, 0, 0, 0, 0 };
            Marshal.Copy(header, 0, dib, header.Length);
            LeadHandles.Dibs[dib.ToInt32()] = Clone();
            return dib;
        }

        /// <summary>
        /// This always reports None here; the toolkit gives a reason when the depth or format does
        /// not suit GDI+.
        /// </summary>
        public RasterGdiPlusIncompatibleReason TestGdiPlusCompatible(bool testAlpha) { return RasterGdiPlusIncompatibleReason.None; }

        public RasterImageGdiPlusGraphicsContainer CreateGdiPlusGraphics()
        {
            return new RasterImageGdiPlusGraphicsContainer(Graphics.FromImage(Bitmap));
        }

        public Image ConvertToGdiPlusImage() { return To24(Bitmap); }

        internal static Bitmap To24(Image image)
        {
            var copy = new Bitmap(image.Width, image.Height, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(copy))
            {
                g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height));
            }
            return copy;
        }

        static bool IsGray(Image image)
        {
            if (image.PixelFormat == PixelFormat.Format16bppGrayScale) return true;
            if ((image.PixelFormat & PixelFormat.Indexed) == 0) return false;
            foreach (Color c in image.Palette.Entries)
            {
                if (c.R != c.G || c.G != c.B) return false;
            }
            return true;
        }
    }

    public sealed class RasterImageGdiPlusGraphicsContainer : IDisposable
    {
        internal RasterImageGdiPlusGraphicsContainer(Graphics graphics) { Graphics = graphics; }
        public Graphics Graphics { get; private set; }
        public void Dispose() { Graphics.Dispose(); }
    }

    /// <summary>
    /// The toolkit hands images around as 32-bit handles (DIBs, LEAD bitmaps). A handle here is a key into
    /// these tables, so a pointer cut down to an int still finds its pixels.
    /// </summary>
    internal static class LeadHandles
    {
        internal static readonly Dictionary<int, RasterImage> Dibs = new Dictionary<int, RasterImage>();
        internal static readonly Dictionary<int, RasterImage> Bitmaps = new Dictionary<int, RasterImage>();
        static int _next;

        internal static int AddBitmap(RasterImage image)
        {
            int handle = ++_next;
            Bitmaps[handle] = image;
            return handle;
        }
    }
}

namespace Leadtools.Compatibility
{
    public static class RasterImageConverter
    {
        /// <summary>Copies the image behind a LEAD bitmap handle (the viewer's Raster.Bitmap).</summary>
        public static IRasterImage FromLeadBitmap(IntPtr bitmap, string kernelDll)
        {
            // kernelDll is ignored, and only handles from this stub's table are accepted.
            RasterImage image;
            if (!LeadHandles.Bitmaps.TryGetValue(bitmap.ToInt32(), out image))
                throw new ArgumentException("Invalid bitmap handle.", "bitmap");
            return image.Clone();
        }
    }
}
