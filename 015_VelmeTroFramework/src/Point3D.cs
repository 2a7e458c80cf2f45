using System;
using System.Xml.Serialization;
using System.Globalization;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Defines a Point in a 3D Coordinate System.
    /// </summary>
    [XmlInclude(typeof(Point3D))]  
    public class Point3D
    {
        /// <summary>
        /// Public setters and the parameterless constructor let XmlSerializer round-trip a point.
        /// </summary>
        private double y;
        private double x;
        private double z;

        /// <summary>
        /// Constructor for the Point 3D class
        /// </summary>
        public Point3D()
        {
        }

        /// <summary>
        /// Initializes a new instance of the Point3D class
        /// </summary>
        /// <param name="x">The x coordinate of the 3D point</param>
        /// <param name="y">The y coordinate of the 3D point</param>
        /// <param name="z">The z coordinate of the 3D point</param>
        public Point3D( double x, double y, double z )
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// Return a Formatted string that represents the x, y and z values
        /// </summary>
        /// <returns>string.</returns>
        public override string ToString()
        {
            // GetHashCode and Equals depend on this exact text, so changing the format changes
            // which points count as duplicates.
            string point = "x {" + this.x.ToString( CultureInfo.CurrentUICulture ) + "}, y {" + this.y.ToString( CultureInfo.CurrentUICulture ) + "}, z {" + this.z.ToString( CultureInfo.CurrentUICulture ) + "}";
            return point;
        }

        /// <summary>
        /// Gets or sets the x value of the point
        /// </summary>
        public double X
        {
            get
            {
                return this.x;
            }

            set
            {
                this.x = value;
            }
        }

        /// <summary>
        /// Gets or sets the y value of the point
        /// </summary>
        public double Y
        {
            get
            {
                return this.y;
            }

            set
            {
                this.y = value;
            }
        }

        /// <summary>
        /// Gets or sets the z value of the point
        /// </summary>
        public double Z
        {
            get
            {
                return this.z;
            }

            set
            {
                this.z = value;
            }
        }

        /// <summary>
        /// Calculates the distance from the current instance of the Point3D class to the specified coordinates
        /// </summary>
        /// <param name="x">x value to obtain the distance to</param>
        /// <param name="y">Y value to obtain the distance to</param>
        /// <returns>The distance from the current instance of the Point3D class to the specified x and y coordinates</returns>
        public double DistanceToPoint( double x, double y )
        {
            // Z is ignored. Example: (0,0,5) to (3,4) gives 5.
            double deltaX = this.X - x;
            double deltaY = this.Y - y;
            return Math.Sqrt( ( deltaX * deltaX ) + ( deltaY * deltaY ) );
        }

        /// <summary>
        /// Determines if a specified object has the same value as this instance
        /// </summary>
        /// <param name="obj">The object to be compared</param>
        /// <returns>True if the point represented by the specified object lies on this instance, otherwise, false</returns>
        public override bool Equals( object obj )
        {
            bool isEqual = false;
            if( obj is Point3D )
            {
                Point3D p3Dobj = ( Point3D )obj;
                // Equality compares the culture-formatted text, so it follows the
                // current UI culture's number formatting.
                isEqual = string.Equals( this.ToString(), p3Dobj.ToString(), StringComparison.Ordinal );
            }

            return isEqual;
        }

        /// <summary>
        /// Returns a hash code that represents an instance of the Point3D class
        /// </summary>
        /// <returns>A unique identifier for the current class instance</returns>
        public override int GetHashCode()
        {
            // Kept consistent with Equals. Changing X, Y or Z changes the hash, so a point must
            // not be mutated while held in a hashed collection.
            return this.ToString().GetHashCode();
        }
    }
}
