/*
 * Holds the points where grab handles should appear and draws them through the drawing context
 * using the current handle settings. The locations are replaced as a whole and read back as a copy
 * under one lock, so a draw sees either the old set or the new set.
 */
using System.Collections.Generic;
using System.Drawing;

namespace VelmeTro.Framework.DisplayEngine.Drawing
{
    public class GrabHandlesGraphic : GraphicalEntity
    {
        private object _handleLocationsLock = new object();
        private List<PointF> _handleLocations = new List<PointF>();

        public GrabHandlesGraphic()
        {
            this.Settings = GrabHandleSettings.Default;
        }

        public void SetHandleLocations(PointF[] locations)
        {
            lock (_handleLocationsLock)
            {
                // Passing null just clears the handles and leaves nothing to draw.
                this._handleLocations.Clear();
                if (locations != null)
                {
                    this._handleLocations.AddRange(locations);
                }
            }
        }

        public GrabHandleSettings Settings { get; set; }

        protected override void Draw(IDrawingContext drawingCtx)
        {
            drawingCtx.DrawGrabHandles(this.GetHandleLocations(), this.Settings);
        }

        protected PointF[] GetHandleLocations()
        {
            PointF[] result;
            lock (_handleLocationsLock)
            {
                // The copy is taken under the lock, so drawing works on a snapshot and does not
                // hold the lock.
                result = _handleLocations.ToArray();
            }
            return result;
        }
    }
}
