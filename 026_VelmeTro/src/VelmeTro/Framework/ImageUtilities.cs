/*
 * Static helpers that build, convert, combine and inspect System.Drawing bitmaps. Most pixel work
 * locks the bits and walks rows through pointers, skipping the padding at the end of each row.
 * Several methods take a C# lock on the source image object, so they wait for any other code that
 * locks the same object. Indexed formats are handled separately: IsIndexedFormat sends
 * CreateTestBlockImage and CopyBitmap down byte-level paths and makes IsGrayScale answer at once.
 * CreateGreyscaleImage builds the 8bpp target through GDI P/Invoke and BitmapTo8Bpp fills it,
 * while ImageAnd, ImageSub, ImageOr and ImageColor read pixels as 24bpp and treat any non-black
 * pixel as set.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;

namespace VelmeTro.Framework
{
	public static class ImageUtilities
	{
		/// <summary>
		/// Native DIB header followed inline by a 256-entry colour table, laid out for
		/// CreateDIBSection; the header fields add up to 4+4+4+2+2+4+4+4+4+4+4 = 40 bytes, the
		/// value CreateGreyscaleImage writes into biSize.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 2)]
		public struct BITMAPINFO {
    public uint biSize;
    public int biWidth;
    public int biHeight;
    public short biPlanes;
    public short biBitCount;
    public uint biCompression;
    public uint biSizeImage;
    public int biXPelsPerMeter;
    public int biYPelsPerMeter;
    public uint biClrUsed;
    public uint biClrImportant;
    /// <summary>
    /// Marshalled as a fixed array of 256 entries, so cols must hold exactly 256 values before the
    /// struct is passed by ref.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst=256)]
    public uint[] cols;
    }
		
		
		const int SRCCOPY = 13369376; /* (DWORD) 0x00CC0020 */
		const uint BI_RGB = 0;
		const uint DIB_RGB_COLORS = 0; /* color table in RGBs */
		
		[DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hObject);

		[DllImport("user32.dll")]
		public static extern IntPtr GetDC(IntPtr hwnd);

		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

		[DllImport("user32.dll")]
		public static extern int ReleaseDC(IntPtr hwnd, IntPtr hdc);

		[DllImport("gdi32.dll")]
		public static extern int DeleteDC(IntPtr hdc);

		[DllImport("gdi32.dll")]
		public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

		[DllImport("gdi32.dll")]
		public static extern int BitBlt(IntPtr hdcDst, int xDst, int yDst, int w, int h, IntPtr hdcSrc, int xSrc, int ySrc, int rop);

		[DllImport("gdi32.dll")]
		static extern IntPtr CreateDIBSection(IntPtr hdc, ref BITMAPINFO bmi, uint Usage, out IntPtr bits, IntPtr hSection, uint dwOffset);
		
		/// <summary>
		/// Builds a checkerboard-style pattern of blockColour rectangles on backgroundColour.
		/// Blocks repeat every two block widths and two block heights, starting at startOffset.
		/// Indexed formats are written byte by byte, and every other format is drawn with GDI+.
		/// </summary>
		public static Bitmap CreateTestBlockImage( Size imageSize, Size blockSize, Point startOffset, Color backgroundColour, Color blockColour, PixelFormat pixelFormat )
		{
			if( imageSize.Width <= 0 || imageSize.Height <= 0 )
			{
				throw new ArgumentOutOfRangeException("Image width and height must be greater than zero.", "imageSize");
			}
			
			if( blockSize.Width <= 0 || blockSize.Height <= 0 )
			{
				throw new ArgumentOutOfRangeException("Block width and height must be greater than zero.", "blockSize");
			}
			
			// The offset must fall inside the image, so at least one block starts on the image.
			if( startOffset.X < 0 || startOffset.Y < 0 || startOffset.X >= imageSize.Width || startOffset.Y >= imageSize.Height )
			{
				throw new ArgumentOutOfRangeException("Start offset must be within the image.", "startOffset");
			}
			
			Bitmap image = null;
			
			if( IsIndexedFormat(pixelFormat) )
			{
				// Format1bppIndexed matches neither case below and keeps this default of 1.
				int bitsPerPixel = 1;
				
				switch( pixelFormat )
				{
					case PixelFormat.Format4bppIndexed:
					{
						bitsPerPixel = 4;
						break;
					}
					case PixelFormat.Format8bppIndexed:
					{
						bitsPerPixel = 8;
						break;
					}
				}
				
				// Example widths of 10: 1bpp gives 8 pixels per byte and (10+7)/8 = 2 bytes; 4bpp
				// gives 2 pixels per byte and (10+1)/2 = 5 bytes; 8bpp gives 1 pixel per byte and
				// 10 bytes.
				int pixelsPerByte = 8 / bitsPerPixel;
				int bytesPerRun = ( imageSize.Width + ( pixelsPerByte - 1 ) ) / pixelsPerByte;
				
				// One row pattern, shared by every row that crosses a block, so the horizontal
				// test runs once rather than once per row.
				byte[] byteRun = new byte[bytesPerRun];
				
				for( int i = 0; i < bytesPerRun; i++ )
				{
					for( int j = 0; j < pixelsPerByte; j++ )
					{
						int imageX = ( i * pixelsPerByte ) + j;
						// A pixel is in a block when its distance past startOffset.X, modulo twice
						// the block width, is below the block width. With offset 2 and width 3, x
						// = 2..4 and 8..10 are block pixels, x = 5..7 are gaps, and x below 2 is
						// never a block pixel.
						bool blockPixel = imageX >= startOffset.X ? ( ( imageX - startOffset.X ) % ( blockSize.Width * 2 ) ) < blockSize.Width : false;
						
						if( blockPixel )
						{
							// Writes pixel value 1, leftmost pixel in the highest bits. For 1bpp,
							// j = 0 sets 0x80; for 4bpp, j = 0 sets 0x10, the high nibble; for
							// 8bpp the shift is 0 and the byte becomes 1.
							byteRun[i] |= (byte)( 1 << ( ( ( pixelsPerByte - 1 ) - j ) * bitsPerPixel ) );
						}
					}
				}
				
				if( byteRun != null )
				{
					image = new Bitmap( imageSize.Width, imageSize.Height, pixelFormat );
					
					System.Drawing.Imaging.BitmapData bitmapData = image.LockBits(
						new Rectangle( new Point(0,0), image.Size ),
						System.Drawing.Imaging.ImageLockMode.WriteOnly,
						image.PixelFormat );
					
					IntPtr dataPtr = bitmapData.Scan0;
					
					unsafe
					{
						byte * imagePtr = (byte *)dataPtr.ToPointer();
						
						// Starts at startOffset.Y and steps two block heights per band; the inner
						// loop copies the row pattern into each row of a band and stops at the
						// bottom edge.
						for( int y = startOffset.Y; y < imageSize.Height; y += ( blockSize.Height * 2 ) )
						{
							for( int j = y; j < ( y + blockSize.Height ) && j < imageSize.Height; j++ )
							{
								// Rows are addressed through Stride rather than bytesPerRun,
								// because GDI+ pads each locked row.
								byte * destPtr = imagePtr + ( bitmapData.Stride * j );
	
								System.Runtime.InteropServices.Marshal.Copy( byteRun, 0, new IntPtr(destPtr), bytesPerRun );
							}
						}
					}
					
					image.UnlockBits( bitmapData );
					
					// Set the colour palette
					ColorPaletteUtilities.SetBinaryColorPalette( image, backgroundColour, blockColour );
				}
			}
			else // Draw with graphics object
			{
				// Drawing happens on 32bpp ARGB because GDI+ cannot build a Graphics on every
				// pixel format; the result is converted afterwards when another format was asked
				// for.
				image = new Bitmap( imageSize.Width, imageSize.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb );
				
				using( Graphics g = Graphics.FromImage(image) )
				{
					g.Clear( backgroundColour );
					
					SolidBrush brush = new SolidBrush( blockColour );
					
					for( int i = startOffset.X; i < imageSize.Width; i += blockSize.Width * 2 )
					{
						for( int j = startOffset.Y; j < imageSize.Height; j += blockSize.Height * 2 )
						{
							// Blocks that reach past the right or bottom edge are clipped by the
							// bitmap bounds.
							g.FillRectangle( brush, i, j, blockSize.Width, blockSize.Height );
						}
					}
				}
				
				if( pixelFormat != image.PixelFormat )
				{
					// Clone converts to the requested format, and the 32bpp working image is
					// disposed so only the converted bitmap is returned.
					Bitmap newBitmap = image.Clone( new Rectangle( new Point(0,0), image.Size ), pixelFormat );
					
					image.Dispose();
					
					image = newBitmap;
				}
			}
			
			return image;
		}


        /// <summary>
        /// Shows a file dialog owned by the given window and loads the chosen file. Returns null
        /// when the dialog is cancelled or loading fails; a failure is reported to the user in a
        /// message box instead of being thrown.
        /// </summary>
        public static Image OpenImageFile(IWin32Window owner)
        {
            Image image = null;

            using (OpenFileDialog openFile = new OpenFileDialog())
            {
                openFile.Filter = "Image Files(*.bmp;*.jpg;*.gif)|*.bmp;*.jpg;*.gif|All files (*.*)|*.*";

                if (openFile.ShowDialog(owner) == DialogResult.OK)
                {
                    try
                    {
                        image = Image.FromFile(openFile.FileName);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(owner, "Error loading image from file " + openFile.FileName + Environment.NewLine + "Description: " + ex.Message, "Error Loading Image",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }

            return image;
        }

        /// <summary>
        /// Maps a pixel format to its bits per pixel; Canonical counts as 32, and any format not
        /// listed returns 0.
        /// </summary>
        public static int GetBitsPerPixel(PixelFormat format)
        {
            switch (format)
            {
                case PixelFormat.Format1bppIndexed:
                    return 1;
                case PixelFormat.Format4bppIndexed:
                    return 4;
                case PixelFormat.Format8bppIndexed:
                    return 8;
                case PixelFormat.Format16bppArgb1555:
                case PixelFormat.Format16bppRgb555:
                case PixelFormat.Format16bppRgb565:
                case PixelFormat.Format16bppGrayScale:
                    return 16;
                case PixelFormat.Format24bppRgb:
                    return 24;
                case PixelFormat.Format32bppArgb:
                case PixelFormat.Format32bppPArgb:
                case PixelFormat.Format32bppRgb:
                case PixelFormat.Canonical:
                    return 32;
                case PixelFormat.Format48bppRgb:
                    return 48;
                case PixelFormat.Format64bppArgb:
                case PixelFormat.Format64bppPArgb:
                    return 64;
            }
            return 0;
        }
		
		/// <summary>
		/// True only for the 1, 4 and 8 bpp indexed formats; other palette-based or special formats
		/// return false.
		/// </summary>
		public static bool IsIndexedFormat( PixelFormat pixelFormat ){
            switch (pixelFormat)
			{
                case PixelFormat.Format1bppIndexed:
                case PixelFormat.Format4bppIndexed:
                case PixelFormat.Format8bppIndexed:
                    return true;
            }
			return false;
		}
		
		public static bool IsIndexedFormat( Image bitmap )
		{
			return IsIndexedFormat( bitmap.PixelFormat );
		}
		
		/// <summary>
		/// Converts to 1bpp by setting a pixel's bit (palette index 1) when any of its red, green
		/// or blue bytes is nonzero, so only pure black maps to index 0. Alpha is ignored.
		/// </summary>
		public static unsafe Bitmap SimpleBitmapTo1Bpp( Bitmap img )
        {
			if( img.PixelFormat == PixelFormat.Format1bppIndexed )
			{
				// A 1bpp source is cloned rather than returned, so the caller always owns a
				// separate bitmap.
				return img.Clone() as Bitmap;
			}
			
		    int w = img.Width;
		    int h = img.Height;
		    Bitmap bmp = new Bitmap(w, h, PixelFormat.Format1bppIndexed);

			BitmapData target = bmp.LockBits( new Rectangle(0, 0, w, h), ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed);

			lock( img )
			{
				UnsafeBitmap r = new UnsafeBitmap(img, false);
			    try
			    {
			        r.LockBitmap(ImageLockMode.ReadOnly);
			        for (int y = 0; y < h; y++)
			        {
			            // Rows are packed 8 pixels per byte, rounded up: a width of 10 needs 2
			            // bytes.
			            var scanLine = new byte[(w + 7)/8];
			            PixelData *pixel = r.PixelAt(0, y);
			            for (int x = 0; x < w; x++)
			            {
			                if (pixel->red != 0 ||
			                    pixel->green != 0 ||
			                    pixel->blue != 0)
			                    scanLine[x/8] |= (byte) (128 >> (x%8));
			                pixel++;
			            }
			            // Each packed row is copied to its own Stride offset, so the padding GDI+
			            // adds to each row is left untouched.
			            Marshal.Copy(scanLine, 0, (IntPtr) ((long) target.Scan0 + target.Stride*y), scanLine.Length);
			        }
			        r.UnlockBitmap();
			    }
			    finally
			    {
			        r.Dispose();
			    }
			}
			// The target stays locked through the whole loop and is unlocked only after every row
			// has been written.
			bmp.UnlockBits(target);
			return bmp;
        }
		
		/// <summary>
		/// Same packing as SimpleBitmapTo1Bpp, but sets a pixel's bit when its HSL brightness, (max
		/// + min) / 2 on a 0..1 scale, reaches 0.3. RGB(100,50,50) gives 150/2/255 ≈ 0.294 and
		/// stays at index 0. GetPixel makes this slower than the pointer-based version.
		/// </summary>
		public static Bitmap BitmapTo1Bpp( Bitmap img )
        {
		    int w = img.Width;
		    int h = img.Height;
		    Bitmap bmp = new Bitmap(w, h, PixelFormat.Format1bppIndexed);

			BitmapData target = bmp.LockBits( new Rectangle(0, 0, w, h), ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed);

			lock( img )
			{
			    for (int y = 0; y < h; y++)
			    {
			        var scanLine = new byte[(w + 7) / 8];
			        for (int x = 0; x < w; x++)
					{
			            Color pixel = img.GetPixel(x, y);
			            if (pixel.GetBrightness() >= 0.3)
			                scanLine[x/8] |= (byte) (128 >> (x%8));
			        }
			        Marshal.Copy(scanLine, 0, (IntPtr) ((long) target.Scan0 + target.Stride*y), scanLine.Length);
			    }
			}
			bmp.UnlockBits(target);
			return bmp;
        }
        
		/// <summary>
		/// Redraws any image onto a new 24bpp RGB bitmap of the same pixel size; alpha is flattened
		/// by the draw.
		/// </summary>
		public static Bitmap BitmapTo24Bpp(Image image)
		{
			Bitmap bitmap24 = new Bitmap( image.Width, image.Height, PixelFormat.Format24bppRgb );
			
			// DrawImage(image, x, y) scales by the ratio of image DPI to target DPI, so matching
			// the resolution keeps one source pixel per target pixel.
			bitmap24.SetResolution( image.HorizontalResolution, image.VerticalResolution );
			
			lock( image ) 
			{
				using( Graphics g = Graphics.FromImage( bitmap24 ) )
				{
			        g.DrawImage(image, 0, 0);
				}
			}
			
			return bitmap24;
        }

        //Creates an 8 BPP bitmap where the gray value of each pixel is same as it's palette index
        public static Bitmap CreateGreyscaleImage(int w, int h)
        {
            // Builds a bottom-up 8bpp DIB (positive biHeight) whose colour table entry i is grey
            // level i, so pixel values written into it read directly as grey levels.
            BITMAPINFO bitInfo;
            IntPtr bits;
            IntPtr DIBitmap;
            Bitmap b;

           bitInfo = new BITMAPINFO();

            bitInfo.biSize = 40;
            bitInfo.biWidth = w;
            bitInfo.biHeight = h;
            bitInfo.biPlanes = 1;
            bitInfo.biBitCount = 8;
            bitInfo.biCompression = BI_RGB;
            bitInfo.biSizeImage =  (uint) ((w + 7L & 0xfffffff8L)*h/8);
            bitInfo.biXPelsPerMeter = 0;
            bitInfo.biYPelsPerMeter = 0;
            bitInfo.biClrUsed = 256;
            bitInfo.biClrImportant = 256;
            bitInfo.cols = new uint[256];

            for (int i = 0; i < 256; i++)
            {
                // Each entry holds i in three bytes; for 128 the entry is 0x808080.
                bitInfo.cols[i] = MAKERGB(i, i, i);
            }

            DIBitmap = CreateDIBSection(IntPtr.Zero, ref bitInfo, DIB_RGB_COLORS, out bits,
                    IntPtr.Zero, 0);
            // The returned managed Bitmap is used from here on, and the DIB section handle is
            // deleted straight away so GDI does not keep it.
            b = Bitmap.FromHbitmap(DIBitmap);
            DeleteObject(DIBitmap);

            return b;
        }

        //Converts an image of any format into a 8BPP image
        public static unsafe Bitmap BitmapTo8Bpp(Bitmap bm)
        {
            // Fills an 8bpp grey-palette bitmap using only each source pixel's red byte as the
            // palette index; green and blue are not read. The whole conversion runs while holding
            // the lock on bm.
            lock( bm ) 
            {
                int width = bm.Width;
                int height = bm.Height;
    
                IntPtr hBm = bm.GetHbitmap();
    
                Bitmap bitmap8 = CreateGreyscaleImage(width, height);
    
                DeleteObject(hBm);
    
    
                // Locked as Format8bppIndexed so each row is one byte per pixel and can be filled
                // with a byte array of length width.
                BitmapData bd8 = bitmap8.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadWrite, 
                    PixelFormat.Format8bppIndexed);
    
                UnsafeBitmap bitmap = new UnsafeBitmap(bm, false );
                try
                {
                    bitmap.LockBitmap( ImageLockMode.ReadOnly );
    
                    for (int y = 0; y < height; y++)
                    {
                        var scanLine = new byte[width];
                        PixelData* pixel = bitmap.PixelAt(0, y);
                        for (int x = 0; x < width; x++)
                        {
                            scanLine[x] = pixel->red;
                            pixel++;
                        }
                        Marshal.Copy(scanLine, 0, (IntPtr)((long)bd8.Scan0 + bd8.Stride * y), scanLine.Length);
                    }
                    // Unlocks the source before disposal; if the loop throws, only Dispose in the
                    // finally block runs.
                    bitmap.UnlockBitmap();
                }
                finally
                {
                    bitmap.Dispose();
                }
    
                bitmap8.UnlockBits(bd8);
    
                return bitmap8;
            }
        }

        /// <summary>
        /// Packs blue into bits 0–7, red into bits 8–15 and green into bits 16–23; each argument is
        /// masked to 8 bits first.
        /// </summary>
        static uint MAKERGB(int r, int g, int b)
        {
            return (uint)((((b) & 0xff) | (((r) & 0xff) << 8) | (((g) & 0xff) << 16)));
        }

		/// <summary>
		/// Copies a bitmap. Non-indexed sources go through the Bitmap copy constructor. Indexed
		/// sources keep their format, palette and raw index bytes, copied with a single LockBits
		/// transfer.
		/// </summary>
		public static Bitmap CopyBitmap( System.Drawing.Bitmap source )
		{
			if( !IsIndexedFormat( source ) )
			{
				return new System.Drawing.Bitmap( source );
			}
			
			Bitmap destination = new Bitmap( source.Width, source.Height, source.PixelFormat );
			
			// A throwaway 1x1 bitmap of the same format provides a ColorPalette object of the
			// right size to fill, since ColorPalette cannot be constructed directly.
			Bitmap temp = new Bitmap( 1, 1, source.PixelFormat );
			
			ColorPalette stolenPalette = temp.Palette;
			temp.Dispose();
			
			// Copies only as many entries as both palettes hold, so a shorter source palette
			// leaves the remaining entries as the temp bitmap had them.
			int entries = Math.Min( stolenPalette.Entries.Length, source.Palette.Entries.Length );
			
			for( int i = 0; i < entries; i++ )
			{
				stolenPalette.Entries[i] = source.Palette.Entries[i];
			}
			
			// Assigning Palette stores the filled copy in the bitmap; editing
			// destination.Palette.Entries in place would not change the bitmap.
			destination.Palette = stolenPalette;
			
			System.Drawing.Imaging.BitmapData sourceData = null;
			System.Drawing.Imaging.BitmapData destinationData = null;
			
			try
			{
				Rectangle imageRect = new Rectangle( Point.Empty, source.Size );
				destinationData = destination.LockBits( imageRect, System.Drawing.Imaging.ImageLockMode.WriteOnly, destination.PixelFormat );
				// UserInputBuffer makes the source lock read its pixels straight into the
				// destination's locked buffer, described by destinationData, so no managed copy is
				// needed.
				sourceData = source.LockBits( imageRect, System.Drawing.Imaging.ImageLockMode.ReadOnly | System.Drawing.Imaging.ImageLockMode.UserInputBuffer, destinationData.PixelFormat, destinationData );
			}
			finally
			{
				if( sourceData != null )
				{
					// The source is unlocked first, so its read into the shared buffer is complete
					// before the destination unlock commits that buffer.
					source.UnlockBits( sourceData );
				}
				
				if( destinationData != null )
				{
					destination.UnlockBits( destinationData );
				}
			}
			
			return destination;
		}

		/// <summary>
		/// Defaults to writing white wherever both images are set.
		/// </summary>
		public static Bitmap ImageAnd(Bitmap image1, Bitmap image2)
		{
			return ImageAnd(image1, image2, true);
		}
		
        /// <summary>
        /// Builds a 24bpp mask of pixels that are non-black in both images: white there when
        /// fillWhite is true, otherwise image1's colour. Other pixels of the result are not
        /// written. image2 is read with image1's width and height, so it must be at least that
        /// large, and both inputs are locked read-write for the duration.
        /// </summary>
        public static unsafe Bitmap ImageAnd(Bitmap image1, Bitmap image2, bool fillWhite)
        {
            BitmapData i1 = image1.LockBits(new Rectangle(0, 0, image1.Width, image1.Height), 
                ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
            BitmapData i2 = image2.LockBits(new Rectangle(0, 0, image2.Width, image2.Height), 
                ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

            int w = i1.Width;
            int h = i1.Height;
            Bitmap res = new Bitmap(w, h, PixelFormat.Format24bppRgb);

            BitmapData iR = res.LockBits(new Rectangle(0, 0, res.Width, res.Height), 
                ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

            // Bytes of padding at the end of each row: a width of 5 uses 15 bytes, and with a
            // stride of 16 the pad is 1.
            int s1 = i1.Stride - i1.Width * 3;
            int s2 = i2.Stride - i2.Width * 3;
            int sR = iR.Stride - iR.Width * 3;

            byte* p1 = (byte*)i1.Scan0.ToPointer(); 
            byte* p2 = (byte*)i2.Scan0.ToPointer(); 
            byte* pR = (byte*)iR.Scan0.ToPointer();

            for (int y = 0; y < h; y++ )
            {
                for (int x = 0; x < w; x++)
                {
                    // Bytes are in blue, green, red order in memory; a pixel counts as set when
                    // any of the three is nonzero.
                    if ((p1[0] != 0 ||
                        p1[1] != 0 ||
                        p1[2] != 0) &&
                        (p2[0] != 0 ||
                        p2[1] != 0 ||
                        p2[2] != 0))
                    {
				        if(fillWhite)
				        {
	                        pR[0] = 255;
	                        pR[1] = 255;
	                        pR[2] = 255;
					    }
					    else
					    {
	                        pR[0] = p1[0];
	                        pR[1] = p1[1];
	                        pR[2] = p1[2];
					    }
                    }
                    p1 += 3;
                    p2 += 3;
                    pR += 3;
                }
                // Skips the row padding so each pointer starts the next row at its own Stride.
                p1 += s1;
                p2 += s2;
                pR += sR;
            }

            image1.UnlockBits(i1);
            image2.UnlockBits(i2);
            res.UnlockBits(iR);

            return res;
        }

        /// <summary>
        /// Keeps image1's pixels where image1 is non-black and image2 is exactly black, giving
        /// image1 minus image2 as a 24bpp bitmap. Other result pixels are not written, and image2
        /// must be at least image1's size.
        /// </summary>
        public static unsafe Bitmap ImageSub(Bitmap image1, Bitmap image2)
        {
			BitmapData i1 = image1.LockBits(new Rectangle(0, 0, image1.Width, image1.Height), 
			                                ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
			BitmapData i2 = image2.LockBits(new Rectangle(0, 0, image2.Width, image2.Height), 
			                                ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

			int w = i1.Width;
			int h = i1.Height;
			Bitmap res = new Bitmap(w, h, PixelFormat.Format24bppRgb);

			BitmapData iR = res.LockBits(new Rectangle(0, 0, res.Width, res.Height), 
			                             ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

			int s1 = i1.Stride - i1.Width * 3;
			int s2 = i2.Stride - i2.Width * 3;
			int sR = iR.Stride - iR.Width * 3;

			byte* p1 = (byte*)i1.Scan0.ToPointer(); 
			byte* p2 = (byte*)i2.Scan0.ToPointer(); 
			byte* pR = (byte*)iR.Scan0.ToPointer();

            for (int y = 0; y < h; y++ )
            {
                for (int x = 0; x < w; x++)
                {
                    if ((p1[0] != 0 ||
                        p1[1] != 0 ||
                        p1[2] != 0) &&
                        (p2[0] == 0 &&
                        p2[1] == 0 &&
                        p2[2] == 0))
                    {
                        pR[0] = p1[0];
                        pR[1] = p1[1];
                        pR[2] = p1[2];
                    }
                    p1 += 3;
                    p2 += 3;
                    pR += 3;
                }
                p1 += s1;
                p2 += s2;
                pR += sR;
            }

			image1.UnlockBits(i1);
			image2.UnlockBits(i2);
			res.UnlockBits(iR);

			return res;
		}

        /// <summary>
        /// Recolours image1 in place: every non-black pixel becomes the given colour, black pixels
        /// stay, and alpha in the colour is ignored.
        /// </summary>
        public static unsafe void ImageColor(Bitmap image1, Color color)
        {
			BitmapData i1 = image1.LockBits(new Rectangle(0, 0, image1.Width, image1.Height), 
			                                ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

			int w = i1.Width;
			int h = i1.Height;

			int s1 = i1.Stride - i1.Width * 3;

			
			byte* p1 = (byte*)i1.Scan0.ToPointer();

            for (int y = 0; y < h; y++ )
            {
                for (int x = 0; x < w; x++)
                {
                    if (p1[0] != 0 ||
                        p1[1] != 0 ||
                        p1[2] != 0)
                    {
                        // Memory order is blue, green, red, so B goes to offset 0 and R to offset
                        // 2.
                        p1[0] = color.B;
                        p1[1] = color.G;
                        p1[2] = color.R;
                    }
                    p1 += 3;
                }
                p1 += s1;
            }

			image1.UnlockBits(i1);
		}
		
		/// <summary>
		/// Writes white into a new 24bpp bitmap wherever either image is non-black; other pixels
		/// are not written. image2 must be at least image1's size.
		/// </summary>
		public static unsafe Bitmap ImageOr(Bitmap image1, Bitmap image2)
        {
			BitmapData i1 = image1.LockBits(new Rectangle(0, 0, image1.Width, image1.Height), 
			                                ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);
			BitmapData i2 = image2.LockBits(new Rectangle(0, 0, image2.Width, image2.Height), 
			                                ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

			int w = i1.Width;
			int h = i1.Height;
			Bitmap res = new Bitmap(w, h, PixelFormat.Format24bppRgb);

			BitmapData iR = res.LockBits(new Rectangle(0, 0, res.Width, res.Height), 
			                             ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

			int s1 = i1.Stride - i1.Width * 3;
			int s2 = i2.Stride - i2.Width * 3;
			int sR = iR.Stride - iR.Width * 3;

			byte* p1 = (byte*)i1.Scan0.ToPointer(); 
			byte* p2 = (byte*)i2.Scan0.ToPointer(); 
			byte* pR = (byte*)iR.Scan0.ToPointer();

            for (int y = 0; y < h; y++ )
            {
                for (int x = 0; x < w; x++)
                {
                    if (p1[0] != 0 ||
                        p1[1] != 0 ||
                        p1[2] != 0 ||
                        p2[0] != 0 ||
                        p2[1] != 0 ||
                        p2[2] != 0)
                    {
                        pR[0] = 255;
                        pR[1] = 255;
                        pR[2] = 255;
                    }
                    p1 += 3;
                    p2 += 3;
                    pR += 3;
                }
                p1 += s1;
                p2 += s2;
                pR += sR;
            }

			image1.UnlockBits(i1);
			image2.UnlockBits(i2);
			res.UnlockBits(iR);

			return res;
		}
		
		/// <summary>
		/// Returns true when every pixel has equal red, green and blue bytes. Indexed formats
		/// return true straight away without their palette being checked.
		/// </summary>
		public static unsafe bool IsGrayScale(Image image)
		{
		    Bitmap bitmap;
		    
			lock( image )
			{
			    if( IsIndexedFormat( image.PixelFormat ) )
			    {
			        return true;
			    }
			    // A non-indexed Image that is not a Bitmap gives null here, so callers pass
			    // Bitmaps.
			    bitmap = image as Bitmap;

			    int w = bitmap.Width;
			    int h = bitmap.Height;

			    UnsafeBitmap bmp = new UnsafeBitmap(bitmap, false);
			    try
			    {
			        bmp.LockBitmap(ImageLockMode.ReadOnly);

			        for (int i = 0; i < h; i++)
			        {
			            PixelData* pixel = bmp.PixelAt(0, i);
			            for (int j = 0; j < w; j++)
			            {
			                if (pixel->red != pixel->green ||
			                    pixel->green != pixel->blue)
			                {
			                    // Unlocks before the early return; the finally block still
			                    // disposes the wrapper on both return paths.
			                    bmp.UnlockBitmap();
			                    return false;
			                }
			                pixel++;
			            }
			        }
			        bmp.UnlockBitmap();
			        return true;
			    }
			    finally
			    {
			        bmp.Dispose();
			    }
			}
		}
		
		/// <summary>
		/// Adds one count per grey pixel (red = green = blue) at histogramArray[grey level];
		/// coloured pixels are skipped. The array must hold at least 256 entries, and counts are
		/// added to whatever it already contains, so the caller clears it between images.
		/// </summary>
		public static unsafe void GreyHistogram(Image image, int[] histogramArray)
		{
			Bitmap bitmap = image as Bitmap;
			
			lock( image ) 
			{
			    int w = bitmap.Width;
			    int h = bitmap.Height;

			    UnsafeBitmap bmp = new UnsafeBitmap(bitmap, false);
			    try
			    {
			        bmp.LockBitmap( ImageLockMode.ReadOnly);

			        for (int i = 0; i < h; i++)
			        {
			            PixelData* pixel = bmp.PixelAt(0, i);
			            for (int j = 0; j < w; j++)
			            {
			                if (pixel->red == pixel->green &&
			                    pixel->green == pixel->blue)
			                {
			                    // The red byte is 0..255, so it doubles as the histogram bin
			                    // index.
			                    histogramArray[pixel->red] ++;
			                }
			                pixel++;
			            }
			        }
			        bmp.UnlockBitmap();
			    }
			    finally
			    {
			        bmp.Dispose();
			    }
			}
		}
	}
}
