using System;
using System.Drawing;
using System.Xml.Serialization;

namespace VelmeTro.Framework.Utilities
{
	/// <summary>
	/// Point with double coordinates. The default value is (0, 0), which is the same as Empty.
	/// </summary>
	[Serializable]
		[System.Runtime.InteropServices.ComVisible(true)]
		public struct PointD
	{
        public static readonly PointD Empty;
        private double _x;
        private double _y;
        /// <summary>
        /// Empty is the default struct value, so Empty.IsEmpty is true.
        /// </summary>
        static PointD ()
        {
            PointD.Empty     = new PointD();
        }

        public PointD (double x, double y)
        {
            _x = x;
            _y = y;
        }
        /// <summary>
        /// <para>
        /// Returns the x-coordinate of this <see cref='PointD'/>.
        /// </para>
        /// </summary>
        public double X
        {
            get
            {
                return _x;
            }
            set
            {
                _x= value;
            }
        }

        /// <summary>
        ///  <para>
        ///     Returns the y-coordinate of this <see cref='PointD'/> .
        ///  </para>
        /// </summary>
        public double Y
        {
            get
            {
                return _y;
            }
            set
            {
                _y = value;
            }
        }
        /// <summary>
        ///  <para>
        ///     Returns a value indicating whether this <see cref='PointD'/> is empty.
        ///  </para>
        /// </summary>
        [System.ComponentModel.Browsable(false)]
            public bool IsEmpty
        {
            get
            {
                // The comparison is exact: a coordinate left at 1e-12 by rounding makes the point
                // non-empty.
                return _x == 0.0 && _y == 0.0;
            }
        }
        /// <summary>
        ///  <para>
        ///     Indicates whether this point instance is equal to a specific
        ///     object.
        ///  </para>
        /// </summary>
        public override bool Equals (object obj)
        {
            // Like ==, coordinates are compared exactly, so a point with a NaN coordinate is not
            // equal to itself.
            if (obj is PointD)
            {
                PointD comp = (PointD)obj;

                // Note value types can't have derived classes, so we don't
                // have to worry about different types here.
                return (comp.X == this.X) &&
                    (comp.Y == this.Y) && comp.GetType().Equals(GetType()) ;
            }
            return false;
        }
        /// <summary>
        ///  <para>
        ///     Calculates a hashcode for a PointD .
        ///  </para>
        /// </summary>
        public override int GetHashCode ()
        {
            return base.GetHashCode ();
        }

        public static bool operator == (PointD left, PointD right)
        {
            return left.X == right.X && left.Y == right.Y;
        }

        /// <summary>
        ///  <para>
        ///     Compares two PointD objects. The result specifies whether the values
        ///     of the X and Y properties of the two
        ///     <see cref='PointD'/>
        ///     objects are unequal.
        ///  </para>
        /// </summary>
        public static bool operator != (PointD left, PointD right)
        {
            return !(left == right);
        }

        /// <summary>
        ///  <para>
        ///     Translates a <see cref='PointD'/> by a given <see cref='Size'/> .
        ///  </para>
        /// </summary>
        public static PointD operator + (PointD pt, Size sz)
        {
            // Size holds ints, so only whole-unit shifts are possible: (1.5, 2.25) + Size(2, 3)
            // gives (3.5, 5.25).
            return new PointD (pt.X + sz.Width, pt.Y + sz.Height);
        }

        /// <summary>
        ///  <para>
        ///     Translates a <see cref='PointD'/> by the negative of a given <see cref='Size'/> .
        ///  </para>
        /// </summary>
        public static PointD operator - (PointD pt, Size sz)
        {
            return new PointD (pt.X - sz.Width, pt.Y - sz.Height);
        }

        public override string ToString ()
        {
            // Doubled braces print literal braces, so (1.5, -2) becomes {X=1.5, Y=-2}. Number
            // formatting follows the current culture.
            return string.Format("{{X={0}, Y={1}}}", _x, _y);
        }
	}
}
