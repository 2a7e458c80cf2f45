using System;
using System.Collections.Generic;
using System.Drawing;
using VelmeTro.Framework.ExtensionMethods;
using VelmeTro.Framework.Geometry;
using VelmeTro.Framework.LinqEmulation;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using CustomVertex=Microsoft.DirectX.Direct3D.CustomVertex;
using Font = Microsoft.DirectX.Direct3D.Font;

namespace VelmeTro.Framework.DisplayEngine.Drawing
{
    /// <summary>
    /// This class provides a 2D drawing context based on DirectX.
    /// </summary>
    public class DxDrawingContext : IDrawingContext
    {
        #region constants
        
        private const int EndbarLength = 10;

        #endregion

        #region fields
      
        readonly Device _graphicsDevice;
        private CoordinateTransformContext _sizeTransform;
        readonly System.Drawing.Font _systemfont = new System.Drawing.Font("Verdana", 12.0f, FontStyle.Regular);
        
        #endregion

        #region ctors & initialisation
        /// <summary>
        /// Constructs a new drawing context with device as the current <see cref="Device"/>
        /// and its coordinate transformation initialized by the given <see cref="ICoordinateInfoProvider"/>
        /// that operates in the given <see cref="CoordinateSystems"/> as device coordinate system.
        /// </summary>
        /// <exception cref="ArgumentNullException">if one of the given parameters is <c>null</c></exception>
        public DxDrawingContext(Device graphicsDevice, ICoordinateInfoProvider coordInfo,
                                CoordinateSystems drawingCoords)
        {
            if (graphicsDevice == null) throw new ArgumentNullException("graphicsDevice");
            if (coordInfo == null) throw new ArgumentNullException("coordInfo");

            _graphicsDevice = graphicsDevice;
            // Overlay input arrives in the drawing coordinate system and is mapped into Logical
            // coordinates; every draw path that applies the render transform relies on this
            // mapping.
            RenderTransform = CoordinateTransformContext.FromCoordinateInfo(coordInfo, drawingCoords, CoordinateSystems.Logical);
            // Starts with a default size transform so size conversions never meet a null context
            // before a caller assigns one.
            SizeTransform = new CoordinateTransformContext();
        }
        #endregion

        #region System.Drawing.GDIPlus-specific methods

        /// <summary>
        /// Gets or sets the transformation context for drawing sizes
        /// </summary>
        /// <value>
        /// the transformation context for drawing sizes
        /// </value>
        public CoordinateTransformContext SizeTransform
        {
            get
            {
                return _sizeTransform;
            }
            set
            {
                // Assigning null resets to a default context rather than storing null, so
                // SizeTransform is never null.
                if (value == null)
                {
                    _sizeTransform = new CoordinateTransformContext();
                }
                else
                {
                    _sizeTransform = value;
                }
            }
        }

        #endregion

        #region IDrawingContext implementation

        /// <summary>
        /// Draws the specified rectangle, specifying a fill and a border color.
        /// </summary>
        public void DrawRectangle(System.Drawing.RectangleF rect, Color fillColour, Color borderColour, float borderThickness)
        {
            DrawRectangle(rect, fillColour, borderColour, borderThickness, true);
        }

        /// <summary>
        /// Fills the specified rectangle.
        /// </summary>
        public void FillRectangle(System.Drawing.RectangleF rect, Color fillColour)
        {
            FillRectangle(rect, fillColour, true);
        }

        /// <summary>
        /// Draws grab handles in the given locations.
        /// </summary>
        public void DrawGrabHandles(ICollection<PointF> handleLocations, 
                                    GrabHandleSettings settings)
        {
            if (handleLocations == null) throw new ArgumentNullException("handleLocations");

            // Copies the collection once so the rectangle calculation works on a fixed snapshot.
            PointF[] locations = handleLocations.ToArray();

            // convert that into a screen rectangle
            var handleSize = GrabHandleSizeToDrawingUnits(settings.Size);
            // Each handle is centred on its location and spans twice the handle size, because the
            // size is subtracted and added on both sides.
            var gr = CalculateGrabHandleRects(locations, handleSize);

            foreach (var rect in gr)
            {
                DrawRectangle(rect, settings.FillColour, settings.BorderColour, settings.BorderThickness);
            }
        }

