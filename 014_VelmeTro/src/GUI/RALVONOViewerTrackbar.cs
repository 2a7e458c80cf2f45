/*
 * RALVONOViewerTrackbar is a RALVONOTrackBar that turns off ticks, filler, min/max marks, the
 * center mark and the focus rect, and paints the range bar solid white. It draws three pins: two
 * fixed pins with a dark fill at the minimum and maximum ends, and a coral-red pin at the current
 * position. The current pin's outline is kept in m_pathTracker, and the mouse handlers hit-test
 * it, so the hand cursor follows what was last painted. When m_Sizable is false, OnCreateControl
 * and OnResize force the thickness to 31 px; when IsSizeable is false, OnResize also rebuilds
 * rRange.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using Microsoft.Win32;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Derived trackbar with small fix tracker
	/// </summary>
	[System.ComponentModel.ToolboxItem(true)]
	public class RALVONOViewerTrackbar : RALVONOTrackBar
	{
		/// <summary>
		/// Gets a new white brush each time DrawRangeRect runs.
		/// </summary>
		protected System.Drawing.Brush			m_brushWhite;

		/// <summary>
		/// Read by OnCreateControl and OnResize: only when false is the thickness forced to 31 px.
		/// The constructor sets it to true, and the Sizable property exposes it as well.
		/// </summary>
		public bool								m_Sizable;

		/// <summary>
		/// Outline of the current-position pin, rebuilt on every DrawHTracker or DrawVTracker call.
		/// Until the first paint it is empty, so hit-tests against it fail.
		/// </summary>
		private System.Drawing.Drawing2D.GraphicsPath	m_pathTracker;

		/// <summary>
		/// Set by a left press inside the pin and cleared on any mouse up. While it is set,
		/// OnMouseMove keeps the hand cursor even after the pointer leaves the pin.
		/// </summary>
		private bool							m_bTrackerCaptured;


		/// <summary>
		/// Constructor
		/// </summary>
		public RALVONOViewerTrackbar()
		{
			m_pathTracker = new System.Drawing.Drawing2D.GraphicsPath();
			// trackerWidth (7) is the pin's size along the track and trackerHeight (20) its size
			// across it. ff (2) is the thickness of the rRange bar set in OnResize.
			trackerHeight = 20;
			trackerWidth = 7;
			ff = 2;
			m_Sizable = true;
		}


		/// <summary>
		///
		/// </summary>
		/// <param name="e"></param>
		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				// The hit-test uses the path from the last paint, not a position computed from
				// Value.
				if (m_pathTracker.IsVisible(new Point(e.X, e.Y)) == true)
				{
					m_bTrackerCaptured = true;
					Cursor = Cursors.Hand;
					return;
				}
				Cursor = Cursors.Default;
			}
		}


		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseMove (e);
			// The cursor goes back to default on every move and is set to the hand again only
			// during a captured left drag or while hovering over the pin. A left drag that started
			// outside the pin keeps the default cursor.
			Cursor = Cursors.Default;
			
			if(e.Button == MouseButtons.Left)
			{
				if(m_bTrackerCaptured == true)
				{
					Cursor = Cursors.Hand;
					return;
				}
			}
			else
			{
				if(m_pathTracker.IsVisible(new Point(e.X,e.Y)) == true)
				{
					Cursor = Cursors.Hand;
				}
			}
		}



		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);
			m_bTrackerCaptured = false;
		}


		/// <summary>
		///
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint (e);
		}


		/// <summary>
		///
		/// </summary>
		/// <param name="g"></param>
		/// <param name="color"></param>
		protected override void DrawCenterMark(System.Drawing.Graphics g, System.Drawing.Color color)
		{
		}


		/// <summary>
		///
		/// </summary>
		/// <param name="g"></param>
		/// <param name="pos"></param>
		protected override void DrawFiller(System.Drawing.Graphics g, int pos)
		{
			// no filler in this case
		}


		/// <summary>
		///
		/// </summary>
		/// <param name="g"></param>
		protected override void DrawHorizontal(System.Drawing.Graphics g)
		{
			base.DrawHorizontal (g);
		}


		/// <summary>
		///
		/// </summary>
		/// <param name="g"></param>
		protected override void DrawVertical(System.Drawing.Graphics g)
		{
			base.DrawVertical (g);
		}


		/// <summary>
		///
		/// </summary>
		/// <param name="g"></param>
		/// <param name="brush"></param>
		protected override void DrawMinMaxMarks(Graphics g, System.Drawing.Brush brush)
		{
			// no MinMaxMarks in the showcase trackbar
		}


		/// <summary>
		/// Draws the slider indicator including its shadow.
		/// </summary>
		/// <param name="g">Graphics context to draw the track bar on. Cannot be a null reference (Nothing in Visual Basic).</param>
		/// <param name="pos">the slider-indicator's position</param>
		protected override void DrawHTracker(System.Drawing.Graphics g, int pos)
		{
			// The pin is centered on pos: with pos 100 it spans x 97 to 104. Its top sits 9 px
			// above the 2 px range bar, so it extends 9 + 2 + 9 = 20 px across it.
			int nIndicatorLeft = pos - trackerWidth/2;
			trackerRect = new Rectangle(nIndicatorLeft, rRange.Top-9, trackerWidth, trackerHeight);
			Rectangle rTrackerTemp = new Rectangle(rRange.Left - trackerWidth/2, rRange.Top-9, trackerWidth, trackerHeight);
			// The maximum pin sits one pixel further left than a pin centered on rRange.Right.
			Rectangle rMaximumPin = new Rectangle(rRange.Right - trackerWidth/2-1, rRange.Top-9, trackerWidth, trackerHeight);

			// The outline runs from the top-left corner down a slanted right edge to a point 6 px
			// above the bottom on the left. The first point is repeated to close it.
			Point ptPoint1 = new Point(rMaximumPin.Left, rMaximumPin.Top);
			Point ptPoint2 = new Point(rMaximumPin.Right, rMaximumPin.Top+4);
			Point ptPoint3 = new Point(rMaximumPin.Right, rMaximumPin.Top+trackerHeight-2);
			Point ptPoint4 = new Point(rMaximumPin.Left, rMaximumPin.Bottom-6);
			// This 3x2 white block at the range bar's top is filled last, with antialiasing off,
			// so it is drawn over the maximum pin.
			Rectangle	rectaMaximumLine = new Rectangle(rMaximumPin.Left, rRange.Top, 3, 2);
			Point[] TrackerOutline = new Point[] {ptPoint1, ptPoint2, ptPoint3, ptPoint4, ptPoint1};

			// This local path is reused for both fixed pins through Reset. Only the
			// current-position pin goes into m_pathTracker, where the mouse handlers can find it.
			System.Drawing.Drawing2D.GraphicsPath m_gpTracker = new System.Drawing.Drawing2D.GraphicsPath();
			m_gpTracker.AddPolygon(TrackerOutline);
			g.SmoothingMode = SmoothingMode.AntiAlias;
			// The shadow is rendered before the fill so the pin covers all but the offset edge.
			VelmeTro.Drawing.Shadow shTracker = new VelmeTro.Drawing.Shadow(m_gpTracker, VelmeTro.Drawing.Shadow.ShadowStyle.BottomRight);
			shTracker.Enabled = this.Enabled;
			shTracker.Render(g);
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.FillPolygon(new SolidBrush(cBlackBlue), TrackerOutline);
			g.DrawPolygon(penWhite, TrackerOutline);

			ptPoint1 = new Point(rTrackerTemp.Left, rTrackerTemp.Top);
			ptPoint2 = new Point(rTrackerTemp.Right, rTrackerTemp.Top+4);
			ptPoint3 = new Point(rTrackerTemp.Right, rTrackerTemp.Top+trackerHeight-2);
			ptPoint4 = new Point(rTrackerTemp.Left, rTrackerTemp.Bottom-6);
			Point[] TempOutline = new Point[] {ptPoint1, ptPoint2, ptPoint3, ptPoint4, ptPoint1};

			m_gpTracker.Reset();
			m_gpTracker.AddPolygon(TempOutline);
			g.SmoothingMode = SmoothingMode.AntiAlias;
			shTracker = new VelmeTro.Drawing.Shadow(m_gpTracker, VelmeTro.Drawing.Shadow.ShadowStyle.BottomRight);
			shTracker.Enabled = this.Enabled;
			shTracker.Render(g);
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.FillPolygon(new SolidBrush(cBlackBlue), TempOutline);
			g.DrawPolygon(penWhite, TempOutline);

			ptPoint1 = new Point(trackerRect.Left, trackerRect.Top);
			ptPoint2 = new Point(trackerRect.Right, trackerRect.Top+4);
			ptPoint3 = new Point(trackerRect.Right, trackerRect.Top+trackerHeight-2);
			ptPoint4 = new Point(trackerRect.Left, trackerRect.Bottom-6);
			Rectangle rectaPosition = new Rectangle(trackerRect.Left, rRange.Top, 3, 2);
			Point[] TrackerPosition = new Point[] {ptPoint1, ptPoint2, ptPoint3, ptPoint4, ptPoint1};

			m_pathTracker.Reset();
			m_pathTracker.AddPolygon(TrackerPosition);
			g.SmoothingMode = SmoothingMode.AntiAlias;	
			shTracker = new VelmeTro.Drawing.Shadow(m_pathTracker, VelmeTro.Drawing.Shadow.ShadowStyle.BottomRight);	
			shTracker.Enabled = this.Enabled;
			shTracker.Render(g);
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.FillPolygon(new SolidBrush(cCoralRed), TrackerPosition);
			g.DrawPolygon(penWhite, TrackerPosition);
			// Hover and pressed both repaint the pin with brushRedBrown. When both hold, it is
			// simply painted twice with the same result.
			if (m_bMouseOver)
			{
				g.FillPolygon(brushRedBrown, TrackerPosition);
				g.DrawPolygon(penWhite, TrackerPosition);
			}
			if (m_bMouseDown)
			{
				g.FillPolygon(brushRedBrown, TrackerPosition);
				g.DrawPolygon(penWhite, TrackerPosition);
			}

			// Antialiasing is switched off so the small white marks keep hard pixel edges.
			g.SmoothingMode = SmoothingMode.None;
			// When pos equals rRange.Left, the position mark is skipped and only the maximum mark
			// is drawn.
			if(pos > rRange.Left)
			{
				g.FillRectangle(new System.Drawing.SolidBrush(cWhite), rectaPosition);
			}
			g.FillRectangle(new System.Drawing.SolidBrush(cWhite), rectaMaximumLine);
		}


		/// <summary>
		/// Draws the slider indicator including its shadow.
		/// </summary>
		/// <param name="g">Graphics context to draw the track bar on. Cannot be a null reference (Nothing in Visual Basic).</param>
		/// <param name="pos">the slider-indicator's position</param>
		protected override void DrawVTracker(System.Drawing.Graphics g, int pos)
		{
			// This is the horizontal layout with the axes swapped: the pin is 20 px wide and 7 px
			// tall, and starts 9 px left of the range bar. The minimum pin is shifted one pixel
			// down instead of left.
			int nIndicatorTop = pos-trackerWidth/2;
			trackerRect = new Rectangle(rRange.Left-9, nIndicatorTop, trackerHeight, trackerWidth);
			Rectangle rTrackerTemp = new Rectangle(rRange.Left-9, rRange.Top-trackerWidth/2+1, trackerHeight, trackerWidth);
			Rectangle rMaximumPin = new Rectangle(rRange.Left-9, rRange.Bottom-trackerWidth/2, trackerHeight, trackerWidth);

			// The outline's corners are (left+4, top), (left+18, top), (left+14, top+7) and (left,
			// top+7), closed by repeating the first point.
			Point ptPoint1 = new Point(rMaximumPin.Left+4, rMaximumPin.Top);
			Point ptPoint2 = new Point(rMaximumPin.Left+trackerHeight-2, rMaximumPin.Top);
			Point ptPoint3 = new Point(rMaximumPin.Right-6, rMaximumPin.Top+trackerWidth);
			Point ptPoint4 = new Point(rMaximumPin.Left, rMaximumPin.Bottom);
			Rectangle	rectaMaximumLine = new Rectangle(rRange.Left, rMaximumPin.Top, 2, 3);
			Point[] TrackerOutline = new Point[] {ptPoint1, ptPoint2, ptPoint3, ptPoint4, ptPoint1};

			System.Drawing.Drawing2D.GraphicsPath m_gpTracker = new System.Drawing.Drawing2D.GraphicsPath();
			m_gpTracker.AddPolygon(TrackerOutline);
			g.SmoothingMode = SmoothingMode.AntiAlias;
			VelmeTro.Drawing.Shadow shTracker = new VelmeTro.Drawing.Shadow(m_gpTracker, VelmeTro.Drawing.Shadow.ShadowStyle.BottomRight);
			shTracker.Enabled = this.Enabled;
			shTracker.Render(g);
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.FillPolygon(brushDark, TrackerOutline);
			g.DrawPolygon(penWhite, TrackerOutline);

			ptPoint1 = new Point(rTrackerTemp.Left+4, rTrackerTemp.Top);
			ptPoint2 = new Point(rTrackerTemp.Left+trackerHeight-2, rTrackerTemp.Top);
			ptPoint3 = new Point(rTrackerTemp.Right-6, rTrackerTemp.Top+trackerWidth);
			ptPoint4 = new Point(rTrackerTemp.Left, rTrackerTemp.Bottom);
			Point[] TempOutline = new Point[] {ptPoint1, ptPoint2, ptPoint3, ptPoint4, ptPoint1};

			m_gpTracker.Reset();
			m_gpTracker.AddPolygon(TempOutline);
			g.SmoothingMode = SmoothingMode.AntiAlias;
			shTracker = new VelmeTro.Drawing.Shadow(m_gpTracker, VelmeTro.Drawing.Shadow.ShadowStyle.BottomRight);
			shTracker.Enabled = this.Enabled;
			shTracker.Render(g);
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.FillPolygon(brushDark, TempOutline);
			g.DrawPolygon(penWhite, TempOutline);

			ptPoint1 = new Point(trackerRect.Left+4, trackerRect.Top);
			ptPoint2 = new Point(trackerRect.Left+trackerHeight-2, trackerRect.Top);
			ptPoint3 = new Point(trackerRect.Right-6, trackerRect.Top+trackerWidth);
			ptPoint4 = new Point(trackerRect.Left, trackerRect.Bottom);
			Rectangle rectaPosition = new Rectangle(rRange.Left, trackerRect.Top, 2, 3);
			Point[] TrackerPosition = new Point[] {ptPoint1, ptPoint2, ptPoint3, ptPoint4, ptPoint1};

			m_pathTracker.Reset();
			m_pathTracker.AddPolygon(TrackerPosition);
			g.SmoothingMode = SmoothingMode.AntiAlias;	
			shTracker = new VelmeTro.Drawing.Shadow(m_pathTracker, VelmeTro.Drawing.Shadow.ShadowStyle.BottomRight);	
			shTracker.Enabled = this.Enabled;
			shTracker.Render(g);
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.FillPolygon(new SolidBrush(cCoralRed), TrackerPosition);
			g.DrawPolygon(penWhite, TrackerPosition);
			if (m_bMouseOver)
			{
				g.FillPolygon(brushRedBrown, TrackerPosition);
				g.DrawPolygon(penWhite, TrackerPosition);
			}
			if (m_bMouseDown)
			{
				g.FillPolygon(brushRedBrown, TrackerPosition);
				g.DrawPolygon(penWhite, TrackerPosition);
			}

			g.SmoothingMode = SmoothingMode.None;
			if(pos > rRange.Left)
			{
				g.FillRectangle(new System.Drawing.SolidBrush(cWhite), rectaPosition);
			}
			g.FillRectangle(new System.Drawing.SolidBrush(cWhite), rectaMaximumLine);
		}


		/// <summary>
		///
		/// </summary>
		/// <param name="g"></param>
		/// <param name="pen"></param>
		protected override void DrawVerticalTicks(Graphics g, Pen pen)
		{
			// no ticks in the showcase trackbar
		}


		/// <summary>
		///
		/// </summary>
		/// <param name="g"></param>
		/// <param name="pen"></param>
		protected override void DrawHorizontalTicks(Graphics g, Pen pen)
		{
			// no ticks in the showcase trackbar
		}


		/// <summary>
		///
		/// </summary>
		/// <param name="g"></param>
		/// <param name="pen"></param>
		/// <param name="brush"></param>
		protected override void DrawRangeRect(Graphics g, Brush brush, Pen pen)
		{
			// The brush and pen arguments are not used; the range is always filled solid white.
			m_brushWhite = new System.Drawing.SolidBrush(cWhite);
			g.FillRectangle(m_brushWhite, rRange);
		}


		/// <summary>
		///
		/// </summary>
		/// <param name="g"></param>
		/// <param name="color"></param>
		protected override void DrawFocusRect(Graphics g, System.Drawing.Color color)
		{
			// no focus rect in this case
		}


		/// <summary>
		///
		/// </summary>
		protected override void OnCreateControl()
		{
			//force horisontal and vertical mode
			base.OnCreateControl ();
			// With the default m_Sizable of true, no resize happens here.
			if (Orientation == System.Windows.Forms.Orientation.Horizontal)
			{
				if ((this.Size.Height != 31) && (m_Sizable == false))
				{
					this.Size = new System.Drawing.Size(this.Size.Width, 31);
				}
			}
			else //Vertical
			{
				if ((this.Size.Width != 31) && (m_Sizable == false))
				{
					this.Size = new System.Drawing.Size(31, this.Size.Height);
				}
			}
		}


		/// <summary>
		///
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);
			// Setting Size below re-enters OnResize, and then this call goes on with the new
			// Height or Width.
			if(IsSizeable == false)
			{
				if (Orientation == System.Windows.Forms.Orientation.Horizontal)
				{
					if ((this.Size.Height != 31) && (m_Sizable == false))
					{
						this.Size = new System.Drawing.Size(this.Size.Width, 31);
					}
					// set the indicator range
					rRange = new Rectangle(trackerWidth/2, (int)((float) (this.Height-ff) / 2)-1, this.ClientRectangle.Width-trackerWidth, ff);
					rRange.Inflate(-trackerWidth/2,0);
				}
				else
				{
					if ((this.Size.Width != 31) && (m_Sizable == false))
					{
						this.Size = new System.Drawing.Size(31, this.Size.Height);
					}
					// set the indicator range
					rRange = new Rectangle(this.ClientRectangle.Left + this.Width / 2, this.ClientRectangle.Top + trackerWidth/2, ff, this.ClientRectangle.Height-trackerWidth);
					rRange.Inflate(0,-trackerWidth/2);
				}
			}
		}


		/// <summary>
		///
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		public bool Sizable
		{
			get { return m_Sizable; }
			set { m_Sizable = value; }
		}
	}
}
