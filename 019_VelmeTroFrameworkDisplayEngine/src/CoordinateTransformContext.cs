using System;
using System.Collections.Generic;
using System.Drawing;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using VelmeTro.Framework.Geometry;
using VelmeTro.Framework.DisplayEngine.Extensions;

namespace VelmeTro.Framework.DisplayEngine
{
    /// <summary>
    /// 	<para>
    /// Used to specify the parameters for converting coordinates between <see cref="IDisplayItem"/>s.
    /// </para>
    /// </summary>
    /// <remarks>
    /// 	<para>
    /// 	When transforming coordinates between two <see cref="IDisplayItem"/>s (using <see cref="CoordinateTransforms"/>),
    /// 	you must make sure you specify a compatible pair of co-ordinate systems. E.g. you cannot convert
    /// </para>
    /// 	<para>
    /// 	between <see cref="CoordinateSystems.World"/> and <see cref="CoordinateSystems.Logical"/> co-ordinates
    /// because
    /// </para>
    /// 	<para>
    /// 	both systems are <b>absolute</b> and have no relation to each other other without some additional information.
    /// </para>
    /// 	<para>
    /// 	You can, however, transform between <see cref="CoordinateSystems.World"/> and <see cref="CoordinateSystems.Logical"/>
    ///  because they do have a relationship that can be derived from the current field-of-view
    /// </para>
    /// 	<para>
    /// 	and optical magnification setting of the current objective. Similarly, you are permitted to transform
    /// between
    /// </para>
    /// 	<para>
    /// 	<see cref="CoordinateSystems.World"/> and <see cref="CoordinateSystems.Model"/>
    /// 	because they have a consistent logical relationship.
    /// </para>
    /// </remarks>
    public class CoordinateTransformContext
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CoordinateTransformContext"/> class from the specified <see cref="ICoordinateInfoProvider"/>.
        /// </summary>
        /// <param name="coordInfo">The coord info.</param>
        /// <param name="fromSystem">From system.</param>
        /// <param name="toSystem">To system.</param>
        /// <remarks>
        /// A combination of To/From coordinate spaces is needed to specify the direction of the transformation.
        /// </remarks>
        /// <returns>
        /// An instance of the <see cref="CoordinateTransformContext"/> class that encapsulates
        /// coordinate transformation data from the specified <see cref="ICoordinateInfoProvider"/>.
        /// </returns>
        public static CoordinateTransformContext FromCoordinateInfo(ICoordinateInfoProvider coordInfo, CoordinateSystems fromSystem, CoordinateSystems toSystem)
        {
            // With no provider the context keeps its defaults: identity matrix, unit extents and
            // both mapped flags false. Transform then returns every point unchanged.
            CoordinateTransformContext context = new CoordinateTransformContext();

            if (coordInfo != null)
            {
                context.FromMapped = fromSystem.IsMapped();
                context.ToMapped = toSystem.IsMapped();

                // Extents are looked up by the absolute system because the mapping region belongs
                // to the underlying space. The mapped flags set above decide whether those extents
                // are applied at all.
                context.FromExtents = coordInfo.GetMappingRegion(fromSystem.ToAbsolute());
                context.ToExtents = coordInfo.GetMappingRegion(toSystem.ToAbsolute());

                CoordinateTransforms transforms = coordInfo.CoordinateTransforms;
                if (transforms != null)
                {
                    // The matrix is requested with the systems as given, mapped or not. If the
                    // provider has no transforms, the identity matrix set by the constructor is
                    // kept.
                    context.TransformationMatrix = transforms.GetTransformationMatrix(fromSystem, toSystem);
                }
            }

            return context;
        }

