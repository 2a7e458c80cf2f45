using System;
using System.Collections;
using System.Globalization;
using Triangulation.Mathematics;


namespace VelmeTro.Framework
{
    /// <summary>
    /// Calculates the z coordinate of the plane inside a mesh, using triangulation.
    /// </summary>
    public class PredictiveFocus
    {
        /// <summary>
        /// Triangulation needs at least three points to form one triangle.
        /// </summary>
        private const int MinPoints = 3;  // Minimum points to calculate z
        /// <summary>
        /// Same units as the coordinates. It is used to match triangle vertices back to points and
        /// for slope tests in Plane. Example: 1.0 and 1.05 match, 1.0 and 1.2 do not.
        /// </summary>
        private const double FloatTolerance = 0.1;  // Tolerance for Float point comparissions

        /// <summary>
        /// Stays null until SetPoints succeeds. SetPoints must run before GetZ.
        /// </summary>
        private PlanesCollection planes;

        /// <summary>
        /// Initializes a new instance of the PredictiveFocus class
        /// </summary>
        public PredictiveFocus()
        {

        }

        /// <summary>
        /// Sets a list of points from which the z will be calculated.
        /// </summary>
        /// <param name="pointsArray">An array of points</param>
        public void SetPoints(Point3D[] pointsArray)
        {
            if (pointsArray == null)
            {
                throw new ArgumentNullException(PredictiveFocusResources.GetString("CannotBeNull"), "pointsList");
            }
            // This conversion drops nulls and duplicates, so the overload's count check applies to
            // distinct points.
            Point3DCollection pointsList = new Point3DCollection(pointsArray);
            SetPoints(pointsList);
        }

        /// <summary>
        /// Sets a list of points from which the z will be calculated.
        /// </summary>
        /// <param name="pointsList">The list of points.</param>
        public void SetPoints(Point3DCollection pointsList)
        {
            if (pointsList != null)
            {
                // Counts the collection as given. No duplicates are removed on this path.
                if (pointsList.Count >= MinPoints)
                {
                    // Verify that pointsList does not contain null elements.
                    if (ListContainsNull(pointsList) == false)           
                    {
                        Triangle[] triangles;
                        // Planes are replaced only after triangulation returns. An exception keeps
                        // the previous mesh.
                        triangles = Triangulate(pointsList);
                        this.planes = GeneratePlanes(pointsList, triangles);
                    }
                    else
                    {
                        throw new ArgumentNullException(PredictiveFocusResources.GetString("NullElement"));
                    }
                }
                else
                {
                    // Invariant culture keeps the number in the message independent of locale.
                    String exceptionMsg = PredictiveFocusResources.GetString("PredFocInsufficientPoints") + MinPoints.ToString((IFormatProvider)CultureInfo.InvariantCulture);
                    throw new ArgumentException(exceptionMsg);
                }
            }
            else
            {
                throw new ArgumentNullException(PredictiveFocusResources.GetString("CannotBeNull"), "pointsList");
            }
        }

        /// <summary>
        /// Calculates the z that corresponds to the x and y coordinates
        /// receives as parameters.
        /// </summary>
        /// <param name="x">x Coordinate</param>
        /// <param name="y">y Coordinate</param>
        /// <param name="z">Reference to z value</param>
        /// <returns>z coordinate calculated</returns>
        public bool GetZ(double x, double y, ref double z)
        {
            Plane plane = planes.FindPlane(x, y);
            // Reset before the result is known, so a false return leaves z at 0.
            z = 0;
            if (plane != null)
            {
                double i, j, m;
                // Edge vectors P1->P2 and P2->P3 of the chosen triangle.
                double x1 = plane.Point2.X - plane.Point1.X;
                double y1 = plane.Point2.Y - plane.Point1.Y;
                double z1 = plane.Point2.Z - plane.Point1.Z;
                double x2 = plane.Point3.X - plane.Point2.X;
                double y2 = plane.Point3.Y - plane.Point2.Y;
                double z2 = plane.Point3.Z - plane.Point2.Z;
         
                i = 0;
                // Solves z = i*x + j*y + m through the three points using Cramer's rule. A zero
                // determinant means the points are collinear, and then i and j stay 0. Example:
                // (0,0,1), (1,0,2), (0,1,4) gives i=1, j=3, m=1, so (0.5,0.5) yields 3.
                if (((x1 * y2) - (x2 * y1)) != 0)
                {
                    i = ((z1 * y2) - (z2 * y1)) / ((x1 * y2) - (x2 * y1));
                }

                j = 0;
                if (((y1 * x2) - (y2 * x1)) != 0)
                {
                    j = ((z1 * x2) - (z2 * x1)) / ((y1 * x2) - (y2 * x1));
                }

                // m makes the plane pass through Point1.
                m = plane.Point1.Z - (i * plane.Point1.X) - (j * plane.Point1.Y);

                // For the closest-plane fallback the position lies outside the triangle, and this
                // extrapolates its plane.
                z = i * x + j * y + m;
            }

            return plane != null;
        }