        /// <summary>
        /// Draws a line formed by connecting the <paramref name="vertices"/> using the specified
        /// <paramref name="lineColour"/> and <paramref name="lineThickness"/>.
        /// </summary>
        /// <param name="vertices">the vertices to connect by a line</param>
        /// <param name="lineColour">The color to use to stroke the line.</param>
        /// <param name="lineThickness">The thickness of the line.</param>
        public void DrawPolyline(IList<PointF> vertices, Color lineColour, float lineThickness)
        {
            DrawPolyline(vertices, lineColour, lineThickness, false);
        }

        /// <summary>
        /// Draws <paramref name="vertices"/> connected by a polyline. 
        /// </summary>
        /// <param name="vertices">the vertices to connect by a polyline</param>
        /// <param name="lineColour">colour to draw with</param>
        /// <param name="lineThickness">thickness of lines</param>
        /// <param name="isClosed">
        /// whether the resulting polyline should be closed,
        /// i.e. whether the last vertex is to be connected to the first by a line
        /// </param>
        public void DrawPolyline(IList<PointF> vertices, Color lineColour, float lineThickness, bool isClosed)
        {
            DrawPolyline(vertices, lineColour, lineThickness, isClosed, true);
        }
        #endregion

        #region private members

        private void FillRectangle(System.Drawing.RectangleF rect, Color fillColour, bool applyRenderTransform)
        {
            if (applyRenderTransform)
            {
                rect = RenderTransform.Transform(rect);
            }

            var fillColArgb = fillColour.ToArgb();

            var vertices = DxRenderingUtilities.CalculateTransformedTriangleList(rect);

            var cv = new CustomVertex.TransformedColored[]
            {
                new CustomVertex.TransformedColored(vertices[0], fillColArgb),
                new CustomVertex.TransformedColored(vertices[1], fillColArgb),
                new CustomVertex.TransformedColored(vertices[2], fillColArgb),
                new CustomVertex.TransformedColored(vertices[3], fillColArgb),
                new CustomVertex.TransformedColored(vertices[4], fillColArgb),
                new CustomVertex.TransformedColored(vertices[5], fillColArgb)
            };

            GraphicsDevice.VertexFormat = VertexFormats.Diffuse | VertexFormats.Transformed;
            GraphicsDevice.RenderState.CullMode = Cull.None;
            GraphicsDevice.DrawUserPrimitives(PrimitiveType.TriangleList, 2, cv);
        }

        private void DrawRectangle(System.Drawing.RectangleF rect, Color fillColour, Color borderColour, float borderThickness, bool applyRenderTransform)
        {
            // A colour with zero alpha counts as "not drawn", so a fully transparent fill or
            // border skips that part entirely.
            bool fill = fillColour.A > 0;
            // A border needs both a visible colour and a positive thickness; a thickness of zero
            // or less turns it off.
            bool border = borderColour.A > 0 && borderThickness > 0;

            if (fill && border)
            {
                if (applyRenderTransform)
                {
                    rect = RenderTransform.Transform(rect);
                    // The thickness is converted and rounded only when the rectangle itself was
                    // transformed, so a caller passing render-space values keeps its thickness
                    // unchanged.
                    borderThickness = (float)Math.Round(LineThicknessToRenderUnits(borderThickness));
                }

                // The inner rectangle is shrunk by the border thickness on each side; for example,
                // a 100 by 40 rect with border 3 gives a 94 by 34 inner rect.
                var rectInner = System.Drawing.RectangleF.Inflate(rect, -borderThickness, -borderThickness);

                // The helper gets the outer and inner rects together and returns twelve vertices;
                // the first six (outer) take the border colour and the last six (inner) the fill
                // colour below, drawn on top.
                var vertices = DxRenderingUtilities.CalculateTransformedTriangleList(new[] { rect, rectInner });

                var fillColArgb = fillColour.ToArgb();
                var borderColArgb = borderColour.ToArgb();

                var cv = new CustomVertex.TransformedColored[]
                {
                    // border, draw outer rect
                    new CustomVertex.TransformedColored(vertices[0], borderColArgb),
                    new CustomVertex.TransformedColored(vertices[1], borderColArgb),
                    new CustomVertex.TransformedColored(vertices[2], borderColArgb),
                    new CustomVertex.TransformedColored(vertices[3], borderColArgb),
                    new CustomVertex.TransformedColored(vertices[4], borderColArgb),
                    new CustomVertex.TransformedColored(vertices[5], borderColArgb),
                    // fill, draw inner rect
                    new CustomVertex.TransformedColored(vertices[6], fillColArgb),
                    new CustomVertex.TransformedColored(vertices[7], fillColArgb),
                    new CustomVertex.TransformedColored(vertices[8], fillColArgb),
                    new CustomVertex.TransformedColored(vertices[9], fillColArgb),
                    new CustomVertex.TransformedColored(vertices[10], fillColArgb),
                    new CustomVertex.TransformedColored(vertices[11], fillColArgb)
                };

                GraphicsDevice.VertexFormat = VertexFormats.Diffuse | VertexFormats.Transformed;
                GraphicsDevice.RenderState.CullMode = Cull.None;
                // Four triangles are drawn from twelve vertices, which is two per rectangle.
                GraphicsDevice.DrawUserPrimitives(PrimitiveType.TriangleList, 4, cv);
            }
            else if (border)
            {
                // With a border and no fill, only the outline is stroked as a closed polyline, so
                // the interior stays untouched.
                DrawPolyline(rect.GetVertices(), borderColour, borderThickness, true, applyRenderTransform);
            }
            else if (fill)
            {
                FillRectangle(rect, fillColour, applyRenderTransform);
            }
        }

