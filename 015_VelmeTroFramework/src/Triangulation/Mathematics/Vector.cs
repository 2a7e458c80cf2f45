using System;

namespace Triangulation.Mathematics
{
    /// <summary>
    /// A point of the plane as the Voronoi code reads it: index 0 is X and index 1 is Y.
    /// </summary>
    public class Vector
    {
        private readonly double[] data;

        public Vector(params double[] values)
        {
            data = (double[])values.Clone();
        }

        public int Dim
        {
            get { return data.Length; }
        }

        public double this[int i]
        {
            get { return data[i]; }
            set { data[i] = value; }
        }

        public override string ToString()
        {
            return "(" + string.Join(";", Array.ConvertAll(data, d => d.ToString())) + ")";
        }
    }
}
