using System;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Triangle of three measured points. Its tests use only X and Y, and Z is read by
    /// PredictiveFocus.GetZ.
    /// </summary>
    internal class Plane
    {
        Point3D point1;
        Point3D point2;
        Point3D point3;

        internal Plane(Point3D point1, Point3D point2, Point3D point3)
        {
            this.point1 = point1;
            this.point2 = point2;
            this.point3 = point3;
        }

        internal Point3D Point1
        {
            get { return this.point1; }
        }

        internal Point3D Point2
        {
            get { return this.point2; }
        }

        internal Point3D Point3
        {
            get { return this.point3; }
        }

        public override string ToString()
        {
            return "1: " + point1.ToString() + ", 2: " + point2.ToString() + ", 3: " + point3.ToString();
        }

        /// <summary>
        /// Measures to the nearest of the three vertices, not to the triangle's edges or interior.
        /// </summary>
        internal double DistanceToPlane(double x, double y)
        {
            double distPoint1 = Point1.DistanceToPoint(x, y);
            double distPoint2 = Point2.DistanceToPoint(x, y);
            double distPoint3 = Point3.DistanceToPoint(x, y);
            return Math.Min(Math.Min(distPoint1, distPoint2), distPoint3);
        }

        /// <summary>
        /// Only X and Y are tested. A point that PointOnEdge accepts counts as inside.
        /// </summary>
        internal bool PointInPlane(double x, double y)
        {
            bool result = false;
            Point3D point = new Point3D(x, y, 0);

            // A cheap bounding-box reject runs before the slope and ray tests.
            if (PointWithinBoundingRect(point))
            {
                if (PointOnEdge(point))
                {
                    result = true;
                }
                else
                {
                    /* an infinite ray is cast from the point and
                     * compared with each triangle edge; an odd
                     * number of intersections indicates that the
                     * point is inside the triangle, an even number
                     * indicates that the point is outside the
                     * triangle */
                    Point3D sitePoint = new Point3D(point.X, point.Y, 0);
                    // The ray runs horizontally from the point towards +X infinity.
                    sitePoint.X = Double.PositiveInfinity;
                    int intersects = 0;

                    if (LinesIntersect(point, sitePoint, this.Point1, this.Point2))
                        intersects++;
                    if (LinesIntersect(point, sitePoint, this.Point2, this.Point3))
                        intersects++;
                    if (LinesIntersect(point, sitePoint, this.Point3, this.Point1))
                        intersects++;

                    if (intersects % 2 != 0)
                        result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// The point is on an edge when it lies between that edge's ends and its slope to one end
        /// matches that edge's slope within PredictiveFocus tolerance (0.1). Example: for edge
        /// (0,0)-(2,2) the slope is 1, and point
        /// (1,1.05) seen from (2,2) gives 0.95, so it matches.
        /// </summary>
        private bool PointOnEdge(Point3D point)
        {
            double slope1 = (this.Point1.Y - this.Point2.Y) / (this.Point1.X - this.Point2.X);
            double slope2 = (this.Point2.Y - this.Point3.Y) / (this.Point2.X - this.Point3.X);
            double slope3 = (this.Point3.Y - this.Point1.Y) / (this.Point3.X - this.Point1.X);
            double slopeTest1 = (point.Y - this.Point2.Y) / (point.X - this.Point2.X);
            double slopeTest2 = (point.Y - this.Point3.Y) / (point.X - this.Point3.X);
            double slopeTest3 = (point.Y - this.Point1.Y) / (point.X - this.Point1.X);

            bool point1OK = PredictiveFocus.DoubleEquals(slopeTest1, slope1) && PointWithinSegment(point, this.Point1, this.Point2);
            bool point2OK = PredictiveFocus.DoubleEquals(slopeTest2, slope2) && PointWithinSegment(point, this.Point2, this.Point3);
            bool point3OK = PredictiveFocus.DoubleEquals(slopeTest3, slope3) && PointWithinSegment(point, this.Point3, this.Point1);
            bool conditionForEdge = point1OK || point2OK;

            //if conditionOForEdge is true or point3OK is true then
            //the point is on an edge return this value true
            return conditionForEdge || point3OK;
        }

        private bool PointWithinSegment(Point3D point, Point3D end1, Point3D end2)
        {
            double dx = end2.X - end1.X;
            double dy = end2.Y - end1.Y;
            double dot = (point.X - end1.X) * dx + (point.Y - end1.Y) * dy;
            return dot >= 0 && dot <= dx * dx + dy * dy;
        }

        /// <summary>
        /// Both bounds are inclusive, so vertices and points on the box border pass.
        /// </summary>
        private bool PointWithinBoundingRect(Point3D point)
        {

            // Test X coordinates within bounding rectangle
            double hiX = Math.Max(this.Point1.X, Math.Max(this.point2.X, this.Point3.X));
            double lowX = Math.Min(this.Point1.X, Math.Min(this.point2.X, this.Point3.X));
            bool withinX = ((lowX <= point.X) && (point.X <= hiX));

            // Test Y coordinates within bounding rectangle
            double hiY = Math.Max(this.Point1.Y, Math.Max(this.point2.Y, this.Point3.Y));
            double lowY = Math.Min(this.Point1.Y, Math.Min(this.point2.Y, this.Point3.Y));
            bool withinY = ((lowY <= point.Y) && (point.Y <= hiY));

            return (withinX && withinY);
        }

        /// <summary>
        /// Counts as crossing when line2's ends lie on opposite sides of line1 and line1's ends do
        /// not lie on the same side of line2.
        /// </summary>
        private bool LinesIntersect(Point3D line1Point1, Point3D line1Point2, Point3D line2Point1, Point3D line2Point2)
        {
            bool result = false;
            int line1VertList = this.AntiClockwise(line1Point1, line1Point2, line2Point1) * this.AntiClockwise(line1Point1, line1Point2, line2Point2);
            int line2VertList = this.AntiClockwise(line2Point1, line2Point2, line1Point1) * this.AntiClockwise(line2Point1, line2Point2, line1Point2);
            // AntiClockwise never returns 0, so each product is only 1 or -1.
            bool line1 = line1VertList <= 0;
            bool line2 = line2VertList > 0;

            if (line1 && !line2)
                result = true;

            return result;
        }

        /// <summary>
        /// Sign of the 2D cross product of p0-&gt;p1 and p0-&gt;p2. It returns 1 when p2 is
        /// counter-clockwise of p0-&gt;p1, and -1 otherwise, including when collinear. Example:
        /// (0,0),(1,0),(0,1) gives 1.
        /// </summary>
        private int AntiClockwise(Point3D p0, Point3D p1, Point3D p2)
        {
            //p0-->point of departure
            //p1 and p2-->points of arrival
            double x1 = p1.X - p0.X;
            double x2 = p2.X - p0.X;
            double y1 = p1.Y - p0.Y;
            double y2 = p2.Y - p0.Y;
            int result;

            if (x1 * y2 > y1 * x2)
            {
                result = 1;
            }
            else
            {
                result = -1;
            }

            return result;
        }
    }
}
