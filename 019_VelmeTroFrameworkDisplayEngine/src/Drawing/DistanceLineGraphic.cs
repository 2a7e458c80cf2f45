using System;
using System.Collections.Generic;
using System.Drawing;
using VelmeTro.Framework.Geometry;

namespace VelmeTro.Framework.DisplayEngine.Drawing
{
	/// <summary>
	/// A distance line with a label.
	/// </summary>
	public class DistanceLineGraphic : GraphicalEntity
	{
		/// <summary>
		/// The vertex list is shared between threads, so every access goes through _verticesLock.
		/// </summary>
		private readonly List<PointF> _vertices;
		private float _lineThickness;
		private readonly object _verticesLock = new object();
		private string _labelText = string.Empty;

		/// <summary>
		/// Initializes a new empty distance line.
		/// </summary>
		public DistanceLineGraphic()
		{
			LineColour = Color.Yellow;
			LineThickness = 1;

			_vertices = new List<PointF>();
		}

		/// <summary>
		/// Sets the vertices of the polyline.
		/// </summary>
		/// <param name="vertices">The wanted vertices or <c>null</c> to clear the polyline.</param>
		public void SetVertices(PointF[] vertices)
		{
			lock (_verticesLock)
			{
				_vertices.Clear();
				if (vertices != null)
				{
					// The input array is copied, so later changes by the caller do not affect the
					// line.
					_vertices.AddRange(vertices);
				}
			}
		}

		/// <summary>
		/// Gets the vertices of the polyline.
		/// </summary>
		/// <returns>Vertices of the polyline.</returns>
		public PointF[] GetVertices()
		{
			PointF[] vertices;
			lock (_verticesLock)
			{
				// A snapshot is returned so callers can iterate without holding the lock.
				vertices = _vertices.ToArray();
			}
			return vertices;
		}

		/// <summary>
		/// Adds a vertex at the end of the polyline.
		/// </summary>
		/// <param name="vertex">The wanted vertex.</param>
		public void AddVertex(PointF vertex)
		{
			lock (_verticesLock)
			{
				_vertices.Add(vertex);
			}
		}

		/// <summary>
		/// Removes a vertex at the specified index.
		/// </summary>
		/// <param name="index">Index of the wanted vertex.</param>
		/// <exception cref="System.ArgumentOutOfRangeException"><c>index</c> is out of range.</exception>
		public void RemoveVertex(int index)
		{
			lock (_verticesLock)
			{
				_vertices.RemoveAt(index);
			}
		}

		/// <summary>
		/// Gets a vertex of the polyline.
		/// </summary>
		/// <param name="index">Index of the wanted vertex.</param>
		/// <returns>The wanted vertex.</returns>
		/// <exception cref="System.ArgumentOutOfRangeException"><c>index</c> is out of range.</exception>
		public PointF GetVertex(int index)
		{
			PointF vertex;
			lock (_verticesLock)
			{
				if (index < 0 || index >= _vertices.Count)
				{
					throw new ArgumentOutOfRangeException("index", index, "Index out of range.");
				}
				vertex = _vertices[index];
			}
			return vertex;
		}

		/// <summary>
		/// Gets the number of vertices in the polyline.
		/// </summary>
		/// <value>Number of vertices in the polyline.</value>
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

		/// <summary>
		/// Sets the value of a vertex at the specified index.
		/// </summary>
		/// <param name="index">Index of the vertex, the value of which should be set.</param>
		/// <param name="value">The new value for the specified vertex.</param>
		public void SetVertexValueAt(int index, PointF value)
		{
			lock (_verticesLock)
			{
				// Make sure that index does not go over the count.
				if (_vertices.Count > index)
				{
					_vertices[index] = value;
				}
			}
		}

		/// <summary>
		/// Line colour.
		/// </summary>
		public Color LineColour
		{
			get;
			set;
		}
		
