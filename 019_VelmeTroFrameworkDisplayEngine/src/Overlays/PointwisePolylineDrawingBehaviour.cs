/*
 * Builds a polyline one click at a time: each left click fixes a vertex, the last vertex follows
 * the mouse, and releasing the right button finishes. The first click raises InteractionStarted,
 * which may cancel; a finish with more than two vertices drops the trailing moving vertex and
 * raises InteractionComplete.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace VelmeTro.Framework.DisplayEngine.Overlays
{
    public class PointwisePolylineDrawingBehaviour : PolylineDrawingBehaviour
    {
        public static PointwisePolylineDrawingBehaviour Create(IOverlayItem overlay)
        {
            // Create matches the factory signature taken by the controllers' constructors, so it
            // can be passed as a method group.
            ValidateOverlayType<PolylineOverlay, PointwisePolylineDrawingBehaviour>(overlay);

            PolylineOverlay polyline = (PolylineOverlay)overlay;
            return new PointwisePolylineDrawingBehaviour(polyline);
        }

        public PointwisePolylineDrawingBehaviour(PolylineOverlay overlay) : base(overlay) { }

        public override bool HitTest(MouseEventArgs e)
        {
            // Always true, so this behaviour receives the mouse wherever the pointer is.
            return true;
        }

        public override void MouseDown(MouseEventArgs e, out bool captureMouse)
        {
            captureMouse = (e.Button == MouseButtons.Left);
            if (e.Button == MouseButtons.Left)
            {
                PointF p = MouseToLocal(e);

                // Example: a first click at P gives [P, P], the second copy being the moving end;
                // moving to Q gives [P, Q]; a click at Q gives [P, Q, Q].
                if (Polyline.VertexCount == 0)
                {
                    CancelEventArgs args = new CancelEventArgs();
                    OnInteractionStarted(args);

                    // A cancelled start leaves no vertices, so the next left click asks again.
                    if (args.Cancel) captureMouse = false;
                    else Polyline.SetVertices(new PointF[] { p, p });
                }
                else Polyline.AddVertex(p);

                RefreshOverlay();
            }
        }

        public override void MouseMove(MouseEventArgs e, out bool releaseMouse)
        {
            releaseMouse = false;
            // Before the first click there is no moving vertex to update.
            if (Polyline.VertexCount == 0) return;

            Polyline.RemoveVertex(Polyline.VertexCount - 1);
            Polyline.AddVertex(MouseToLocal(e));
            RefreshOverlay();
        }

        public override void MouseUp(MouseEventArgs e, out bool releaseMouse)
        {
            releaseMouse = (e.Button == MouseButtons.Right);

            if (releaseMouse)
            {
                // Continuing the example, [P, Q, Q] becomes [P, Q]; with only two vertices nothing
                // was fixed beyond the first click, so no completion is raised.
                if (Polyline.VertexCount > 2)
                {
                    Polyline.RemoveVertex(Polyline.VertexCount - 1);
                    OnInteractionComplete(EventArgs.Empty);
                }

                // Drawing is reset after every right release, whether or not it completed.
                InitialiseDrawing();
            }
        }

        public override void MouseWheel(MouseEventArgs e)
        {
            // nothing doing here
        }

        public override void SetFocus()
        {
            // nothing doing here
        }

        public override void RemoveFocus()
        {
            // nothing doing here
        }
    }
}
