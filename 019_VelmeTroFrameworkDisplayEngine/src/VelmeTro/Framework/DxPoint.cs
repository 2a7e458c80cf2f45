/*
 * A mutable 2D vector wrapping a PointF, used by the drawing context to place end bars along a
 * perpendicular. Operators, GetPerpendicular and Normalize return new instances; only the X and Y
 * setters change a point.
 */
using System;
using System.Drawing;

namespace VelmeTro.Framework
{
    public class DxPoint
    {
        /// <summary>
        /// PointF is a struct, so the X and Y setters write straight into this field.
        /// </summary>
        private PointF _point;

        public DxPoint(PointF point) : this(point.X, point.Y)
        {
        }

        public DxPoint(float x, float y)
        {
            _point = new PointF(x, y);
        }

        /// <summary>
        /// Gives the vector from 'from' to 'to'; for example, (5,3) minus (2,1) is (3,2).
        /// </summary>
        public static DxPoint Subtract(DxPoint to, DxPoint from)
        {
            return new DxPoint(to.X - from.X, to.Y - from.Y);
        }

        public static DxPoint operator -(DxPoint to, DxPoint from)
        {
            return Subtract(to, from);
        }

        /// <summary>
        /// Rotates by 90 degrees with the length unchanged; for example, (3,2) becomes (-2,3).
        /// </summary>
        public DxPoint GetPerpendicular()
        {
            return new DxPoint(-Y, X);
        }

        public float X
        {
            get { return _point.X; }
            set { _point.X = value; }
        }

        public float Y
        {
            get { return _point.Y; }
            set { _point.Y = value; }
        }

        public float MagnitudeSquared
        {
            get { return X * X + Y * Y; }
        }

        /// <summary>
        /// Returns a copy of the struct, so changing it leaves this point as it is.
        /// </summary>
        public PointF Value
        {
            get { return _point; }
        }

        public float Magnitude
        {
            get { return (float) Math.Sqrt(MagnitudeSquared); }
        }

        /// <summary>
        /// For example, (3,4) has magnitude 5, so the result is (0.6,0.8); a zero vector gives an
        /// infinite factor and NaN components.
        /// </summary>
        public DxPoint Normalize()
        {
            var factor = 1 / Magnitude;
            return new DxPoint(X*factor, Y*factor);
        }

        public static DxPoint operator *(DxPoint v, float scale)
        {
            return Multiply(v, scale);
        }

        public static DxPoint Multiply(DxPoint v, float scale)
        {
            return new DxPoint(v.X*scale, v.Y*scale);
        }

        public static DxPoint operator +(DxPoint start, DxPoint v)
        {
            return Add(start, v);
        }

        public static DxPoint Add(DxPoint start, DxPoint v)
        {
            return new DxPoint(start.X + v.X, start.Y + v.Y);
        }

        public static explicit operator PointF(DxPoint p)
        {
            return new PointF(p.X, p.Y);
        }
    }
}