		/// <summary>
		/// Line thickness in device independent units. Must be greater than zero, default is 1.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException"><c>value</c> is not greater than zero.</exception>
		public float LineThickness
		{
			get { return _lineThickness; }
			set
			{
				if (value <= 0)
				{
					throw new ArgumentOutOfRangeException("value", value, "Line thickness must be greater than zero.");
				}
				_lineThickness = value;
			}
		}

		/// <summary>
		/// Tells whether the given point is on the polyline (line hit test).
		/// </summary>
		/// <param name="pt">The tested point.</param>
		/// <param name="hitRadius">The required distance between point and the polyline where it is still considered to be that close  that it is a hit.</param>
		/// <param name="sizeScaling">Size scaling factor to be applied to object so that size units don't appear zoomed with content. Gives scaling factor of physical units to 'virtual' pixels.</param>
		/// <returns><c>true</c> if the given point is on the polyline, <c>false</c> otherwise.</returns>
		protected override bool HitTest(PointF pt, float hitRadius, float sizeScaling)
		{
			// Lines thicker than 6 units use their own half-thickness as the endpoint grab radius;
			// thinner lines use the caller's hitRadius.
			float lineRadius = 0.5f * LineThickness * sizeScaling;
			float corrHitRadius = LineThickness > 6 ? lineRadius : hitRadius;
			PointF[] vertices = GetVertices();
			for (int i = 1; i < vertices.Length; i++)
			{
				VectorF distStart = VectorF.Distance(vertices[i - 1], pt);
				if (distStart.Length <= corrHitRadius)
				{
					// Endpoints are tested before the segment body, so a grab near a vertex starts
					// a resize rather than a selection.
					EditHitState = HitState.SizeE;
					// Point is near the start point.
					return true;
				}
				if (VectorF.Distance(vertices[i], pt).Length <= corrHitRadius)
				{
					EditHitState = HitState.SizeW;
					// Point is near the end point.
					return true;
				}

				VectorF segVect = VectorF.Distance(vertices[i - 1], vertices[i]);
				VectorF distVect = VectorF.Distance(vertices[i - 1], pt);

				// Project the end of it to line, to determine it's length.
				float projVectLen = distVect.Dot(segVect) / segVect.Length;
				if (projVectLen < -hitRadius || projVectLen > segVect.Length + hitRadius)
					// If projection length lies outside segment range, continue to next segment.
				{
					continue;
				}

				// Uses Pythagoras: the perpendicular distance is sqrt(|d|² - p²). Float rounding
				// can make the value under the root slightly negative, which yields NaN, and NaN
				// then fails the comparison below.
				float distFromLine = (float)Math.Sqrt((distVect.Length * distVect.Length) - (projVectLen * projVectLen));
				if (distFromLine <= hitRadius + lineRadius)
				{
					// If fulfiles the distance requirements, display selected handles.
					EditHitState = HitState.Selected;
					return true;
				}
			}
			EditHitState = HitState.None;
			return false;
		}

		private PointF Center
		{
			get
			{
				PointF center;
				lock (_verticesLock)
				{
					// The centre is the midpoint of the first two vertices only. With fewer than
					// two vertices it is the origin.
					center = (_vertices.Count > 1
							 ? (PointF)((new DxPoint(_vertices[0]) + new DxPoint(_vertices[1])) * 0.5f)
							 : default(PointF));
				}
				return center;
			}
		}

		/// <summary>
		/// Set the label text.
		/// </summary>
		public override void SetLabelText(string text)
		{
			_labelText = text;
		}

		/// <summary>
		/// Gets/ Sets the distance between vertex1 and vertex2.
		/// </summary>
		public override double Length { get; set; }

		/// <summary>
		/// Draws the distance line and its label.
		/// </summary>
		/// <param name="drawingCtx">Drawing context.</param>
		protected override void Draw(IDrawingContext drawingCtx)
		{
			// GetVertices is called separately for the line and the label, so each call takes its
			// own snapshot.
			if (VertexCount > 0)
			{
				drawingCtx.DrawDistanceLine(GetVertices(), LineColour, LineThickness);

				//text data
				drawingCtx.DrawLabel(GetVertices(), Center, _labelText);
			}
		}
	}
}
