/*
 * Overlay that places a DistanceLineGraphic in the Display coordinate system through the generic
 * graphical entity base, and whose ToString summarises the graphic's vertex count, thickness and
 * colour.
 */
using System.Windows.Forms;
using VelmeTro.Framework.DisplayEngine;
using VelmeTro.Framework.DisplayEngine.Drawing;

namespace VelmeTro.Framework.DisplayEngine.Overlays
{
  public class DistanceLineOverlay : GraphicalEntityOverlay<DistanceLineGraphic>
  {
    public DistanceLineOverlay()
      : base(CoordinateSystems.Display)
    { }

    public override string ToString()
    {
      return GetType().Name + "[Vertex count: " + Graphic.VertexCount + ", Thickness: " + Graphic.LineThickness + ", " + Graphic.LineColour.ToString() + "]";
    }
  }
}
