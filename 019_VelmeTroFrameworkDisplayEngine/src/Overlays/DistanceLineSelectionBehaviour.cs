using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.Framework.DisplayEngine.Drawing;
using VelmeTro.Framework.Geometry;

namespace VelmeTro.Framework.DisplayEngine.Overlays
{
    /// <remarks>
    /// Distance Line with the handles for resize and move operations.
    /// </remarks>
    internal class DistanceLineSelectionBehaviour : DistanceLineBehaviour
    {
        #region Object construction

        /// <summary>
        /// Create a new DistanceLineSelectionBehaviour object.
        /// </summary>
        public DistanceLineSelectionBehaviour(IOverlayItem overlay)
            : base(overlay)
        {
            // The handles are a display item of their own, added to and removed from the engine's
            // display list.
            this._grabHandles = new GraphicalEntityRenderer<GrabHandlesGraphic>(new GrabHandlesGraphic());
            this._grabHandles.SizeScalingProvider = delegate(ICoordinateInfoProvider coordInfo)
            {
                // Handle sizes are given in display units and converted to the overlay's
                // coordinates, so they keep the same size on screen at any zoom.
                return CoordinateTransformContext.FromCoordinateInfo(coordInfo, CoordinateSystems.Display, this.CoordinateSystem);
            };
        }
        #endregion Object construction

        #region Events

        /// <summary>
        /// Notify that the IsSelected property has changed.
        /// </summary>
        public event EventHandler IsSelectedChanged;

        #endregion Events

        #region Properties