        /// <summary>
        /// Returns a coordinate transformation for scaling from the input size to the output size.
        /// </summary>
        /// <param name="fromMapped">
        /// Indicates whether the <paramref name="fromSize"/> in mapped coordinate space.
        /// </param>
        /// <param name="fromSize">Size are transforming from.</param>
        /// <param name="toMapped">
        /// Indicates whether the <paramref name="toSize"/> in mapped coordinate space.
        /// </param>
        /// <param name="toSize">Size are transforming to.</param>
        /// <returns>
        /// A <see cref="CoordinateTransformContext"/> containing the scale information.
        /// </returns>
        /// <exception cref="ArgumentException">
        /// <paramref name="fromSize"/> or <paramref name="toSize"/> are <see cref="Size"/>s
        /// with width or height zero.
        /// </exception>
        public static CoordinateTransformContext Scaling(bool fromMapped, SizeF fromSize, bool toMapped, SizeF toSize)
        {
            // Zero sizes are rejected because the scale factor divides by the source size and both
            // sizes become mapping extents. Negative sizes pass and give a mirrored scale.
            if (fromSize.Width == 0.0f || fromSize.Height == 0.0f)
            {
                throw new ArgumentException("Width and height must be non zero.", "fromSize");
            }

            if (toSize.Width == 0.0f || toSize.Height == 0.0f)
            {
                throw new ArgumentException("Width and height must be non zero.", "toSize");
            }

            // Example: scaling from 200 x 100 to 400 x 50 gives factors 2 and 0.5. The extents sit
            // at the origin, so mapped (1, 1) maps to mapped (1, 1).
            CoordinateTransformContext context = new CoordinateTransformContext {
                    FromMapped = fromMapped,
                    FromExtents = new RectangleF(PointF.Empty, fromSize),
                    ToMapped = toMapped,
                    ToExtents = new RectangleF(PointF.Empty, toSize),
                    TransformationMatrix = Matrix.Scaling(toSize.Width / fromSize.Width,
                            toSize.Height / fromSize.Height, 1.0f)
            };

            return context;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CoordinateTransformContext"/> class,
        /// containing default values.
        /// </summary>
        public CoordinateTransformContext()
        {
            // Unit extents at the origin make the mapped and absolute conversions identities until
            // real extents are assigned.
            this.TransformationMatrix = Matrix.Identity;
            this.FromExtents = new RectangleF(0, 0, 1, 1);
            this.ToExtents = new RectangleF(0, 0, 1, 1);
        }

        /// <summary>
        /// Gets or sets the transformation matrix.
        /// </summary>
        /// <value>The row-vector transformation matrix.</value>
        public Matrix TransformationMatrix { get; set; }

        /// <summary>
        /// Indicates whether the coordinate system to transform from
        /// is a "mapped" coordinate system.
        /// </summary>
        /// <value>
        /// <b>true</b>, if the from coordinate system is a mapped system;
        /// <b>false</b> otherwise.
        /// </value>
        /// <remarks>
        /// A co-ordinate system is <b>mapped</b> if the point
        /// <c>(0.0, 0.0)</c> represents the top-left of the coordinate space;
        /// and the point <c>(1.0, 1.0)</c> represents the bottom-right of the coordinate space.
        /// </remarks>
        public bool FromMapped { get; set; }

        /// <summary>
        /// Gets or sets the absolute coordinates of the rectangle from which to transform.
        /// </summary>
        /// <value>The extents to transform from.</value>
        public RectangleF FromExtents { get; set; }

        /// <summary>
        /// Indicates whether the coordinate system to transform into
        /// is a "mapped" coordinate system.
        /// </summary>
        /// <value>
        /// <b>true</b>, if the to coordinate system is a mapped system;
        /// <b>false</b> otherwise.
        /// </value>
        /// <remarks>
        /// A co-ordinate system is <b>mapped</b> if the point
        /// <c>(0.0, 0.0)</c> represents the top-left of the coordinate space;
        /// and the point <c>(1.0, 1.0)</c> represents the bottom-right of the coordinate space.
        /// </remarks>
        public bool ToMapped { get; set; }

        /// <summary>
        /// Gets or sets the absolute coordinates of the rectangle to transform into.
        /// </summary>
        /// <value>The extents to transform to.</value>
        public RectangleF ToExtents { get; set; }

        /// <summary>
        /// Transforms the specified point by this context.
        /// </summary>
        /// <param name="pt">The point.</param>
        /// <returns>The resulting transformed point.</returns>
        public PointF Transform(PointF pt)
        {
            // If the incoming point is "mapped" to the specified extent rectangle,
            // transform it into absolute coordinates.
            if (this.FromMapped)
            {
                // Example: with extents (10, 20, 100, 50), the mapped point (0.5, 0.5) becomes
                // (60, 45) before the matrix is applied.
                pt = MappedToAbsolute(pt, this.FromExtents);
            }

            // Transform the point into its new coordinate system,
            // but the coordinates will be absolute since all we have
            // is the transformation matrix.
            Vector3 result = new Vector3(pt.X, pt.Y, 0.0f);


            // TransformCoordinate treats the vector as a row vector with w = 1 and divides by the
            // resulting w, so translation and projective terms in the matrix take effect. Z is
            // fixed at zero.
            result.TransformCoordinate(this.TransformationMatrix);
            pt.X = result.X;
            pt.Y = result.Y;

            // If the transformed point is mapped to the specified extent rectangle,
            // map the point to its new space.
            if (this.ToMapped)
            {
                // If the target extents have zero or negative width or height, that axis stays in
                // absolute units rather than being divided.
                pt = AbsoluteToMapped(pt, this.ToExtents);
            }

            return pt;
        }

        /// <summary>
        /// Transforms the specified sequence of points.
        /// </summary>
        /// <param name="points">The points.</param>
        public void Transform(IList<PointF> points)
        {
            if (points == null)
            {
                throw new ArgumentNullException("points");
            }

            // Points are replaced in place, so the list must be writable. An empty list is left
            // untouched.
            for (int i = 0; i < points.Count; ++i)
            {
                points[i] = this.Transform(points[i]);
            }
        }

        /// <summary>
        /// Transforms the specified rectangle by this context.
        /// </summary>
        /// <param name="rect">The rectangle to transform.</param>
        /// <returns>The resulting transformed rectangle.</returns>
        public RectangleF Transform(RectangleF rect)
        {
            PointF topLeft = rect.Location;
            PointF bottomRight = new PointF(rect.Right, rect.Bottom);

            // Only the two corners are transformed. Under a rotation the result spans those two
            // corners rather than bounding the shape, and a mirroring matrix gives a negative
            // width or height.
            topLeft = this.Transform(topLeft);
            bottomRight = this.Transform(bottomRight);

            return new RectangleF(topLeft.X, topLeft.Y, bottomRight.X - topLeft.X, bottomRight.Y - topLeft.Y);
        }

        /// <summary>
        /// Transforms the specified size by this context.
        /// </summary>
        /// <param name="size">The size.</param>
        /// <returns>
        /// The resulting transformed size.
        /// </returns>
        /// <remarks>
        /// The sizes returned from this method are usually always positive, unless transforming for very small negative sized sizes.
        /// </remarks>
        public SizeF Transform(SizeF size)
        {
            // Transforming both ends and taking the difference cancels any translation, so only
            // scale affects the result. Math.Abs keeps the size positive even when the matrix
            // mirrors an axis.
            PointF[] pts = { new PointF(0, 0), new PointF(size.Width, size.Height) };
            this.Transform(pts);

            return new SizeF(Math.Abs(pts[1].X - pts[0].X), Math.Abs(pts[1].Y - pts[0].Y));
        }

        /// <summary>
        /// Transforms the specified length.
        /// </summary>
        /// <param name="length">The length.</param>
        /// <returns>The transformed length.</returns>
        /// <remarks>
        /// This method calculates the diagonal of an (X, Y, length) vector before and after the
        /// transformation of the transformation and ends up with a length that corresponds to that
        /// transformation.
        /// </remarks>
        public float Transform(float length)
        {
            // The length is packed into a vector with two unit components, passed through the size
            // transform, and the length of the result is returned. The conversion to and from
            // SizeF is defined by VectorF.
            VectorF vec = VectorF.Create(1.0f, 1.0f, length);
            vec = VectorF.FromSize(this.Transform((SizeF)vec));

            return vec.Length;
        }

        /// <summary>
        /// Transforms the specified point between mapped and absolute coordinates.
        /// </summary>
        /// <param name="pt">The point.</param>
        /// <param name="coordSysExtents">The coordinate extents.</param>
        /// <returns>The transformed point.</returns>
        private static PointF MappedToAbsolute(PointF pt, RectangleF coordSysExtents)
        {
            // Example: x = 0.25 with extents X = 40 and Width = 200 gives 0.25 * 200 + 40 = 90.
            pt.X = pt.X * coordSysExtents.Width + coordSysExtents.X;
            pt.Y = pt.Y * coordSysExtents.Height + coordSysExtents.Y;

            return pt;
        }

        /// <summary>
        /// Transforms the specified point between absolute and mapped coordinates.
        /// </summary>
        /// <param name="pt">The point.</param>
        /// <param name="coordSysExtents">The coordinate extents.</param>
        /// <returns>The transformed point.</returns>
        private static PointF AbsoluteToMapped(PointF pt, RectangleF coordSysExtents)
        {
            // Each axis is checked on its own. A non-positive extent leaves that coordinate as it
            // is instead of dividing by zero or flipping its sign.
            if (coordSysExtents.Width > 0.0f)
            {
                pt.X = (pt.X - coordSysExtents.X) / coordSysExtents.Width;
            }

            if (coordSysExtents.Height > 0.0f)
            {
                pt.Y = (pt.Y - coordSysExtents.Y) / coordSysExtents.Height;
            }

            return pt;
        }
    }
}
