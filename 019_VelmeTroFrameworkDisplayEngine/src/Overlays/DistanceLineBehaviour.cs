using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.Framework.DisplayEngine.Drawing;
using VelmeTro.Framework.Geometry;

namespace VelmeTro.Framework.DisplayEngine.Overlays
{
    /// <summary>
    /// Handles drawing a new distance line: press to start, drag to move the end point, release to
    /// finish.
    /// </summary>
    public class DistanceLineBehaviour : OverlayBehaviour
    {
        #region Object construction

        /// <summary>
        /// Create a new DistanceLineBehaviour object.
        /// </summary>
        /// <remarks>
        /// Call the Create method to create a behaviour object for a specific overlay type.
        /// </remarks>
        protected DistanceLineBehaviour(IOverlayItem overlay)
            : base(overlay)
        {
            MouseOverCursor = Cursors.Cross;
        }

        /// <summary>
        /// Create a new DistanceLineBehaviour object.
        /// </summary>
        /// <exception cref="ArgumentException">
        /// Overlay is not a valid DistanceLine overlay type.</exception>
        public static DistanceLineBehaviour Create(IOverlayItem overlay)
        {
            if (overlay == null)
                throw new ArgumentNullException("overlay");

            ValidateOverlayType<DistanceLineOverlay, DistanceLineBehaviour>(overlay);

            DistanceLineBehaviour behaviour = new DistanceLineBehaviour(overlay);

            return behaviour;
        }

        #endregion Object construction

        #region Overrides

        public override bool HitTest(MouseEventArgs e)
        {
            // The whole image counts as a hit so a line can be started anywhere.
            return true; // Capture events over the whole image area.
        }
        #endregion Overrides

        #region Utility methods

        /// <summary>
        /// Inform that the overlay item has been changed and needs to be re-drawn.
        /// </summary>
        protected void RefreshOverlay()
        {
            DistanceLineOverlay overlay = Overlay as DistanceLineOverlay;
            if (overlay != null)
            {
                overlay.Refresh();
            }
        }

        /// <summary>
        /// Convenience property for accessing the DistanceLineGraphic object associated with the overlay item.
        /// </summary>
        protected DistanceLineGraphic Graphic
        {
            get
            {
                DistanceLineOverlay overlay = Overlay as DistanceLineOverlay;
                if (overlay != null)
                    return overlay.Graphic;
                return null;
            }
        }

        /// <summary>
        /// Returns a multiplier for sizes of drawn overlays.
        /// </summary>
        protected float GetOverlaySizeScaling()
        {
            DistanceLineOverlay overlay = Overlay as DistanceLineOverlay;
            if (overlay != null)
            {
                return overlay.GetSizeTransform().Transform(1.0f);
            }

            // Returns zero when the overlay is not a DistanceLineOverlay.
            return 0.0f;
        }
        #endregion Utility methods

        #region User interaction methods

        /// <summary>
        /// Process initial creation of a distance line overlay.
        /// </summary>
        public override void MouseDown(MouseEventArgs e, out bool captureMouse)
        {
            // Only the left button captures the mouse and starts a line.
            captureMouse = e.Button == MouseButtons.Left;
            if (captureMouse)
            {
                PointF point = MouseToLocal(e);
                // The interaction starts only when no line is in progress. Listeners can cancel it
                // before any vertex is created.
                if (Graphic.VertexCount == 0)
                {
                    // This is the first point, start the operation.
                    CancelEventArgs args = new CancelEventArgs();
                    OnInteractionStarted(args);
                    if (args.Cancel)
                    {
                        captureMouse = false;
                    }
                    else
                    {
                        // Both vertices start at the press point; the second one then follows the
                        // mouse.
                        Graphic.SetVertices(new PointF[] { point, point });
                    }
                }
            }

            RefreshOverlay();
        }

        /// <summary>
        /// Process movement of the mouse after MouseDown has been handled.
        /// </summary>
        public override void MouseMove(MouseEventArgs e, out bool releaseMouse)
        {
            releaseMouse = false;
            // With no line in progress there is nothing to drag, but the mouse stays captured.
            if (Graphic.VertexCount == 0)
            {
                return;
            }
            PointF point = MouseToLocal(e);
            // The last vertex is replaced with the mouse point, so the line keeps exactly two
            // points while dragging.
            Graphic.RemoveVertex(Graphic.VertexCount - 1);
            Graphic.AddVertex(point);

            RefreshOverlay();
        }

        /// <summary>
        /// Process MouseUp that completes an overlay operation.
        /// </summary>
        public override void MouseUp(MouseEventArgs e, out bool releaseMouse)
        {
            releaseMouse = e.Button == MouseButtons.Left;

            if (releaseMouse)
            {
                // The line is reported complete only when it has both end points; the drawing is
                // then cleared whatever the outcome.
                if (Graphic.VertexCount >= 2)
                {
                    OnInteractionComplete(EventArgs.Empty);
                }
				
				InitialiseDrawing();
            }
        }

        /// <summary>
        /// Resume interaction.
        /// </summary>
		protected void InitialiseDrawing()
		{
			// Clearing the vertices brings the VertexCount back to zero, so the next press starts
			// a new line.
			Graphic.SetVertices(null);
			BringOverlayToFront();
			RefreshOverlay();
		}
        #endregion User interaction methods
    }
}