        /// <summary>
        /// Gets or sets a flag indicating whether the line is currently selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                if (value != _isSelected)
                {
                    _isSelected = value;
                    if (_isSelected)
                    {
                        // The length is recalculated on selection so the label matches the current
                        // end points.
                        SetLength();
                        ShowGrabHandles();
                    }
                    else
                    {
                        HideGrabHandles();
                    }
                    OnIsSelectedChanged(EventArgs.Empty);
                }
            }
        }
        #endregion Properties

        #region Implementation fields

        /// <summary>
        /// Flag indicating that the overlay is currently selected by the user.
        /// </summary>
        private bool _isSelected = false;

        private readonly GraphicalEntityRenderer<GrabHandlesGraphic> _grabHandles;

        #endregion Implementation fields

        #region Utility methods
        /// <summary>
        /// Set length on the Graphic object.
        /// </summary>
        private void SetLength()
        {
            // The line length in display units plus two.
            this.Graphic.Length = GetLength(Graphic.GetVertices()) + 2;
        }

        /// <summary>
        /// Tests whether the mouse is over the line and shows or hides the grab handles accordingly.
        /// </summary>
        public override bool HitTest(MouseEventArgs e)
        {
            float sizeScaling = this.GetOverlaySizeScaling();

            IDrawable drawable = this.Graphic;

            // Thick lines use a smaller hit tolerance, 0.5 display units instead of 3, because
            // their own thickness already widens the hit area.
            bool retVal = drawable.HitTest(this.MouseToLocal(e), this.DisplayToLocal(this.Graphic.LineThickness > 6.0f ? 0.5f : 3.0f), sizeScaling);
            // The handles stay visible while the edit state is on an end handle, even when the
            // point misses the line.
            if (retVal || IsOnHandle(drawable))
            {
                this.ShowGrabHandles(true);
            }
            else
            {
                this.HideGrabHandles();
            }

            return retVal;
        }

        private static bool IsOnHandle(IDrawable drawable)
        {
            // SizeE and SizeW are the two end handles.
            return drawable.EditHitState == HitState.SizeE || drawable.EditHitState == HitState.SizeW;
        }

        /// <summary>
        /// Set focus to the target. Override to attach keyboard messages.
        /// </summary>
        public override void SetFocus()
        {
            base.SetFocus();
            // Make the item show on top of other overlay items.
            BringOverlayToFront();
            if (IsSelected && this.DisplayEngine != null && this.DisplayEngine.DisplayList.Contains(this._grabHandles))
            {
                // When selected, the handles are raised after the line so they are drawn above it.
                BringGrabHandlesToFront();
            }
        }

        /// <summary>
        /// End the interaction and hide the grab handles.
        /// </summary>
        public override void EndInteraction()
        {
            base.EndInteraction();

            HideGrabHandles();
        }

        /// <summary>
        /// Raise the IsSelectedChanged event.
        /// </summary>
        protected virtual void OnIsSelectedChanged(EventArgs e)
        {
            if (IsSelectedChanged != null)
                IsSelectedChanged(this, e);
        }

        private void HideGrabHandles()
        {
            if (this.DisplayEngine != null)
            {
                // Hide removes the handles from the display list, so Show adds them again.
                this.DisplayEngine.DisplayList.Remove(this._grabHandles);
            }
        }

        private void ShowGrabHandles(bool removePreviousHandles)
        {
            if (removePreviousHandles)
            {
                this.HideGrabHandles();
            }
            this.ShowGrabHandles();
        }
        #endregion

        /// <summary>
        /// Process initial mouse click.
        /// </summary>
        public override void MouseDown(MouseEventArgs e, out bool captureMouse)
        {
            captureMouse = e.Button == MouseButtons.Left;

            // Whatever mouse button has been used to set it, the selection handles are now hidden.
            this.HideGrabHandles();
        }

        private void ShowGrabHandles()
        {
            if (this.DisplayEngine != null && !this.DisplayEngine.DisplayList.Contains(this._grabHandles))
            {
                PointF[] vertices = this.Graphic.GetVertices();
                if (vertices.Length > 2)
                {
                    // With more than two vertices a middle handle is added as well as the two end
                    // handles.
                    this._grabHandles.Graphic.SetHandleLocations(new PointF[] { vertices[0], vertices[vertices.Length / 2], vertices[vertices.Length - 1] });
                }
                else
                {
                    // Both end handles are placed; this throws on an empty vertex list.
                    this._grabHandles.Graphic.SetHandleLocations(new PointF[] { vertices[0], vertices[vertices.Length - 1] });
                }
                this._grabHandles.DrawingCoords = CoordinateSystem;
                this.DisplayEngine.DisplayList.Add(this._grabHandles);
            }

            // The handles are always raised, even when they were already shown, so they stay on
            // top.
            BringGrabHandlesToFront();
        }

        private void BringGrabHandlesToFront()
        {
            if (this.DisplayEngine != null)
            {
                // Throws if the handles are not in the display list.
                this.DisplayEngine.DisplayList.BringToFront(this._grabHandles);
            }
        }

        /// <summary>
        /// Process movement of the mouse after a normal MouseDown has been handled.
        /// </summary>
        public override void MouseMove(MouseEventArgs e, out bool releaseMouse)
        {
            releaseMouse = false;

            if (e.Button == MouseButtons.Left)
            {
                IDrawable drawable = this.Graphic;
                PointF point = this.MouseToLocal(e);
                // SizeE moves vertex 0 and SizeW moves vertex 1; any other state leaves the line
                // where it is.
                switch (drawable.EditHitState)
                {
                    case HitState.SizeE:
                        Graphic.SetVertexValueAt(0, point);
                        break;
                    case HitState.SizeW:
                        Graphic.SetVertexValueAt(1, point);
                        break;
                }
                // The handles are rebuilt at the new vertex positions.
                this.ShowGrabHandles(true);

                this.RefreshOverlay();
            }
        }

        /// <summary>
        /// Process MouseUp that completes an overlay operation.
        /// </summary>
        public override void MouseUp(MouseEventArgs e, out bool releaseMouse)
        {
            releaseMouse = e.Button == MouseButtons.Left;

            if (releaseMouse)
            {
                // Releasing the left button updates the stored length for the new end points.
                SetLength();
	            RefreshOverlay();
            }
        }
    }
}
