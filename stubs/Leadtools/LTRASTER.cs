// Stand-in for the LEADTOOLS ActiveX type libraries LTRASTERVARIANTLib, LTRASTERLib, LTRASTERVIEWLib and
// LTRASTERIOLib (COM servers, not available here): the called members only.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Leadtools;

namespace LTRASTERVARIANTLib
{
    public enum ValueType { VALUE_FLOAT = 4 }

    public interface ILEADRasterVariant
    {
        ValueType Type { get; set; }
        int ItemCount { get; set; }
        float get_FloatItemValue(int index);
        void set_FloatItemValue(int index, float value);
        int get_LongItemValue(int index);
    }

    /// <summary>An array of numbers; the toolkit passes points and handle lists in it.</summary>
    public class LEADRasterVariant : ILEADRasterVariant
    {
        readonly List<double> _items = new List<double>();

        public ValueType Type { get; set; }

        public int ItemCount
        {
            get { return _items.Count; }
            set
            {
                while (_items.Count < value) _items.Add(0);
                if (_items.Count > value) _items.RemoveRange(value, _items.Count - value);
            }
        }

        public float get_FloatItemValue(int index) { return (float)_items[index]; }
        public void set_FloatItemValue(int index, float value) { _items[index] = value; }
        public int get_LongItemValue(int index) { return (int)_items[index]; }
        internal void SetItem(int index, double value) { _items[index] = value; }
    }

    public class LEADRasterVariantClass : LEADRasterVariant { }
}

namespace LTRASTERIOLib
{
    public enum SaveModifyConstants { SAVE_OVERWRITE = 0 }
}

namespace LTRASTERVIEWLib
{
    /// <summary>The raster view's event sink interface; the stand-in view calls its Raise methods directly.</summary>
    public interface _LEADRasterViewEvents { }

    public enum CrosshairConstants { sNoCrosshair = 0 }
    public enum PaintSizeModeConstants { sizeActual = 0, sizeBestFit = 2, sizeScaleFactor = 4 }
    public enum RasterScaleModeConstants { rsDialogUnitsToPixels = 3 }
}

namespace LTRASTERLib
{
    public enum RasterPasteConstants { PasteIsNormal = 0, PasteIsExcludeMask = 1 }
    public enum RasterCopyConstants { CopyFlatten = 0 }
    public enum RasterSupportLockConstants { Medical, TIFLZW, GIFLZW }

    /// <summary>The bitmap of a raster view. Bitmap is a handle into the stand-in's table (0 = none).</summary>
    public class LEADRaster
    {
        int _bitmap;
        internal event EventHandler Changed;

        internal RasterImage Image
        {
            get { RasterImage image; return LeadHandles.Bitmaps.TryGetValue(_bitmap, out image) ? image : null; }
        }

        public int Bitmap
        {
            get { return _bitmap; }
            set
            {
                if (value == _bitmap) return;
                RasterImage old = Image;
                if (old != null) { LeadHandles.Bitmaps.Remove(_bitmap); old.Dispose(); }
                _bitmap = value;
                if (Changed != null) Changed(this, EventArgs.Empty);
            }
        }

        public float BitmapWidth { get { return Image == null ? 0 : Image.Width; } }
        public float BitmapHeight { get { return Image == null ? 0 : Image.Height; } }

        /// <summary>Takes a copy of the DIB made by RasterImage.ToDib (the handle is its key).</summary>
        public void SetDIB(int hDIB)
        {
            RasterImage image;
            if (!LeadHandles.Dibs.TryGetValue(hDIB, out image)) throw new ArgumentException("Invalid DIB handle.");
            LeadHandles.Dibs.Remove(hDIB);
            Bitmap = LeadHandles.AddBitmap(image);
        }

        // The image Copy put on the clipboard, a bitmap of its own (the raster disposes its bitmap when it
        // reloads); Mono's Clipboard.GetImage gives null inside one process, so Paste takes this one.
        static System.Drawing.Bitmap s_Copied;

        /// <summary>Excluding the mask only asks whether an image was copied (non-zero if so).</summary>
        public short Paste(RasterPasteConstants flags)
        {
            if (s_Copied == null) return 0;
            if (flags == RasterPasteConstants.PasteIsExcludeMask) return 1;
            Bitmap = LeadHandles.AddBitmap(new RasterImage(s_Copied));
            return 0;
        }

        public short Copy(RasterCopyConstants flags)
        {
            if (Image == null) return 1;
            if (s_Copied != null) s_Copied.Dispose();
            s_Copied = RasterImage.To24(Image.Bitmap);
            Clipboard.SetImage(s_Copied);
            return 0;
        }

        public bool HasRgn { get { return false; } }
        public void FreeRgn() { }

        public bool IsSupportLocked(RasterSupportLockConstants type) { return false; }
        public void UnlockSupport(RasterSupportLockConstants type, string key) { }
    }
}
