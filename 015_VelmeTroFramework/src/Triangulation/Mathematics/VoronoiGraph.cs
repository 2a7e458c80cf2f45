using System.Collections;


using Triangulation.Data;


namespace  Triangulation.Mathematics
{
	/// <summary>
	/// 	Stores the Graph of the Voronoi diagram and the generated triangles.
	/// </summary>
	public class VoronoiGraph
	{

        /// <summary>
        /// A collection of the vertices that makes up the voronoi diagram
        /// </summary>
        public VerticesCollection Vertices = new VerticesCollection();

		/// <summary>
		/// A collection of the edges found in the voronoi diagram
		/// </summary>
		public HashSet Edges = new HashSet();
		

		/// <summary>
		/// A collections of triangles found by Fortune's algorithm
		/// </summary>
		public ArrayList Triangles = new ArrayList();
	}
}
