using System;

namespace Triangulation.Mathematics
{
    /// <summary>
    /// Small geometry helpers of the Voronoi code.
    /// </summary>
    public static class MathTools
    {
        /// <summary>
        /// Euclidean distance between (x1,y1) and (x2,y2).
        /// </summary>
        public static double Dist(double x1, double y1, double x2, double y2)
        {
            return Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
        }
    }
}