        /// <summary>
        /// Generates a triangulated mesh from a Point3DCollection, using Fortune algorithm.
        /// </summary>
        /// <param name="points">Points forming a mesh</param>
        /// <returns>Array of triangles in a mesh</returns>
        private Triangle[] Triangulate(Point3DCollection points)
        {
            // Only X and Y go to triangulation. Z stays on the Point3D objects and is recovered in
            // GeneratePlanes.
            Triangulation.Mathematics.Vector[] dataPoints = CreateDataPoints(points);
            TriangulationCmd triangulation = new TriangulationCmd(dataPoints);
            return triangulation.Run();
        }

        /// <summary>
        /// Converts an array of triangles, which form a mesh, in a PlansCollection.
        /// </summary>
        /// <param name="points">Points forming the mesh</param>
        /// <param name="triangles">Mesh composed by trinagles.</param>
        /// <returns>Collection of planes, each one inside a triangle of a mesh.</returns>
        private static PlanesCollection GeneratePlanes(Point3DCollection points, Triangle[] triangles)
        {
            // Triangle vertices are PointF (single precision), so they are matched back to input
            // points by X and Y within tolerance. The first matching point wins, so input points
            // closer than 0.1 can be swapped.
            int trianglesCount = triangles.Length;
            PlanesCollection planes = new PlanesCollection();

            for (int i = 0; i < trianglesCount; i++)
            {
                //Find Point3D inside the "points" collection that matrches the 
                //coordinates of the Point1 of triangles[i]
                Point3D point1 = null;
                foreach (Point3D point in points)
                {
                    if ((DoubleEquals(triangles[i].Point1.X, point.X) == true) && (DoubleEquals(triangles[i].Point1.Y, point.Y) == true))
                    {
                        point1 = point;
                        break;
                    }
                }

                //Find Point3D inside the "points" collection that matrches the 
                //coordinates of the Point2 of triangles[i]
                Point3D point2 = null;
                foreach (Point3D point in points)
                {
                    if ((DoubleEquals(triangles[i].Point2.X, point.X) == true) && (DoubleEquals(triangles[i].Point2.Y, point.Y) == true))
                    {
                        point2 = point;
                        break;
                    }
                }

                //Find Point3D inside the "points" collection that matrches the 
                //coordinates of the Point3 of triangles[i]
                Point3D point3 = null;
                foreach (Point3D point in points)
                {
                    if ((DoubleEquals(triangles[i].Point3.X, point.X) == true) && (DoubleEquals(triangles[i].Point3.Y, point.Y) == true))
                    {
                        point3 = point;
                        break;
                    }
                }

                planes.Add(new Plane(point1, point2, point3));
            }
            return planes;
        }

        /// <summary>
        /// Compares floating point numbers, according to the value of FloatTolerance constant.
        /// </summary>
        /// <param name="a">Floating point number</param>
        /// <param name="b">Floating point number</param>
        /// <returns>True if it the numbers are equal, false otherwise.</returns>
        internal static bool DoubleEquals(double a, double b)
        {
            // Strict comparison, so a difference equal to the tolerance does not count as equal.
            return Math.Abs(a - b) < FloatTolerance;
        }

        /// <summary>
        /// Converts a Point3DCollection into a list of data points, that can be used by the Fortune algorithm.
        /// </summary>
        /// <param name="points">Points to convert</param>
        /// <returns>Array of data points, that can be read by Fortune algorithm.</returns>
        private static Triangulation.Mathematics.Vector[] CreateDataPoints(Point3DCollection points)
        {
            Triangulation.Mathematics.Vector[] dataPoints = new Triangulation.Mathematics.Vector[points.Count];
            for (int i = 0; i < dataPoints.Length; i++)
            {
                Point3D point = points[i];
                // Index 0 holds X and index 1 holds Y, as VDataEvent reads them.
                dataPoints[i] = new Triangulation.Mathematics.Vector(new double[] { point.X, point.Y });
            }
            return dataPoints;
        }

        /// <summary>
        /// Test if a IList instance contains a null element.
        /// </summary>
        /// <param name="pointsList">Implementation of IList</param>
        /// <returns>True if the list contains a null element, false otherwise.</returns>
        private bool ListContainsNull(IList pointsList)
        {
            bool contains = false;

            // Add never stores null, so nulls only arrive through the collection's indexer setter.
            foreach (Point3D point in pointsList)
            {
                if (point == null)
                {
                    contains = true;
                    break;
                }
            }
            return contains;
        }
    }
}
