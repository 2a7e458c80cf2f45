/*
 * Base for drawable shapes. The IDrawable members are implemented explicitly and forward to
 * protected overridables, so callers go through the interface while subclasses supply the drawing
 * and hit testing.
 */
using System;
using System.Drawing;
using VelmeTro.Framework.Geometry;

namespace VelmeTro.Framework.DisplayEngine.Drawing
{
    /// <summary>
    /// Common base for classes drawing graphics.
    /// </summary>
    public abstract class GraphicalEntity : IDrawable
    {
        void IDrawable.Draw(IDrawingContext drawingCtx)
        {
            // The null check happens once here, so no Draw override has to handle a null context.
            if (drawingCtx == null)
                throw new ArgumentNullException("drawingCtx");

            this.Draw(drawingCtx);
        }

        protected abstract void Draw(IDrawingContext drawingCtx);

        bool IDrawable.HitTest(PointF pt, float hitRadius, float sizeScaling)
        {
            return this.HitTest(pt, hitRadius, sizeScaling);
        }

        protected virtual bool HitTest(PointF pt, float hitRadius, float sizeScaling)
        {
            // By default a shape that does not override hit testing can never be hit.
            return false;
        }

        public virtual void SetLabelText(String text)
        {
        }

        /// <summary>
        /// Stores the current HitState of the Graphic.
        /// </summary>
        public HitState EditHitState { get; set; }

        public virtual double Length { get; set; }
    }
}
