/*
 * A Windows Forms track bar with three values on one scale: Value1 and Value3 are the low and high
 * range markers, and Value2 is a tracker kept between them. Each value maps to a pixel coordinate
 * along rRange through a pixels-per-unit step, which is rebuilt on resize and whenever an outer
 * bound changes. OnMouseDown hit-tests the two markers and the tracker. OnMouseMove then drags
 * whichever was hit, and OnMouseUp clears the hit state and raises the inner- or outer-region
 * click event. The value setters clamp their input, recompute the pixel positions and marker
 * rectangles, fire the matching change event and repaint, so paint code only reads the cached
 * rectangles and positions.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using VelmeTro.General;
using VelmeTro.Drawing;
using System.ComponentModel;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Multiple TrackBar 
	/// </summary>
	[ToolboxBitmap( typeof(RALVONOMultipleTrackBar), "RALVONOMultipleTrackBar.bmp")]
	[ToolboxItem(true)]
	public class RALVONOMultipleTrackBar : RALVONOTrackBar
	{
		#region Members

		/// <summary>
		/// Panel for the strip between the two markers; it is only handed out through
		/// MiddleRangePanel.
		/// </summary>
		protected RALVONOBufferedPanel		m_BetweenLeftRightMarkPanel					= new RALVONOBufferedPanel();
		/// <summary>
		/// Marker rectangles built by PositionRangeMarks and used for drawing and for mouse
		/// hit-tests; both start out empty until a resize or value change positions them.
		/// </summary>
		protected Rectangle LeftMarkerRect, RightMarkerRect;
		/// <summary>
		/// Area between the two markers, filled in MinMaxTracker mode and used by OnMouseUp to
		/// detect clicks inside the range; both PositionRangeMarks and DrawRangeMarks recompute it.
		/// </summary>
		public Rectangle				LeftRightMarkerRect;
		/// <summary>
		/// Set on mouse-down when the press lands within 2 pixels of a marker, and cleared on
		/// mouse-up; they decide whether a drag moves Value1, Value3 or the tracker.
		/// </summary>
		private bool					m_bHitLeftMarker, m_bHitRightMarker			= false;
		private bool					m_bUseInRangeTracker						= false;

		protected int					nHeight										= 12;
		/// <summary>
		/// Pixels per value unit for the Value1/Value2 scale and the Value3 scale; they stay at
		/// zero until CalcStepSizeForValue_1 or CalcStepSizeForValue_3 sees a valid range and a
		/// non-empty client area.
		/// </summary>
		protected	double				m_Value1Step;
		protected	double				m_Value3Step;
		protected	double				m_MinorStep;
		/// <summary>
		/// Pixel coordinates of marker 1, the tracker and marker 3, along X when horizontal or
		/// measured up from rRange.Bottom when vertical.
		/// </summary>
		protected	double				m_PixelPos1, m_PixelPos2, m_PixelPos3;
		protected	int					m_Value1, m_Value2, m_Value3;
		/// <summary>
		/// Only m_dValue2 is written here: it holds the unrounded Value2 that GetInnerRangeValue
		/// computed.
		/// </summary>
		protected	double				m_dValue1, m_dValue2, m_dValue3;
		/// <summary>
		/// Outer bounds 1 and 2 are always written together by the OuterMin/OuterMax setters, so
		/// both scales share one range.
		/// </summary>
		protected	int					m_InnerMax1;
		protected	int					m_InnerMin1;
		protected	int					m_OuterMax1;
		protected	int					m_OuterMin1;
		protected int					m_InnerMax2;
		protected int					m_InnerMin2;
		protected int					m_OuterMax2;
		protected int					m_OuterMin2;

		protected	bool				m_bShowFocus								= true;

		protected	Point				m_SavedPos;
		protected   Bitmap				m_RangeBitmap;
		protected   Bitmap				m_BackroundBitmap;

		#endregion

		#region Initialization

		/// <summary>
		/// Range marks start with no rectangles, and all three pixel positions start at
		/// trackerWidth until the first resize calculates real ones.
		/// </summary>
		public RALVONOMultipleTrackBar()
		{
			m_bShowTicks = false;
			Orientation = Orientation.Horizontal;
			LeftMarkerRect= Rectangle.Empty;
			RightMarkerRect=Rectangle.Empty;
			m_bHitLeftMarker=m_bHitRightMarker=false;
			nHeight = 12;
			m_PixelPos1=m_PixelPos2=m_PixelPos3 = trackerWidth;
		}

		#endregion

		#region Events

		#region declarations

		public	event EventHandler				EventValue1Changed;
		public	event EventHandler				EventValue2Changed;
		public	event EventHandler				EventValue3Changed;
		public	event EventHandler				EventOuterRegionClicked;
		public	event EventHandler				EventInnerRegionClicked;

		#endregion

		#region Click-Events

		/// <summary>
		/// Passes the original MouseEventArgs through as the event args, so handlers can cast them
		/// to read the click position and button.
		/// </summary>
		protected void InnerRegionClicked(MouseEventArgs e)
		{
			if (EventInnerRegionClicked != null)
			{
				EventInnerRegionClicked(this, e);
			}
		}
		
		protected void OuterRegionClicked(MouseEventArgs e)
		{
			if (EventOuterRegionClicked != null)
			{
				EventOuterRegionClicked(this, e);
			}
		}
		#endregion

		#region Changed Notification Methods

		/// <summary>
		/// Raised only by the Value1 setter, and only when the clamped value differs from the
		/// previous one.
		/// </summary>
		protected virtual void Value1Changed()
		{
			if (EventValue1Changed != null)
			{
				EventValue1Changed(this, new EventArgs());
			}
		}

		/// <summary>
		/// Raised by the Value2 setter only when the new value differs from the stored value.
		/// </summary>
		protected virtual void Value2Changed()
		{
			if (EventValue2Changed != null)
			{
				EventValue2Changed(this, new EventArgs());
			}
		}

		protected virtual void Value3Changed()
		{
			if (EventValue3Changed != null)
			{
				EventValue3Changed(this, new EventArgs());
			}
		}
		#endregion

		#endregion

		#region Drawinig

		/// <summary>
		/// Step sizes must be recalculated before the pixel positions, because SetValue2PixelPos
		/// multiplies by them; PositionRangeMarks then builds the marker rectangles from those
		/// positions.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			CalcStepSizeForValue_1();
			CalcStepSizeForValue_3();
			SetValue1PixelPos(m_Value1);
			SetValue1PixelPos(m_Value3);
			SetValue2PixelPos(m_Value2);
			PositionRangeMarks();
		}

		/// <summary>
		/// Paints back to front: control background, range bar, optional background image, border,
		/// focus frame, filler, tracker, and the range markers last so they sit on top. Any
		/// exception during painting is swallowed.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			try
			{
				// Colours, pens and brushes are rebuilt on every paint so the disabled colours
				// follow the current Enabled state.
				RALVONOColor ralvonoColor = new RALVONOColor(this.Enabled);

				Graphics graphics = e.Graphics;

				Rectangle clientRectangle = this.ClientRectangle;

				cAgateGray = ralvonoColor.GetAgateGray();
				cWhite = ralvonoColor.GetWhite();
				cBlackBlue = ralvonoColor.GetBlackBlue();
				cDustyGray = ralvonoColor.GetDustyGray();
				cCoralRed = RALVONOColor.CoralRed;
				cRedBrown = RALVONOColor.RedBrown;

				brush = new SolidBrush(this.BackColor);
				brushDark = new SolidBrush(cBlackBlue);
				penWhite = new Pen(cWhite);
				penGrey = new Pen(cAgateGray);
				penBlack = new Pen(cBlackBlue);
				penGray = new Pen(cDustyGray);
				penCoralRed = new Pen(cCoralRed);
				brushGray = new SolidBrush(cDustyGray);
				brushRedBrown = new SolidBrush(cRedBrown);

				graphics.FillRectangle(brush, this.ClientRectangle);
				graphics.FillRectangle(brushGray, rRange);

				if (BackroundImage != null)
				{
					graphics.DrawImage(BackroundImage, rRange);
				}

				graphics.DrawRectangle(penBlack, rRange.X, rRange.Y, rRange.Width - 1, rRange.Height - 1);

				if (Focused && m_bShowFocus)
				{
					Rectangle focusRect = new Rectangle(0, 0, Width - 1, Height - 1);
					Draw.RoundedRectangle(graphics, cCoralRed, focusRect, new Size(3, 3));
				}

				// In MinMaxTracker mode there is no tracker, so neither the filler nor the tracker
				// knob is drawn; only the markers and the strip between them are.
				if (this.ColorFiller && !MinMaxTracker)
				{
					if (m_bUseGradientFillColor)
					{
						DrawFiller(graphics, (int)m_PixelPos2);
					}
					else
					{
						DrawFiller(graphics, (int)m_PixelPos2);
					}
				}

				if (!MinMaxTracker)
				{
					if (Orientation == Orientation.Horizontal)
						DrawHTracker(graphics, (int)m_PixelPos2);
					else
						DrawVTracker(graphics, (int)m_PixelPos2);
				}

				DrawRangeMarks(graphics);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Draws marker 1 and marker 3 as small filled polygons with a white outline, and in
		/// MinMaxTracker mode fills the strip between them with RangeImage or FillColor.
		/// </summary>
		private void DrawRangeMarks(Graphics g)
		{
			Point po1;
			Point po2;
			Point po3;
			Point po4;

			if (Orientation == Orientation.Horizontal)
			{
				// Horizontal marker 1 is a wedge whose diagonal edge runs from half height on its
				// left side up to the top of its right edge.
				po1 = new Point(LeftMarkerRect.Left, LeftMarkerRect.Bottom);
				po2 = new Point(LeftMarkerRect.Left, LeftMarkerRect.Bottom - LeftMarkerRect.Height / 2);
				po3 = new Point(LeftMarkerRect.Left + trackerWidth / 2, LeftMarkerRect.Top);
				po4 = new Point(LeftMarkerRect.Left + trackerWidth / 2, LeftMarkerRect.Bottom);
			}
			else
			{
				po1 = new Point(LeftMarkerRect.Right, LeftMarkerRect.Top);
				po2 = new Point(LeftMarkerRect.Right, LeftMarkerRect.Bottom);
				po3 = new Point(LeftMarkerRect.Left + trackerWidth / 2, LeftMarkerRect.Bottom);
				po4 = new Point(LeftMarkerRect.Left, LeftMarkerRect.Top);
			}
			Point[] pol1 = { po1, po2, po3, po4, po1 };
			GraphicsPath gp1 = new GraphicsPath();
			gp1.AddPolygon(pol1);

			// The shadow is skipped while the tracker sits exactly on this marker, so it is not
			// drawn over the tracker.
			if (Value2 != Value1)
			{
				Shadow roundedShadow = new Shadow(gp1, Shadow.ShadowStyle.BottomRight);
				roundedShadow.Enabled = this.Enabled;
				roundedShadow.Render(g);
				roundedShadow.Dispose();
			}

			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
			penWhite.Width = 1;
			g.FillPolygon(brushDark, pol1);
			g.DrawPolygon(penWhite, pol1);
			
			if (Orientation == Orientation.Horizontal)
			{
				po1 = new Point(RightMarkerRect.Left, RightMarkerRect.Bottom);
				po2 = new Point(RightMarkerRect.Left, RightMarkerRect.Top);
				po3 = new Point(RightMarkerRect.Right, RightMarkerRect.Bottom - RightMarkerRect.Height / 2);
				po4 = new Point(RightMarkerRect.Right, RightMarkerRect.Bottom);

				// The strip is inset by one pixel from each marker and from the top and bottom of
				// rRange; this repeats the layout from PositionRangeMarks.
				LeftRightMarkerRect.Location = new Point(LeftMarkerRect.Right + 1, rRange.Top + 1);
				LeftRightMarkerRect.Size = new Size(RightMarkerRect.Left - LeftMarkerRect.Right - 1, rRange.Height - 2);
			}
			else
			{
				po1 = new Point(RightMarkerRect.Right, RightMarkerRect.Bottom);
				po2 = new Point(RightMarkerRect.Right, RightMarkerRect.Top);
				po3 = new Point(RightMarkerRect.Right - RightMarkerRect.Width / 2, RightMarkerRect.Top);
				po4 = new Point(RightMarkerRect.Left, RightMarkerRect.Bottom);

				LeftRightMarkerRect.Location = new Point(rRange.Left + 1, RightMarkerRect.Bottom + 1);
				LeftRightMarkerRect.Size = new Size(rRange.Width - 2, LeftMarkerRect.Top - RightMarkerRect.Bottom - 1);
			}
			
			Point[] pol2 = { po1, po2, po3, po4, po1 };
			GraphicsPath gp2 = new GraphicsPath();
			gp2.AddPolygon(pol2);


			if (Value2 != Value3)
			{
				Shadow roundedShadow = new Shadow(gp2, Shadow.ShadowStyle.BottomRight);
				roundedShadow.Enabled = this.Enabled;
				roundedShadow.Render(g);
				roundedShadow.Dispose();
			}

			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
			penWhite.Width = 1;
			g.FillPolygon(brushDark, pol2);
			g.DrawPolygon(penWhite, pol2);

			// In MinMaxTracker mode the strip is filled on every paint, and an assigned RangeImage
			// takes precedence over the plain FillColor.
			if (MinMaxTracker)
			{
				if (m_RangeBitmap != null)
				{
					g.DrawImage(m_RangeBitmap, LeftRightMarkerRect);
				}
				else
				{
					g.FillRectangle(new SolidBrush(FillColor), LeftRightMarkerRect);
				}
			}
		}
		
		/// <summary>
		/// Horizontal: marker 1 is half a tracker wide and ends at m_PixelPos1, and marker 3 starts
		/// at m_PixelPos3, so the strip between them spans the selected range. For example, with a
		/// trackerWidth of 10 and positions 50 and 150, marker 1 covers 45–50 and marker 3 covers
		/// 150–155.
		/// </summary>
		private void PositionRangeMarks()
		{
			if (Orientation == Orientation.Horizontal)
			{
				LeftMarkerRect = new Rectangle((int)m_PixelPos1 - trackerWidth / 2, rRange.Top + 2, trackerWidth / 2, trackerHeight);
				RightMarkerRect = new Rectangle((int)m_PixelPos3, rRange.Top + 2, trackerWidth / 2, trackerHeight);

				LeftRightMarkerRect.Location = new Point(LeftMarkerRect.Right + 1, rRange.Top + 1);
				LeftRightMarkerRect.Size = new Size(RightMarkerRect.Left - LeftMarkerRect.Right - 1, rRange.Height - 2);
			}
			else
			{
				// Vertical: marker 1 hangs below m_PixelPos1 and marker 3 ends at m_PixelPos3,
				// which lies higher because values grow upward; the strip runs from marker 3's
				// bottom to marker 1's top.
				LeftMarkerRect = new Rectangle(rRange.Left + 1, (int)m_PixelPos1, trackerWidth, trackerHeight / 2);
				RightMarkerRect = new Rectangle(rRange.Left + 1, (int)m_PixelPos3 - trackerHeight / 2, trackerWidth, trackerHeight / 2);

				LeftRightMarkerRect.Location = new Point(rRange.Left + 1, RightMarkerRect.Bottom + 1);
				LeftRightMarkerRect.Size = new Size(rRange.Width - 2, LeftMarkerRect.Top - RightMarkerRect.Bottom - 1);
			}
		}

		/// <summary>
		/// Draws the tracker as an upward-pointing pentagon centred on pos, and stores trackerRect,
		/// which OnMouseDown and OnMouseMove later use for hit-testing.
		/// </summary>
		protected override void DrawHTracker( Graphics g, int pos )
		{	
			// Calculate the Tracker Left
			trackerPos = pos - trackerWidth / 2;
			
			// tracker rect
			trackerRect = new Rectangle(trackerPos, rRange.Top + 2, trackerWidth, trackerHeight);

			// Left Point 
			Point po1 = new Point(trackerRect.Left, trackerRect.Bottom);
			// Upper Left Point
			Point po2 = new Point(trackerRect.Left, trackerRect.Bottom  - trackerRect.Height / 2);
			// Upper Middle Point
			Point po3 = new Point(trackerRect.Left + trackerRect.Width / 2, trackerRect.Top);
			// Upper Right Point
			Point po4 = new Point(trackerRect.Right, trackerRect.Bottom  - trackerRect.Height / 2);
			// Right Point
			Point po5 = new Point(trackerRect.Right, trackerRect.Bottom );
            
			// Point is a value type, so the array keeps the original corners; the one-pixel nudges
			// applied below affect only the grey and white inner lines.
			Point[] pol = {po1, po2, po3, po4, po5, po1};

			
			System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath ();
			gp.AddPolygon ( pol );
			// The shadow of the tracker knob
			Shadow roundedShadow = new Shadow(gp, Shadow.ShadowStyle.BottomRight);
			roundedShadow.Enabled = this.Enabled;
			roundedShadow.Render(g);
			roundedShadow.Dispose();

			// Moves the two shoulder points and the tip inward, so the grey bevel lines sit inside
			// the white outline.
			po2.X++; po3.Y++; po4.X--;

			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None; 
			penWhite.Width = 1;
			g.FillPolygon(brushDark, pol);
			g.DrawPolygon(penWhite, pol);

			// Hover and pressed states repaint over the dark fill in red-brown; when pressed,
			// white lines along the base and both slopes are added as well.
			if(m_bMouseOver == true)
			{
				g.FillPolygon(brushRedBrown, pol);
				g.DrawPolygon(penWhite, pol);
			}
			
			// draw a line from the upper left point to the top point
			g.DrawLine(penGrey, po2, po3);	
			// draw a line from the upper right point to the top point
			g.DrawLine(penGrey, po4, po3);

			// invert
			if(m_bMouseDown == true)
			{
				g.FillPolygon(brushRedBrown, pol);
				g.DrawPolygon(penWhite, pol);

				po1.Y--;po5.Y--;
				g.DrawLine(penWhite, po1, po5);	
				g.DrawLine(penWhite, po2, po3);	
				g.DrawLine(penWhite, po4, po3);	
			}
		}
		
		/// <summary>
		/// Draws the vertical tracker as a pentagon pointing left, with its tip at pos; the slope
		/// offset is half of trackerHeight, taken along X.
		/// </summary>
		protected override void DrawVTracker( Graphics g, int pos )
		{			
			// Calculate the Tracker Left
			int hTrackerPos = pos - trackerWidth / 2;

			// tracker rect
			trackerRect = new Rectangle(rRange.Left + 1, hTrackerPos, trackerWidth, trackerHeight);

			// Left Point 
			Point po1 = new Point(trackerRect.Right, trackerRect.Top);
			// Upper Left Point
			Point po2 = new Point(trackerRect.Right  - trackerRect.Height / 2, trackerRect.Top);
			// Upper Middle Point
			Point po3 = new Point(trackerRect.Left, pos);
			// Upper Right Point
			Point po4 = new Point(trackerRect.Right  - trackerRect.Height / 2, trackerRect.Bottom);
			// Right Point
			Point po5 = new Point(trackerRect.Right, trackerRect.Bottom);
            
			Point[] pol = {po1, po2, po3, po4, po5, po1};

			System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath ();
			gp.AddPolygon ( pol );
			// The shadow of the tracker knob
			Shadow roundedShadow = new Shadow(gp, Shadow.ShadowStyle.BottomRight);
			roundedShadow.Enabled = this.Enabled;
			roundedShadow.Render(g);
			roundedShadow.Dispose();

			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
			// As in the horizontal version, only the local copies move; pol still holds the
			// unmodified corners.
			po2.Y++; po3.X++; po4.Y--;

			g.FillPolygon(brushDark, pol);
			g.DrawPolygon(penWhite, pol);

			if(m_bMouseOver == true)
			{
				g.FillPolygon(brushRedBrown, pol);
				g.DrawPolygon(penWhite, pol);
			}
			
			// draw a line from the upper left point to the top point
			g.DrawLine(penGrey, po2, po3);	
			// draw a line from the upper right point to the top point
			g.DrawLine(penGrey, po4, po3);

			if(m_bMouseDown == true)
			{
				g.FillPolygon(brushRedBrown, pol);
				g.DrawPolygon(penWhite, pol);

				po1.X--;po5.X--;
				g.DrawLine(penWhite, po1, po5);	
				g.DrawLine(penWhite, po2, po3);	
				g.DrawLine(penWhite, po4, po3);	
			}
		}

		protected override void OnOrientationChanged()
		{
			base.OnOrientationChanged(); 
			PositionRangeMarks();
		}
		#endregion

		#region Mouse handling

		/// <summary>
		/// A left press near a marker (within 2 pixels) starts a marker drag. A press elsewhere
		/// outside the tracker jumps Value2 straight to that spot. A press on the tracker starts a
		/// tracker drag. Any other button returns right away.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			m_SavedPos = new Point(0,0);

			// Left-Button (Progress)
			if (e.Button != MouseButtons.Left)
			{
				return;
			}

			Rectangle rLeftBottom, rLeftUpper;

			if (Orientation == Orientation.Horizontal)
			{
				rLeftUpper	= new Rectangle(LeftMarkerRect.Location, LeftMarkerRect.Size);
				rLeftBottom	= new Rectangle(RightMarkerRect.Location, RightMarkerRect.Size);
			}
			else
			{
				rLeftUpper = new Rectangle(LeftMarkerRect.Location, LeftMarkerRect.Size);
                rLeftBottom = new Rectangle(RightMarkerRect.Location, RightMarkerRect.Size);
			}

			// Enlarges each marker's hit area by 2 pixels on every side, so the thin markers are
			// easier to grab.
			rLeftUpper.Inflate(2,2);
			rLeftBottom.Inflate(2,2);

			if (rLeftUpper.Contains( new Point(e.X, e.Y)))
			{
				m_bHitLeftMarker = true;

				// Stores the marker centre minus the cursor position; during a drag, OnMouseMove
				// adds this back so the marker does not jump to the cursor.
				int mPos = LeftMarkerRect.Left + LeftMarkerRect.Width/2;
				offset = mPos - e.X;
			}
			else if (rLeftBottom.Contains( new Point(e.X, e.Y)))
			{
				m_bHitRightMarker = true;

				int mPos = RightMarkerRect.Left + RightMarkerRect.Width / 2;
				offset = mPos - e.X;
			}

			// Reached only when neither marker was hit and the press is off the tracker.
			// GetInnerRangeValue clamps the resulting value between Value1 and Value3.
			if (!trackerRect.Contains( new Point(e.X, e.Y)) & m_bHitLeftMarker == false && m_bHitRightMarker == false)
			{			
				#region out tracker
				if (Orientation == Orientation.Horizontal)
				{
					Cursor = Cursors.SizeWE;
					Value2 = (int)GetInnerRangeValue(e.X);
				}
				else
				{
					Cursor = Cursors.SizeNS;
					Value2 = (int)GetInnerRangeValue(e.Y);
				}

				// Releases capture, because a click-to-jump does not start a drag.
				Capture = false;
				Invalidate();
				Update();
				#endregion
			}
			else
			{
				#region in tracker
				// The tracker drag is flagged through m_bMouseDown, which OnMouseMove reads to
				// suppress hover highlighting; OnMouseUp clears it.
				if (m_bHitLeftMarker == false && m_bHitRightMarker == false)
				{
					m_bMouseDown = true;

					if (Orientation == Orientation.Horizontal)
					{
						Cursor = Cursors.SizeWE;

						int mPos = trackerRect.Left + trackerWidth/2;
						offset = mPos - e.X;
					}
					else
					{
						Cursor = Cursors.SizeNS;

						int mPos = trackerRect.Top + trackerWidth / 2;
						// Both offsets are the marker centre minus the cursor, so adding them to the
						// cursor while dragging gives the marker centre.
						offset = mPos - e.Y;
					}
				}
				#endregion
			}
		}


		/// <summary>
		/// With no button held, it only updates the cursor shape and hover state. With the left
		/// button held, it moves the marker that was hit, or otherwise moves the tracker while the
		/// mouse is captured. Value setters clamp every result.
		/// </summary>
		protected override void OnMouseMove (MouseEventArgs e)
		{
			m_bMouseOver = false;

			// refresh tracker client rects and points
			bool bInvalidate = false;

			Rectangle lRect, rRect;
			
			// left tracker marker
			lRect = new Rectangle(LeftMarkerRect.Location, LeftMarkerRect.Size);
			lRect.Inflate(2,2);

			//right tracker marker
			rRect = new Rectangle(RightMarkerRect.Location, RightMarkerRect.Size);
			rRect.Inflate(2,2);

			// When no button is held, the cursor changes to a resize arrow over either marker and
			// returns to CursorUser elsewhere.
			if (e.Button != MouseButtons.Left)
			{
				// over lower tracker
				if (lRect.Contains( new Point(e.X, e.Y)))
				{
					if (Orientation == Orientation.Horizontal)
					{
						Cursor = Cursors.SizeWE;
					}
					else
					{
						Cursor = Cursors.SizeNS;
					}

				}
				// over upper tracker
				else if (rRect.Contains( new Point(e.X, e.Y)))
				{
					if (Orientation == Orientation.Horizontal)
					{
						Cursor = Cursors.SizeWE;
					}
					else
					{
						Cursor = Cursors.SizeNS;
					}
				}
				else
				{
					Cursor = this.CursorUser;
				}
			}

			// Mouse down and moving
			if (e.Button == MouseButtons.Left)
			{
				// move tracker and marker once
				if (m_bHitLeftMarker == true)
				{
					if (Orientation == Orientation.Horizontal)
					{
						// Once the cursor passes the range edge, the grab offset is dropped, so
						// the value lands exactly on the clamped boundary and not offset from it.
						if (e.X <= rRange.Left)
						{
							offset = 0;
						}
						if (e.X <= rRange.Left)
						{
							offset = 0;
						}

                        // GetOuterRangeValue_1 clamps the value to the outer range; the Value1
                        // setter then also keeps it no higher than Value3.
                        Value1 = (int)GetOuterRangeValue_1(e.X + offset);
					}
					else
					{
						if (e.Y >= rRange.Bottom)
						{
							offset = 0;
						}
						if (e.Y <= rRange.Top)
						{
							offset = 0;
						}
                        Value1 = (int)GetOuterRangeValue_1(e.Y + offset);
					}
				}
				else if (m_bHitRightMarker)
				{
					if (Orientation == Orientation.Horizontal)
					{
						if (e.X >= rRange.Right)
						{
							offset = 0;
						}
						if (e.X <= rRange.Left)
						{
							offset = 0;
						}

						// The Value3 setter keeps the result no lower than Value1, so dragging
						// marker 3 cannot cross marker 1.
						Value3 = (int)GetOuterRangeValue_3(e.X + offset);	
					}
					else
					{
						if (e.Y >= rRange.Bottom)
						{
							offset = 0;
						}
						if (e.Y <= rRange.Top)
						{
							offset = 0;
						}
                        Value3 = (int)GetOuterRangeValue_3(e.Y + offset);	
					}
				}
				else
				{
					Cursor = this.CursorUser;	
                }

			}

			// mouse over tracker and not pressed
			if (m_bMouseDown == false)
			{
				if (trackerRect.Contains( new Point(e.X, e.Y)))
				{
					// visualize inner tracker
					m_bMouseOver = true;
					bInvalidate = true;
				}
				else
				{
					// visualize "outer" tracker
					m_bMouseOver = false;
					bInvalidate = true;
				}
			}

			// invalidate only if we have to
			// we are not emited and moved over the outside of the range
			if (Capture == false)
			{
				bInvalidate = true;
			}
			// no mouse move
			if (e.Button != MouseButtons.Left)
			{
				if (bInvalidate)
				{
					Invalidate();
				}				
				return;
			}

			// mouse was captured $$ left button pressed
			if (this.Capture == true && 
				e.Button == MouseButtons.Left && m_bHitLeftMarker == false && m_bHitRightMarker == false)
			{
				Rectangle clientRectangle = this.ClientRectangle;
				if (Orientation == Orientation.Horizontal)
				{
					if (e.X <= rRange.Left)
					{
						offset = 0;
					}
					if (e.X >= rRange.Right)
					{
						offset = 0;
					}

					Value2 = (int)GetInnerRangeValue(e.X + offset);
				}
				else
				{
					if (e.Y >= rRange.Bottom)
					{
						offset = 0;
					}
					if (e.Y <= rRange.Top)
					{
						offset = 0;
					}
					Value2 = (int)GetInnerRangeValue(e.Y + offset);
				}
				
				bInvalidate = true;
			}

			if (bInvalidate == true)
			{
				Invalidate();
				this.Update();

            }
			// Raised on every left-button move, including marker drags and moves that changed
			// nothing.
			SendScrollEvent();

		}

		/// <summary>
		/// A right click with a context menu shows the menu and returns before the drag state is
		/// cleared. Otherwise the marker flags, the pressed state and capture are reset after the
		/// click events are raised.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				if(m_ContextMenu != null)
				{
					m_ContextMenu.Show(this, new Point(e.X, e.Y));		//show ContextMenu
					return;
				}
			}
			// Region click events fire only when no marker was being dragged. The inner strip is
			// tested before the outer RangeRect, so a click inside the range raises only
			// EventInnerRegionClicked.
			if (m_bHitLeftMarker == true && e.Button == MouseButtons.Left)
			{
				Invalidate();
			}
			else
				if (m_bHitRightMarker == true && e.Button == MouseButtons.Left)
				{
					Invalidate();
				}
			else if (LeftRightMarkerRect.Contains( new Point(e.X, e.Y)))
			{
				InnerRegionClicked(e);
			}
			else if (this.RangeRect.Contains( new Point(e.X, e.Y)))
			{
				OuterRegionClicked(e);
			}



			if (Orientation == Orientation.Horizontal)
			{
				if (e.X <= rRange.Left)
				{
					offset = 0;
				}
				if (e.X >= rRange.Right)
				{
					offset = 0;
				}
			}
			else
			{
				if (e.Y >= rRange.Bottom)
				{
					offset = 0;
				}
				if (e.Y <= rRange.Top)
				{
					offset = 0;
				}
			}

			if (m_bMouseDown == true)
			{
				m_bMouseDown = false;
			}
			this.Capture = false;

			m_bHitLeftMarker = false;
			m_bHitRightMarker = false;
			Invalidate();	
		}

		#endregion

		#region key and mouse wheel events

		/// <summary>
		/// Each wheel notch moves Value2 by 10 in the direction of the delta, clamped between
		/// Value1 and Value3. For example, with Value2 = 95 and Value3 = 100, scrolling up gives
		/// 105, which is clamped to 100.
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{	
			base.OnMouseWheel (e);	
			int doValue = Value2;

			if (e.Delta > 0)
			{
				doValue += 10;
			}
			else
			{
				doValue -= 10;
			}

            doValue = Math.Max(doValue, this.Value1);
            doValue = Math.Min(doValue, this.Value3);

			Value2 = doValue;
            
			Invalidate ();
			SendScrollEvent();
		}

		/// <summary>
		/// Arrow keys move Value2 by SmallChange, Page Up subtracts LargeChange, Page Down adds it,
		/// and Home/End jump to the outer bounds. The result is clamped between Value1 and Value3,
		/// so Home actually stops at Value1.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown (e);

			bool bSend = false;
			int doValue = Value2;

			if ((e.KeyData == Keys.Left) | (e.KeyData == Keys.Down))
			{	
                doValue -= this.SmallChange;
				bSend = true;
			}
			
			if ((e.KeyData == Keys.Right) | (e.KeyData == Keys.Up))
			{		
                doValue += this.SmallChange;
				bSend = true;
			}
			
			if ((e.KeyData == Keys.Prior))
			{	
                doValue -= this.LargeChange;
				bSend = true;
			}					
			
			if ((e.KeyData == Keys.Next))
			{	
                doValue += this.LargeChange;
				bSend = true;
			}

			if ((e.KeyData == Keys.Home))
			{	
                doValue = OuterMin2;
				bSend = true;
			}					
			
			if ((e.KeyData == Keys.End))
			{			
                doValue = OuterMax2;
				bSend = true;
			}
			
			// Keydown-event has been used.	
			if (bSend)
			{
				doValue = Math.Max(doValue, this.Value1);
                doValue = Math.Min(doValue, this.Value3);

                Value2 = doValue;

                // set value
                SetValue2PixelPos(doValue);
			}

			// Repaints and raises the scroll event even when no handled key was pressed.
			Invalidate ();
			SendScrollEvent();
		}

		#endregion
		#region Getter
		// berechnet den aktuellen Iunner Value anhand x bzw y
		protected virtual double GetInnerRangeValue(int position)
		{
			double value;
			
			// Outer-Range is invalid
			if (OuterMin1 >= OuterMax1)
			{
				return OuterMax1;
			}

			// Current linear value
			if (Orientation == Orientation.Horizontal)
			{
				value = OuterMin1 + (double)( position - rRange.Left) / m_Value1Step;
			}
			else
			{
				value = OuterMin1 + (double) ( rRange.Bottom - position) / m_Value1Step;
			}

            // Keeps the value inside the current marker range, so the tracker can never leave the
            // selected span.
            value = Math.Max((double)this.Value1, value);
            value = Math.Min((double)this.Value3, value);

			if (this.m_bUseInteger)
			{
				value = Math.Round(value, 0);
			}
		
			m_dValue2 = value;

			if (Orientation == Orientation.Horizontal)
			{
				m_PixelPos2 = rRange.Left + (m_dValue2 - OuterMin1) * m_Value1Step;
			}
			else
			{
				m_PixelPos2 = rRange.Bottom - (m_dValue2 - OuterMin1) * m_Value1Step;
			}
			
			// The tracker pixel position is clamped to at least m_PixelPos1 and at most
			// m_PixelPos3.
			m_PixelPos2 = Math.Max(m_PixelPos2, m_PixelPos1);
			m_PixelPos2 = Math.Min(m_PixelPos2, m_PixelPos3);
		
			return value;
		}


        /// <summary>
        /// Uses the same linear mapping as GetInnerRangeValue, but clamps only to the outer range
        /// and has no side effects. The caller's Value1 setter enforces the ordering against
        /// Value3.
        /// </summary>
        protected virtual double GetOuterRangeValue_1(int position)
		{
			double value;

			// Outer-Range is invalid
			if (OuterMin1 >= OuterMax1)
			{
				return OuterMax1;
			}

			// Current linear value
            if (Orientation == Orientation.Horizontal)
            {
                value = OuterMin1 + (double)(position - rRange.Left) / m_Value1Step;
            }
            else
            {
                value = OuterMin1 + (double)(rRange.Bottom - position) / m_Value1Step;
            }

			value = Math.Max((double)this.OuterMin1, value);
            value = Math.Min((double)this.OuterMax1, value);

			return value;
		}

        
		/// <summary>
		/// Maps a pixel coordinate onto the second outer range using its own step size, clamped to
		/// OuterMin2..OuterMax2.
		/// </summary>
		protected virtual double GetOuterRangeValue_3(int position)
		{
			double value;
			
			// Outer-Range is invalid
			if (OuterMin2 >= OuterMax2)
			{
				return OuterMax2;
			}

			// Current linear value
			if (Orientation == Orientation.Horizontal)
			{
				value = OuterMin2 + (double) ( position - rRange.Left) / m_Value3Step;
			}
			else
			{
				value = OuterMin2 + (double )( rRange.Bottom - position) / m_Value3Step;
			}

            value = Math.Max((double)this.OuterMin2, value);
			value = Math.Min((double)this.OuterMax2, value);

			return value;
		}
		#endregion

		#region Setter

		protected override void CalcStepSize()
		{
			CalcStepSizeForValue_1();
			CalcStepSizeForValue_3();
		}
		
		/// <summary>
		/// Step = (client length − 2 × trackerWidth) / range, which leaves a margin of one tracker
		/// width at each end. For example, a width of 220, trackerWidth 10 and range 0..100 give
		/// 200/100 = 2 pixels per unit. An empty range or zero-sized client keeps the previous
		/// step.
		/// </summary>
		protected virtual void CalcStepSizeForValue_1()
		{
			if (m_OuterMax1 <= m_OuterMin1)
			{
				return ;
			}

			if (Orientation == Orientation.Horizontal)
			{
				Rectangle clientRect = this.ClientRectangle;
                if (clientRect.Width > 0)
				{
                    // The quotient is cast to float before being stored in a double, so the step
                    // carries only single-precision accuracy.
                    m_Value1Step = (float)(this.ClientRectangle.Width - 2.0 * trackerWidth) / (m_OuterMax1 - m_OuterMin1);
				}
			}
			else
			{
				Rectangle clientRect = this.ClientRectangle;
				if (clientRect.Height > 0)
				{
					m_Value1Step = (float)(this.ClientRectangle.Height - 2.0 * trackerWidth ) / ( m_OuterMax1 - m_OuterMin1 );
				}
			}
		}
		
		/// <summary>
		/// Same formula as for Value1 but over outer range 2. It requires a positive client width
		/// in both orientations, and a positive height as well when vertical.
		/// </summary>
		protected virtual void CalcStepSizeForValue_3()
		{
			if (m_OuterMax2 <= m_OuterMin2)
			{
				return ;
			}

			Rectangle clientRect = this.ClientRectangle;
			if (clientRect.Width > 0)
			{
				if (Orientation == Orientation.Horizontal)
				{
					Rectangle clientRect_2 = this.ClientRectangle;
					if (clientRect_2.Width > 0)
					{
						m_Value3Step = (float)(this.ClientRectangle.Width - 2.0 * trackerWidth ) / ( m_OuterMax2 - m_OuterMin2 );
					}
				}
				else
				{
					Rectangle clientRect_3 = this.ClientRectangle;
					if (clientRect_3.Height > 0)
					{
						m_Value3Step = (float)(this.ClientRectangle.Height - 2.0 * trackerWidth ) / ( m_OuterMax2 - m_OuterMin2 );
					}
				}
			}
		}


		#region Positioning
		/// <summary>
		/// Returns true without doing anything; marker 1's pixel position is actually computed
		/// inside SetValue2PixelPos.
		/// </summary>
		protected virtual bool SetValue1PixelPos(double val_1)
		{
			return true;
		}

		/// <summary>
		/// Recomputes all three pixel positions from the stored Value1, the given tracker value and
		/// the stored Value3. This is why the Value1 and Value3 setters call it as well. Horizontal
		/// positions grow rightward from rRange.Left; vertical ones grow upward from rRange.Bottom.
		/// </summary>
		protected virtual bool SetValue2PixelPos(double val_2)
		{
			if (Orientation == Orientation.Horizontal)
			{
				m_PixelPos1 = rRange.Left + (m_Value1 - OuterMin1) * m_Value1Step;
				m_PixelPos3 = rRange.Left + (m_Value3 - OuterMin2) * m_Value3Step;
			}
			else
			{
				m_PixelPos1 = rRange.Bottom - (m_Value1 - OuterMin1) * m_Value1Step;
				m_PixelPos3 = rRange.Bottom - (m_Value3 - OuterMin2) * m_Value3Step;
			}

			// When InnerMin is not below InnerMax, which includes the default of both being zero,
			// the tracker is still positioned, but the method returns false and skips the
			// Invalidate below.
			if (InnerMin >= InnerMax)
			{
				if (Orientation == Orientation.Horizontal)
				{
                    m_PixelPos2 = rRange.Left + (val_2 - OuterMin1) * m_Value1Step;
				}
				else
				{
                    m_PixelPos2 = rRange.Bottom - (val_2 - OuterMin1) * m_Value1Step;
				}
				return false;
			}

			if (Orientation == Orientation.Horizontal)
            {
                m_PixelPos2 = rRange.Left + (val_2 - OuterMin1) * m_Value1Step;
			}
			else
			{
                m_PixelPos2 = rRange.Bottom - (val_2 - OuterMin1) * m_Value1Step;
			}

			this.Invalidate();

			return true;
		}
		
		protected virtual bool SetValue3PixelPos(double val_3)
		{
			return true;
		}

		#endregion


		#endregion

		#region properties

		[Browsable(false)]
		public RALVONOBufferedPanel MiddleRangePanel
		{
			get 
			{
				if (m_BetweenLeftRightMarkPanel != null)
				{
					return m_BetweenLeftRightMarkPanel;
				}
				else
				{
					return null;
				}
			}

		}
		
		/// <summary>
		/// Drawn stretched over rRange on each paint; setting it repaints immediately.
		/// </summary>
		[Browsable(true)]
		public Bitmap BackroundImage
		{
			get
			{
				return m_BackroundBitmap;
			}
			set
			{
				m_BackroundBitmap        = value;							// Knob bitmap

				this.Invalidate();
				this.Update();
			}
		}

		[Browsable(true)]
		[Category("Behavior")]
		public bool ShowFocusRect
		{
			get
			{
				return m_bShowFocus;
			}
			set
			{
				m_bShowFocus = value;
			}
		}

		/// <summary>
		/// InnerMin and InnerMax are read only by SetValue2PixelPos, to choose its return value and
		/// whether it invalidates.
		/// </summary>
		[Category("Behavior")]
		[Browsable(true)]
		public int InnerMin
		{
			get
			{
				return m_InnerMin1;
			}
			set
			{
				m_InnerMin1 = value;
				this.Invalidate();
			}
		}

		[Browsable(true)]
		[Category("Behavior")]
		public int InnerMax
		{
			get
			{
				return m_InnerMax1;
			}
			set
			{
				m_InnerMax1 = value;
				this.Invalidate();
			}
		}

		[Category("Behavior")]
		[Browsable(true)]
		public int OuterMin1
		{
			get
			{
				return m_OuterMin1;
			}
			// Writes both outer minimums, so the Value1 and Value3 scales always share a lower
			// bound, then rebuilds both step sizes.
			set
			{
				m_OuterMin1 = value;
                m_OuterMin2 = value;
				CalcStepSize();
				this.Invalidate();
			}
		}

		[Browsable(true)]
		[Category("Behavior")]
		public int OuterMax1
		{
			get
			{
				return m_OuterMax1;
			}
			// Writes both outer maximums for the same reason as the minimum setters.
			set
			{
				m_OuterMax1 = value;
                m_OuterMax2 = value;
				CalcStepSize();
				this.Invalidate();
			}
		}

		[Category("Behavior")]
		[Browsable(true)]
		public int OuterMin2
		{
			get
			{
				return m_OuterMin2;
			}
			set
			{
				m_OuterMin2 = value;
                m_OuterMin1 = value;
				CalcStepSize();
				this.Invalidate();
			}
		}

		[Category("Behavior")]
		[Browsable(true)]
		public int OuterMax2
		{
			get
			{
				return m_OuterMax2;
			}
			set
			{
				m_OuterMax2 = value;
                m_OuterMax1 = value;
				CalcStepSize();
				this.Invalidate();
			}
		}

		[Category("Behavior")]
		[Browsable(true)]
		public int Value1
		{
			get
			{
				return m_Value1;
			}
			// Clamps into the outer range, then caps at Value3. For example, with a range of
			// 0..100 and Value3 = 60, setting 80 gives 80 and then 60. The event fires only if the
			// stored value changed.
			set
			{
				int val = m_Value1;
				m_Value1 = Math.Min(Math.Max(OuterMin1, value), OuterMax1);
				m_Value1 = Math.Min(m_Value1, m_Value3);
				CalcStepSizeForValue_1();
				// Pixel positions must be recomputed before PositionRangeMarks, which reads
				// m_PixelPos1 and m_PixelPos3 to place the marker rectangles.
				SetValue1PixelPos(m_Value1);
				SetValue2PixelPos(m_Value2);
				PositionRangeMarks();
				if (val != m_Value1)
				{
					Value1Changed();
				}
				Invalidate();
				Update();		
			}
		}

		[Category("Behavior")]
		[Browsable(true)]
		public int Value2
		{
			get
			{
				return m_Value2;
			}
			// Stores the value without clamping; only mouse, wheel and key input clamp it between
			// Value1 and Value3 before assigning. The tracker position is recomputed even when the
			// value is unchanged.
			set
			{
				// Value has been changed
				int val = value;
                if (val != m_Value2)
                {
                    m_Value2 = val;
                    Value2Changed();
                }

				SetValue2PixelPos(val);

				Invalidate();
				Update();
				
			}
		}

		[Browsable(true)]
		[Category("Behavior")]
		public int Value3
		{
			get
			{
				return m_Value3;
			}
			// Clamps into outer range 2, then raises the value to at least Value1, so the markers
			// never cross.
			set
			{
				int val = m_Value3;
				m_Value3 = Math.Min(Math.Max(OuterMin2, value), OuterMax2);
				m_Value3 = Math.Max(m_Value3, m_Value1);
				CalcStepSizeForValue_3();
				SetValue3PixelPos(m_Value3);
				SetValue2PixelPos(m_Value2);
				PositionRangeMarks();
				if (val != m_Value3)
				{
					Value3Changed();
				}
				Invalidate();
				Update();		
			}
		}

		/// <summary>
		/// Both always return 1 and are hidden from the designer; the real bounds are the
		/// OuterMin/OuterMax properties.
		/// </summary>
		[Category("Behavior")]
		[Browsable(false)]
		public int Minimum
		{
			get
			{
				return 1;
			}
		}

		[Browsable(false)]
		[Category("Behavior")]
		public int Maximum
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// When true, the tracker and filler are hidden, and the strip between the markers is
		/// filled to show the selected span.
		/// </summary>
		[Browsable(true)]
		[Category("Special Properties")]
		[Description("Use only min/max settings without tracker in range ")]
		[DefaultValue(false)]
		public bool MinMaxTracker
		{
			get
			{
				return m_bUseInRangeTracker;
			}
			set
			{
				m_bUseInRangeTracker = value;
				this.Invalidate();
			}
		}

		[Browsable(false)]
		[Category("Special Properties")]
		[Description("Show min and max marks of value range ")]
		[DefaultValue(false)]
		public bool MinMaxMark
		{
			get
			{
				return m_bMinMaxMark;
			}
			set
			{
				m_bMinMaxMark = value;
				this.Invalidate();
			}
		}	

		[Browsable(false)]
		[Category("Special Properties")]
		[Description("Show center point tick mark ")]
		[DefaultValue(false)]
		public bool CenterMark
		{
			get
			{
				return m_bCentralMark;
			}
			set
			{
				m_bCentralMark = value;
				this.Invalidate();
			}
		}	

		[Browsable(false)]
		[Category("Special Properties")]
		[Description("Show tick marks ")]
		[DefaultValue(true)]
		public bool ShowTicks
		{
			get
			{
				return m_bShowTicks;
			}
			set
			{
				m_bShowTicks = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Stretched over the strip between the markers in MinMaxTracker mode; when it is null,
		/// FillColor is used instead.
		/// </summary>
		[Browsable(true)]
		public Bitmap RangeImage
		{
			get
			{
				return m_RangeBitmap;
			}
			set
			{
				m_RangeBitmap = value;

				this.Invalidate();
				this.Update();
			}
		}

		#endregion
	}


}
