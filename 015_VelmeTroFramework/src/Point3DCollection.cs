using System;
using System.Collections;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Represents a collection of instances of the Point3D class
    /// </summary>
    public class Point3DCollection : System.Collections.CollectionBase
    {
        /// <summary>
        /// Initializes a new instance of the Point3DCollection class
        /// </summary>
        public Point3DCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the Point3DCollection class
        /// </summary>
        /// <param name="point3dArray">Array of points to be added to the collection</param>
        public Point3DCollection( Point3D[] point3dArray )
        {
            // A null array throws in foreach. Add drops nulls and duplicates, so Count can be less
            // than the array length.
            foreach( Point3D point in point3dArray )
            {
                this.Add( point );
            }
        }

        /// <summary>
        /// Adds a new instance of Point3D to the current instance of Point3DCollection
        /// </summary>
        /// <param name="point">A new instance of Point3D to be added to the collection</param>
        public void Add( Point3D point )
        {
            // Contains uses Point3D.Equals, so separate instances with the same formatted X, Y and
            // Z are duplicates.
            if( point != null && !InnerList.Contains( point ) )
            {
                InnerList.Add( point );
            }
        }

        /// <summary>
        /// Gets or sets a Point3D at the specified index in the collection
        /// </summary>
        /// <param name="index">The index at which the Point3D object is located</param>
        public Point3D this[int index]
        {
            get
            {
                return ( Point3D )InnerList[index];
            }

            set
            {
                // Writes InnerList directly, so neither the null and duplicate checks nor OnInsert
                // run here.
                InnerList[index] = value;
            }
        }

        /// <summary>
        /// This method overrides CollectionBase.OnInsert and is called before a new Point3D object is inserted in the Point3DCollection
        /// </summary>
        /// <param name="index">The index at which to insert the value</param>
        /// <param name="value">The object to be inserted.</param>
        protected override void OnInsert( int index, Object value )
        {
            // The exact type test rejects subclasses too. It runs only for inserts made through
            // List, not through Add.
            if( value.GetType() != typeof( Point3D ) )
                throw new System.ArgumentException( "value must be of type Point3D.", "value" );
        }
    }
}
