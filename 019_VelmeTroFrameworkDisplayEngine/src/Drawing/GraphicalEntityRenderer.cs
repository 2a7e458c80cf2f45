/*
 * Display item that draws one GraphicalEntity during the engine's render pass. On each render it
 * builds a fresh DxDrawingContext for the renderer's DrawingCoords. It attaches a size transform
 * to that context and passes it to the graphic's Draw through IDrawable.
 */
using System;

namespace VelmeTro.Framework.DisplayEngine.Drawing
{
    /// <summary>
    /// Class for rendering GraphicalEntity objects in a DisplayEngine instance.
    /// </summary>
    public class GraphicalEntityRenderer<T> : DisplayItem where T : GraphicalEntity
    {
        private T _graphic;

        public GraphicalEntityRenderer(T graphic)
        {
            if (graphic == null)
                throw new ArgumentNullException("graphic");

            this.Graphic = graphic;
            // Drawing starts in display coordinates. Callers can assign another coordinate system
            // later.
            this.DrawingCoords = CoordinateSystems.Display;
        }

        /// <summary>
        /// When this callback is set, it replaces the default size transform, so sizes can be
        /// scaled between different coordinate systems.
        /// </summary>
        public TransformCallback SizeScalingProvider { get; set; }

        /// <summary>
        /// Gets or sets the graphical entity that is drawn by this renderer.
        /// </summary>
        public T Graphic
        {
            get
            {
                return this._graphic;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");

                this._graphic = value;
            }
        }

        public CoordinateSystems DrawingCoords { get; set; }

        public virtual CoordinateTransformContext GetSizeTransform(ICoordinateInfoProvider coordInfo)
        {
            if (this.SizeScalingProvider != null)
            {
                return this.SizeScalingProvider(coordInfo);
            }

            // Without a provider, the size transform goes from DrawingCoords to the same system.
            return CoordinateTransformContext.FromCoordinateInfo(coordInfo, this.DrawingCoords, this.DrawingCoords);
        }

        protected override void OnRender(RenderEventArgs e)
        {
            IDrawingContext drawingCtx = this.GetDrawingContext(e);
            // A derived GetDrawingContext that returns null turns this render into a no-op.
            if (drawingCtx != null)
            {
                ((IDrawable)this.Graphic).Draw(drawingCtx);
            }
        }

        protected virtual IDrawingContext GetDrawingContext(RenderEventArgs e)
        {
            return new DxDrawingContext(e.GraphicsDevice, e.CoordinateInfo, this.DrawingCoords)
                    { SizeTransform = this.GetSizeTransform(e.CoordinateInfo) };
        }
    }
}
