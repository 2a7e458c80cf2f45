/*
 * Overlay that presents a distance-line annotation: it draws the annotation's graphic in
 * model-mapped coordinates and hands user interaction to the given selection controller. Both
 * arguments are required, and the vertex count is read from the graphic on each call, so it
 * follows changes to the line.
 */
using System;
using VelmeTro.Framework.DisplayEngine;
using VelmeTro.Framework.DisplayEngine.Overlays;

namespace VelmeTro.Framework.LiveAnnotation
{
    internal sealed class DistanceLineAnnotationOverlay : DistanceLineOverlay
    {
        public DistanceLineAnnotationOverlay(DistanceLineAnnotation annotation, DistanceLineSelectionController interactionController)
        {
            if (annotation == null) throw new ArgumentNullException("annotation");
            if (interactionController == null) throw new ArgumentNullException("interactionController");

            CoordinateSystem = CoordinateSystems.ModelMapped;
            Annotation = annotation;
            Graphic = annotation.Graphic;
            InteractionController = interactionController;
        }

        public DistanceLineAnnotation Annotation { get; set; }

        public override Int32 VertexCount { get { return Graphic.VertexCount; } }
    }
}