        #endregion

        public void DrawDistanceLine(IList<PointF> vertices, Color lineColor, float lineThickness, bool drawEndBars)
        {
            if (vertices == null) throw new ArgumentNullException("vertices");

            // End bars are drawn before the line itself, so the line is painted on top of them.
            if (drawEndBars)
            {
                DrawEndBars(vertices, lineColor, lineThickness);
            }
            DrawPolyline(vertices, lineColor, lineThickness);
        }

        public void DrawDistanceLine(IList<PointF> vertices, Color lineColor, float lineThickness)
        {
            DrawDistanceLine(vertices, lineColor, lineThickness, true);
        }

        /// <summary>
        /// Draws the specified <paramref name="text"/> as a label on the 2D context.
        /// </summary>
        /// <param name="center">the center position of the label</param>
        /// <param name="text">the label text</param>
        /// <param name="vertices">the vertex array describing the object that the label refers to</param>
        public void DrawLabel(PointF[] vertices, PointF center, string text)
        {
            // A null or empty label still shows a visible placeholder, so the label box never
            // collapses to nothing.
            if ((text == null) || (text == String.Empty))
            {
                text = "####";
            }

            PointF positionCenter = RenderTransform.Transform(center);

            var x = (int)positionCenter.X;
            // The anchor is lifted by EndbarLength pixels so the label sits clear of the end bars
            // drawn at the same point.
            var y = (int)positionCenter.Y - EndbarLength;

            // Calculate the size of the string
            using (var fnt = new Font(GraphicsDevice, _systemfont))
            {
                var size = fnt.MeasureString(null, text, DrawTextFormat.Center | DrawTextFormat.VerticalCenter, Color.Empty);

                // adjust the position, ensuring the entire string would stay within the visible area
                var curX = x - size.Width / 2;
                // If centring would push the label past the left edge, it starts at the anchor
                // instead. Only the left edge is checked.
                if (curX < 0)
                {
                    curX = x;
                }

                var curY = y - size.Height;
                // If the label would go above the top edge, it is moved below the anchor, skipping
                // past the end-bar length.
                if (curY < 0)
                {
                    curY = y + size.Height + EndbarLength;
                }

                // The background box is already in screen units, so the render transform is turned
                // off. It is widened by 2 pixels on each side around the text.
                DrawRectangle(new System.Drawing.RectangleF(curX - 2, curY, size.Width + 4, size.Height), Color.Black, Color.Black, 1, false);
                fnt.DrawText(null, text, curX, curY, Color.White);
            }
        }
        
        private void DrawEndBars(IEnumerable<PointF> originalVertices, Color lineColor, float lineThickness)
        {
            // The vertices are copied so the in-place transform does not change the caller's list.
            // Only the first two points are used and at least two are required.
            var vertices = new List<PointF>(originalVertices.ToArray());
            RenderTransform.Transform(vertices);

            var start = new DxPoint(vertices[0]);
            var end = new DxPoint(vertices[1]);

            // Bar direction is the unit perpendicular to start-to-end, scaled to EndbarLength.
            // Each bar then spans twice that length, centred on its end point. If start equals
            // end, the normalisation divides by zero.
            var line = (end - start).GetPerpendicular().Normalize()*EndbarLength;

            var renderThickness = LineThicknessToRenderUnits(lineThickness);

            DrawLine((start - line).Value, (start + line).Value, lineColor, renderThickness);
            DrawLine((end - line).Value, (end + line).Value, lineColor, renderThickness);
        }

