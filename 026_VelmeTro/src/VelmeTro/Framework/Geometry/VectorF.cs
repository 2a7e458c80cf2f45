/*
 * An immutable 2D float vector that can be built from two points, from a size, or from a direction
 * scaled to a given length, and that provides its length, unit vector and dot product.
 */
using System;
using System.Drawing;

namespace VelmeTro.Framework.Geometry
{
    public struct VectorF
    {
        public static readonly VectorF Zero = new VectorF();

        public readonly float I;
        public readonly float J;

        public static VectorF Create(float iDir, float jDir, float length)
        {
            if (length <= 0)
            {
                throw new ArgumentOutOfRangeException("length", length, "Length must be greater than zero.");
            }

            // For example, Create(3, 4, 10) measures a length of 5, scales by 2 and returns (6,
            // 8). A zero direction returns Zero instead of dividing by zero.
            var vectorLength = GetVectorLength(iDir, jDir);
            if (vectorLength == 0)
            {
                return Zero;
            }
            
            var factor = length/vectorLength;
            return new VectorF(iDir*factor, jDir*factor);
        }

        public static VectorF Distance(PointF from, PointF to)
        {
            return new VectorF(to.X - from.X, to.Y - from.Y);
        }

        public static VectorF FromSize(SizeF size)
        {
            return new VectorF(size.Width, size.Height);
        }

        public VectorF(float i, float j)
        {
            I = i;
            J = j;
        }

        public float Length
        {
            get { return GetVectorLength(I, J); }
        }

        public VectorF GetUnitVector()
        {
            // A zero-length vector gives 0/0 in float arithmetic, so both components become NaN.
            return new VectorF(I/Length, J/Length);
        }

        public float Dot(VectorF v)
        {
            return I*v.I + J*v.J;
        }
        
        /// <summary>
        /// Implicit, so a VectorF can be used wherever a SizeF is expected, for example to offset a
        /// PointF.
        /// </summary>
        public static implicit operator SizeF(VectorF v)
        {
            return new SizeF(v.I,v.J);
        }

        private static float GetVectorLength(float i, float j)
        {
            return (float)Math.Sqrt(i * i + j * j);
        }
    }
}
