using System;
using System.Collections.Generic;
using System.Drawing;
using VelmeTro.Framework.LinqEmulation;

namespace VelmeTro.Framework.DisplayEngine.Drawing
{
	/// <summary>
	/// Implementation of the IDrawingContext interface using GDI+.
	/// </summary>
	public class GdiPlusDrawingContext : IDrawingContext
	{
		/// <summary>
		/// Multiplies the requested line thickness before it is transformed to device units.
		/// </summary>
		private float _lineScaling;

		/// <summary>
		/// Initializes a new GDI+ drawing context.
		/// </summary>
		/// <param name="graphics">Graphics object for drawing.</param>
		/// <param name="renderTransform">The transformation to be applied to coordinates before drawing.</param>
		/// <param name="lineScaling">Scales the line thickness (the factor of the total lenght of the line).</param>
		/// <exception cref="ArgumentNullException"><c>graphics</c> or <c>renderTransform</c> is <c>null</c>.</exception>
		public GdiPlusDrawingContext(Graphics graphics, CoordinateTransformContext renderTransform, float lineScaling)
		{
			if (graphics == null)
			{
				throw new ArgumentNullException("graphics");
			}

			if (renderTransform == null)
			{
				throw new ArgumentNullException("renderTransform");
			}

			// Zero or negative scaling is rejected so that drawn thickness cannot collapse or
			// invert.
			if (lineScaling <= 0)
			{
				throw new ArgumentOutOfRangeException("lineScaling", lineScaling, "Line scaling must be greater than zero.");
			}

			_lineScaling = lineScaling;

			Graphics = graphics;
			RenderTransform = renderTransform;
		}

		/// <summary>
		/// Draws a rectangle. Not supported by this drawing context.
		/// </summary>
		/// <param name="rect">The rectangle to be drawn in absolut logical coordinates.</param>
		/// <param name="fillColour">The fill colour of the rectangle, or <c>Transparent</c> if rectangle should not be filled.</param>
		/// <param name="borderColour">The border colour of the rectangle, or <c>Transparent</c> if rectangle should have no border.</param>
		/// <param name="borderThickness">Border thickness in pixels.</param>
		public void DrawRectangle(RectangleF rect, Color fillColour, Color borderColour, float borderThickness)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Fills a rectangle. Not supported by this drawing context.
		/// </summary>
		/// <param name="rect">The rectangle to be filled in absolut logical coordinates.</param>
		/// <param name="fillColour">The fill colour of the rectangle.</param>
		public void FillRectangle(RectangleF rect, Color fillColour)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Draws grab handles. Not supported by this drawing context.
		/// </summary>
		/// <param name="handleLocations">The centerpoints of the handles in absolute logical coordinates.</param>
		/// <param name="handleSettings">Settings for the appearance of the handles.</param>
		/// <exception cref="ArgumentNullException"><c>handleLocations</c> is <c>null</c>.</exception>
		public void DrawGrabHandles(ICollection<PointF> handleLocations, GrabHandleSettings handleSettings)
		{
			if (handleLocations == null)
			{
				throw new ArgumentNullException("handleLocations");
			}

			throw new NotSupportedException();
		}

		/// <summary>
		/// Draws a polyline in absolute logical coordinates.
		/// </summary>
		/// <param name="vertices">Coordinates of the vertices of the specified polyline in absolute logical coordinates.</param>
		/// <param name="lineColour">Colour of the pen.</param>
		/// <param name="lineThickness">Thickness of the pen in display pixels.</param>
		/// <exception cref="ArgumentNullException"><c>vertices</c> is <c>null</c>.</exception>
		public void DrawPolyline(IList<PointF> vertices, Color lineColour, float lineThickness)
		{
			DrawPolyline(vertices, lineColour, lineThickness, false);
		}

		/// <summary>
		/// Draws a polyline in absolute logical coordinates.
		/// </summary>
		/// <param name="vertices">Coordinates of the vertices of the specified polyline in absolute logical coordinates.</param>
		/// <param name="lineColour">Colour of the pen.</param>
		/// <param name="lineThickness">Thickness of the pen in display pixels.</param>
		/// <param name="isClosed">Whether the drawn path is closed (ending point connected with starting point) or not.</param>
		/// <exception cref="ArgumentNullException"><c>vertices</c> is <c>null</c>.</exception>
		public void DrawPolyline(IList<PointF> vertices, Color lineColour, float lineThickness, bool isClosed)
		{
			if (vertices == null)
			{
				throw new ArgumentNullException("vertices");
			}

			// The points are copied so the transform does not change the caller's vertices.
			PointF[] points = vertices.ToArray();
			RenderTransform.Transform(points);

			// Thickness is converted to device units and rounded to a whole number of pixels. For
			// example, 1.4 rounds to 1 and 2.5 rounds to 2.
			lineThickness = (float)Math.Round(RenderTransform.Transform(lineThickness * _lineScaling));

			// Ensure minimum line thickness of one device pixel. Antialiasing is disabled with lines below this
			// width, and as a result the lines do not appear to be correctly scaled.
			if (lineThickness < 1)
			{
				lineThickness = 1;
			}

			// The pen is not disposed here, so each call allocates a GDI+ pen.
			var pen = new Pen(lineColour, lineThickness);

			Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

			for (int i = 1; i < points.Length; i++)
			{
				Graphics.DrawLine(pen, points[i - 1], points[i]);
			}
			
			// A single point draws nothing from the loop, and closing it draws a zero-length line.
			if (isClosed && points.Length > 0)
			{
				Graphics.DrawLine(pen, points[0], points[points.Length - 1]);
			}
		}

		/// <summary>
		/// Draws a Distance Line in absolute logical coordinates. Not supported by this drawing context.
		/// </summary>
		/// <param name="vertices">Coordinates of the vertices of the specified polyline in absolute logical coordinates.</param>
		/// <param name="lineColor">Colour of the pen.</param>
		/// <param name="lineThickness">Thickness of the pen in display pixels.</param>
		public void DrawDistanceLine(IList<PointF> vertices, Color lineColor, float lineThickness)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Draws a label. Not supported by this drawing context.
		/// </summary>
		/// <param name="vertices">The given vertices of the containing shape. Y-axis must point down.</param>
		/// <param name="center">The documented coordinates of the centerpoint of the containing shape.</param>
		/// <param name="text">The given text.</param>
		public void DrawLabel(PointF[] vertices, PointF center, string text)
		{
			throw new NotSupportedException();
		}

		private Graphics Graphics
		{
			get;
			set;
		}

		private CoordinateTransformContext RenderTransform
		{
			get;
			set;
		}
	}
}
