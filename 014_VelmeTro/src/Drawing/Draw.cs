/*
 * Static GDI+ helpers draw onto a Graphics the caller supplies: gradient fills, rounded rectangles
 * with all corners or only chosen corners rounded, centred text, a dimmed copy of an image, and a
 * few colour and hit-test utilities. Each rounded-rectangle method builds a GraphicsPath clockwise
 * from the top edge, then strokes or fills it and returns that path to the caller. Overloads
 * taking bOnlyArcAntiAliasing first draw the whole shape through the plain overload with
 * SmoothingMode.Default, then switch to AntiAlias and redraw only the corner arcs on top. None of
 * them restore the caller's earlier SmoothingMode. The "Outlined" variants fill first and stroke
 * second, so the border ends up on top of the fill.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;


using System.Windows.Forms;

using System.Resources;


using VelmeTro.General;
using VelmeTro.GUI;


namespace VelmeTro.Drawing
{
	/// <summary>
	/// Holds no state: every member is static and works only on its arguments.
	/// </summary>
	public class Draw
	{
		/// <summary>
		/// The brush's gradient spans r, so cDark sits at the start edge and cLight at the far edge
		/// for the given Mode; with Horizontal, for example, r's left edge is cDark and its right
		/// edge is cLight.
		/// </summary>
		public static void GradientRectangle(Graphics g, Rectangle r, Color cDark, Color cLight, LinearGradientMode Mode)
		{
			LinearGradientBrush b = new LinearGradientBrush(r, cDark, cLight, Mode);
			g.FillRectangle(b, r);
		}

		/// <summary>
		/// Strokes a fully rounded rectangle with a 1-pixel pen and returns the path, which the
		/// caller then owns. s is the size of the ellipse whose quarter forms each corner, so the
		/// corner radius is half of s. GDI+ measures angles clockwise from the positive x axis, so
		/// 270 is straight up, 0 is right, 90 is down and 180 is left.
		/// </summary>
		public static GraphicsPath RoundedRectangle(Graphics g, Color color, Rectangle r, Size s)
		{
			Pen BorderPen = new Pen(color);
			GraphicsPath gp = new GraphicsPath();

			// If s does not fit inside r, no segments are added and nothing is drawn, and an empty
			// path is returned.
			if (r.Width >= s.Width && r.Height >= s.Height)
			{
				// Worked example with r = (0,0,100,40) and s = (10,10): the top edge runs from x 5
				// to 95 at y 0. The top-right arc lies in box (90,0,10,10) and turns from the top
				// to the right side. The right edge then runs from y 5 to 35, and so on round the
				// shape. Segments added to an open figure are joined automatically, so an odd s,
				// whose half is rounded down, still gives a connected outline.
				gp.AddLine(r.Left + s.Width / 2, r.Top, r.Right - s.Width / 2, r.Top);
				gp.AddArc(r.Right - s.Width, r.Top, s.Width, s.Height, 270, 90);
				gp.AddLine(r.Right, r.Top + s.Height / 2, r.Right, r.Bottom - s.Height / 2);
				gp.AddArc(r.Right - s.Width, r.Bottom - s.Height, s.Width, s.Height, 0, 90);
				gp.AddLine(r.Right - s.Width / 2, r.Bottom, r.Left + s.Width / 2, r.Bottom);
				gp.AddArc(r.Left, r.Bottom - s.Height, s.Width, s.Height, 90, 90);
				gp.AddLine(r.Left, r.Bottom - s.Height / 2, r.Left, r.Top + s.Height / 2);
				gp.AddArc(r.Left, r.Top, s.Width, s.Height, 180, 90);
				gp.CloseFigure();
				g.DrawPath(BorderPen, gp);
			}

			BorderPen.Dispose();

			return gp;
		}
        /// <summary>
        /// With the flag false this is exactly the plain overload. With it true, straight edges
        /// stay aliased (crisp) while the four corners are anti-aliased.
        /// </summary>
        public static GraphicsPath RoundedRectangle(Graphics g, Color color, Rectangle r, Size s, bool bOnlyArcAntiAliasing)
        {
            if (!bOnlyArcAntiAliasing) return RoundedRectangle(g, color, r, s);

            Pen BorderPen = new Pen(color);

            // Forcing Default before the plain call makes the whole outline, edges included,
            // render without smoothing. The arcs are the only part that is smoothed afterwards.
            g.SmoothingMode = SmoothingMode.Default;
            GraphicsPath gp = RoundedRectangle(g, color, r, s);

            if (r.Width >= s.Width && r.Height >= s.Height)
            {
                // The DrawArc calls repeat the exact boxes and angles of the path's arcs, so the
                // smoothed arcs land on the aliased ones. The Graphics is left in AntiAlias after
                // this.
                g.SmoothingMode = SmoothingMode.AntiAlias;

                g.DrawArc(BorderPen, r.Right - s.Width, r.Top, s.Width, s.Height, 270, 90);
                g.DrawArc(BorderPen, r.Right - s.Width, r.Bottom - s.Height, s.Width, s.Height, 0, 90);
                g.DrawArc(BorderPen, r.Left, r.Bottom - s.Height, s.Width, s.Height, 90, 90);
                g.DrawArc(BorderPen, r.Left, r.Top, s.Width, s.Height, 180, 90);
            }

            return gp;
        }

        /// <summary>
        /// Same geometry as the 1-pixel overload, but the pen width is penWidth. Here CloseFigure
        /// and DrawPath sit outside the size check, so they also run when s is larger than r, on a
        /// path with no segments.
        /// </summary>
        public static GraphicsPath RoundedRectangle(Graphics g, Color color, float penWidth, Rectangle r, Size s)
        {
            Pen BorderPen = new Pen(color, penWidth);
            GraphicsPath gp = new GraphicsPath();

            if (r.Width >= s.Width && r.Height >= s.Height)
            {
                gp.AddLine(r.Left + s.Width / 2, r.Top, r.Right - s.Width / 2, r.Top);
                gp.AddArc(r.Right - s.Width, r.Top, s.Width, s.Height, 270, 90);
                gp.AddLine(r.Right, r.Top + s.Height / 2, r.Right, r.Bottom - s.Height / 2);
                gp.AddArc(r.Right - s.Width, r.Bottom - s.Height, s.Width, s.Height, 0, 90);
                gp.AddLine(r.Right - s.Width / 2, r.Bottom, r.Left + s.Width / 2, r.Bottom);
                gp.AddArc(r.Left, r.Bottom - s.Height, s.Width, s.Height, 90, 90);
                gp.AddLine(r.Left, r.Bottom - s.Height / 2, r.Left, r.Top + s.Height / 2);
                gp.AddArc(r.Left, r.Top, s.Width, s.Height, 180, 90);
            }

            gp.CloseFigure();

            g.DrawPath(BorderPen, gp);
            
            BorderPen.Dispose();
            
            return gp;
        }
        /// <summary>
        /// Mirrors the 1-pixel arc-smoothing overload. The corner arcs are redrawn with a pen of
        /// the same width, so they cover the aliased arcs of the wider outline.
        /// </summary>
        public static GraphicsPath RoundedRectangle(Graphics g, Color color, float penWidth, Rectangle r, Size s, bool bOnlyArcAntiAliasing)
        {
            if (!bOnlyArcAntiAliasing) return RoundedRectangle(g, color, penWidth, r, s);

            Pen BorderPen = new Pen(color, penWidth);

            g.SmoothingMode = SmoothingMode.Default;
            GraphicsPath gp = RoundedRectangle(g, color, penWidth, r, s);

            if (r.Width >= s.Width && r.Height >= s.Height)
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;

                g.DrawArc(BorderPen, r.Right - s.Width, r.Top, s.Width, s.Height, 270, 90);
                g.DrawArc(BorderPen, r.Right - s.Width, r.Bottom - s.Height, s.Width, s.Height, 0, 90);
                g.DrawArc(BorderPen, r.Left, r.Bottom - s.Height, s.Width, s.Height, 90, 90);
                g.DrawArc(BorderPen, r.Left, r.Top, s.Width, s.Height, 180, 90);
            }

            return gp;
        }

        /// <summary>
        /// Fills the same fully rounded outline that RoundedRectangle strokes, using a solid brush.
        /// If s does not fit in r, the fill runs on a path with no segments.
        /// </summary>
        public static GraphicsPath FillRoundedRectangle(Graphics g, Color color, Rectangle r, Size s)
		{
			Brush Br = new SolidBrush(color);
			GraphicsPath gp = new GraphicsPath();

			if(r.Width >= s.Width && r.Height >= s.Height)
			{
				gp.AddLine(r.Left + s.Width/2, r.Top, r.Right - s.Width/2, r.Top);
				gp.AddArc(r.Right-s.Width, r.Top, s.Width, s.Height, 270, 90);
				gp.AddLine(r.Right, r.Top + s.Height/2, r.Right, r.Bottom - s.Height/2);
				gp.AddArc(r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0, 90);
				gp.AddLine(r.Right - s.Width/2, r.Bottom, r.Left + s.Width/2, r.Bottom);
				gp.AddArc(r.Left, r.Bottom-s.Height, s.Width, s.Height, 90, 90);
				gp.AddLine(r.Left, r.Bottom - s.Height/2, r.Left, r.Top + s.Height/2);
				gp.AddArc(r.Left, r.Top, s.Width, s.Height, 180, 90);
			}

			gp.CloseFigure();

			g.FillPath(Br, gp);

			Br.Dispose();			

			return gp;
		}
        /// <summary>
        /// After the aliased fill, each corner arc is stroked with a 1-pixel pen of the fill colour
        /// under AntiAlias. This softens the stair-stepped edge of the filled corners without
        /// changing the straight sides.
        /// </summary>
        public static GraphicsPath FillRoundedRectangle(Graphics g, Color color, Rectangle r, Size s, bool bOnlyArcAntiAliasing)
        {
            if (!bOnlyArcAntiAliasing) return FillRoundedRectangle(g, color, r, s);

            Brush Br = new SolidBrush(color);
            Pen pen = new Pen(color);

            g.SmoothingMode = SmoothingMode.Default;
            GraphicsPath gp = FillRoundedRectangle(g, color, r, s);

            if (r.Width >= s.Width && r.Height >= s.Height)
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;

                g.DrawArc(pen, r.Right - s.Width, r.Top, s.Width, s.Height, 270, 90);
                g.DrawArc(pen, r.Right - s.Width, r.Bottom - s.Height, s.Width, s.Height, 0, 90);
                g.DrawArc(pen, r.Left, r.Bottom - s.Height, s.Width, s.Height, 90, 90);
                g.DrawArc(pen, r.Left, r.Top, s.Width, s.Height, 180, 90);
            }

            Br.Dispose();
            pen.Dispose();
            return gp;
        }

        /// <summary>
        /// Order matters: the fill is drawn first so the outline in colorFG is not covered by it.
        /// Only the outline's path is returned.
        /// </summary>
        public static GraphicsPath OutlinedRoundedRectangle(Graphics g, Color colorBG, Color colorFG, Rectangle r, Size s)
		{
			FillRoundedRectangle(g, colorBG, r, s);
			return RoundedRectangle(g, colorFG, r, s);
		}
        /// <summary>
        /// The flag is passed to both the fill and the outline. With true, both render their
        /// straight parts aliased and their corners smoothed.
        /// </summary>
        public static GraphicsPath OutlinedRoundedRectangle(Graphics g, Color colorBG, Color colorFG, Rectangle r, Size s, bool bOnlyArcAntiAliasing)
        {
            FillRoundedRectangle(g, colorBG, r, s, bOnlyArcAntiAliasing);
            return RoundedRectangle(g, colorFG, r, s, bOnlyArcAntiAliasing);
        }
        /// <summary>
        /// Only the outline uses penWidth; the fill has no pen width to take.
        /// </summary>
        public static GraphicsPath OutlinedRoundedRectangle(Graphics g, Color colorBG, Color colorFG, float penWidth, Rectangle r, Size s)
        {
            FillRoundedRectangle(g, colorBG, r, s);
            return RoundedRectangle(g, colorFG, penWidth, r, s);
        }

        /// <summary>
        /// draws a specialrounded rect - allows to specify RoundedCorner and penWidth
        /// </summary>
        /// <param name="g">necessary - Graphics object where to draw</param>
        /// <param name="color">color of the pen in which to draw</param>
        /// <param name="penWidth">width of the pen</param>
        /// <param name="r">rectangle</param>
        /// <param name="s">roundness</param>
        /// <param name="type">which corners are rounded?</param>
        /// <returns>the path of the special rounded rect</returns>
        public static GraphicsPath SpecialRoundedRect(Graphics g, Color color, float penWidth, Rectangle r, Size s, RoundedCorner type)
		{
			// Unlike RoundedRectangle, there is no check that s fits inside r.
			Pen OutlinePen = new Pen(color, penWidth);
			GraphicsPath gp = new GraphicsPath();

			// Each case traces the outline clockwise, with an arc only at the named corners and
			// plain line segments meeting at the sharp ones. Top rounds top-left and top-right,
			// Bottom the two bottom corners, Left the two left corners and Right the two right
			// corners. The four single-corner cases round just that corner. A value with no case
			// here, such as RoundedCorner.Round, adds no segments.
			switch(type) 
			{
				// With r = (0,0,100,40) and s = (10,10): the top edge runs 5..95, then the
				// top-right arc. The right side goes from y 5 straight to the bottom-right corner
				// at (100,40), across the bottom to (0,40), and up to y 5, ending with the
				// top-left arc.
				case RoundedCorner.Top:
					gp.AddLine(r.Left + s.Width/2, r.Top, r.Right - s.Width/2, r.Top);
					gp.AddArc(r.Right-s.Width, r.Top, s.Width, s.Height, 270, 90);
					gp.AddLine(r.Right, r.Top + s.Height/2, r.Right, r.Bottom);
					gp.AddLine(r.Right, r.Bottom, r.Left, r.Bottom);
					gp.AddLine(r.Left, r.Bottom, r.Left, r.Top + s.Height/2);
					gp.AddArc(r.Left, r.Top, s.Width, s.Height, 180, 90);
					break;
                case RoundedCorner.Bottom:
					gp.AddLine(r.Left, r.Top, r.Right, r.Top);
					gp.AddLine(r.Right, r.Top, r.Right, r.Bottom - s.Height/2);
					gp.AddArc(r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0, 90);
					gp.AddLine(r.Right - s.Width/2, r.Bottom, r.Left + s.Width/2, r.Bottom);
					gp.AddArc(r.Left, r.Bottom-s.Height, s.Width, s.Height, 90, 90);
					gp.AddLine(r.Left, r.Bottom - s.Height/2, r.Left, r.Top);
					break;
                case RoundedCorner.Left:
					gp.AddLine(r.Left + s.Width/2, r.Top, r.Right, r.Top);
					gp.AddLine(r.Right, r.Top, r.Right, r.Bottom);
					gp.AddLine(r.Right, r.Bottom, r.Left + s.Width/2, r.Bottom);
					gp.AddArc(r.Left, r.Bottom-s.Height, s.Width, s.Height, 90, 90);
					gp.AddLine(r.Left, r.Bottom - s.Height/2, r.Left, r.Top + s.Height/2);
					gp.AddArc(r.Left, r.Top, s.Width, s.Height, 180, 90);
					break;
                case RoundedCorner.Right:
					gp.AddLine(r.Left, r.Top, r.Right - s.Width/2, r.Top);
					gp.AddArc(r.Right-s.Width, r.Top, s.Width, s.Height, 270, 90);
					gp.AddLine(r.Right, r.Top + s.Height/2, r.Right, r.Bottom - s.Height/2);
					gp.AddArc(r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0, 90);
					gp.AddLine(r.Right - s.Width/2, r.Bottom, r.Left, r.Bottom);
					gp.AddLine(r.Left, r.Bottom, r.Left, r.Top);
					break;
					
                // Only the top-left arc is used. The top edge starts at half the corner width, and
                // the left edge stops at half the corner height, to meet that arc.
                case RoundedCorner.TopLeft:
					gp.AddLine(r.Left + s.Width/2, r.Top, r.Right, r.Top);
					gp.AddLine(r.Right, r.Top, r.Right, r.Bottom);
					gp.AddLine(r.Right, r.Bottom, r.Left, r.Bottom);
					gp.AddLine(r.Left, r.Bottom, r.Left, r.Top + s.Height/2);
					gp.AddArc(r.Left, r.Top, s.Width, s.Height, 180, 90);
					break;
                case RoundedCorner.TopRight:
					gp.AddLine(r.Left, r.Top, r.Right - s.Width/2, r.Top);
					gp.AddArc(r.Right-s.Width, r.Top, s.Width, s.Height, 270, 90);
					gp.AddLine(r.Right, r.Top + s.Height/2, r.Right, r.Bottom);
					gp.AddLine(r.Right, r.Bottom, r.Left, r.Bottom);
					gp.AddLine(r.Left, r.Bottom, r.Left, r.Top);
					break;
                case RoundedCorner.BottomLeft:
					gp.AddLine(r.Left, r.Top, r.Right, r.Top);
					gp.AddLine(r.Right, r.Top, r.Right, r.Bottom);
					gp.AddLine(r.Right, r.Bottom, r.Left + s.Width/2, r.Bottom);
					gp.AddArc(r.Left, r.Bottom-s.Height, s.Width, s.Height, 90, 90);
					gp.AddLine(r.Left, r.Bottom - s.Height/2, r.Left, r.Top);
					break;
                case RoundedCorner.BottomRight:
					gp.AddLine(r.Left, r.Top, r.Right, r.Top);
					gp.AddLine(r.Right, r.Top, r.Right, r.Bottom - s.Height/2);
					gp.AddArc(r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0, 90);
					gp.AddLine(r.Right - s.Width/2, r.Bottom, r.Left, r.Bottom);
					gp.AddLine(r.Left, r.Bottom, r.Left, r.Top);
					break;
			}

			gp.CloseFigure();
			
			g.DrawPath(OutlinePen, gp);
            
            OutlinePen.Dispose();
			
			return gp;
		}
        public static GraphicsPath SpecialRoundedRect(Graphics g, Color color, Rectangle r, Size s, RoundedCorner type)
        {
            // Defaults the outline to a 1-pixel pen.
            return SpecialRoundedRect(g, color, 1f, r, s, type);
        }
        /// <summary>
        /// The shape is first drawn aliased through the 1-pixel overload. The switch below then
        /// redraws, anti-aliased, only the arcs the corner type actually has.
        /// </summary>
        public static GraphicsPath SpecialRoundedRect(Graphics g, Color color, Rectangle r, Size s, RoundedCorner type, bool bOnlyArcAntiAliasing)
        {
            if (!bOnlyArcAntiAliasing) return SpecialRoundedRect(g, color, r, s, type);

            Pen OutlinePen = new Pen(color);
            g.SmoothingMode = SmoothingMode.Default;

            GraphicsPath gp = SpecialRoundedRect(g, color, r, s, type);

            // SmoothingMode is set inside each case, so a type with no case, such as Round, leaves
            // the Graphics in Default and draws no arcs.
            switch (type)
            {
                case RoundedCorner.Top:
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.DrawArc(OutlinePen, r.Right-s.Width, r.Top, s.Width, s.Height, 270, 90);
                    g.DrawArc(OutlinePen, r.Left, r.Top, s.Width, s.Height, 180, 90);
                    break;
                case RoundedCorner.Bottom:
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.DrawArc(OutlinePen, r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0, 90);
                    g.DrawArc(OutlinePen, r.Left, r.Bottom-s.Height, s.Width, s.Height, 90, 90);
                    break;
                case RoundedCorner.Left:
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.DrawArc(OutlinePen, r.Left, r.Bottom-s.Height, s.Width, s.Height, 90, 90);
                    g.DrawArc(OutlinePen, r.Left, r.Top, s.Width, s.Height, 180, 90);
                    break;
                case RoundedCorner.Right:
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.DrawArc(OutlinePen, r.Right-s.Width, r.Top, s.Width, s.Height, 270, 90);
                    g.DrawArc(OutlinePen, r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0, 90);
                    break;

                case RoundedCorner.TopLeft:
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.DrawArc(OutlinePen, r.Left, r.Top, s.Width, s.Height, 180, 90);
                    break;
                case RoundedCorner.TopRight:
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.DrawArc(OutlinePen, r.Right-s.Width, r.Top, s.Width, s.Height, 270, 90);
                    break;
                case RoundedCorner.BottomLeft:
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.DrawArc(OutlinePen, r.Left, r.Bottom-s.Height, s.Width, s.Height, 90, 90);
                    break;
                case RoundedCorner.BottomRight:
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.DrawArc(OutlinePen, r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0, 90);
                    break;
            }

            OutlinePen.Dispose();

            return gp;
        }

        /// <summary>
        /// draws a filled specialrounded rect
        /// </summary>
        /// <param name="g">necessary - Graphics object where to draw</param>
        /// <param name="color">necessary - color to fill it with</param>
        /// <param name="r">rectangle</param>
        /// <param name="s">roundness</param>
        /// <param name="type">which corners are rounded?</param>
        /// <returns>the path of the special rounded rect</returns>
        public static GraphicsPath SpecialFillRoundedRect(Graphics g, Color color, Rectangle r, Size s, RoundedCorner type)
		{
			// The switch below has no Round case, so Round goes to the fully rounded fill, which
			// would otherwise get an empty path.
			if(type == RoundedCorner.Round) 
			{
				return FillRoundedRectangle(g, color, r, s);
			}
			else
			{
				Brush Br = new SolidBrush(color);
				Pen pen = new Pen(color);
				GraphicsPath gp = new GraphicsPath();

				// The outlines match SpecialRoundedRect case for case, so a fill and an outline of
				// the same type cover the same region.
				switch(type) 
				{
				case RoundedCorner.Top:
					gp.AddLine(r.Left + s.Width/2, r.Top, r.Right - s.Width/2, r.Top);
					gp.AddArc(r.Right-s.Width, r.Top, s.Width, s.Height, 270, 90);
					gp.AddLine(r.Right, r.Top + s.Height/2, r.Right, r.Bottom);
					gp.AddLine(r.Right, r.Bottom, r.Left, r.Bottom);
					gp.AddLine(r.Left, r.Bottom, r.Left, r.Top + s.Height/2);
					gp.AddArc(r.Left, r.Top, s.Width, s.Height, 180, 90);
					break;
				case RoundedCorner.Bottom:
					gp.AddLine(r.Left, r.Top, r.Right, r.Top);
					gp.AddLine(r.Right, r.Top, r.Right, r.Bottom - s.Height/2);
					gp.AddArc(r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0, 90);
					gp.AddLine(r.Right - s.Width/2, r.Bottom, r.Left + s.Width/2, r.Bottom);
					gp.AddArc(r.Left, r.Bottom-s.Height, s.Width, s.Height, 90, 90);
					gp.AddLine(r.Left, r.Bottom - s.Height/2, r.Left, r.Top);
					break;
				case RoundedCorner.Left:
					gp.AddLine(r.Left + s.Width/2, r.Top, r.Right, r.Top);
					gp.AddLine(r.Right, r.Top, r.Right, r.Bottom);
					gp.AddLine(r.Right, r.Bottom, r.Left + s.Width/2, r.Bottom);
					gp.AddArc(r.Left, r.Bottom-s.Height, s.Width, s.Height, 90, 90);
					gp.AddLine(r.Left, r.Bottom - s.Height/2, r.Left, r.Top + s.Height/2);
					gp.AddArc(r.Left, r.Top, s.Width, s.Height, 180, 90);
					break;
				case RoundedCorner.Right:
					gp.AddLine(r.Left, r.Top, r.Right - s.Width/2, r.Top);
					gp.AddArc(r.Right-s.Width, r.Top, s.Width, s.Height, 270, 90);
					gp.AddLine(r.Right, r.Top + s.Height/2, r.Right, r.Bottom - s.Height/2);
					gp.AddArc(r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0, 90);
					gp.AddLine(r.Right - s.Width/2, r.Bottom, r.Left, r.Bottom);
					gp.AddLine(r.Left, r.Bottom, r.Left, r.Top);
					break;
					
				case RoundedCorner.TopLeft:
					gp.AddLine(r.Left + s.Width/2, r.Top, r.Right, r.Top);
					gp.AddLine(r.Right, r.Top, r.Right, r.Bottom);
					gp.AddLine(r.Right, r.Bottom, r.Left, r.Bottom);
					gp.AddLine(r.Left, r.Bottom, r.Left, r.Top + s.Height/2);
					gp.AddArc(r.Left, r.Top, s.Width, s.Height, 180, 90);
					break;
				case RoundedCorner.TopRight:
					gp.AddLine(r.Left, r.Top, r.Right - s.Width/2, r.Top);
					gp.AddArc(r.Right-s.Width, r.Top, s.Width, s.Height, 270, 90);
					gp.AddLine(r.Right, r.Top + s.Height/2, r.Right, r.Bottom);
					gp.AddLine(r.Right, r.Bottom, r.Left, r.Bottom);
					gp.AddLine(r.Left, r.Bottom, r.Left, r.Top);
					break;
				case RoundedCorner.BottomLeft:
					gp.AddLine(r.Left, r.Top, r.Right, r.Top);
					gp.AddLine(r.Right, r.Top, r.Right, r.Bottom);
					gp.AddLine(r.Right, r.Bottom, r.Left + s.Width/2, r.Bottom);
					gp.AddArc(r.Left, r.Bottom-s.Height, s.Width, s.Height, 90, 90);
					gp.AddLine(r.Left, r.Bottom - s.Height/2, r.Left, r.Top);
					break;
				case RoundedCorner.BottomRight:
					gp.AddLine(r.Left, r.Top, r.Right, r.Top);
					gp.AddLine(r.Right, r.Top, r.Right, r.Bottom - s.Height/2);
					gp.AddArc(r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0, 90);
					gp.AddLine(r.Right - s.Width/2, r.Bottom, r.Left, r.Bottom);
					gp.AddLine(r.Left, r.Bottom, r.Left, r.Top);
					break;
				}

				gp.CloseFigure();
			
				// Only the brush paints here; the shape is filled with no stroke.
				g.FillPath(Br, gp);

				Br.Dispose();
				pen.Dispose();
			
				return gp;
			}
		}
        /// <summary>
        /// With the flag false this is exactly the plain overload. With it true, the shape is
        /// filled aliased, and then only its rounded corners are stroked anti-aliased in the fill
        /// colour.
        /// </summary>
        public static GraphicsPath SpecialFillRoundedRect(Graphics g, Color color, Rectangle r, Size s, RoundedCorner type, bool bOnlyArcAntiAliasing)
        {
            if (!bOnlyArcAntiAliasing) return SpecialFillRoundedRect(g, color, r, s, type);
            
            if (type == RoundedCorner.Round)
            {
                // Round is sent to the fully rounded fill with the flag still set, so all four
                // corners get smoothed.
                return FillRoundedRectangle(g, color, r, s, bOnlyArcAntiAliasing);
            }
            else
            {
                Pen pen = new Pen(color);
                g.SmoothingMode = SmoothingMode.Default;

                GraphicsPath gp = SpecialFillRoundedRect(g, color, r, s, type);

                switch (type)
                {
                    case RoundedCorner.Top:
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        g.DrawArc(pen, r.Right-s.Width, r.Top, s.Width, s.Height, 270, 90);
                        g.DrawArc(pen, r.Left, r.Top, s.Width, s.Height, 180, 90);
                        break;
                    case RoundedCorner.Bottom:
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        g.DrawArc(pen, r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0, 90);
                        g.DrawArc(pen, r.Left, r.Bottom-s.Height, s.Width, s.Height, 90, 90);
                        break;
                    case RoundedCorner.Left:
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        g.DrawArc(pen, r.Left, r.Bottom-s.Height, s.Width, s.Height, 90, 90);
                        g.DrawArc(pen, r.Left, r.Top, s.Width, s.Height, 180, 90);
                        break;
                    case RoundedCorner.Right:
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        g.DrawArc(pen, r.Right-s.Width, r.Top, s.Width, s.Height, 270, 90);
                        g.DrawArc(pen, r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0, 90);
                        break;

                    case RoundedCorner.TopLeft:
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        g.DrawArc(pen, r.Left, r.Top, s.Width, s.Height, 180, 90);
                        break;
                    case RoundedCorner.TopRight:
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        g.DrawArc(pen, r.Right-s.Width, r.Top, s.Width, s.Height, 270, 90);
                        break;
                    case RoundedCorner.BottomLeft:
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        g.DrawArc(pen, r.Left, r.Bottom-s.Height, s.Width, s.Height, 90, 90);
                        break;
                    case RoundedCorner.BottomRight:
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        g.DrawArc(pen, r.Right-s.Width, r.Bottom-s.Height, s.Width, s.Height, 0, 90);
                        break;
                }

                pen.Dispose();
                
                return gp;
            }
        }
		
		/// <summary>
		/// Fills with colorBG, then outlines with colorFG on top. Round is redirected for the
		/// outline because SpecialRoundedRect has no Round case.
		/// </summary>
		public static GraphicsPath OutlinedSpecialRoundedRect(Graphics g, Color colorBG, Color colorFG, Rectangle r, Size s, RoundedCorner type, bool bOnlyArcAntiAliasing)
        {
            SpecialFillRoundedRect(g, colorBG, r, s, type, bOnlyArcAntiAliasing);
			if (type == RoundedCorner.Round) return RoundedRectangle(g, colorFG, r, s, bOnlyArcAntiAliasing);
			return SpecialRoundedRect(g, colorFG, r, s, type, bOnlyArcAntiAliasing);
		}
		/// <summary>
		/// Same fill-then-outline order as above, without corner smoothing. Round uses the fully
		/// rounded helpers for both the fill and the outline.
		/// </summary>
		public static GraphicsPath OutlinedSpecialRoundedRect(Graphics g, Color colorBG, Color colorFG, Rectangle r, Size s, RoundedCorner type)
		{
			if(type == RoundedCorner.Round) 
			{
				FillRoundedRectangle(g, colorBG, r, s);
				return RoundedRectangle(g, colorFG, r, s);
			}
			else
			{
				SpecialFillRoundedRect(g, colorBG, r, s, type);
				return SpecialRoundedRect(g, colorFG, r, s, type);
			}
		}
		/// <summary>
		/// The penWidth applies only to the outline. The Round branch uses the width-aware
		/// RoundedRectangle overload.
		/// </summary>
		public static GraphicsPath OutlinedSpecialRoundedRect(Graphics g, Color colorBG, Color colorFG, float penWidth, Rectangle r, Size s, RoundedCorner type)
		{
			if(type == RoundedCorner.Round) 
			{
				FillRoundedRectangle(g, colorBG, r, s);
				return RoundedRectangle(g, colorFG, penWidth, r, s);
			}
			else
			{
					SpecialFillRoundedRect(g, colorBG, r, s, type);
					return SpecialRoundedRect(g, colorFG, penWidth, r, s, type);
			}
		}
        
        /// <summary>
        /// method to draw a string in the center of a rectangle and a specific font and color
        /// </summary>
        /// <param name="g">necessary - graphics</param>
        /// <param name="str">necessary - string</param>
        /// <param name="color">color</param>
        /// <param name="font">font</param>
        /// <param name="r">rectangle - where to center</param>
        public static void CenterString(Graphics g, string str, Color color, Font font, Rectangle r)
		{
			Brush Br = new SolidBrush(color);
			// The layout rectangle passed to DrawString is a RectangleF, so r is converted here.
			RectangleF rFloat = new RectangleF(r.X, r.Y, r.Width, r.Height);

			// Center on both axes places the text block in the middle of rFloat horizontally and
			// vertically. Because a layout rectangle is given, long text wraps at its width.
			StringFormat f = new StringFormat();
			f.LineAlignment = StringAlignment.Center;
			f.Alignment = StringAlignment.Center;

            // Applied to g before DrawString so that it affects this text.
            General.FontHelper.ApplyTextHints(g);

			g.DrawString (str,
				font,
				Br,
				rFloat,
				f);
		}
		/// <summary>
		/// disables an image by reducing the intensity of the color channels of every pixel
		/// and draws the result to provide a faint look
		/// </summary>
		/// <param name="g">graphics object</param>
		/// <param name="image">necessary - image</param>
		/// <param name="pt">position where the image is drawn</param>
		public unsafe static void DisabledImage(Graphics g, Image image, Point pt, Color bgColor) 
		{
			// The earlier SmoothingMode is saved here and put back at the end, so the caller's
			// setting is unchanged afterwards.
			SmoothingMode oldSm = g.SmoothingMode;
			g.SmoothingMode = SmoothingMode.AntiAlias;

			// The pixels are changed in a new Bitmap copied from image, so the image passed in is
			// not modified.
			Bitmap bm = new Bitmap(image);
			Color colorT = Color.FromArgb(0,0,0,0);
			int width  = bm.Width;
			int height = bm.Height;

			// The bits are locked in the bitmap's own pixel format, so pixelSize must match that
			// format.
			System.Drawing.Imaging.BitmapData bmData = bm.LockBits(new Rectangle( 0, 0, width, height ), 
				System.Drawing.Imaging.ImageLockMode.ReadWrite, bm.PixelFormat);

			// 4 bytes per pixel for 32bppArgb, and 3 otherwise. In the 4-byte case the fourth
			// byte, alpha, is never changed.
			int pixelSize = bm.PixelFormat == System.Drawing.Imaging.PixelFormat.Format32bppArgb ? 4 : 3;

			byte* p = (byte*)bmData.Scan0.ToPointer();

			int i;
			// The loop visits width*height pixels, walking the buffer from Scan0 in steps of
			// pixelSize.
			for(i = 0; i < width * height; ++i )
			{
				// Each of the first three bytes is lowered by a step that grows with its value,
				// and clamped at 0. For example, 220 becomes 100, 180 becomes 90, 80 becomes 50,
				// and 5 would give -5, so it is clamped to 0.
				int r = Math.Max(*(p)   - GetDisableScale(*(p)),0);
				int gr = Math.Max(*(p+1) - GetDisableScale(*(p+1)),0);
				int b = Math.Max(*(p+2) - GetDisableScale(*(p+2)),0);
				
				p[0] = (byte)r;
				p[1] = (byte)gr;
				p[2] = (byte)b;

				// Skip to next pixel.
				p += pixelSize;
			}
			// The bits must be unlocked before the bitmap can be drawn.
			bm.UnlockBits( bmData );

			//add to background
			g.DrawImage(bm, pt.X, pt.Y);
			bm.Dispose();
						
			g.SmoothingMode = oldSm;
		}

		/// <summary>
		/// Maps a channel value to how much to subtract from it: above 200 gives 120, 151..200
		/// gives 90, 101..150 gives 60, 51..100 gives 30, 1..50 gives 10, and 0 or less gives 0.
		/// </summary>
		private static int GetDisableScale(int ColorValue)
		{
			int DisableScale = 0;

			if (ColorValue > 200) {DisableScale = 120;
			} else if (ColorValue <= 200 && ColorValue > 150) {DisableScale = 90;
			} else if (ColorValue <= 150 && ColorValue > 100) {DisableScale = 60;
			} else if (ColorValue <= 100 && ColorValue > 50) {DisableScale = 30;
			} else if (ColorValue <= 50 && ColorValue > 0) {DisableScale = 10;}

			return DisableScale;
		}

		/// <summary>
		/// calculates a darkened color
		/// </summary>
		/// <param name="c">color</param>
		/// <param name="d">how much darker (in byte)</param>
		/// <returns>the darkened color</returns>
		public static Color getDarkColor(Color c, byte d)
		{
			// Each channel starts at 0 and is replaced by c minus d only when c is greater than d,
			// so the result never goes below 0. For example, c = (100,30,200) with d = 50 gives
			// (50,0,150).
			byte r = 0;
			byte g = 0;
			byte b = 0;
			
			if(c.R > d)
				r = (byte)(c.R - d);
			
			if(c.G > d)
				g = (byte)(c.G - d);

			if(c.B > d)
				b = (byte)(c.B - d);

			// The three-argument FromArgb makes the result fully opaque, so any alpha in c is
			// dropped.
			Color colorDrk = Color.FromArgb((int)r, (int)g, (int)b);

			return colorDrk;
		}
		/// <summary>
		/// calculates a lightened color
		/// </summary>
		/// <param name="c">color</param>
		/// <param name="d">how bright (in byte)</param>
		/// <returns>the lightened color</returns>
		public static Color getLightColor(Color c, byte d)
		{
			// Each channel starts at 255 and takes c plus d only when the sum stays below 255. For
			// example, c = (100,230,250) with d = 30 gives (130,255,255). The result is opaque,
			// like the darkened colour.
			byte r = 255;
			byte g = 255;
			byte b = 255;
			
			// c.R + d is computed as an int, so the sum cannot wrap around before it is compared
			// with 255.
			if(c.R + d < 255 )
				r = (byte)(c.R + d);
			
			if(c.G + d < 255)
				g = (byte)(c.G + d);

			if(c.B + d < 255)
				b = (byte)(c.B + d);
			
			Color colorLt = Color.FromArgb((int)r, (int)g, (int)b);

			return colorLt;
		}
		/// <summary>
		/// checks whether a point is inside a rectangle
		/// </summary>
		/// <param name="p">point</param>
		/// <param name="r">rectangle</param>
		/// <returns>true if point is inside rectangle otherwise false</returns>
		public static bool isPointinRectangle(Point p, Rectangle r)
		{
			// All four comparisons are strict, so points on any edge count as outside. For r =
			// (10,10,20,20), the point (10,15) is outside, (11,15) is inside and (30,15) is
			// outside.
			bool bInside = false;
			if(p.X > r.X && p.X < r.X + r.Width && p.Y > r.Y && p.Y < r.Y + r.Height)
				bInside = true;

			return bInside;
		}
		/// <summary>
		/// draws an inset circle arrow
		/// </summary>
		/// <param name="g">graphics object</param>
		/// <param name="r">circle rectangular area</param>
		/// <param name="p">pen of color the area will be drawn in (width determines width of circle)</param>
		/// <param name="colArrow">color of the area that represents the arrow</param>
		public static void DrawInsetCircle(ref Graphics g, Rectangle r, Pen p, Color colArrow)
		{
			// Shades for the two halves of the ring are taken 50 darker and 50 lighter than the
			// pen colour. Only p.Color and p.Width are read from p.
			Pen penDrk = new Pen(Draw.getDarkColor(p.Color, 50));
			Pen penLt = new Pen(Draw.getLightColor(p.Color, 50));

			// Draws one ring per unit of pen width, each inset by i on every side. With p.Width 3
			// and a 20-wide r, the rings are 20, 18 and 16 wide.
			for(int i = 0; i < p.Width; i++)
			{
				Rectangle rInside = new Rectangle(r.X + i, r.Y + i, r.Width - 2*i, r.Height - 2*i);
			
				// Angles run clockwise from the right. The light half runs from -45 to 135, across
				// the right and bottom, and the dark half runs from 135 to 315, across the left
				// and top.
				g.DrawArc(penLt, rInside, -45, 180);
				g.DrawArc(penDrk, rInside, 135, 180);
				rInside.Inflate(-1, -1);				
				// Each pass fills just inside its own ring. The next pass draws its ring over that
				// fill, so the final fill sits inside the innermost ring. In the 3-ring example it
				// is 14 wide.
				g.FillEllipse(new SolidBrush(colArrow), rInside);
			}
		}
		/// <summary>
		/// draws an outset circle arrow
		/// </summary>
		/// <param name="g">graphics object</param>
		/// <param name="r">circle rectangular area</param>
		/// <param name="p">pen of color the area will be drawn in (width determines width of circle)</param>
		public static void DrawOutsetCircle(ref Graphics g, Rectangle r, Pen p)
		{
			// Same ring loop as DrawInsetCircle, with shades 40 darker and 30 lighter, and without
			// the inner fill.
			Pen penDrk = new Pen(Draw.getDarkColor(p.Color, 40));
			Pen penLt = new Pen(Draw.getLightColor(p.Color, 30));
            Pen penBlack = new Pen(Color.Black);
			
			for(int i = 0; i < p.Width; i++)
			{
				Rectangle rInside = new Rectangle(r.X + i, r.Y + i, r.Width - 2*i, r.Height - 2*i);
				Rectangle rOutside = rInside;
				rOutside.Inflate(new Size(1, 1));
								
				// The light and dark halves use the same angles as in DrawInsetCircle: light
				// across the right and bottom, dark across the left and top.
				g.DrawArc(penLt, rInside, -45, 180);
                g.DrawArc(penDrk, rInside, 135, 180);
			}
		}

		/// <summary>
		/// calculate the RGB values from a wavelength
		/// </summary>
		/// <param name="Wavelength">wavelength 350 - 800</param>
		/// <returns>corresponding Color as System.Drawing.Color</returns>
		public static Color GetColorFromWaveLength(int Wavelength)
		{
			// With Gamma at 1, Math.Pow leaves each product unchanged, so each channel is linear
			// in wavelength within a band.
			double Gamma = 1.0;
			int IntensityMax = 255;

			double Red, Green, Blue;
			double factor;
				
			// Each band ramps one channel linearly between 0 and 1 while the others are fixed, so
			// every channel stays within 0..1. Because Wavelength is an int, the adjoining integer
			// ranges leave no gaps between 350 and 800. Values outside that span give black.
			if((Wavelength >= 350) && (Wavelength<=439))
			{
				Red = -(Wavelength - 440d) / (440d - 350d);
				Green= 0.0d;
				Blue = 1.0d;
			}
			else if((Wavelength >= 440) && (Wavelength<=489))
			{
				Red = 0.0d;
				Green= (Wavelength - 440d) / (490d - 440d);
				Blue = 1.0d;
			}
			else if((Wavelength >= 490) && (Wavelength<=509))
			{
				Red = 0.0d;
				Green= 1.0d;
				Blue = -(Wavelength - 510d) / (510d - 490d);
			}
			else if((Wavelength >= 510) && (Wavelength<=579))
			{
				Red = (Wavelength - 510d) / (580d - 510d);
				Green= 1.0d;
				Blue = 0.0d;
			}
			else if((Wavelength >= 580) && (Wavelength<=644))
			{
				Red = 1.0d;
				Green= -(Wavelength - 645d) / (645d - 580d);
				Blue = 0.0d;
			}
			else if((Wavelength >= 645) && (Wavelength<=800))
			{
				Red = 1.0d;
				Green= 0.0d;
				Blue = 0.0d;
			}
			else
			{
				Red = 0.0d;
				Green= 0.0d;
				Blue = 0.0d;
			}

			// Let the intensity fall off near the vision limits
			if((Wavelength >= 350) && (Wavelength<=419))
			{
                // Brightness rises from 0.3 at 350 to just under 1 at 419. At 400, for example,
                // the factor is 0.3 + 0.7 * 50/70 = 0.8.
                factor = 0.3 + 0.7 * (Wavelength - 350d) / (420d - 350d);
			}
			else if((Wavelength >= 420) && (Wavelength<=700))
			{
				factor = 1.0d;
			}
			else if((Wavelength >= 701) && (Wavelength<=800))
			{
                // The same ramp in reverse, from just under 1 at 701 down to 0.3 at 800.
                factor = 0.3 + 0.7 * (800d - Wavelength) / (800d - 700d);
			}
			else
			{
				factor = 0.0d;
			}

			// Worked example: 600 falls in the 580..644 band, giving Red 1, Green 45/65 ≈ 0.692,
			// Blue 0, and factor 1, so the result is (255,177,0). For 400, the result is
			// (91,0,204).
			int r = factorAdjust(Red, factor, IntensityMax, Gamma);
			int g = factorAdjust(Green, factor, IntensityMax, Gamma);
			int b = factorAdjust(Blue, factor, IntensityMax, Gamma);
				
			return Color.FromArgb(r, g, b);
		}

		/// <summary>
		/// Scales a 0..1 channel by Factor, applies Gamma, and multiplies by IntensityMax, rounding
		/// to the nearest int.
		/// </summary>
		private static int factorAdjust(double Color, double Factor, int IntensityMax, double Gamma)
		{
			// A zero channel returns 0 whatever Gamma is, since Math.Pow(0, 0) would otherwise
			// give 1.
			if (Color == 0.0)
				return 0;

			return (int) System.Math.Round(IntensityMax * System.Math.Pow(Color * Factor, Gamma));
		}
	}
}