        private void DrawLine(PointF start, PointF end, Color lineColour, float lineThickness)
        {
            var vertices = new List<PointF> { start, end };
            // Thickness is rounded to whole pixels, and anything at or below zero is raised to 1
            // so the line always stays visible.
            lineThickness = (float)Math.Round(lineThickness);
            if (lineThickness <= 0)
            {
                lineThickness = 1;
            }

            var linePositions = DxRenderingUtilities.CalculateLineStrip(vertices);

            if (linePositions.Length < 2)
            {
                // nothing could be drawn    
                return;
            }

            using (var line = new Line(GraphicsDevice))
            {
                line.Width = lineThickness;
                line.Antialias = true;
                line.Begin();
                line.Draw(linePositions, lineColour);
                line.End();
            }
        }

        private void DrawPolyline(IList<PointF> vertices, Color lineColour, float lineThickness, bool isClosed, bool applyRenderTransform)
        {
            if (vertices == null) throw new ArgumentNullException("vertices");

            if (applyRenderTransform)
            {
                // The vertices are copied so the in-place transform does not change the caller's list.
                vertices = vertices.ToArray();
                RenderTransform.Transform(vertices);
                lineThickness = LineThicknessToRenderUnits(lineThickness);
            }
            lineThickness = (float)Math.Round(lineThickness);

            if (lineThickness <= 0)
            {
                lineThickness = 1;
            }

            var linePositions = isClosed
                ? DxRenderingUtilities.CalculateClosedLineStrip(vertices)
                : DxRenderingUtilities.CalculateLineStrip(vertices);

            // A strip with fewer than two positions has no segment to draw.
            if (linePositions.Length < 2)
            {
                // nothing could be drawn
                return;
            }

            using (var line = new Line(GraphicsDevice))
            {
                // now draw the thing
                line.Width = lineThickness;
                line.Antialias = true;
                line.Begin();
                line.Draw(linePositions, lineColour);
                line.End();
            }
        }

        /// <summary>
        /// Returns an array of rectangles - one for every location passed in, using the
        /// specified <paramref name="handleSize"/>.
        /// </summary>
        /// <param name="locations">coordinates in drawing units</param>
        /// <param name="handleSize">size in drawing units</param>
        /// <returns>an array of rectangles - one for every location passed in, using the
        /// specified <paramref name="handleSize"/></returns>
        private static System.Drawing.RectangleF[] CalculateGrabHandleRects(ICollection<PointF> locations, SizeF handleSize)
        {
            var rects = new System.Drawing.RectangleF[locations.Count];

            var i = 0;
            foreach (var point in locations)
            {
                rects[i] = System.Drawing.RectangleF.FromLTRB(point.X - handleSize.Width, point.Y - handleSize.Height,
                                       point.X + handleSize.Width, point.Y + handleSize.Height);
                i++;
            }
            return rects;
        }

        /// <summary>
        /// Converts the given value from drawing units to render-space units by applying the
        /// <see cref="SizeTransform"/> and the <see cref="RenderTransform"/>.
        /// </summary>
        private float LineThicknessToRenderUnits(float value)
        {
            // The thickness is placed on both axes before mapping. The result is the length of the
            // mapped diagonal, so a uniform scale s turns value v into about v·s·√2.
            var size = VectorF.Create(1, 1, value);

            var renderUnits = VectorF.FromSize(RenderTransform.Transform(SizeTransform.Transform((SizeF)size)));
            return renderUnits.Length;
        }

        /// <summary>
        /// Converts the given <paramref name="size"/> from grab handle settings size space to
        /// drawing units using this device's <see cref="SizeTransform"/>.
        /// </summary>
        private SizeF GrabHandleSizeToDrawingUnits(float size)
        {
            // The grab handle size is used for both width and height, so handles stay square
            // before any non-uniform transform.
            return SizeTransform.Transform(new SizeF(size, size));
        }

        /// <summary>
        /// This device's transformation context from drawing to rendering units.
        /// </summary>
        private CoordinateTransformContext RenderTransform { get; set; }

        /// <summary>
        /// Gets the <seealso cref="Device"/>.
        /// </summary>
        /// <returns>The <see cref="Device"/></returns>
        private Device GraphicsDevice
        {
            get { return _graphicsDevice; }
        }
    }
}
