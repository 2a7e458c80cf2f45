/*
 * Polyline shape with a vertex list, a colour and a line thickness. Every access to the list goes
 * through one lock and readers take copies, so a render on one thread can draw while another
 * thread edits the vertices. HitTest checks the point against each vertex and each segment, and
 * widens the segment tolerance by half the scaled line thickness.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using VelmeTro.Framework.Geometry;

namespace VelmeTro.Framework.DisplayEngine.Drawing
{
    public class PolylineGraphic : GraphicalEntity
    {
        private readonly List<PointF> _vertices = new List<PointF>();
        private readonly object _verticesLock = new object();
        /// <summary>
        /// The LineThickness setter keeps this value above zero; it starts at one.
        /// </summary>
        private float _lineThickness = 1.0f;

        public PolylineGraphic()
        {
            this.LineColour = Color.White;
        }

        public void SetVertices(PointF[] vertices)
        {
            lock (_verticesLock)
            {
                this._vertices.Clear();
                if (vertices != null)
                {
                    this._vertices.AddRange(vertices);
                }
            }
        }

        public PointF[] GetVertices()
        {
            PointF[] result;
            lock (_verticesLock)
            {
                result = this._vertices.ToArray();
            }
            return result;
        }

        public void AddVertex(PointF vertex)
        {
            lock (_verticesLock)
            {
                this._vertices.Add(vertex);
            }
        }

        public void RemoveVertex(int index)
        {
            lock (_verticesLock)
            {
                // Unlike GetVertex, this does no range check of its own, so a bad index throws
                // from List.RemoveAt.
                this._vertices.RemoveAt(index);
            }
        }

        public PointF GetVertex(int index)
        {
            PointF result;
            lock (_verticesLock)
            {
                if (index < 0 || index >= this._vertices.Count)
                {
                    throw new ArgumentOutOfRangeException("index", index, "Index out of range.");
                }
                result = this._vertices[index];
            }
            return result;
        }

        public int VertexCount
        {
            get
            {
                int count;
                lock (_verticesLock)
                {
                    count = _vertices.Count;
                }
                return count;
            }
        }

        public Color LineColour { get; set; }

        public float LineThickness
        {
            get
            {
                return _lineThickness;
            }
            set
            {
                if (value <= 0.0f)
                {
                    throw new ArgumentOutOfRangeException("value", value, "Line thickness must be greater than zero.");
                }
                this._lineThickness = value;
            }
        }

        protected override bool HitTest(PointF pt, float hitRadius, float sizeScaling)
        {
            // Half the drawn line width, scaled for the view, is added to the tolerance for the
            // inside of a segment but not for the endpoint checks.
            float hitRadiusScaled = 0.5f * this.LineThickness * sizeScaling;
            PointF[] vertices = this.GetVertices();
            // The loop starts at 1, so each pass tests the segment from vertex i-1 to vertex i.
            // With fewer than two vertices there is no segment and the test always misses.
            for (int i = 1; i < vertices.Length; i++)
            {
                if (VectorF.Distance(vertices[i - 1], pt).Length <= hitRadius)
                {
                    return true;
                }
                if (VectorF.Distance(vertices[i], pt).Length <= hitRadius)
                {
                    return true;
                }

                VectorF segmentVector = VectorF.Distance(vertices[i - 1], vertices[i]);
                VectorF ptVector = VectorF.Distance(vertices[i - 1], pt);

                // Signed projection of the point onto the segment direction, which is the distance
                // along the segment from its start vertex.
                float ptSemiProj = ptVector.Dot(segmentVector) / segmentVector.Length;
                // The projection must fall on the segment, with up to hitRadius allowed past
                // either end. Example: for the segment (0,0)-(10,0) and the point (5,2), the
                // projection is 5, which lies inside [-r, 10+r].
                if (ptSemiProj >= -hitRadius && ptSemiProj <= segmentVector.Length + hitRadius)
                {
                    // Perpendicular distance by Pythagoras. In the example this is sqrt(29 - 25) =
                    // 2; with hitRadius 1, thickness 2 and scaling 1, the limit is 1 + 1 = 2, so
                    // the point hits.
                    float ptDist = (float)Math.Sqrt(ptVector.Length * ptVector.Length - ptSemiProj * ptSemiProj);
                    if (ptDist <= hitRadius + hitRadiusScaled)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        protected override void Draw(IDrawingContext drawingCtx)
        {
            // An empty polyline draws nothing. The count check and the copy take the lock
            // separately, so the copied vertices can differ from the count just read.
            if (this.VertexCount > 0)
            {
                PointF[] vertices = this.GetVertices();
                drawingCtx.DrawPolyline(vertices, this.LineColour, this.LineThickness);
            }
        }
    }
}
