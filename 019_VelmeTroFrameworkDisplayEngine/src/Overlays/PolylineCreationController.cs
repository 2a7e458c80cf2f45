using System;

namespace VelmeTro.Framework.DisplayEngine.Overlays
{
    /// <summary>
    /// Provides a mechanism for dynamically creating and injecting new <see cref="PolylineOverlay" /> items into an
    /// <see cref="ImageOverlayViewer" />. Once attached, drawing can be initialised by calling
    /// <see cref="OverlayDrawingController{TOverlay}.BeginDrawing" />. The overlay is freed from the control by calling
    /// <see cref="OverlayDrawingController{TOverlay}.EndDrawing" />.
    /// <para>
    /// <example>
    ///     <code>
    ///         PolylineCreationController drawingController = new PolylineCreationController(MyViewer, PointwisePolylineDrawingBehaviour.Create);
    ///         drawingController.DrawingStarted += drawingController_DrawingStarted;
    ///         drawingController.DrawingComplete += drawingController_DrawingComplete;
    ///     
    ///         //to begin drawing
    ///         drawingController.BeginDrawing();
    ///     </code>
    /// </example>
    /// </para>
    /// </summary>
    public class PolylineCreationController : OverlayDrawingController<PolylineOverlay>
    {
        /// <summary>
        /// With PointwisePolylineDrawingBehaviour.Create as the factory, each left click adds a
        /// vertex and a right click finishes the line.
        /// </summary>
        public PolylineCreationController(ImageOverlayViewer viewer, Func<IOverlayItem, OverlayBehaviour> contextInitialiser)
            : base(viewer, contextInitialiser) { }
    }
}
