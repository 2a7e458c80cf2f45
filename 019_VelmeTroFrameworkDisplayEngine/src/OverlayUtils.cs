using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using VelmeTro.Framework.LinqEmulation;

namespace VelmeTro.Framework.DisplayEngine
{
	/// <summary>
	/// Static helpers for overlays: converting between coordinate systems, clamping shapes to the
	/// limits of a coordinate system, and small rectangle geometry. Every helper that takes a
	/// context tolerates a null context or a missing coordinate service and falls back to an
	/// identity or unit-square result.
	/// </summary>
	public class OverlayUtils
	{
		/// <summary>
		/// Converts degrees to radians.
		/// </summary>
		public const double DegreesToRadians = Math.PI / 180;

		/// <summary>
		/// Gets the current coordinate transforms in operation on this display engine as a serviceable object.
		/// </summary>
		/// <param name="context">Context object.</param>
		/// <returns>Details of the operation on this display engine.
		/// Returns null if no coordinate transform is available.</returns>
		public static ICoordinateInfoProvider GetCoordinateInfo(IServiceProvider context)
		{
			// Stays null when the context is null or does not provide ICoordinateInfoProvider;
			// callers must handle a null return.
			ICoordinateInfoProvider coordinateTransform = null;

			if (context != null)
			{
				coordinateTransform = context.GetService(typeof(ICoordinateInfoProvider)) as ICoordinateInfoProvider;
			}

			return coordinateTransform;
		}

		/// <summary>
		/// Returns null rather than throwing when no coordinate info is available.
		/// </summary>
		public static CoordinateTransforms GetCoordinateTransforms(IServiceProvider context)
		{
			ICoordinateInfoProvider coordinateInfo = GetCoordinateInfo(context);
			if (coordinateInfo != null)
			{
				return coordinateInfo.CoordinateTransforms;
			}
			return null;
		}

		/// <summary>
		/// Converts coordinates from mapped coordinates to absolute coordinates. The result is written back 
		/// to the 'coordinates' parameter.
		/// </summary>
		/// <param name="x">The mapped coordinate X position to be converted.</param>
		/// <param name="y">The mapped coordinate Y position to be converted.</param>
		public static void MappedToAbsolute(IServiceProvider context, ref float x, ref float y, CoordinateSystems coordSys)
		{
			PointF pt = MappedToAbsolute(new PointF(x, y), context, coordSys);

			x = pt.X;
			y = pt.Y;
		}

		/// <summary>
		/// Converts point from mapped coordinates to absolute coordinates.
		/// </summary>
		/// <param name="pt">The mapped coordinate point to be converted.</param>
		/// <param name="context">Context object.</param>
		public static PointF MappedToAbsolute(PointF pt, IServiceProvider context, CoordinateSystems coordSys)
		{
			return MappedToAbsolute(pt, GetCoordinateInfo(context), coordSys);
		}

		/// <summary>
		/// Converts point from mapped coordinates to absolute coordinates.
		/// </summary>
		/// <param name="pt">The mapped coordinate point to be converted.</param>
		/// <param name="coordInfo">The coordinate info to be used.</param>
		public static PointF MappedToAbsolute(PointF pt, ICoordinateInfoProvider coordInfo, CoordinateSystems coordSys)
		{
			if (coordInfo != null)
			{
				RectangleF mappingExtents = coordInfo.GetMappingRegion(coordSys);
				return MappedToAbsolute(pt, mappingExtents);
			}
			// With no coordinate info the point is returned unchanged, so the mapping is treated
			// as identity.
			return pt;
		}

		/// <summary>
		/// Converts point from mapped coordinates to absolute coordinates.
		/// </summary>
		/// <param name="pt">The mapped coordinate point to be converted.</param>
		/// <param name="coordSysExtents">The abolute mapped coordinate system region of the display data sent to the context.</param>
		public static PointF MappedToAbsolute(PointF pt, RectangleF coordSysExtents)
		{
			// Mapped values are fractions of the extents. For example, with extents X=100,
			// Width=200, a mapped X of 0.25 gives 0.25*200+100 = 150.
			pt.X = pt.X * coordSysExtents.Width + coordSysExtents.X;
			pt.Y = pt.Y * coordSysExtents.Height + coordSysExtents.Y;

			return pt;
		}

