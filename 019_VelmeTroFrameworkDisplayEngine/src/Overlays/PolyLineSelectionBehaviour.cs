/*
 * Per-polyline behaviour for selection. It tests whether the mouse is on the line, and while
 * IsSelected is true it keeps a grab-handle renderer in the display list above the polyline.
 * Setting IsSelected shows or hides the handles and raises IsSelectedChanged only when the value
 * actually changes, which is what the selection controller listens to. EndInteraction clears the
 * selection and removes the handles.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.Framework.DisplayEngine.Drawing;

namespace VelmeTro.Framework.DisplayEngine.Overlays
{
    /// <summary>
    /// <c>PolylineSelectionBehaviour</c> provides the selection behaviour when polyline is created.
    /// </summary>
    internal class PolylineSelectionBehaviour : PolylineBehaviour
    {
        #region [Constructors]

        /// <summary>
        /// <param> Initialises the PolylineSelectionBehaviour. </param>
        /// </summary>
        public PolylineSelectionBehaviour( PolylineOverlay overlay) : base(overlay) 
        {
            // Handle sizes are taken in display units and transformed into the polyline's own
            // coordinate system.
            _grabHandles.SizeScalingProvider = coordInfo =>  CoordinateTransformContext.FromCoordinateInfo(coordInfo, CoordinateSystems.Display, CoordinateSystem);
        }

        #endregion

        #region [Properties]

        #region [Public properties]

        public event EventHandler IsSelectedChanged;

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (value != _isSelected)
                {
                    _isSelected = value;
                    if (_isSelected) ShowGrabHandles();
                    else HideGrabHandles();
                    OnIsSelectedChanged(EventArgs.Empty);
                }
            }
        }

        #endregion

        #endregion

        #region [Public Mehtods]

        public override bool HitTest(MouseEventArgs e)
        {
            float scaling = GetOverlaySizeScaling();
            // The hit tolerance is 0.5 display units for lines thicker than 6 and 3 otherwise,
            // converted to local units by DisplayToLocal.
            float width = Polyline.LineThickness > 6 ? 0.5f : 3;
            return ((IDrawable)Polyline).HitTest(MouseToLocal(e), DisplayToLocal(width), scaling);
        }

        public override void SetFocus()
        {
            base.SetFocus();
            BringOverlayToFront();
            // Handles are raised after the polyline so they stay drawn above it.
            if (IsSelected) BringGrabHandlesToFront();
        }

        public override void EndInteraction()
        {
            base.EndInteraction();
            // The selection flag is cleared along with the handles.
            IsSelected = false;
            // If IsSelected was already false the setter does nothing, so this call still makes
            // sure the handles are gone.
            HideGrabHandles();
        }

        #endregion

        #region [Protected Methods]

        protected virtual void OnIsSelectedChanged(EventArgs e)
        {
            if (IsSelectedChanged != null) IsSelectedChanged(this, e);
        }

        #endregion

        #region [Private Methods]

        private void HideGrabHandles()
        {
            if (DisplayEngine != null) DisplayEngine.DisplayList.Remove(_grabHandles);
        }

        private void ShowGrabHandles()
        {
            if (DisplayEngine == null) return;

            // Handle positions are computed only when the handles are added, not while they are
            // already shown.
            if (!DisplayEngine.DisplayList.Contains(_grabHandles))
            {
                //update the handle locations to the current line
                PointF[] p = Polyline.GetVertices();
                // Over 20 vertices every fifth is used plus the last; 3 to 20 give first, middle
                // and last (7 vertices: indices 0, 3, 6); fewer give the ends.
                if (p.Length > 20)
                {
                    // Example: 23 vertices give (25 / 5) + 1 = 6 slots, filled from indices 0, 5,
                    // 10, 15, 20 and then the last index, 22.
                    int numberofVertices = ((p.Length + 2) / 5) + 1; // take every 5th vertex
                    PointF[] thinned = new PointF[numberofVertices];
                    for (int i = 0; i < numberofVertices - 1; ++i) thinned[i] = p[i * 5];
                    thinned[numberofVertices - 1] = p[p.Length - 1];
                    _grabHandles.Graphic.SetHandleLocations(thinned);
                }
                else if (p.Length > 2) _grabHandles.Graphic.SetHandleLocations(new PointF[] { p[0], p[p.Length / 2], p[p.Length - 1] });
                else _grabHandles.Graphic.SetHandleLocations(new PointF[] { p[0], p[p.Length - 1] });

                // Handles are drawn in the same coordinate system as the polyline.
                _grabHandles.DrawingCoords = CoordinateSystem;
                DisplayEngine.DisplayList.Add(_grabHandles);
            }

            // Runs even when the handles were already present, so they return to the top.
            BringGrabHandlesToFront();
        }

        private void BringGrabHandlesToFront()
        {
            if (DisplayEngine != null) DisplayEngine.DisplayList.BringToFront(_grabHandles);
        }

        #endregion

        #region [Private fields]

        private bool _isSelected;
        private readonly GraphicalEntityRenderer<GrabHandlesGraphic> _grabHandles = new GraphicalEntityRenderer<GrabHandlesGraphic>(new GrabHandlesGraphic());

        #endregion
    }
}
