/*
 * Polyline overlay drawn in display coordinates, reading its vertex count from the graphic.
 */
using VelmeTro.Framework.DisplayEngine.Drawing;

namespace VelmeTro.Framework.DisplayEngine.Overlays
{
    /// <summary>
    /// An overlay that represents a polyline
    /// </summary>
    public class PolylineOverlay : GraphicalEntityOverlay<PolylineGraphic>
    {
        public PolylineOverlay() : base(CoordinateSystems.Display) { }

        /// <summary>
        /// Only the getter is overridden, so setting VertexCount still uses the base auto-property
        /// and leaves the graphic unchanged.
        /// </summary>
        public override int VertexCount
        {
            get { return Graphic.VertexCount; }
        }

        public override string ToString()
        {
            return string.Format("{0}[Vertex count: {1}, Thickness: {2}, {3}]",
                GetType().Name, Graphic.VertexCount, Graphic.LineThickness, Graphic.LineColour);
        }
    }
}
