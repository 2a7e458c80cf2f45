using System;
using Triangulation.Mathematics;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Contains the code to create Delaunay triangles from a Vector of data points
    /// </summary>
    public class TriangulationCmd
    {
        private Vector[] _points;

        /// <summary>
        /// Constructor for the TriangulationCmd class
        /// </summary>
        /// <param name="points">Array of points</param>
        public TriangulationCmd( Vector[] points )
        {
            // The array is stored by reference, so changes made to it before Run affect the
            // result.
            this._points = points;
        }

        /// <summary>
        /// Runs the Delaunay triangulation on the points and returns an array of calculated triangles
        /// </summary>
        /// <returns>An array of triangles</returns>
        public Triangle[] Run()
        {            
            VoronoiGraph g = Fortune.ComputeVoronoiGraph( _points );            
            // Triangles is an ArrayList. ToArray with the element type gives a typed array and
            // throws InvalidCastException if an element is not a Triangle.
            return ( Triangle[] )( g.Triangles.ToArray( typeof( Triangle ) ) );
        }
    }
}
