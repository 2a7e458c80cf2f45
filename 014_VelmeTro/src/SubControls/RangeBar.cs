/*
 * Implements one draggable range segment that sits inside a RALVONOMultipleRangeBar. It keeps its
 * left and right edges both as pixel positions and as world values, and converts between them with
 * the owner's TransScreenToWorld_X, TransWorldToScreen_X and TransScreenToWorldLength_DX. OnPaint
 * draws the bar and also rebuilds the left-arrow, right-arrow and middle hit rectangles, so mouse
 * hit testing follows the last paint. A left press picks which part is captured, mouse moves
 * resize or drag the bar within XMaxLeft..XMaxRight, and the release ends the capture; the wheel
 * and the arrow, page, Home and End keys shift the bar without changing its width. Changes are
 * reported through UpdateRanges.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using VelmeTro.General;
using VelmeTro.GUI;

namespace VelmeTro.SubControls
{
    [ToolboxItem(false)]
    public class RangeBar : Control
    {
        #region Data messasge
        /// <summary>
        /// Payload for both range events; the code in this class fills WorldX1, WorldX2, index and
        /// eInterAction, and leaves PixelX1 and PixelX2 at zero.
        /// </summary>
        public class DataMessageArgs : EventArgs
        {
            public double WorldX1;
            public double WorldX2;
            public float PixelX1;
            public float PixelX2;
            public int index;
            /// <summary>
            /// Says which input produced the change; EventRangeValuesChanged always carries NONE
            /// here.
            /// </summary>
            public ERangeBarAction eInterAction;
        }
        #endregion

        #region Control Activated legacy
        /// <summary>
        /// an eventargs class to send along when the control is activated
        /// it contains the index so whoever receives it knows where it is coming from
        /// (different sliders will have a different index)
        /// </summary>
        public class EventControlActivatedArgs : EventArgs
        {
            public int index;
        }
        #endregion // Control Activated

        #region Events
        //event to send the data message to any object thats listening
        public event EventHandler EventValuesByInteractionChanged;
        /// <summary>
        /// Raised by the Active setter when it is set to true, with an EventControlActivatedArgs
        /// that carries Index.
        /// </summary>
        public event EventHandler EventControlActivated;
        /// <summary>
        /// Raised only from inside UpdateRanges, just before EventValuesByInteractionChanged, so it
        /// never fires while the interaction event has no subscriber.
        /// </summary>
        public event EventHandler EventRangeValuesChanged;
        #endregion // Events

        #region Protected Members
        private bool m_bFireEvent = true;
        private bool m_Sizable = true;
        
        /// <summary>
        /// Left and right edges in the parent's pixel space; X1 doubles as Location.X, and the
        /// difference between the two gives the control's width.
        /// </summary>
        private double m_PixelX1;
        private double m_PixelX2;
        /// <summary>
        /// Pixel edges saved on mouse down so a drag can be compared against them; they are reset
        /// to 0 on mouse up.
        /// </summary>
        private double m_oldX1;
        private double  m_oldX2;
        
        /// <summary>
        /// Current edges in world units, the values sent in every range event.
        /// </summary>
        private double m_WorldX1;
        private double m_WorldX2;
        /// <summary>
        /// World edges saved on mouse down; a drag computes the new edge as this value plus
        /// m_Woffset rather than adding to the moving value, so movement does not build up error.
        /// </summary>
        private double m_OldWorldX1;
        private double m_OldWorldX2;

        /// <summary>
        /// World bounds the bar is clamped to; the constructor defaults them to 0 and 1000.
        /// </summary>
        private double m_XMaxLeft;
        private double m_XMaxRight;


        /// <summary>
        /// Hit rectangles for the left arrow, the right arrow and the middle grip, rebuilt on every
        /// paint in client coordinates.
        /// </summary>
        private System.Drawing.Rectangle m_rcLeft;
        private System.Drawing.Rectangle m_rcRight;
        private System.Drawing.Rectangle m_rcMiddle;

        private System.Drawing.Color cBorderColor; 
        private System.Drawing.Color cItemColor;

        /// <summary>
        /// Minimum pixel width; a resize that makes Width smaller than this widens the control back
        /// to it.
        /// </summary>
        private double m_XMinRange;
        /// <summary>
        /// Fixed control height that OnResize enforces.
        /// </summary>
        private int    m_Height;

        /// <summary>
        /// Screen position of the mouse press, the origin for drag offsets.
        /// </summary>
        private System.Drawing.Point m_FirstPos;
        
        /// <summary>
        /// Horizontal drag distance in screen pixels (m_offset) and the same distance in world
        /// units (m_Woffset).
        /// </summary>
        private float m_offset;

        private double m_Woffset;

        private bool bCapturedLeft, bCapturedRight, bCapturedMiddle;

        /// <summary>
        /// Width of each arrow hit box; OnPaint changes it, and the new value takes effect at the
        /// next paint.
        /// </summary>
        private int m_ArrowRectWidth;

        private bool m_bMouseOver;

        private int m_Index         = -1;
        private bool m_bIsActive    = false;

        /// <summary>
        /// Subtracted from the painted slider's width and height; it is 0 here, so the slider fills
        /// the client area minus one pixel.
        /// </summary>
        private int m_ShadowWidth; 
        public int m_OldRangeWidth = 0;

        // our drawing mode
        private eRangeBarDrawingMode m_eDrawingMode;
        // the number of different sections to draw (applies to discrete)
        private int m_nStepsToDraw;

        /// <summary>
        /// Owner that supplies every pixel-to-world conversion; the mouse, wheel and key handlers
        /// call it without a null check.
        /// </summary>
        protected RALVONOMultipleRangeBar m_MultipleRangeControl;
        #endregion // Protected Members

        #region Private Members
    	private RALVONOContextMenu m_ContextMenu;
        #endregion // Private Members

        #region Constructor

        /// <summary>
        /// Sets up a double-buffered, user-painted control with a transparent background, a
        /// 15-pixel height, a 0..1000 world range and the Smooth drawing mode.
        /// </summary>
        public RangeBar(RALVONOMultipleRangeBar MultipleRangeCtrl)
        {
            ResizeRedraw = true;

            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            
            m_MultipleRangeControl  = MultipleRangeCtrl;
            
            m_PixelX1               = 0;
            m_PixelX2               = 100;

            m_XMinRange             = 2;
            
            m_ShadowWidth           = 0; 
            
            m_Height                = 15;

            BackColor               = Color.Transparent;

            cBorderColor            = new Color();
            cItemColor              = new Color();
	
            bCapturedLeft = bCapturedRight = bCapturedMiddle = false;
            m_FirstPos      = new Point(0,0);
            m_offset        = 0.0f;
            m_Woffset       = 0.0;

            m_ArrowRectWidth = 20;

            m_rcLeft        = new Rectangle();
            m_rcRight       = new Rectangle();
            m_rcMiddle      = new Rectangle();

            m_bMouseOver    = false;
            
            XMaxLeft        = 0.0;
            XMaxRight       = 1000.0;
            m_Index         = -1;
            m_bIsActive     = false;

            m_OldRangeWidth = 0;

            // Set through the properties, which call Invalidate, rather than through the fields.
            EnumDrawingMode = eRangeBarDrawingMode.Smooth;
            StepsToDraw     = 10;
        }
        #endregion // Constructor

        #region Private Methods
        #region EventSending
        /// <summary>
        /// Builds the interaction message, first calls ValuesChanged so EventRangeValuesChanged
        /// listeners see the values, and then raises EventValuesByInteractionChanged; with no
        /// interaction subscriber, nothing is raised at all.
        /// </summary>
        private void UpdateRanges(double x1, double x2, int index, ERangeBarAction eInterAction)
        {
            if(EventValuesByInteractionChanged != null)
            {
                RangeBar.DataMessageArgs objDataMsg = new RangeBar.DataMessageArgs();

                // copy info into the data message
                objDataMsg.WorldX1 = x1;
                objDataMsg.WorldX2 = x2;
                objDataMsg.index = index;
                objDataMsg.eInterAction = eInterAction;

                ValuesChanged(x1,x2, index);

                // now fire the event
                EventValuesByInteractionChanged(this, objDataMsg);
            }
        }

        /// <summary>
        /// Raises EventRangeValuesChanged with the same edges and index, but always tags the action
        /// as NONE.
        /// </summary>
        private void ValuesChanged(double x1, double x2, int index)
        {
            if(EventRangeValuesChanged != null)
            {
                RangeBar.DataMessageArgs objDataMsg = new RangeBar.DataMessageArgs();

                // copy info into the data message
                objDataMsg.WorldX1 = x1;
                objDataMsg.WorldX2 = x2;
                objDataMsg.index = index;
                objDataMsg.eInterAction = ERangeBarAction.NONE;

                // now fire the event
                EventRangeValuesChanged(this, objDataMsg);
            }
        }

        /// <summary>
        /// sends out an event to whoever is listening with the index
        /// passed in
        /// </summary>
        /// <param name="nIndex">index to send</param>
        private void SendActivateEvent(int nIndex)
        {
            if(EventControlActivated != null)
            {
                RangeBar.EventControlActivatedArgs objDataMsg = new RangeBar.EventControlActivatedArgs();

                // pass along the index
                objDataMsg.index = nIndex;

                EventControlActivated(this, objDataMsg);
            }
        }
        #endregion // EventSending
        #endregion // Private Methods
        #region Protected Methods

        /// <summary>
        /// used to redraw this control, useful when some other object changes properties
        /// on this control and wants to see the changes
        /// </summary>
        public void Redraw()
        {
            // Invalidate marks the control dirty and Update paints it at once instead of waiting
            // for the message queue.
            Invalidate();
            Update();
        }

        #region Overridden Methods
        #region Paint
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
            RALVONOColor ralvonoColor = new RALVONOColor(Enabled);

			Graphics g = e.Graphics;
            
			// Colour precedence: base colours, then hover, then active-or-focused overriding
			// hover, then all three together overriding the rest.
			Color cSliderColor			= ralvonoColor.GetBlackBlue();
			Color cSliderBorderColor	= Color.FromArgb(100, 103, 108);

			if(m_bMouseOver)
			{
                cSliderColor = RALVONOColor.RedBrown;
				cSliderBorderColor = ralvonoColor.GetColor(Color.FromArgb(147, 114, 107));
			}

			if(Active ||
			  Focused)
            {
                cSliderColor = ralvonoColor.GetCoralRed();
                cSliderBorderColor = ralvonoColor.GetColor(Color.FromArgb(192, 124, 105));
			}

			if(Active &&
			  m_bMouseOver && 
			  Focused)
			{
                cSliderColor = RALVONOColor.Vermillion;
                cSliderBorderColor = ralvonoColor.GetColor(Color.FromArgb(214, 118, 93));
			}
			
			cBorderColor = ralvonoColor.GetWhite();
			cItemColor   = ralvonoColor.GetWhite();

			int nArrowWidth = m_ArrowRectWidth;

			// The hit rectangles are refreshed here, so the mouse handlers test against the
			// geometry from the most recent paint.
			m_rcLeft.Size		= new Size(nArrowWidth, ClientRectangle.Height-1);
			m_rcLeft.Location	= new Point(0, 0);

			m_rcRight.Size		= new Size(nArrowWidth, Height-1);
			m_rcRight.Location	= new Point(ClientRectangle.Right-nArrowWidth, 0);

			// The middle box spans the gap between the two arrow boxes; when the control is
			// narrower than two arrow widths, this width goes negative and the box contains no
			// point.
			m_rcMiddle.Size		= new Size(m_rcRight.Left-m_rcLeft.Right, Height-1);
			m_rcMiddle.Location	= new Point(m_rcLeft.Right, 0);

			Rectangle rRect		= ClientRectangle;
			// Painted body, one pixel smaller than the client area so the outline drawn with
			// DrawRectangle stays visible.
			Rectangle rSlider	= new Rectangle(rRect.X, ClientRectangle.Y,
												ClientRectangle.Width-1-m_ShadowWidth,
												ClientRectangle.Height-1-m_ShadowWidth);

			SolidBrush gr		= new SolidBrush(cSliderColor);
            g.SmoothingMode     = SmoothingMode.AntiAlias;
            g.FillRectangle(gr, rSlider);
			switch(EnumDrawingMode)
			{
				case eRangeBarDrawingMode.Smooth:
					// Arrow boxes are drawn only on bars wider than 50 pixels; narrower bars get a
					// plain outline, and their arrow width shrinks to a third of Width.
					if (rSlider.Right - rSlider.Left > 50)
					{
						g.DrawRectangle(new Pen(cSliderBorderColor), m_rcLeft);
						g.DrawRectangle(new Pen(cSliderBorderColor), m_rcRight);
						g.DrawRectangle(new Pen(ralvonoColor.GetWhite()), rSlider);

						// draw arrow at right
						g.SmoothingMode = SmoothingMode.Default;

						GraphicsPath polygon = new GraphicsPath();
						// Right arrow: a triangle 4 to 9 pixels inside the right box, pointing
						// right, 10 pixels tall.
						Point tempPoint1 = new Point((int)(m_rcRight.X+4),(int)(m_rcRight.Y+2));
						Point tempPoint2 = new Point((int)(m_rcRight.X+4),(int)(m_rcRight.Y+12));
						Point tempPoint3 = new Point((int)(m_rcRight.X+9),(int)(m_rcRight.Y+7));
						Point[] temparray = new Point[] { tempPoint1, tempPoint2, tempPoint3 };
						polygon.AddPolygon(temparray);
						g.FillPath(new SolidBrush(ralvonoColor.GetWhite()), polygon);

						// my arrow at left
						tempPoint1 = new Point((int)(m_rcLeft.Right-4),(int)(m_rcLeft.Y+2));
						tempPoint2 = new Point((int)(m_rcLeft.Right-4),(int)(m_rcLeft.Y+12));
						tempPoint3 = new Point((int)(m_rcLeft.Right-9),(int)(m_rcLeft.Y+7));
						temparray = new Point[] { tempPoint1, tempPoint2, tempPoint3 };
						polygon.AddPolygon(temparray);
						g.FillPath(new SolidBrush(ralvonoColor.GetWhite()), polygon);

						m_ArrowRectWidth = 20;
					}
					else
					{
						g.DrawRectangle(new Pen(ralvonoColor.GetWhite()), rSlider);
						// For example, a 30-pixel-wide bar gets 10-pixel arrow boxes and a
						// 10-pixel middle on the next paint, with at least 2 pixels per arrow box.
						m_ArrowRectWidth = (int)Math.Max(2, (float)Width/3);
					}

					// draw |o|
					if (rSlider.Right - rSlider.Left >= 20)
					{
						g.SmoothingMode = SmoothingMode.Default;
						System.Drawing.Point p1 = new Point(m_rcMiddle.X+m_rcMiddle.Width/2-5, m_rcMiddle.Top+4);
						System.Drawing.Point p2 = new Point(m_rcMiddle.X+m_rcMiddle.Width/2+5, m_rcMiddle.Top+4);
						System.Drawing.Point p3 = new Point(m_rcMiddle.X+m_rcMiddle.Width/2, m_rcMiddle.Top+4);
                        System.Drawing.Point p4 = new Point(m_rcMiddle.X + m_rcMiddle.Width / 2 - 5, m_rcMiddle.Top + 11);
                        System.Drawing.Point p5 = new Point(m_rcMiddle.X + m_rcMiddle.Width / 2 + 5, m_rcMiddle.Top + 11);
                        System.Drawing.Point p6 = new Point(m_rcMiddle.X + m_rcMiddle.Width / 2, m_rcMiddle.Top + 11);

						Pen p = new Pen(ralvonoColor.GetWhite());
						p.Width = 2;

						g.DrawLine(p, p1, p4);
						g.DrawLine(p, p2, p5);
						g.DrawLine(p, p3, p6);
					}
					break;
				case eRangeBarDrawingMode.Discrete:
					// Discrete mode paints over the slider with the parent's back colour and then
					// draws StepsToDraw gray segments; it needs Parent to be set.
					Brush disBackbrush  = new SolidBrush(Parent.BackColor);
                    g.SmoothingMode     = SmoothingMode.AntiAlias;
                    g.FillRectangle(disBackbrush, rSlider);

					// determine what the next whole number (even) down is
					int iWidth  = 0;
					// For example, a 101-pixel slider becomes 100; with 10 steps and 0.5-pixel
					// gaps the total is 100 - 4.5 = 95.5, so each segment is 9.55 wide.
					iWidth      = rSlider.Width - (rSlider.Width%2);
					float fSpace= 0.5f;

					float fStandardTotal = (iWidth - ((StepsToDraw - 1) * fSpace));
					float fStandardWidth= fStandardTotal/StepsToDraw;

					float fStart = 0.0f;
					// Continuing the example, the loop stops once fStart passes 101 - 9.55 + 1 =
					// 92.45; fStart steps by 10.05, so it draws ten segments, starting at 0, 10.05
					// and so on up to 90.45.
					while(fStart <= (rSlider.Width - fStandardWidth + 1))
					{
						RectangleF rcMy = new RectangleF(fStart, rSlider.Y, fStandardWidth, rSlider.Height);
						g.FillRectangle(new SolidBrush(ralvonoColor.GetDustyGray()), rcMy);
						fStart += fStandardWidth + fSpace;
					}
					break;
			}

			gr.Dispose();
		}
        #endregion // Paint

        #region GotFocus
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }
        #endregion // GotFocus

		#region OnLostFocus
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus (e);

			// Losing focus clears Active; the setter raises the activation event only when the
			// value is true, so nothing is raised here.
			Active		= false;
			Invalidate();
		}
		#endregion // OnLostFocus

		#region OnResize
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			Size temp = Size;
			// Any height other than m_Height is put back at once, so callers can only change the
			// width.
			if (temp.Height != m_Height)
				Size = new Size(Size.Width, m_Height);
		}
		#endregion // OnResize

        #region OnCreateControl
        protected override void OnCreateControl()
        {
            base.OnCreateControl ();
        }
        #endregion // OnCreateControl

        #region OnMouse
        protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);

			// A right click with a menu only shows the menu; it does not focus, activate or
			// capture.
			if (e.Button == MouseButtons.Right && m_ContextMenu != null)
			{
				m_ContextMenu.Show(this, new Point(e.X, e.Y));
				return; // No further action here
			}

			System.Drawing.Point p = new Point(e.X, e.Y);
			Focus();

			// Any other button focuses and activates the bar (raising EventControlActivated), but
			// only the left button continues on to start a drag.
			Active = true;

			if (e.Button != MouseButtons.Left)
                return;

			Capture = true;

			// Edge capture needs Sizable; both the left and right flags can be set when the arrow
			// boxes overlap, and OnMouseMove resolves that.
			if(Sizable)
			{
				if (m_rcLeft.Contains(p) )
				{
					bCapturedLeft	= true;
					m_FirstPos		= PointToScreen(p);
					m_oldX1			= m_PixelX1;
					// The world edge is recomputed from the pixel edge, so the drag starts from
					// what is shown on screen.
					m_WorldX1		= MultipleRangeControl.TransScreenToWorld_X(m_PixelX1);
					m_OldWorldX1	= m_WorldX1;
				}
				if (m_rcRight.Contains(p) )
				{
					bCapturedRight	= true;
					m_FirstPos		= PointToScreen(p);
					m_oldX2			= m_PixelX2;
					m_WorldX2		= MultipleRangeControl.TransScreenToWorld_X(m_PixelX2);
					m_OldWorldX2	= m_WorldX2;
				}
			}

			// The middle box is checked whether or not the bar is Sizable, so a fixed-size bar can
			// still be moved.
			if (m_rcMiddle.Contains(p) )
			{
				bCapturedMiddle = true;
				m_FirstPos		= PointToScreen(p);
				m_oldX1			= m_PixelX1;
				m_oldX2			= m_PixelX2;
				m_OldWorldX1	= m_WorldX1		= MultipleRangeControl.TransScreenToWorld_X(m_PixelX1);
				m_OldWorldX2	= m_WorldX2		= MultipleRangeControl.TransScreenToWorld_X(m_PixelX2);
			}

			// Reports MOUSE_DOWN only when a pixel edge differs from its saved old value, for
			// example when no part was captured and the old values still hold their mouse-up reset
			// of 0.
			if (m_PixelX1 != m_oldX1 || m_PixelX2 != m_oldX2)
				UpdateRanges(m_WorldX1, m_WorldX2, Index, ERangeBarAction.MOUSE_DOWN);
			
			Invalidate();
			Update();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);

			double fScaleX = 1.0;

			System.Drawing.Point p = new Point(e.X, e.Y);
			PointToScreen(p);

			// Hover is set on every move; only OnMouseLeave clears it.
			m_bMouseOver = true;

			double fMin = 5.0;
			
			// Resize cursors show over the arrows only for a sizable bar that is not being dragged
			// by the middle; the hand shows over the middle only while no edge is captured.
			if ( m_rcLeft.Contains(p)&& bCapturedMiddle==false && Sizable)
				Cursor = Cursors.SizeWE;
			else if ( m_rcRight.Contains(p) && bCapturedMiddle==false &&Sizable)
				Cursor = Cursors.SizeWE;
			else if (m_rcMiddle.Contains(p) &&
				bCapturedRight == false && bCapturedLeft == false)
			{
				Cursor = Cursors.Hand;
			}

			if(e.Button == MouseButtons.Left)
			{
				// When both edges are captured, only one may move; with a delta of zero or more,
				// the left one is released and the right one is dragged.
				if(bCapturedLeft && bCapturedRight)
				{
					if(e.Delta >= 0)
						bCapturedLeft = false;
					else
						bCapturedRight = false;
				}
				
				p				= PointToScreen(p);
				// Offset is measured in screen coordinates from the press point, so it stays
				// correct while the control itself moves under the cursor.
				m_offset		= p.X - m_FirstPos.X;
				m_Woffset		= MultipleRangeControl.TransScreenToWorldLength_DX(m_offset);

				if (bCapturedLeft)
				{
					// fMin keeps the edges at least 5 world units apart; a move that would break
					// this is ignored and leaves the previous values in place.
					if(m_OldWorldX1 + m_Woffset >= (m_WorldX2 - fMin))
					{
						Cursor = Cursors.Default;
						return;
					}
					
					m_WorldX1 = m_OldWorldX1 + m_Woffset;
					if(m_WorldX1 < m_XMaxLeft)
						Cursor = Cursors.SizeWE;

					// Clamps the left edge into [XMaxLeft, XMaxRight - 5]; for example, with
					// bounds 0..1000, an old X1 of 100 and a world offset of -150, the result -50
					// becomes 0.
					m_WorldX1 = Math.Min(Math.Max(m_WorldX1, m_XMaxLeft),m_XMaxRight-(fMin));

					m_PixelX1 =  MultipleRangeControl.TransWorldToScreen_X(m_WorldX1);

					m_WorldX2 = Math.Min(Math.Max(m_WorldX2, m_XMaxLeft +(fMin)),m_XMaxRight);
					m_PixelX2 =  MultipleRangeControl.TransWorldToScreen_X(m_WorldX2);

					// The control is resized and moved to the new pixel edges; the Y position is
					// always 2 inside the parent.
					Size		= new Size((int)((m_PixelX2 - m_PixelX1)*fScaleX), Height);
					Location	= new System.Drawing.Point((int)m_PixelX1,2);

					if(Width < m_XMinRange)
					{
						Cursor = Cursors.Default;
						Size = new Size((int)(m_XMinRange*Math.Max(1, fScaleX)), Height);
					}
					
					// A zero offset means the pointer has not moved since the press, so no
					// MOUSE_MOVE event is sent.
					if(m_offset != 0)
					{
						UpdateRanges(m_WorldX1, m_WorldX2, Index, ERangeBarAction.MOUSE_MOVE);
					}

					// The parent is refreshed because moving this control uncovers parts of it.
					Parent.Refresh();
				}
				else if (bCapturedRight)
				{
					if(m_OldWorldX2 + m_Woffset <= (m_WorldX1 + fMin))
					{
						Cursor = Cursors.Default;
						return;
					}
					
					m_WorldX2 = m_OldWorldX2 + m_Woffset;
					if(m_WorldX2 < m_XMaxRight)
						Cursor = Cursors.SizeWE;

					m_WorldX2 = Math.Min(Math.Max(m_WorldX2, m_XMaxLeft + (fMin)),m_XMaxRight);
					m_PixelX2 =  MultipleRangeControl.TransWorldToScreen_X(m_WorldX2);
					
					// Dragging the right edge only changes the width; Location stays where it was.
					Size = new Size((int)((m_PixelX2 - m_PixelX1)*fScaleX), Height);

					if(Width < m_XMinRange)
					{
						Cursor = Cursors.Default;
						Size = new Size((int)(m_XMinRange*Math.Max(1, fScaleX)), Height);
					}

					if(m_offset != 0)
						UpdateRanges(m_WorldX1, m_WorldX2, Index, ERangeBarAction.MOUSE_MOVE);
					
					Parent.Refresh();
				}

				else if(bCapturedMiddle)
				{
					// When the bar already spans the whole range it cannot move, so the current
					// values are reported and nothing else changes.
					if(m_WorldX1 == XMaxLeft &&
						m_WorldX2 == XMaxRight)
					{
						UpdateRanges(m_WorldX1, m_WorldX2, Index, ERangeBarAction.MOUSE_MOVE);
						return;
					}

					// The width in world units comes from the current pixel width, so a middle
					// drag keeps the pixel width constant.
					double fWidth = MultipleRangeControl.TransScreenToWorldLength_DX(Size.Width);
					m_WorldX1 = (m_OldWorldX1 + m_Woffset);
                    m_WorldX2 = (m_WorldX1 + fWidth);

					// Clamps the bar while keeping its width; for example, a width of 200 in
					// bounds 0..1000 dragged from 900 by +50 gives X2 = 1150, which becomes 1000,
					// and X1 = 950, which becomes 800, leaving the bar at 800..1000.
					m_WorldX2 = Math.Min(Math.Max(m_WorldX2, m_XMaxLeft+(fWidth)), m_XMaxRight);
					m_WorldX1 = Math.Min(Math.Max(m_WorldX1, m_XMaxLeft), m_XMaxRight-(fWidth));

					m_PixelX1 =  MultipleRangeControl.TransWorldToScreen_X(m_WorldX1);
					m_PixelX2 =  MultipleRangeControl.TransWorldToScreen_X(m_WorldX2);

					Location = new System.Drawing.Point((int)m_PixelX1,2);
					if(m_offset != 0)
						UpdateRanges(m_WorldX1, m_WorldX2, Index, ERangeBarAction.MOUSE_MOVE);

					Parent.Refresh();
				}
			}
			Invalidate();
		}
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);

			// Each captured part sends MOUSE_UP only if its world edge actually changed, then
			// clears the saved values and offsets for the next press.
			if (bCapturedLeft)
			{
				if(m_WorldX1 != m_OldWorldX1)
					UpdateRanges(m_WorldX1, m_WorldX2, Index, ERangeBarAction.MOUSE_UP);

				m_offset		= 0;
				m_Woffset		= 0;
				m_oldX1			= 0.0;
				m_OldWorldX1	= 0.0;
			}
			if (bCapturedRight)
			{
				if(m_WorldX2 != m_OldWorldX2)
					UpdateRanges(m_WorldX1, m_WorldX2, Index, ERangeBarAction.MOUSE_UP);

				m_oldX2			= 0.0;
				m_OldWorldX2	= 0.0;
				m_offset		= 0;
				m_Woffset		= 0;
			}
			if(bCapturedMiddle)
			{
				// A middle drag is reported only when both world edges changed.
				if(m_WorldX1 != m_OldWorldX1 &&
					m_WorldX2 != m_OldWorldX2)
					UpdateRanges(m_WorldX1, m_WorldX2, Index, ERangeBarAction.MOUSE_UP);

				m_oldX1 = m_oldX2	= 0.0;
				m_Woffset			= m_offset = 0;
				m_OldWorldX1 = m_OldWorldX2 = 0;
			}
			bCapturedLeft = bCapturedRight = bCapturedMiddle = false;
			Capture = false;
			Cursor = Cursors.Default;
			Invalidate();
		}
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel (e);

			// Each wheel notch moves the bar by the world length of 2 pixels, to the left for a
			// negative delta, using the same width-preserving clamp as the middle drag.
			double fOffsetX = MultipleRangeControl.TransScreenToWorldLength_DX(2);
			double fWidth= MultipleRangeControl.TransScreenToWorldLength_DX(Width);

			if(e.Delta < 0)
				fOffsetX *= (-1);

			m_WorldX1 += fOffsetX;
			m_WorldX2 = m_WorldX1 + fWidth;

			m_WorldX2 = Math.Min(Math.Max(m_WorldX2, m_XMaxLeft+fWidth), m_XMaxRight);
			m_WorldX1 = Math.Min(Math.Max(m_WorldX1, m_XMaxLeft), m_XMaxRight-(fWidth));

			m_PixelX1 =  MultipleRangeControl.TransWorldToScreen_X(m_WorldX1);
			m_PixelX2 =  MultipleRangeControl.TransWorldToScreen_X(m_WorldX2);

			Location = new System.Drawing.Point((int)m_PixelX1,2);
			UpdateRanges(m_WorldX1, m_WorldX2, Index, ERangeBarAction.MOUSE_WHEEL);
			
			this.Parent.Refresh();
			Invalidate();
		}
		#endregion // OnMouse

        #region ProcessCmdKey
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
			// Only messages with this code addressed to this control's own handle are handled
			// here; other messages, and Space, go to the base class.
			if(msg.Msg == 0x100 && Handle == msg.HWnd)
			{
				// A step is 1 pixel for the arrow keys and 10 pixels for PageUp and PageDown, both
				// converted to world units; Home and End jump to the left bound or to the position
				// where the right edge meets XMaxRight.
				double fOffsetX = MultipleRangeControl.TransScreenToWorldLength_DX(1.0);
				double fPGDXOffset = MultipleRangeControl.TransScreenToWorldLength_DX(10.0);
				double fWidth= MultipleRangeControl.TransScreenToWorldLength_DX(Width);

				if(keyData == Keys.Left || keyData == Keys.Down)
					m_WorldX1 -= fOffsetX;
				if(keyData == Keys.Right || keyData == Keys.Up)
					m_WorldX1 += fOffsetX;

				if(keyData == Keys.PageUp)
					m_WorldX1 -= fPGDXOffset;
				if(keyData == Keys.PageDown)
					m_WorldX1 += fPGDXOffset;

				if(keyData == Keys.Home)
					m_WorldX1 = m_XMaxLeft;
				if(keyData == Keys.End)
					m_WorldX1 = m_XMaxRight - fWidth;

				if(keyData == Keys.Space)
					return base.ProcessCmdKey(ref msg, keyData);

				// The right edge is rebuilt from the moved left edge, then both are clamped so the
				// width stays the same.
				m_WorldX2 = m_WorldX1 + fWidth;
				m_WorldX2 = Math.Min(Math.Max(m_WorldX2, m_XMaxLeft+fWidth), m_XMaxRight);
				m_WorldX1 = Math.Min(Math.Max(m_WorldX1, m_XMaxLeft), m_XMaxRight-(fWidth));

				m_PixelX1 =  MultipleRangeControl.TransWorldToScreen_X(m_WorldX1);
				m_PixelX2 =  MultipleRangeControl.TransWorldToScreen_X(m_WorldX2);

				Location = new System.Drawing.Point((int)m_PixelX1,2);

				UpdateRanges(m_WorldX1, m_WorldX2, Index, ERangeBarAction.KEY_DOWN);

				this.Parent.Refresh();
				// Returning true marks the key as handled, which includes any key other than Space
				// that was not matched above and so only re-sends the current range.
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion // ProcessCmdKey

        #region OnKeyUp
        protected override void OnKeyUp(KeyEventArgs e)
        {
			// Releasing an arrow key sends KEY_UP with the current values; the page, Home and End
			// keys send no release event.
			if(e.KeyCode == Keys.Down ||
				e.KeyCode == Keys.Right||
				e.KeyCode == Keys.Up||
				e.KeyCode == Keys.Left)
			{
				UpdateRanges(m_WorldX1, m_WorldX2, Index, ERangeBarAction.KEY_UP);
				Parent.Refresh();
			}

            base.OnKeyUp (e);
        }
	#endregion // OnKeyUp
        #endregion // Overridden Methods
        #endregion // Protected Methods

        #region Designer Methods
        /// <summary>
        /// Sets TabStop to false, but the constructor shown never calls this method.
        /// </summary>
        private void InitializeComponent()
		{
			this.TabStop = false;
        }
        #endregion // Designer Methods

        #region Events
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

			// Clearing hover and the cursor here undoes what OnMouseMove set.
			m_bMouseOver = false;
			Cursor = Cursors.Default;
			Invalidate();
        }
        #endregion // Events

        #region Properties

        public bool Sizable
        {
            get { return m_Sizable;}
            set { m_Sizable = value;}
        }

		public RALVONOMultipleRangeBar MultipleRangeControl
		{
			get { return m_MultipleRangeControl;}
				set { m_MultipleRangeControl = value;}
		}

        public double MinRange
        {
            get { return m_XMinRange;}
            set { m_XMinRange = value;}
        }

        /// <summary>
        /// The pixel and world setters only store the value; they neither move, resize nor repaint
        /// the control, and they raise no events.
        /// </summary>
        public double X1Pixel
        {
            get { return m_PixelX1;}
            set { m_PixelX1 = value;}
				
        }

        public double X2Pixel
        {
            get { return m_PixelX2;}
            set { m_PixelX2 = value;}
				
        }

        public double X1World
        {
            get { return m_WorldX1;}
            set { m_WorldX1 = value;}
				
        }

        public double X2World
        {
            get { return m_WorldX2;}
            set { m_WorldX2 = value;}
				
        }

        /// <summary>
        /// Bounds used by every clamp; setting them does not re-clamp the current edges.
        /// </summary>
        public double XMaxLeft
        {
            get { return m_XMaxLeft;}
            set { m_XMaxLeft = value;}
				
        }


        public double XMaxRight
        {
            get { return m_XMaxRight;}
            set { m_XMaxRight = value;}
				
        }

        public int Index
        {
            get 
			{ 
				return m_Index;
			}
            set
			{ 
				// Negative values are ignored, so once an index is assigned it cannot go back to
				// the initial -1.
				if(value >= 0) m_Index = value; 
			}
        }

        public bool Active
        {
            get 
			{ 
				return m_bIsActive;
			}
            set	
			{
				// Setting true raises EventControlActivated with Index on every set, even if the
				// bar was already active; both values trigger a repaint.
				m_bIsActive = value; 
				if(m_bIsActive)
				{
					SendActivateEvent(Index);
				}
				Invalidate();
			}
        }

        /// <summary>
        /// Sets or gets the current drawing mode of this control.
        /// This affects how the control is drawn and not its functionality.
        /// The default is eRangeBarDrawingMode.Smooth.
        /// </summary>
        public eRangeBarDrawingMode EnumDrawingMode
        {
            get { return m_eDrawingMode;}
            set
            {
                m_eDrawingMode = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Sets or gets the number of discrete segments this control should
        /// be divided into.  (This applies to eRangeBarDrawingMode.Discrete)
        /// </summary>
        public int StepsToDraw
        {
            get { return m_nStepsToDraw;}
            set
            {
                // Stores the value with no range check; Discrete painting divides by it, so 0
                // gives infinite or NaN segment widths.
                m_nStepsToDraw = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Gets or sets the event sending flag.
        /// </summary>
        public bool FireEvents
        {
            get { return m_bFireEvent;}
            set { m_bFireEvent = value;}
        }

        /// <summary>
        /// Gets or sets the context menu of the control.
        /// </summary>
        [Category("Behavior"),
        Description("Gets or sets the RALVONOContextMenu associated with the control."),
        DefaultValue("")]
        [Browsable(false)]
        public RALVONOContextMenu RALVONOContextMenu
        {
            get{ return m_ContextMenu;}
            set
            {
                m_ContextMenu = value;
            }
        }
		/// <summary>
		/// Hides the standard ContextMenu; it always returns null, and RALVONOContextMenu is used
		/// instead.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
		public new ContextMenu ContextMenu
		{
			// Always returns null, so the standard menu never appears; the right-click in
			// OnMouseDown uses RALVONOContextMenu instead.
			get{ return null;}
		}
        #endregion // Properties
    }
}
