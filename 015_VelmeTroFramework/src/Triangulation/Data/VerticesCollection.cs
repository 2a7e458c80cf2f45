using System.Collections;
using Triangulation.Mathematics;

namespace Triangulation.Data
{
    /// <summary>
    /// This class stores the Vertices of the Voronoi diagram
    /// </summary>
    /// <remarks>
    /// This class uses a specific type of data structure
    /// </remarks>
    public class VerticesCollection : System.Collections.CollectionBase
    {
        /// <summary>
        /// Adds a vertex to the collection
        /// </summary>
        public void Add(Vector v)
        {
        // Goes through List, so CollectionBase's On* hooks run, but none are overridden.
        List.Add(v);
        }
    }
}
