/*
 * Wraps a Bitmap for direct pointer access to its pixel memory. Pixels are reached through
 * PixelAt, GetPixel and SetPixel, and their addresses come from the row stride and bytes per
 * pixel. Stride, Width, Height, PixelFormatSize, Length and BitPtr all read the state that
 * LockBitmap sets up. So callers must call LockBitmap, then use the pixels, then call UnlockBitmap
 * before doing anything else with the bitmap. Dispose releases the bitmap only when this instance
 * made its own copy or created it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace VelmeTro.Framework
{
	/// <summary>
	/// This class is used for fast bitmap manipulation in a unsafe context.
	/// It basically wrapps a System.Drawing.Bitmap object and provides and pointer
	/// access to the bitmap memory.
	/// </summary>
	public unsafe class UnsafeBitmap :IDisposable
	{
        private readonly Bitmap _bitmap;
		private BitmapData bitmapData = null;
        /// <summary>
        /// True only when the caller's bitmap was wrapped without copying; Dispose then leaves it
        /// for the caller to release.
        /// </summary>
        private readonly bool _hasowner;

		public UnsafeBitmap(Bitmap bitmap):this(bitmap,true){}

        public UnsafeBitmap(int width, int height):this(width,height,PixelFormat.Format24bppRgb){}

		public UnsafeBitmap(int width, int height, PixelFormat format)
		{
			_bitmap = new Bitmap(width,height,format);
            _hasowner = false;
		}

        /// <summary>
        /// With createCopy set, a new Bitmap cloned from the argument is owned and later disposed
        /// here; otherwise the argument itself is used and stays the caller's.
        /// </summary>
        public UnsafeBitmap(Bitmap bitmap,bool createCopy)
        {
            if (createCopy)
            {
                _bitmap = new Bitmap(bitmap);
                _hasowner = false;
            }
            else
            {
                _bitmap = bitmap;
                _hasowner = true;
            }
        }

        public void Dispose()
        {
            if (!_hasowner)
            {
                _bitmap.Dispose();
            }
        }


        public Bitmap Bitmap
        {
            get
            {
                return _bitmap;
            }
        }

		/// <summary>
		/// Whole bytes per pixel of the locked data, for example 24 bits / 8 = 3; it reads
		/// bitmapData, so it fails when the bitmap is not locked.
		/// </summary>
		public int PixelFormatSize
		{
			get
			{
				return Image.GetPixelFormatSize(bitmapData.PixelFormat) / 8;
			}
		}

		public int Stride
		{
			get
			{
				return bitmapData.Stride;
			}
		}

		public int Height
		{
			get
			{
				return bitmapData.Height;
			}
		}

		public int Width
		{
			get
			{
				return bitmapData.Width;
			}
		}

		public void LockBitmap()
		{
			LockBitmap(ImageLockMode.ReadWrite);
		}

		byte * pBase = null;
		/// <summary>
		/// Locks the full pixel bounds; any format other than 1bpp indexed is requested as 24bpp
		/// RGB, so the three-byte offsets in PixelAt hold; pBase stays valid until UnlockBitmap.
		/// </summary>
		public void LockBitmap(ImageLockMode mode)
		{
			GraphicsUnit unit = GraphicsUnit.Pixel;

			RectangleF boundsF = _bitmap.GetBounds(ref unit);
			Rectangle bounds = new Rectangle((int)boundsF.X, (int)boundsF.Y, (int)boundsF.Width, (int)boundsF.Height);

			// Lock the bitmap's bits.
			bitmapData = _bitmap.LockBits(bounds, mode,
				_bitmap.PixelFormat == PixelFormat.Format1bppIndexed? PixelFormat.Format1bppIndexed:PixelFormat.Format24bppRgb);

			// Get the address of the first line.
			pBase = (byte *)bitmapData.Scan0.ToPointer();
		}

		/// <summary>
		/// Total bytes in the locked buffer; Stride includes any row padding, so this can exceed
		/// Width times PixelFormatSize times Height.
		/// </summary>
		public int Length
		{
			get
			{
				return Stride * Height;
			}
		}

		public byte * BitPtr
		{
			get
			{
				return pBase;
			}
		}

		public PixelData GetPixel(int x, int y)
		{
			PixelData returnValue = *PixelAt(x,y);
			return returnValue;
		}

		public void SetPixel(int x, int y, PixelData color)
		{
			PixelData * pixel = PixelAt(x,y);
			*pixel = color;
		}

		/// <summary>
		/// Must follow a LockBitmap call; clearing bitmapData and pBase means the size properties
		/// throw until the next lock.
		/// </summary>
		public void UnlockBitmap()
		{
			_bitmap.UnlockBits(bitmapData);
			bitmapData = null;
			pBase = null;
		}

		public PixelData * PixelAt(int x, int y)
		{
			// Byte offset is row times stride plus column times pixel size, e.g. x = 2, y = 1,
			// Stride = 12, PixelFormatSize = 3 gives pBase + 12 + 6 = pBase + 18; no bounds are
			// checked.
			return (PixelData*)(pBase + y * Stride + x * PixelFormatSize);
		}
	}
}