		/// <summary>
		/// Converts coordinates from absolute coordinates to mapped coordinates. The result is written
		/// back to the 'coordinates' parameter.
		/// </summary>
		/// <param name="x">The abolute mapped coordinate X position to be converted.</param>
		/// <param name="y">The abolute mapped coordinate Y position to be converted.</param>
		public static void AbsoluteToMapped(IServiceProvider context, ref float x, ref float y, CoordinateSystems coordSys)
		{
			PointF pt = AbsoluteToMapped(new PointF(x, y), context, coordSys);

			x = pt.X;
			y = pt.Y;
		}

		/// <summary>
		/// Converts point from absolute coordinates to mapped coordinates.
		/// </summary>
		/// <param name="pt">The abolute mapped coordinate point to be converted.</param>
		/// <param name="context">Context object.</param>
		public static PointF AbsoluteToMapped(PointF pt, IServiceProvider context, CoordinateSystems coordSys)
		{
			return AbsoluteToMapped(pt, GetCoordinateInfo(context), coordSys);
		}

		/// <summary>
		/// Converts point from absolute coordinates to mapped coordinates.
		/// </summary>
		/// <param name="pt">The abolute mapped coordinate point to be converted.</param>
		/// <param name="coordInfo">The coordinate info to be used.</param>
		public static PointF AbsoluteToMapped(PointF pt, ICoordinateInfoProvider coordInfo, CoordinateSystems coordSys)
		{
			if (coordInfo != null)
			{
				RectangleF mappingExtents = coordInfo.GetMappingRegion(coordSys);
				return AbsoluteToMapped(pt, mappingExtents);
			}
			return pt;
		}

		/// <summary>
		/// Converts point from absolute coordinates to mapped coordinates.
		/// </summary>
		/// <param name="pt">The abolute mapped coordinate point to be converted.</param>
		/// <param name="coordSysExtents">The abolute mapped coordinate system region of the display data sent to the context.</param>
		public static PointF AbsoluteToMapped(PointF pt, RectangleF coordSysExtents)
		{
			// A zero or negative width leaves X untouched instead of dividing by zero, so the
			// result on that axis stays in absolute units. With extents X=100, Width=200, an
			// absolute X of 150 maps to 0.25.
			if (coordSysExtents.Width > 0)
			{
				pt.X = (pt.X - coordSysExtents.X) / coordSysExtents.Width;
			}
			if (coordSysExtents.Height > 0)
			{
				pt.Y = (pt.Y - coordSysExtents.Y) / coordSysExtents.Height;
			}

			return pt;
		}

		/// <summary>
		/// The rectangle is replaced in place by its transformed value.
		/// </summary>
		public static void TransformRect(IServiceProvider context, ref RectangleF rect, CoordinateSystems fromSystem, CoordinateSystems toSystem)
		{
			ICoordinateInfoProvider coordInfo = GetCoordinateInfo(context);

			TransformRect(coordInfo, ref rect, fromSystem, toSystem);
		}

		public static void TransformRect(ICoordinateInfoProvider coordInfo, ref RectangleF rect, CoordinateSystems fromSystem, CoordinateSystems toSystem)
		{
			var transformContext = CreateTransformContext(coordInfo, fromSystem, toSystem);

			rect = transformContext.Transform(rect);
		}

		public static void TransformPoint(IServiceProvider context, ref float x, ref float y, CoordinateSystems fromSystem, CoordinateSystems toSystem)
		{
			PointF point = TransformPoint(new PointF(x, y), GetCoordinateInfo(context), fromSystem, toSystem);

			x = point.X;
			y = point.Y;
		}

