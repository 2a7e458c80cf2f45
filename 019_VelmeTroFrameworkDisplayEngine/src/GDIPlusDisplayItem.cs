/*
 * Lets a display item draw with GDI+ code. At render time it takes the device's first render
 * target and gets a System.Drawing Graphics for that surface. It then raises Paint with a clip
 * rectangle covering the whole surface. The Graphics is released and disposed even if a handler
 * throws.
 */
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace VelmeTro.Framework.DisplayEngine
{
    /// <summary>
    /// A simple drawable item that uses Windows Forms GDI system for drawing.
    /// </summary>
    public class GDIPlusDisplayItem : DisplayItem
    {
        /// <summary>
        /// Occurs when the control is redrawn.
        /// </summary>
        public event PaintEventHandler Paint;

        protected override void OnRender(RenderEventArgs re)
        {
            using (var graphicsSurface = re.GraphicsDevice.GetRenderTarget(0))
            {
                // The clip rectangle spans the full surface; for example, an 800x600 target gives
                // (0, 0, 800, 600).
                var r = new Rectangle(0, 0, graphicsSurface.Description.Width, graphicsSurface.Description.Height);
                var g = graphicsSurface.GetGraphics();
                try
                {
                    var pe = new PaintEventArgs(g, r);
                    OnPaint(pe);
                }
                finally
                {
                    // ReleaseGraphics runs inside using(g), so the surface releases the Graphics
                    // before it is disposed; this step is skipped when GetGraphics returned null.
                    if (g != null)
                    {
                        using (g)
                        {
                            graphicsSurface.ReleaseGraphics();
                        }
                    }
                }
            }
        }

        protected virtual void OnPaint(PaintEventArgs pe)
        {
            // Comparing with null and exchanging with null reads the delegate atomically without
            // changing it, so a handler removed on another thread cannot leave a null to invoke.
            var handler = Interlocked.CompareExchange(ref Paint, null, null);
            if (handler != null)
            {
                handler(this, pe);
            }
        }

    }
}
