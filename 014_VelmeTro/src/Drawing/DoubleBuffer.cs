/*
 * DoubleBuffer keeps one cached Bitmap that callers draw into and then copy to a window, and
 * RALVONOBufferedDrawPanel is a Panel with Windows Forms double buffering switched on. Callers get
 * a Graphics from GetBufferGraphicsDevice, draw, and later call a PaintBuffer method from a paint
 * handler; painting before any buffer exists does nothing. The bitmap is replaced only when the
 * requested size changes, so a pixel format argument matters only when a new bitmap is created.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using VelmeTro.Pattern;

namespace VelmeTro.Drawing
{
    public class DoubleBuffer : IDisposable
    {
        //Variables
        private Bitmap m_BufferBitmap;

        //Functions
        public Bitmap GetBufferBitmap(Size bufferSize)
        {
            return GetBufferBitmap(bufferSize, PixelFormat.Format24bppRgb);
        }

        public Bitmap GetBufferBitmap(Size bufferSize, PixelFormat pixelFormat)
        {
            // Only the size is compared, so a bitmap made earlier in another pixel format is
            // returned as it is.
            if (m_BufferBitmap == null || bufferSize != m_BufferBitmap.Size)
            {
                m_BufferBitmap = new Bitmap(bufferSize.Width, bufferSize.Height, pixelFormat);
            }
            return m_BufferBitmap;
        }

        public Graphics GetBufferGraphicsDevice(Color Background, Size bufferSize)
        {
            return GetBufferGraphicsDevice(Background, bufferSize, true);
        }

        public void ClearBuffer()
        {
            if (m_BufferBitmap != null)
            {
                m_BufferBitmap.Dispose();
                m_BufferBitmap = null;
            }
        }

        public Graphics GetBufferGraphicsDevice(Color Background, Size bufferSize, bool bClearBuffer)
        {
            // 32 bpp: Mono's libgdiplus draws a 24 bpp bitmap onto a window as nothing.
            return GetBufferGraphicsDevice(Background, bufferSize, bClearBuffer, PixelFormat.Format32bppArgb);
        }

        public Graphics GetBufferGraphicsDevice(Color Background, Size bufferSize, bool bClearBuffer, PixelFormat pixelFormat)
        {
            Graphics bufferGraphics = null;

            //Check if bitmap has been allocated before, and if bufferSize is different from the actual bufferSize
            if (m_BufferBitmap != null && bufferSize != m_BufferBitmap.Size)
            {
                m_BufferBitmap.Dispose();
                m_BufferBitmap = null;
            }

            //Create buffer if not created before
            if (m_BufferBitmap == null)
            {
                // Size.Empty becomes a 1x1 bitmap because Bitmap rejects a zero width and height.
                if (bufferSize != System.Drawing.Size.Empty)
                {
                    m_BufferBitmap = new Bitmap(bufferSize.Width, bufferSize.Height, pixelFormat);
                }
                else
                {
                    m_BufferBitmap = new Bitmap(1, 1, pixelFormat);
                }
            }

            // The caller owns the returned Graphics and should dispose it; the bitmap stays with
            // this object.
            bufferGraphics = Graphics.FromImage(m_BufferBitmap);
            if (bClearBuffer)
            {
                bufferGraphics.FillRectangle(new SolidBrush(Background), 0, 0, bufferSize.Width, bufferSize.Height);
            }

            return bufferGraphics;
        }



        public void PaintBuffer(Graphics destGraphics, int x, int y)
        {
            if (m_BufferBitmap != null)
            {
                destGraphics.DrawImage(m_BufferBitmap, x, y);
            }
        }


        public void PaintBufferUnscaled(Graphics destGraphics, int x, int y)
        {
            if(m_BufferBitmap != null )
            {
                // Drawing errors are traced along with the position and are not rethrown.
                try
                {
                    destGraphics.DrawImageUnscaled( m_BufferBitmap, x, y ); 
                }
                catch( Exception ex )
                {
                    GUILibDebugTracer.Trace( ex.ToString(  ) );				
                    GUILibDebugTracer.Trace("Params x: " + x.ToString()+ " y: " + y.ToString()  );
                }
            }
        }

        public void PaintBufferRect(Graphics destGraphics, Rectangle rect)
        {
            if( m_BufferBitmap != null )
            {
                try
                {
                    // The same rectangle serves as source and destination, so only that region is
                    // copied at 1:1 pixels, as for a partial repaint.
                    destGraphics.DrawImage( m_BufferBitmap, rect, rect, System.Drawing.GraphicsUnit.Pixel );
                }
                catch( Exception ex )
                {
                    GUILibDebugTracer.Trace( ex.ToString(  ) );				
                    GUILibDebugTracer.Trace("Params rect: " + rect.ToString()  );
                }
            }
        }


        #region IDisposable Members

        /// <summary>
        /// The object stays usable afterwards, since the next GetBuffer call creates a new bitmap.
        /// </summary>
        public void Dispose()
        {
            if (this.m_BufferBitmap != null)
            {
                this.m_BufferBitmap.Dispose();
                this.m_BufferBitmap = null;
            }
        }

        #endregion
    }

    public class RALVONOBufferedDrawPanel : Panel
    {
        public RALVONOBufferedDrawPanel()
            : base()
        {
            // UserPaint and AllPaintingInWmPaint put all drawing in the paint handlers, and
            // DoubleBuffer makes Windows Forms paint through an off-screen buffer, which reduces
            // flicker.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }
    }

}