		public static PointF TransformPoint(PointF pt, IServiceProvider context, CoordinateSystems fromSystem, CoordinateSystems toSystem)
		{
			return TransformPoint(pt, GetCoordinateInfo(context), fromSystem, toSystem);
		}

		public static PointF TransformPoint(PointF pt, ICoordinateInfoProvider coordInfo, CoordinateSystems fromSystem, CoordinateSystems toSystem)
		{
			var transformContext = CreateTransformContext(coordInfo, fromSystem, toSystem);

			return transformContext.Transform(pt);
		}

		/// <summary>
		/// Transforms the points in the given array of point vertices, from one coordinate system to another.
		/// </summary>
		/// <param name="points">Reference to an array of 'PointF' structures to be transformed.</param>
		/// <param name="coordInfo">Reference to the coordinate translation lookup table.</param>
		/// <param name="fromSystem">The coordinate system to transform from.</param>
		/// <param name="toSystem">The coordinate system to transform to.</param>
		public static void TransformPoints(IList<PointF> points, ICoordinateInfoProvider coordInfo,
			CoordinateSystems fromSystem, CoordinateSystems toSystem)
		{
			if (points == null)
			{
				throw new ArgumentNullException("points");
			}

			// An empty list returns before a transform context is built, so no coordinate lookup
			// happens for empty input.
			if (points.Count == 0)
			{
				return;
			}

			var transformContext = CreateTransformContext(coordInfo, fromSystem, toSystem);

			transformContext.Transform(points);
		}

		/// <summary>
		/// Creates a render transform context.
		/// </summary>
		/// <param name="context">Context object.</param>
		/// <param name="fromSystem">The source coordinate system.</param>
		/// <param name="toSystem">The target coordinate system.</param>
		/// <returns></returns>
		public static CoordinateTransformContext CreateTransformContext(IServiceProvider context,
			CoordinateSystems fromSystem, CoordinateSystems toSystem)
		{
			return CreateTransformContext(GetCoordinateInfo(context), fromSystem, toSystem);
		}

		/// <summary>
		/// The coordinate info may be null here; how a null is handled is left to
		/// FromCoordinateInfo.
		/// </summary>
		private static CoordinateTransformContext CreateTransformContext(ICoordinateInfoProvider coordInfo, CoordinateSystems fromSystem, CoordinateSystems toSystem)
		{
			return CoordinateTransformContext.FromCoordinateInfo(coordInfo, fromSystem, toSystem);
		}

		/// <summary>
		/// Ensure all rectangle parameters are normalised.
		/// </summary>
		/// <param name="rect">The rectangle to be normalised.</param>
		public static void NormaliseRectangle(ref RectangleF rect)
		{
			// Makes width and height non-negative without moving the covered area. For example,
			// X=10, Width=-4 becomes X=6, Width=4.
			if (rect.Width < 0)
			{
				rect.X += rect.Width;
				rect.Width = -rect.Width;
			}
			if (rect.Height < 0)
			{
				rect.Y += rect.Height;
				rect.Height = -rect.Height;
			}
		}

		/// <summary>
		/// Gets the extents of supported input for the given coordinate system in the given context.
		/// </summary>
		/// <param name="context">Context object.</param>
		/// <param name="coordSystem">Coordinate system.</param>
		/// <returns>The bounding rectangle</returns>
		public static RectangleF GetCoordinateLimits(IServiceProvider context, CoordinateSystems coordSystem)
		{
			// Without a coordinate service the limits default to the unit square, which matches
			// the mapped 0..1 range.
			RectangleF limits = new RectangleF(0, 0, 1, 1);
			ICoordinateInfoProvider coordTransforms = GetCoordinateInfo(context);

			if (coordTransforms != null)
			{
				limits = coordTransforms.GetMappingRegion(coordSystem);
			}
			// Normalised so that Left is never greater than Right and Top never greater than
			// Bottom, which the clamping below relies on.
			NormaliseRectangle(ref limits);
			return limits;
		}

