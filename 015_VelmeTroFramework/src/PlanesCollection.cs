/*
 * Holds triangular Plane objects and picks one for a given x, y. With no planes the result is
 * null, a single plane is returned without testing it, and with more planes the first whose
 * triangle holds the point wins, else the plane with the nearest vertex.
 */
using System;
using System.Collections;

namespace VelmeTro.Framework
{
    class PlanesCollection : System.Collections.CollectionBase
    {
        public PlanesCollection()
        {
        }

        /// <summary>
        /// Adds through InnerList, so OnInsert does not run here; the parameter type already limits
        /// the value to Plane.
        /// </summary>
        public void Add(Plane plane)
        {
            InnerList.Add(plane);
        }

        public Plane this[int index]
        {
            get
            {
                return ((Plane)(List[index]));
            }

            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// With only one plane, even a point far outside its triangle gets that plane.
        /// </summary>
        public Plane FindPlane(double x, double y)
        {
            Plane result = null;
            if (this.InnerList.Count != 0)
            {
                if (this.InnerList.Count == 1)
                {
                    result = this[0];
                }
                else
                {
                    result = this.FindContainingPlane(x, y);

                    if (result == null)
                    {
                        result = this.FindClosestPlane(x, y);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Planes are tested in insertion order, so a point on an edge shared by two triangles goes
        /// to the earlier one.
        /// </summary>
        public Plane FindContainingPlane(double x, double y)
        {
            Plane result = null;

            foreach (Plane plane in InnerList)
            {
                if (plane.PointInPlane(x, y) == true)
                {
                    result = plane;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Distance is the nearest of the three vertices. Example: vertex distances 3 then 2 pick
        /// the second plane; with equal distances, strict less-than keeps the earlier one.
        /// </summary>
        public Plane FindClosestPlane(double x, double y)
        {
            Plane result = null;
            double distance = Double.MaxValue;
            foreach (Plane planeAux in InnerList)
            {
                double distPlaneAux = planeAux.DistanceToPlane(x, y);
                if (distPlaneAux < distance)
                {
                    distance = distPlaneAux;
                    result = planeAux;
                }
            }
            return result;
        }

        /// <summary>
        /// Runs for inserts through List; the exact-type test also rejects subclasses of Plane.
        /// </summary>
        protected override void OnInsert(int index, Object value)
        {
            if (value.GetType() != typeof(Plane))
                throw new System.ArgumentException("value must be of type Plane.", "value");
        }
    }
}
