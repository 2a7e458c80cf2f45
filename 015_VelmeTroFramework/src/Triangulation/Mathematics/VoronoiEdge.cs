using System;


namespace  Triangulation.Mathematics
{

    /// <summary>
	/// 	VoronoiEdge stores information about an edge in a voronoi diagram.
	/// </summary>
    public class VoronoiEdge
	{

		/// <summary>
		/// Vertices[0], the left point that makes up the edge
		/// </summary>
		public  Vector VVertexA=Fortune.VVUnkown;

		/// <summary>
		/// Vertices[1], the right point that makes up the edge
		/// </summary>
		public  Vector VVertexB=Fortune.VVUnkown;

		/// <summary>
		/// Points which is above or right of edge
		/// </summary>
		public Vector RightData;

		/// <summary>
		/// Point which is below or left of edge
		/// </summary>
		public Vector LeftData;

		/// <summary>
		/// Adds a vertex to the edge
		/// </summary>
		/// <param name="V"></param>
		public void AddVertex(Vector V)
		{
				// Ends fill A first, then B. An edge has only two ends, so a third vertex throws.
				if (VVertexA == Fortune.VVUnkown)
				{VVertexA = V;}
				else if (VVertexB == Fortune.VVUnkown)
				{VVertexB = V;}
				else
				{
					throw new Exception("Tried to add third vertex!");
				}
		}
	}
}