		/// <summary>
		/// Adjusts the give point to lie within a given coordinate system's extents.
		/// </summary>
		/// <param name="pt">The given point to adjust.</param>
		/// <param name="context">Context object.</param>
		/// <param name="coordSystem">Coordinate system to adjust to.</param>
		/// <returns>The adjusted point.</returns>
		public static PointF AdjustToLimits(PointF pt, IServiceProvider context, CoordinateSystems coordSystem)
		{
			RectangleF limits = GetCoordinateLimits(context, coordSystem);

			// Each axis is clamped on its own. If the limits were inverted the later check would
			// win, but normalisation rules that out.
			if (pt.X > limits.Right)
			{
				pt.X = limits.Right;
			}
			if (pt.X < limits.Left)
			{
				pt.X = limits.Left;
			}
			if (pt.Y < limits.Top)
			{
				pt.Y = limits.Top;
			}
			if (pt.Y > limits.Bottom)
			{
				pt.Y = limits.Bottom;
			}
			return pt;
		}

		/// <summary>
		/// Adjusts the given move to adjust instead to not bring any graphical element outside of 
		/// a given coordinate systems extents.
		/// </summary>
		/// <param name="context">Context object.</param>
		/// <param name="coordSystem">Given coordinate system to stay within.</param>
		/// <param name="rect">The given rectangle to move.</param>
		/// <param name="angle">The given angle of rotation in DEGREES about the centre of the rectangle.</param>
		public static void AdjustMoveToLimits(IServiceProvider context, CoordinateSystems coordSystem, ref RectangleF rect, double angle)
		{
			// The signs are remembered so that a flipped rectangle, as produced by dragging
			// backwards, comes back flipped in the same way after clamping.
			bool widthNeg, heightNeg;
			widthNeg = rect.Width < 0;
			heightNeg = rect.Height < 0;
			NormaliseRectangle(ref rect);
			// The test is made on the axis-aligned bounds of the rotated corners, so a rotated
			// rectangle is kept entirely inside the limits.
			PointF[] corners = RotateRect(rect, angle);
			RectangleF boundingRect = CalcBoundingRect(corners);
			RectangleF limits = GetCoordinateLimits(context, coordSystem);

			if (!limits.Contains(boundingRect))
			{
				// Only the centre moves; the size is kept. If the bounds are larger than the
				// limits on an axis, the Right and Bottom checks run last and win, so that edge is
				// aligned and the opposite side overflows.
				PointF centrePt = new PointF(boundingRect.X + boundingRect.Width / 2, boundingRect.Y + boundingRect.Height / 2);

				if (boundingRect.X < limits.Left)
				{
					centrePt.X = limits.Left + boundingRect.Width / 2;
				}
				if (boundingRect.Y < limits.Top)
				{
					centrePt.Y = limits.Top + boundingRect.Height / 2;
				}
				if (boundingRect.Right > limits.Right)
				{
					centrePt.X = limits.Right - boundingRect.Width / 2;
				}
				if (boundingRect.Bottom > limits.Bottom)
				{
					centrePt.Y = limits.Bottom - boundingRect.Height / 2;
				}

				// The centre is applied to the unrotated rectangle. Rotation is about the centre,
				// so this also moves the rotated shape to the clamped position.
				rect.X = centrePt.X - rect.Width / 2;
				rect.Y = centrePt.Y - rect.Height / 2;
			}
			// Flips the rectangle back using the same arithmetic as NormaliseRectangle, restoring
			// the caller's sign convention.
			if (widthNeg)
			{
				rect.X += rect.Width;
				rect.Width = -rect.Width;
			}
			if (heightNeg)
			{
				rect.Y += rect.Height;
				rect.Height = -rect.Height;
			}
		}

