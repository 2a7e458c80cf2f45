using System;
using System.Collections.Generic;
using System.Drawing;
using VelmeTro.Framework.Diagnostics;
using VelmeTro.Framework.ExtensionMethods;
using MicrosoftDirectX = Microsoft.DirectX;

namespace VelmeTro.Framework.DisplayEngine
{
	/// <summary>
	/// Builds vertex arrays in the layouts the Direct3D draw calls expect.
	/// </summary>
	internal class DxRenderingUtilities
	{
		/// <summary>
		/// Calculates a line strip from the given vertices.
		/// </summary>
		/// <param name="vertices">The vertices to calculate the line strip from.</param>
		/// <returns>The calculated line strip.</returns>
		/// <exception cref="ArgumentNullException"><c>vertices</c> is <c>null</c>.</exception>
		public static MicrosoftDirectX.Vector2[] CalculateLineStrip(IList<PointF> vertices)
		{
			if (vertices == null)
			{
				throw new ArgumentNullException("vertices");
			}

			int vertexCount = vertices.Count;
			// Fewer than two vertices cannot form a segment, so an empty array is returned instead
			// of throwing.
			if (vertexCount < 2)
			{
				return new MicrosoftDirectX.Vector2[0];
			}

			int segments = vertexCount - 1;
			// The output is a line list rather than a shared strip: each segment stores both of
			// its endpoints, so N vertices give 2*(N-1) entries. For example, 3 vertices give 4
			// entries.
			var lineStrip = new MicrosoftDirectX.Vector2[segments * 2];
			for (int i = 0; i < segments; ++i)
			{
				int index = i * 2;

				lineStrip[index] = new MicrosoftDirectX.Vector2(vertices[i].X, vertices[i].Y);
				lineStrip[index + 1] = new MicrosoftDirectX.Vector2(vertices[i + 1].X, vertices[i + 1].Y);
			}

			return lineStrip;
		}

		/// <summary>
		/// Calculates a closed line strip from the given vertices.
		/// </summary>
		/// <param name="vertices">The vertices to calculate the line strip from.</param>
		/// <returns>The calculated line strip.</returns>
		/// <exception cref="ArgumentNullException"><c>vertices</c> is <c>null</c>.</exception>
		public static MicrosoftDirectX.Vector2[] CalculateClosedLineStrip(IList<PointF> vertices)
		{
			if (vertices == null)
			{
				throw new ArgumentNullException("vertices");
			}

			int vertexCount = vertices.Count;
			if (vertexCount < 2)
			{
				return new MicrosoftDirectX.Vector2[0];
			}

			// With two vertices, closing the shape would only draw the same segment back, so the
			// single segment is returned.
			if (vertexCount == 2)
			{
				return new[]
				{
					new MicrosoftDirectX.Vector2(vertices[0].X, vertices[0].Y),
					new MicrosoftDirectX.Vector2(vertices[1].X, vertices[1].Y)
				};
			}

			// N open segments plus the closing segment need 2*N entries; the last pair is filled
			// after the loop.
			var lineStrip = new MicrosoftDirectX.Vector2[vertexCount * 2];
			for (int i = 0; i < vertexCount - 1; ++i)
			{
				int index = i * 2;

				lineStrip[index] = new MicrosoftDirectX.Vector2(vertices[i].X, vertices[i].Y);
				lineStrip[index + 1] = new MicrosoftDirectX.Vector2(vertices[i + 1].X, vertices[i + 1].Y);
			}
			// Close the line strip by connecting the last vertex to the first vertex.
			lineStrip[lineStrip.Length - 2] = new MicrosoftDirectX.Vector2(vertices[vertexCount - 1].X, vertices[vertexCount - 1].Y);
			lineStrip[lineStrip.Length - 1] = new MicrosoftDirectX.Vector2(vertices[0].X, vertices[0].Y);

			return lineStrip;
		}

