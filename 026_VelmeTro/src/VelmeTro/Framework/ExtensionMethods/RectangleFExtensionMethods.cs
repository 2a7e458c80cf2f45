using System.Drawing;

namespace VelmeTro.Framework.ExtensionMethods
{
    /// <summary>
    /// Extension methods for RectangleF
    /// </summary>
    public static class RectangleFExtensionMethods
    {
        /// <summary>
        /// Gets the four vertices of the rectangle in clockwise direction starting with top-left.
        /// </summary>
        /// <param name="rect">The rectangle.</param>
        /// <returns>
        /// The vertices of the rectangle.
        /// </returns>
        public static PointF[] GetVertices(this RectangleF rect)
        {
            // The order is top-left, top-right, bottom-right, bottom-left, which is clockwise with
            // Y growing downward. Example: (0, 0, 2, 1) gives (0,0), (2,0), (2,1), (0,1).
            PointF[] vertices = new PointF[4];
            vertices[0] = new PointF(rect.Left, rect.Top);
            vertices[1] = new PointF(rect.Right, rect.Top);
            vertices[2] = new PointF(rect.Right, rect.Bottom);
            vertices[3] = new PointF(rect.Left, rect.Bottom);
            return vertices;
        }
    }
}