		/// <summary>
		/// Adjusts the given resize to adjust instead to not bring any graphical element outside of 
		/// a given coordinate systems extents.
		/// </summary>
		/// <param name="context">Context object.</param>
		/// <param name="coordSystem">Given coordinate system to stay within.</param>
		/// <param name="rect">The given rectangle to resize.</param>
		/// <param name="angle">The given angle of rotation in DEGREES about the centre of the rectangle.</param>
		public static void AdjustResizeToLimits(IServiceProvider context, CoordinateSystems coordSystem,
			bool mappedCoords, ref RectangleF rect, double angle)
		{
			bool widthNeg, heightNeg;
			widthNeg = rect.Width < 0;
			heightNeg = rect.Height < 0;
			NormaliseRectangle(ref rect);
			PointF[] corners = RotateRect(rect, angle);
			RectangleF boundingRect = CalcBoundingRect(corners);
			RectangleF limits = GetCoordinateLimits(context, coordSystem);

			// The trigger is the rotated bounds, but the trimming below uses the unrotated edges,
			// so a rotated rectangle whose own edges lie within the limits is left unchanged. An
			// edge outside the limits is moved onto them and the size shrinks by the same amount.
			if (!limits.Contains(boundingRect))
			{
				if (rect.X < limits.Left)
				{
					rect.Width -= limits.Left - rect.X;
					rect.X = limits.Left;
				}
				if (rect.Y < limits.Top)
				{
					rect.Height -= limits.Top - rect.Y;
					rect.Y = limits.Top;
				}
				if (rect.Right > limits.Right)
				{
					rect.Width -= rect.Right - limits.Right;
				}
				if (rect.Bottom > limits.Bottom)
				{
					rect.Height -= rect.Bottom - limits.Bottom;
				}
			}
			if (widthNeg)
			{
				rect.X += rect.Width;
				rect.Width = -rect.Width;
			}
			if (heightNeg)
			{
				rect.Y += rect.Height;
				rect.Height = -rect.Height;
			}
		}

		/// <summary>
		/// Adjusts the given rotation to adjust instead to not bring any graphical element outside of 
		/// a given coordinate systems extents.
		/// </summary>
		/// <param name="context">Context object.</param>
		/// <param name="coordSystem">Given coordinate system to stay within.</param>
		/// <param name="rect">The given rectangle to resize.</param>
		/// <param name="angle">The given angle of rotation in DEGREES about the centre of the rectangle.</param>
		public static void AdjustRotationToLimits(IServiceProvider context, CoordinateSystems coordSystem,
			bool mappedCoords, RectangleF rect, ref double angle)
		{
		}

		/// <summary>
		/// Gets the display window from a display engine.
		/// </summary>
		/// <param name="displayEngine">The given display engine.</param>
		/// <returns>The control containing the display window.</returns>
		public static Control GetDisplayWindow(IDisplayEngine displayEngine)
		{
			// Returns null when the engine is null.
			Control displayWindow = null;
			if (displayEngine != null)
			{
				displayWindow = displayEngine.DisplayWindow;
			}
			return displayWindow;
		}

		/// <summary>
		/// Sets the mouse cursor in the display engine.
		/// </summary>
		/// <param name="displayEngine">The given display engine.</param>
		/// <param name="cursor">The cursor to be loaded. If this parameter is null, the default cursor is loaded.</param>
		/// <returns>If the display window is available, returns the previous cursor; otherwise returns the default.</returns>
		public static Cursor SetMouseCursor(IDisplayEngine displayEngine, Cursor cursor)
		{
			// A null cursor is replaced by the default cursor before it is applied.
			if (cursor == null)
			{
				cursor = Cursors.Default;
			}
			Control displayWindow = GetDisplayWindow(displayEngine);
			// When no window is available, the default cursor is returned as the previous cursor
			// and nothing is changed.
			Cursor currentCursor = Cursors.Default;
			if (displayWindow != null)
			{
				currentCursor = displayWindow.Cursor;
				displayWindow.Cursor = cursor;
			}
			return currentCursor;
		}