		/// <summary>
		/// Calculates a triangle list from a rectangle.
		/// The following topology is used:<br/>
		/// 00---------03<br/>
		/// |           |<br/>
		/// |           |<br/>
		/// |           |<br/>
		/// 01----------02
		/// </summary>
		/// <param name="rect">Rectangle out of which the triangle list is to be calculated.</param>
		/// <returns>Transformed triangle list which represent the given input.</returns>
		public static MicrosoftDirectX.Vector4[] CalculateTransformedTriangleList(RectangleF rect)
		{
			var triangleList = new MicrosoftDirectX.Vector4[6];
			CalculateTransformedTriangleList(rect, triangleList, 0);
			return triangleList;
		}

		/// <summary>
		/// Calculates a triangle list from a collection of rectangles.
		/// The following topology is used:<br/>
		///      00---------03 03---------06<br/>
		///      |           |  |           |<br/>
		/// 00-> |           |  | <- 03     |<br/>
		///      |           |  |           |<br/>
		/// 01---|-------02  | 04-------05  |<br/>
		///  |   04----------05 |           |<br/>
		///  |    |             |           |<br/>
		///  v    |              \ <- 06     |<br/>
		///        \               \-------07<br/>
		/// The end of one tri-strip equals the start of the next tri-strip. Vertices
		/// marked with x are never drawn in triangle lists. Hence these are redundant.
		/// The outputted vertices are also shifted by 0.5 pixels (x, y) in order to ensure
		/// pixel perfect rendering. The coordinate space of the vertices is transformed from
		/// some coordinate space into a 2 dimensional vector / 3 dimensional orthogonal projection
		/// matrix (as used in the TransformedDisplayOverlayCompositor). 
		/// </summary>
		/// <param name="rectangles">Collection of rectangles out of which the triangle list is to be calculated.</param>
		/// <returns>Transformed triangle list which represent the given input.</returns>
		/// <exception cref="ArgumentNullException"><c>rectangles</c> is <c>null</c>.</exception>
		public static MicrosoftDirectX.Vector4[] CalculateTransformedTriangleList(ICollection<RectangleF> rectangles)
		{
			if (rectangles == null)
			{
				throw new ArgumentNullException("rectangles");
			}

			// Six vertices, two triangles, are written for each rectangle, at offsets 0, 6, 12,
			// and so on.
			var triangleList = new MicrosoftDirectX.Vector4[rectangles.Count * 6];
			uint i = 0;

			foreach (RectangleF rect in rectangles)
			{
				CalculateTransformedTriangleList(rect, triangleList, i);
				i += 6;
			}

			return triangleList;
		}

		/// <summary>
		/// Calculates a triangle list from a rectangle and writes it to the given target array.
		/// The following topology is used:<br/>
		/// 00---------03<br/>
		/// |           |<br/>
		/// |           |<br/>
		/// |           |<br/>
		/// 01----------02
		/// </summary>
		/// <param name="rect">Rectangle out of which the triangle list is to be calculated.</param>
		/// <param name="target">Array to write the triangle list to.</param>
		/// <param name="startIndex">The calculated vertices are written to the array giving an 
		/// offset from the start of this array.</param>
		private static void CalculateTransformedTriangleList(RectangleF rect, MicrosoftDirectX.Vector4[] target, uint startIndex)
		{
			// Triangles 0-1-2 and 0-2-3 share the diagonal from 0 to 2. Z is 0 and W is 1 for
			// pre-transformed vertices. The corner order depends on GetVertices.
			PointF[] vertices = rect.GetVertices();

			target[startIndex] = new MicrosoftDirectX.Vector4(vertices[0].X, vertices[0].Y, 0.0f, 1.0f);
			target[startIndex + 1] = new MicrosoftDirectX.Vector4(vertices[1].X, vertices[1].Y, 0.0f, 1.0f);
			target[startIndex + 2] = new MicrosoftDirectX.Vector4(vertices[2].X, vertices[2].Y, 0.0f, 1.0f);

			target[startIndex + 3] = new MicrosoftDirectX.Vector4(vertices[0].X, vertices[0].Y, 0.0f, 1.0f);
			target[startIndex + 4] = new MicrosoftDirectX.Vector4(vertices[2].X, vertices[2].Y, 0.0f, 1.0f);
			target[startIndex + 5] = new MicrosoftDirectX.Vector4(vertices[3].X, vertices[3].Y, 0.0f, 1.0f);
		}
	}
}
