/*
 * Overlay that draws a polyline annotation's graphic in model-mapped coordinates and routes
 * interaction through the given selection controller. Only the annotation is checked for null; the
 * controller is stored as passed.
 */
using System;
using VelmeTro.Framework.DisplayEngine;
using VelmeTro.Framework.DisplayEngine.Overlays;

namespace VelmeTro.Framework.LiveAnnotation
{
    internal sealed class PolylineAnnotationOverlay : PolylineOverlay
    {
        public PolylineAnnotationOverlay(PolylineAnnotation annotation, PolylineSelectionController interactionController)
        {
            if (annotation == null) throw new ArgumentNullException("annotation");

            CoordinateSystem = CoordinateSystems.ModelMapped;
            Annotation = annotation;
            Graphic = annotation.Graphic;
            InteractionController = interactionController;
        }

        public PolylineAnnotation Annotation { get; set; }
    }
}