		/// <summary>
		/// Gets mouse coordinates from a mouse event.
		/// </summary>
		/// <param name="coordSystem">Coordinate system.</param>
		/// <param name="e">Mouse eventt arguments</param>
		/// <returns>Mouse)coordinates in local coordinate system.</returns>
		public static PointF MouseCoordsToLocal(IServiceProvider context, CoordinateSystems coordSystem, MouseEventArgs e)
		{
			// Mouse event positions are in display coordinates, so the point is transformed from
			// Display into the requested system.
			float mouseX = e.X;
			float mouseY = e.Y;
			TransformPoint(context, ref mouseX, ref mouseY, CoordinateSystems.Display, coordSystem);

			return new PointF(mouseX, mouseY);
		}

		public static PointF LocalToDisplayCoords(PointF point, IServiceProvider context, CoordinateSystems coordinateSystems)
		{
			float displayX = point.X;
			float displayY = point.Y;
			TransformPoint(context, ref displayX, ref displayY, coordinateSystems, CoordinateSystems.Display);
			return new PointF(displayX, displayY);
		}

		/// <summary>
		/// Generates the rotated rectangle corners in 2D Cartesian coordinates, given the rectangle, and a counter clockwise rotation angle in degrees.
		/// </summary>
		/// <param name="rect">The given rectangle.</param>
		/// <param name="angle">The counter clockwise rotation angle, in degrees.</param>
		/// <returns>An array of the rectangles rotated corners.</returns>
		/// <remarks>TopLeft, TopRight, BottomRight, BottomLeft.</remarks>
		public static PointF[] RotateRect(RectangleF rect, double angle)
		{
			// Each corner lies at distance D, half the diagonal, from the centre. The corner
			// angles are the diagonal angle plus or minus the rotation. With angle 0, corner 0 is
			// centre - (W/2, H/2), which is the top-left corner. In these formulas Y increases
			// downwards.
			PointF centre = new PointF(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
			double rectAngle = Math.Atan2(rect.Height, rect.Width);
			double posRotAngle = rectAngle + angle * OverlayUtils.DegreesToRadians;
			double posSin = Math.Sin(posRotAngle);
			double posCos = Math.Cos(posRotAngle);
			double negRotAngle = rectAngle - angle * OverlayUtils.DegreesToRadians;
			double negSin = Math.Sin(negRotAngle);
			double negCos = Math.Cos(negRotAngle);
			double D = Math.Sqrt((rect.Width * rect.Width + rect.Height * rect.Height) / 4);

			return new PointF[]
				{
					new PointF(centre.X - (float) (D*negCos), centre.Y - (float) (D*negSin)),
					new PointF(centre.X + (float) (D*posCos), centre.Y - (float) (D*posSin)),
					new PointF(centre.X + (float) (D*negCos), centre.Y + (float) (D*negSin)),
					new PointF(centre.X - (float) (D*posCos), centre.Y + (float) (D*posSin))
				};
		}

		/// <summary>
		/// Generates the bounding rectangle of a given set of coordinates.
		/// </summary>
		/// <param name="points">The given coordinates</param>
		/// <returns>The bounding rectangle</returns>
		public static RectangleF CalcBoundingRect(PointF[] points)
		{
			// At least one point is required; an empty array throws IndexOutOfRangeException on
			// points[0].
			float minX, maxX, minY, maxY;

			minX = points[0].X;
			maxX = points[0].X;
			minY = points[0].Y;
			maxY = points[0].Y;

			for (int i = 1; i < points.Length; ++i)
			{
				if (points[i].X < minX)
				{
					minX = points[i].X;
				}
				if (points[i].X > maxX)
				{
					maxX = points[i].X;
				}
				if (points[i].Y < minY)
				{
					minY = points[i].Y;
				}
				if (points[i].Y > maxY)
				{
					maxY = points[i].Y;
				}
			}
			return RectangleF.FromLTRB(minX, minY, maxX, maxY);
		}


	}
}
