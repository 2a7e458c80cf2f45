using System.Collections.Generic;
using System.Drawing;

namespace VelmeTro.Framework.DisplayEngine.Drawing
{
    /// <summary>
    /// Interface for a drawing context that supports hardware acceleration when using Direct3D
    /// </summary>
    public interface IDrawingContext
    {
        /// <summary>
        /// Draws a frame around a rectangle with the specified border properties
        /// </summary>
        /// <param name="rect">Rectangle where border should be drawn</param>
        /// <param name="fillColour">Colour for rectangle fill</param>
        /// <param name="borderColour">Colour for rectangle border</param>
        /// <param name="borderThickness">Line thickness for border frame</param>
        void DrawRectangle(RectangleF rect, Color fillColour, Color borderColour, float borderThickness);
        
        /// <summary>
        /// Draws a rectangle with the specified fill colour
        /// </summary>
        /// <param name="rect">Rectangle to be drawn</param>
        /// <param name="fillColour">Colour of the rectangle</param>
        void FillRectangle(RectangleF rect, Color fillColour);

        /// <summary>
        /// Draws a sequence of grab handles with the specified settings
        /// </summary>
        /// <param name="handleLocations">Enumeration of the centre point locations of the grab handles</param>
        /// <param name="handleSettings">Current grab handle style</param>
        void DrawGrabHandles(ICollection<PointF> handleLocations, GrabHandleSettings handleSettings);

        /// <summary>
        /// Draws a set of line segments with the supplied vertex coordinates
        /// </summary>
        /// <param name="vertices">An array of points containing the vertices that make up the polyline</param>
        /// <param name="lineColour">The line segment colour</param>
        /// <param name="lineThickness">Thickness of the line</param>
        void DrawPolyline(IList<PointF> vertices, Color lineColour, float lineThickness);

        /// <summary>
        /// Draws a set of line segments with the supplied vertex coordinates
        /// </summary>
        /// <param name="vertices">An array of points containing the vertices that make up the polyline</param>
        /// <param name="lineColour">The line segment colour</param>
        /// <param name="lineThickness">Thickness of the line</param>
        /// <param name="isClosed">is poly line closed (first and last point are joined)</param>
        void DrawPolyline(IList<PointF> vertices, Color lineColour, float lineThickness, bool isClosed);

        /// <summary>
        /// Draws a set of line segments with the supplied vertex coordinates
        /// </summary>
        /// <param name="vertices">An array of points containing the vertices that make up the polyline</param>
        /// <param name="lineColor">The line segment colour</param>
        /// <param name="lineThickness">Thickness of the line</param>
        void DrawDistanceLine(IList<PointF> vertices, Color lineColor, float lineThickness);

        /// <summary>
        /// Draws a text label with the supplied vertex coordinates
        /// </summary>
        /// <param name="vertices">An array of points containing the vertices that make up the Roi item</param>
        /// <param name="center">The center of the Roi item</param>
        /// <param name="text">the label text</param>
        void DrawLabel(PointF[] vertices, PointF center, string text);
    }
}
