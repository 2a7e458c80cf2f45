/*
 * Builds GraphicsPath outlines for plain rectangles, rectangles with all four corners rounded,
 * rectangles with a chosen subset of corners rounded, and rectangles whose top and bottom corner
 * pairs use different rounding sizes. Each rounded Path method builds one closed figure clockwise
 * from the top edge. It chains lines and quarter-ellipse arcs, and GDI+ joins each segment to the
 * next. Each Region method just wraps the matching path in a new Region. A corner Size is the full
 * bounding box of the corner ellipse, so the straight edges stop half that width or height short
 * of each corner.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using VelmeTro.GUI;

namespace VelmeTro.General
{
	/// <summary>
	/// Holds only static methods; each call returns a new GraphicsPath or Region that the caller
	/// owns and should dispose.
	/// </summary>
	public class Regions
	{
		
		// --------------------------------------------------
		public static GraphicsPath PathOfRectangle (Rectangle r)
		{
			GraphicsPath gp = new GraphicsPath();
			gp.AddRectangle(r);
			gp.CloseFigure();
			return gp;
		}
		
		// --------------------------------------------------
		public static Region RegionOfRectangle (Rectangle r)
		{
			return new Region(PathOfRectangle(r));
		}
		
		// --------------------------------------------------
		public static GraphicsPath PathOfRoundedRect (Rectangle r, Size s)
		{
				
			GraphicsPath gp = new GraphicsPath();

			// If the corner ellipse is wider or taller than the rectangle, nothing is added and
			// the path comes back with no points.
			if ((r.Width >= s.Width) && (r.Height >= s.Height))
			{
				// For r = (0, 0, 100, 40) and s = (20, 20), the top edge runs from x 10 to 90. The
				// arc in box (80, 0, 20, 20) then sweeps from 270 to 360 degrees, top to right,
				// since angles turn clockwise with y pointing down. It ends at (100, 10), and the
				// right edge runs from y 10 to 30.
				gp.AddLine (r.Left + s.Width / 2, r.Top, r.Right - s.Width / 2, r.Top);
				gp.AddArc (r.Right - s.Width, r.Top, s.Width, s.Height, 270, 90);
			
				gp.AddLine (r.Right, r.Top + s.Height / 2, r.Right, r.Bottom - s.Height / 2);
				gp.AddArc (r.Right - s.Width, r.Bottom - s.Height, s.Width, s.Height, 0, 90);
			
				gp.AddLine (r.Right - s.Width / 2, r.Bottom, r.Left + s.Width / 2, r.Bottom);
				gp.AddArc (r.Left, r.Bottom - s.Height, s.Width, s.Height, 90, 90);
			
				gp.AddLine (r.Left, r.Bottom - s.Height / 2, r.Left, r.Top + s.Height / 2);
				gp.AddArc (r.Left, r.Top, s.Width, s.Height, 180, 90);
			
				gp.CloseFigure();
			}

			return (gp);
		}
		
		// --------------------------------------------------
		public static Region RegionOfRoundedRect (Rectangle r, Size s)
		{
			return new Region(PathOfRoundedRect (r, s));
		}
		
		// --------------------------------------------------
		public static GraphicsPath PathOfSpecialRoundedRect (Rectangle r, Size s, RoundedCorner type)
		{
			GraphicsPath gp = new GraphicsPath();
			
			// Each case traces clockwise from the top edge. A rounded corner gets a quarter arc,
			// and its neighbouring edges stop half the corner size short of it; a square corner is
			// reached by straight lines meeting at the rectangle's own corner point. Unlike
			// PathOfRoundedRect there is no size check, and an enum value with no case leaves the
			// path without any points.
			switch (type)
			{
				case RoundedCorner.Top:
					gp.AddLine (r.Left + s.Width / 2, r.Top, r.Right - s.Width / 2, r.Top);
					gp.AddArc (r.Right - s.Width, r.Top, s.Width, s.Height, 270, 90);
					
					// The bottom two corners stay square, so the right edge runs all the way down
					// to r.Bottom.
					gp.AddLine (r.Right, r.Top + s.Height / 2, r.Right, r.Bottom);
					gp.AddLine (r.Right, r.Bottom, r.Left, r.Bottom);
					
					gp.AddLine (r.Left, r.Bottom, r.Left, r.Top + s.Height / 2);
					gp.AddArc (r.Left, r.Top, s.Width, s.Height, 180, 90);
					break;
				
				case RoundedCorner.Bottom:
					gp.AddLine (r.Left, r.Top, r.Right, r.Top);
					gp.AddLine (r.Right, r.Top, r.Right, r.Bottom - s.Height / 2);
					gp.AddArc (r.Right - s.Width, r.Bottom - s.Height, s.Width, s.Height, 0, 90);
			
					gp.AddLine (r.Right - s.Width / 2, r.Bottom, r.Left + s.Width / 2, r.Bottom);
					gp.AddArc (r.Left, r.Bottom - s.Height, s.Width, s.Height, 90, 90);
			
					gp.AddLine (r.Left, r.Bottom - s.Height / 2, r.Left, r.Top);
					break;
				
				case RoundedCorner.Left:
					gp.AddLine(r.Left + s.Width / 2, r.Top, r.Right, r.Top);
					gp.AddLine(r.Right, r.Top, r.Right, r.Bottom);
					
					gp.AddLine(r.Right, r.Bottom, r.Left + s.Width / 2, r.Bottom);
					gp.AddArc (r.Left, r.Bottom - s.Height, s.Width, s.Height, 90, 90);
					
					gp.AddLine (r.Left, r.Bottom - s.Height / 2, r.Left, r.Top + s.Height / 2);
					gp.AddArc (r.Left, r.Top, s.Width, s.Height, 180, 90);
					break;
				
				case RoundedCorner.Right:
					gp.AddLine(r.Left, r.Top, r.Right - s.Width / 2, r.Top);
					gp.AddArc (r.Right - s.Width, r.Top, s.Width, s.Height, 270, 90);
					
					gp.AddLine (r.Right, r.Top + s.Height / 2, r.Right, r.Bottom - s.Height / 2);
					gp.AddArc (r.Right - s.Width, r.Bottom - s.Height, s.Width, s.Height, 0, 90);
			
					gp.AddLine(r.Right - s.Width / 2, r.Bottom, r.Left, r.Bottom);
					gp.AddLine(r.Left, r.Bottom, r.Left, r.Top);
					break;
				
				// Only the top-left corner is rounded; the closing arc ends at the point where the
				// first line began.
				case RoundedCorner.TopLeft:
					gp.AddLine(r.Left + s.Width / 2, r.Top, r.Right, r.Top);
					gp.AddLine(r.Right, r.Top, r.Right, r.Bottom);
					
					gp.AddLine(r.Right, r.Bottom, r.Left, r.Bottom);
					gp.AddLine(r.Left, r.Bottom, r.Left, r.Top + s.Height / 2);
					gp.AddArc (r.Left, r.Top, s.Width, s.Height, 180, 90);
					break;
				
				case RoundedCorner.TopRight:
					gp.AddLine(r.Left, r.Top, r.Right - s.Width / 2, r.Top);
					gp.AddArc (r.Right - s.Width, r.Top, s.Width, s.Height, 270, 90);
					
					gp.AddLine (r.Right, r.Top + s.Height / 2, r.Right, r.Bottom);
					gp.AddLine(r.Right, r.Bottom, r.Left, r.Bottom);
					gp.AddLine(r.Left, r.Bottom, r.Left, r.Top);
					break;
				
				case RoundedCorner.BottomLeft:
					gp.AddLine(r.Left, r.Top, r.Right, r.Top);
					gp.AddLine(r.Right, r.Top, r.Right, r.Bottom);
					
					gp.AddLine(r.Right, r.Bottom, r.Left + s.Width / 2, r.Bottom);
					gp.AddArc (r.Left, r.Bottom - s.Height, s.Width, s.Height, 90, 90);
					gp.AddLine (r.Left, r.Bottom - s.Height / 2, r.Left, r.Top);
			
					break;
				
				case RoundedCorner.BottomRight:
					gp.AddLine(r.Left, r.Top, r.Right, r.Top);
					gp.AddLine(r.Right, r.Top, r.Right, r.Bottom - s.Height / 2);
					gp.AddArc (r.Right - s.Width, r.Bottom - s.Height, s.Width, s.Height, 0, 90);
			
					gp.AddLine(r.Right - s.Width / 2, r.Bottom, r.Left, r.Bottom);
					gp.AddLine(r.Left, r.Bottom, r.Left, r.Top);
					break;
			}
			
			// Closing once after the switch finishes every case; cases such as Bottom and Right
			// already end on their starting point (Left, Top).
			gp.CloseFigure();
			
			return (gp);
		}
		
		// --------------------------------------------------
		public static Region RegionOfSpecialRoundedRect (Rectangle r, Size s, RoundedCorner type)
		{
			return new Region(PathOfSpecialRoundedRect (r, s, type));
		}
		
		// --------------------------------------------------
		public static GraphicsPath PathOfCollapsedRoundedRect (Rectangle r, Size sTop, Size sBottom)
		{
			GraphicsPath gp = new GraphicsPath();

			// Only sTop is checked against the rectangle; sBottom is used as given. If sTop is too
			// big, an empty path is returned.
			if ((r.Width >= sTop.Width) && (r.Height >= sTop.Height))
			{
				gp.AddLine (r.Left + sTop.Width / 2, r.Top, r.Right - sTop.Width / 2, r.Top);
				gp.AddArc (r.Right - sTop.Width, r.Top, sTop.Width, sTop.Height, 270, 90);
			
				// The side edges span between the two corner sizes. For example, with sTop height
				// 20 and sBottom height 10, the right edge runs from Top + 10 down to Bottom - 5.
				gp.AddLine (r.Right, r.Top + sTop.Height / 2, r.Right, r.Bottom - sBottom.Height / 2);
				gp.AddArc (r.Right - sBottom.Width, r.Bottom - sBottom.Height, sBottom.Width, sBottom.Height, 0, 90);
			
				gp.AddLine (r.Right - sBottom.Width / 2, r.Bottom, r.Left + sBottom.Width / 2, r.Bottom);
				gp.AddArc (r.Left, r.Bottom - sBottom.Height, sBottom.Width, sBottom.Height, 90, 90);
			
				gp.AddLine (r.Left, r.Bottom - sBottom.Height / 2, r.Left, r.Top + sTop.Height / 2);
				gp.AddArc (r.Left, r.Top, sTop.Width, sTop.Height, 180, 90);
			
				gp.CloseFigure();
			}

			return (gp);
		}
		
		// --------------------------------------------------
		public static Region RegionOfCollapsedRoundedRect (Rectangle r, Size sTop, Size sBottom)
		{
			return new Region(PathOfCollapsedRoundedRect (r, sTop, sBottom));
		}
		
	}
}
