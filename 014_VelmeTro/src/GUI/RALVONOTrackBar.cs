/*
 * Provides a trackbar control that paints its own groove, ticks, marks and pentagon-shaped thumb,
 * and keeps its own integer value in m_Value instead of the native trackbar's value. Mouse input
 * turns a pixel position into a value through GetValue, while keys and the wheel step the value
 * directly; each paint maps the value back to a pixel with GetPixelPos before drawing. The groove
 * rectangle rRange, the pixels-per-unit factor m_fStep and the thumb rectangle trackerRect are
 * shared state: resizing builds rRange, painting recomputes m_fStep and rebuilds trackerRect, and
 * mouse hit tests read the trackerRect left by the last paint. Input handlers call
 * SendScrollEvent, which raises Scroll and StartScroll and restarts a timer whose tick raises
 * EndScroll once the button is up. An optional observer can push values into the control.
 */
namespace VelmeTro.GUI
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
    using System.ComponentModel;   
      
    [System.Drawing.ToolboxBitmap(typeof(RALVONOTrackBar), "RALVONOTrackBar.bmp")]
    [System.ComponentModel.ToolboxItem(true)]
	public class RALVONOTrackBar : TrackBar
	{
		private const int WM_VSCROLL = 0x115;

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern int SendMessage(IntPtr hWnd, int wMsg, int wParam, ref int lParam );
		#region Fields
		protected Cursor m_CursorControl = System.Windows.Forms.Cursors.Default;
        protected int _value;
        protected int previousValue;
		/// <summary>
		/// Pixel coordinate of the thumb's centre along the groove; OnPaint recomputes it from
		/// m_Value on every paint.
		/// </summary>
		protected int trackerPos;
		/// <summary>
		/// Distance from the point the thumb was grabbed to the thumb's centre line; drag and
		/// release add it to the pointer coordinate so the thumb does not jump under the cursor.
		/// </summary>
		protected int offset;
		/// <summary>
		/// Bounds of the thumb as last drawn by DrawHTracker or DrawVTracker; empty until the first
		/// paint, so before that every click counts as a click outside the thumb.
		/// </summary>
		protected Rectangle trackerRect = Rectangle.Empty;
		protected int trackerWidth = 10;
		protected int trackerHeight = 10;
		protected bool m_bUseTransparentBkr = true;
		/// <summary>
		/// Groove rectangle, inset by trackerWidth at each end so a thumb centred on either end
		/// still fits in the control.
		/// </summary>
		protected Rectangle rRange;
		/// <summary>
		/// Upper limit for RangeHeight; larger requested heights are cut down to this.
		/// </summary>
		protected int m_nMaxRangeHeight = 12;
		/// <summary>
		/// Pixels per value unit, written by CalcStepSize; it stays 0 until a layout with a usable
		/// width or height and Maximum greater than Minimum has been seen.
		/// </summary>
		protected double m_fStep;
        protected bool m_bFill = false;
        protected bool m_bShowTicks = true;
        protected bool m_bMinMaxMark = false;
        protected bool m_bCentralMark = false;
        protected bool m_bMouseOver = false;        
        /// <summary>
        /// True only while a left-button drag that started on the thumb is in progress; it switches
        /// the thumb to its pressed look and holds off the EndScroll timer.
        /// </summary>
        protected bool m_bMouseDown = false;
        protected bool m_bUseInteger = true;
        protected bool m_bSizeable = false;
        private	IntPtr parentHandle =	System.IntPtr.Zero;
		private VelmeTro.General.DataTypes.HostType hostType = VelmeTro.General.DataTypes.HostType.ManagedHost;
		private VelmeTro.Pattern.Observer observer = null;
		private VelmeTro.Pattern.SubjectID valueID;

        /// <summary>
        /// Declared here, so these events belong to this control rather than the native trackbar
        /// and are raised only by SendScrollEvent, the Value setter and the scroll timer.
        /// </summary>
        public event System.EventHandler Scroll;
        public event System.EventHandler ValueChanged;
        public event System.EventHandler StartScroll;
        public event System.EventHandler EndScroll;
        protected Color cAgateGray;
        protected Color cWhite;
        protected Color cBlackBlue;
        protected Color cDustyGray;        
        protected Color cCoralRed;
        protected Color cRedBrown;

        protected Pen penWhite;
        protected Pen penGrey;
        protected Pen penBlack;
        protected Pen penGray;
        protected Pen penCoralRed;

        protected Brush brush;
        protected Brush brushDark;
        protected Brush brushGray;
        protected Brush brushRedBrown;

        protected Color m_FillColor;
        protected Color m_GradientFillColor_1;
        protected Color m_GradientFillColor_2;
        protected bool m_bUseGradientFillColor = false;
        /// <summary>
        /// Groove thickness in pixels, set through RangeHeight.
        /// </summary>
        protected int ff = 6;
        protected int m_RangeMin;
        protected int m_RangeMax;
		protected RALVONOContextMenu m_ContextMenu;
        protected System.Windows.Forms.Timer m_ScrollTimer;
        /// <summary>
        /// Set once StartScroll has been raised and cleared when EndScroll is raised, so each burst
        /// of scrolling produces a single start/end pair.
        /// </summary>
        protected bool m_bStartScroll;
        /// <summary>
        /// Backing store for Value and ValueWithoutEvent; the inherited TrackBar value is not
        /// touched by this class.
        /// </summary>
        private int m_Value;
		#endregion

		#region RALVONOTrackBar
		/// <summary>
		/// Setting Size last triggers OnResize, which builds rRange; Value = 0 raises no
		/// ValueChanged because m_Value already starts at 0 and the setter ignores equal values.
		/// </summary>
		public RALVONOTrackBar() 
		{
			ResizeRedraw = true;
            // UserPaint with AllPaintingInWmPaint makes OnPaint the only drawing path, and double
            // buffering keeps the full repaint on each mouse move from flickering.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer , true);
			SetStyle(ControlStyles.SupportsTransparentBackColor,true);
			
			InitializeComponent();
			AutoSize = false;

			parentHandle = System.IntPtr.Zero;
			hostType = VelmeTro.General.DataTypes.HostType.ManagedHost;
			observer = null;

			m_FillColor = new Color();
            m_GradientFillColor_1 = new Color() ;
            m_GradientFillColor_2 = new Color() ;
            TransparentBackround = true ;
            Value = 0 ;

			// The timer must exist before any input arrives, because every handler that calls
			// SendScrollEvent stops and restarts it.
			m_ScrollTimer= new Timer();
			m_ScrollTimer.Tick += new EventHandler(m_ScrollTimer_Tick);			
			this.Size = new Size(200,24);
		}
		#endregion RALVONOTrackBar


		#region Properties

		/// <summary>
		/// Setting the orientation only forwards to the base control and calls the virtual hook;
		/// rRange is rebuilt by the next resize, not here.
		/// </summary>
		[Category("Appearance"), Browsable(true)]
		public new Orientation Orientation 
		{
			get 
			{
				return base.Orientation;
			}
			set
			{
				base.Orientation = value;
				OnOrientationChanged();
			}
		}
		[BrowsableAttribute(true)]
		public Cursor CursorUser 
		{
			get 
			{
				return m_CursorControl;
			}
			set
			{
				m_CursorControl = value;
			}
		}
		[BrowsableAttribute(false)]
		public int TrackerWidth 
		{
			get 
			{
				return trackerWidth;
			}
			// Only repaints: rRange keeps its old inset until the next resize or RangeHeight
			// change, while CalcStepSize picks up the new width on the next paint.
			set
			{
				trackerWidth = value;
				this.Invalidate();
			}
		}
		[BrowsableAttribute(false)]
		public int TrackerHeight 
		{
			get 
			{
				return trackerHeight;
			}
			set
			{
				trackerHeight = value;
				this.Invalidate();
			}
		}
		/// <summary>
		/// Groove thickness; setting it rebuilds rRange the same way OnResize does, but regardless
		/// of IsSizeable.
		/// </summary>
		[Category("Special Properties"), BrowsableAttribute(true)]
		public int RangeHeight 
		{
			get 
			{ 
				return ff; 
			}
			set
			{
                // Example: setting 20 stores 12, so on a 24-pixel-high horizontal control the
                // groove top sits at (24 - 12) / 2 = 6.
                ff = Math.Min(value, m_nMaxRangeHeight);
                // Fix the size of the track bar
                if (Orientation == Orientation.Horizontal)
                {
                    // Pins the thickness across the orientation to 24 pixels; assigning Size
                    // raises a nested resize before this setter continues.
                    if (this.Size.Height != 24)
                    {
                        Size = new Size(Size.Width, 24);
                    }

                    rRange = new Rectangle( 
                                            trackerWidth / 2,  
                                            (int)((ClientRectangle.Height - ff) / 2f),        //- Used for centering
                                            ClientRectangle.Width - trackerWidth,
                                            ff
                                            );
                    // Inflate with a negative amount shrinks each end by trackerWidth / 2, so with
                    // Width 200 and trackerWidth 10 the groove goes from (5, 9, 190, 6) to (10, 9,
                    // 180, 6) and ends at Right = 190.
                    rRange.Inflate(-trackerWidth/2, 0);
                }
                else
                {
                    if (this.Size.Width != 24)
                    {
                        Size = new Size(24, Size.Height);
                    }

                    rRange = new Rectangle( 
                                            (int)((ClientRectangle.Width - ff) / 2f),        //- Used for centering
                                             trackerWidth / 2,  
                                            ff,
                                            ClientRectangle.Height - trackerWidth
                                            );
                    rRange.Inflate( 0, -trackerWidth/2);
                }
				// A control too small for the insets would give a zero or negative size, so the
				// groove collapses to an empty rectangle at the origin instead.
				if(rRange.Width <= 0 || rRange.Height <= 0)
				{
					rRange = new Rectangle( 0, 0, 0, 0 );
				}
				// Update after Invalidate paints right away rather than waiting for the message
				// loop.
				trackerPos = GetPixelPos(Value);
				this.Invalidate();
				this.Update();
			}
		}
		
		[Browsable(false)]
		public Rectangle RangeRect
		{
			get 
			{
				return rRange;
			}
					
		}

		[Browsable(true)]
        public bool TransparentBackround
		{
			get {return m_bUseTransparentBkr;}
			set 
			{
				m_bUseTransparentBkr = value;
				Invalidate();
			}
		}
        /// <summary>
        /// The setter only stores the position; OnPaint overwrites it from m_Value on the next
        /// paint, so writing it does not move the thumb.
        /// </summary>
        [Browsable(true)]
		public int TrackerPos
		{
            get { return trackerPos; }
            set 
			{
				trackerPos = value;
                
			}
		}
        [DefaultValue(false)]
        [Description ("Show min and max marks of value range ")]
        [Category("Special Properties"), BrowsableAttribute(true)]
        public bool MinMaxMark
        {
            get { return m_bMinMaxMark;}
            set 
            { 
                m_bMinMaxMark = value ;
                Invalidate();
            }
        }
        [DefaultValue(false)]
        [Browsable(true), Description ("Show center point tick mark ")]
        [Category("Special Properties")]
        public bool CenterMark
        {
            get {return m_bCentralMark; }
            set 
            { 
                m_bCentralMark = value ;
                Invalidate();
            }
        }
        [DefaultValue(true)]
        [Browsable(true), Description ("Show tick marks ")]
        [Category("Special Properties")]
        public bool ShowTicks
        {
            get { return m_bShowTicks ;}
            set 
            { 
                m_bShowTicks = value ;
                Invalidate();
            }
        }
        [DefaultValue(false)]
        [Category("Special Properties"), BrowsableAttribute(true), Description ("Marks the slided range of the control ")]
        public bool ColorFiller
        {
            get {return m_bFill ;}
            set
            {
                m_bFill = value;
                Invalidate();
            }
        }
        [DefaultValue(false)]
        [Description ("Gradient coloring of the trackbar-Choose color 1")]
        [Category("Special Properties"), BrowsableAttribute(true)]
        public Color GradientFillColor_1
        {
            get {return m_GradientFillColor_1 ;}
            set
            {
                m_GradientFillColor_1 = value;
                Invalidate();
            }
        }
        [DefaultValue(false)]
        [Category("Special Properties"), BrowsableAttribute(true), Description ("Gradient coloring of the trackbar-Choose color 2")]
        public Color GradientFillColor_2
        {
            get {return m_GradientFillColor_2 ;}
            set
            {
               m_GradientFillColor_2 = value;
                Invalidate();
            }
        }
        [DefaultValue(false)]
        [Category("Special Properties"), BrowsableAttribute(true), Description ("Gradient coloring of the trackbar")]
        public bool UseGradientFillColoring
        {
            get {return m_bUseGradientFillColor ;}
            set
            {
                m_bUseGradientFillColor = value;
                Invalidate();
            }
        }
        [DefaultValue(false)]
        [Category("Special Properties"), BrowsableAttribute(true), Description ("Standard coloring of the trackbar in fill mode")]
        public Color FillColor
        {
            get {return m_FillColor;}
            set
            {
                m_FillColor = value;
                Invalidate();
            }
        }
        
		[BrowsableAttribute(false)]
		[DefaultValue("")]
		[Category("Behavior"), Description("Gets or sets the RALVONOContextMenu associated with the control.")]
		public RALVONOContextMenu RALVONOContextMenu 
		{
			get {return m_ContextMenu;}
			set 
			{
				m_ContextMenu = value;
			}
		}

		/// <summary>
		/// A value above Maximum is ignored without error, so widening the range upward requires
		/// setting Maximum first; m_Value is not clamped to the new range.
		/// </summary>
		[Category("Behavior"), Description(" Sets the Minimum value of range."), BrowsableAttribute(true), DefaultValue("0")]
		public new int Minimum
		{
			set
			{
				if (value <= Maximum)
				{
					base.Minimum=value;
					CalcStepSize();
					this.Invalidate();
				}
			}
			get{ return base.Minimum; }
		}

		/// <summary>
		/// A value below Minimum is ignored without error, so lowering the range requires setting
		/// Minimum first; m_Value is not clamped to the new range.
		/// </summary>
		[Category("Behavior"), Description(" Sets the Maximum value of range."), BrowsableAttribute(true), DefaultValue("10")]
		public new int Maximum
		{
			set
			{
				if (value >= Minimum)
				{
					base.Maximum=value;
					CalcStepSize();
					this.Invalidate();
				}
			}

			get{ return base.Maximum; }
		}

		
		/// <summary>
		/// The setter does not clamp; the handlers in this class clamp before assigning, and a
		/// value outside the range only shows the thumb pinned to the groove end.
		/// </summary>
		public new int Value
		{
            get { return m_Value; }
			set 
			{ 
				if(value!=m_Value)
				{
					m_Value=value;
					this.Invalidate();
					// Repaints synchronously before ValueChanged is raised, so handlers run after
					// the new thumb position is already on screen.
					this.Update();
					if(ValueChanged != null)
					{
						ValueChanged(this, new EventArgs());
					}
				}
			}
		}

		[Category("Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new ContextMenu ContextMenu
		{
			get 
			{
				// Always returns null so that the standard menu never appears. Right-click uses
				// RALVONOContextMenu instead, shown in OnMouseUp.
				return (ContextMenu)null;
			}
		}

		[Category("RALVONO Options"), Browsable(true)]
		[Description("Specifies which type of host the parent window is.")]
		[DefaultValue(VelmeTro.General.DataTypes.HostType.ManagedHost)]
		public VelmeTro.General.DataTypes.HostType  HostType 
		{
			get {return hostType;} 
			set {hostType = value;}
			
		}

        [Category("Behaviour"), Browsable(false)]
        public bool IsSizeable
        {
            get { return m_bSizeable; }
            set { m_bSizeable = value; }
        }

        /// <summary>
        /// Same as Value but never raises ValueChanged, for callers that push values in and must
        /// not trigger their own change handlers.
        /// </summary>
        public int ValueWithoutEvent // Added for no event raising
        {
            // Get current value
            get { return m_Value; }
            set
            {
                // Set new value
                if (value != m_Value)
                {
                    m_Value = value;
                    this.Invalidate();
                    this.Update();
                }

            }
        }

		#endregion


		#region Overridden Events
		protected override void OnCreateControl()
		{
			base.OnCreateControl ();
		}

		// the painting of the  control
		protected override void OnPaint(PaintEventArgs e)
		{
			// Colours come from a converter built from Enabled, so a disabled control is drawn in
			// its disabled palette; pens and brushes are rebuilt on every paint from these
			// colours.
			VelmeTro.General.RALVONOColor colorConvert = new VelmeTro.General.RALVONOColor(this.Enabled);
            Graphics  g = e.Graphics;
			Rectangle cliprect = this.ClientRectangle;
			cAgateGray   = colorConvert.GetAgateGray();
			cWhite       = colorConvert.GetWhite();
			cBlackBlue   = colorConvert.GetBlackBlue();
			cDustyGray   = colorConvert.GetDustyGray();
			cCoralRed    = VelmeTro.General.RALVONOColor.CoralRed;
			cRedBrown    = VelmeTro.General.RALVONOColor.RedBrown;
           
			brush        = new SolidBrush(BackColor);
			brushDark    = new SolidBrush(cBlackBlue);
            penWhite     = new Pen(cWhite );
            penGrey      = new Pen(cAgateGray);
            penBlack     = new Pen(cBlackBlue);
            penGray      = new Pen(cDustyGray);
            penCoralRed  = new Pen(cCoralRed);

            brushGray    = new SolidBrush(cDustyGray);
            brushRedBrown= new SolidBrush(cRedBrown);

            // The whole client area is cleared with BackColor first, so every paint is a complete
            // redraw from scratch.
            g.FillRectangle(brush, ClientRectangle);

			// Clamping to rRange keeps the thumb on the groove even when m_Value lies outside
			// Minimum..Maximum.
			trackerPos = GetPixelPos(m_Value);

			if (Orientation == Orientation.Horizontal)
            {
				trackerPos = Math.Min(trackerPos,rRange.Right);
				trackerPos = Math.Max(trackerPos,rRange.Left);
			
				DrawHorizontal(g);
			}
			else
			{
				trackerPos = Math.Max(trackerPos,rRange.Top);
				trackerPos = Math.Min(trackerPos,rRange.Bottom);

				DrawVertical(g);
			}

			// The base call runs after the custom drawing, so Paint subscribers draw on top of the
			// control.
			base.OnPaint (e);
		}

		// a mousedown inside the control
		// all other buttons are ignored
		// is performed mouse button is pressed inside or outside the tracker
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Hit testing uses trackerRect from the last paint; a click off the thumb jumps the
            // value to the clicked spot, while a click on the thumb starts a drag.
            base.OnMouseDown(e);

			// only left button used, other buttons we don't like
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

			// case: left button pressed outside slider
			// tracker jumps to position where mouse was pressed.
            if (!trackerRect.Contains(new Point(e.X, e.Y)))
            {
                if (Orientation == Orientation.Horizontal)
                {
                    Value = (int)GetValue(e.X); // set position of mouse
                    trackerPos = GetPixelPos(Value); // set tracker to mouse pressed
                }
                else
                {
                    Value = (int)GetValue(e.Y); // set position of mouse
                    trackerPos = GetPixelPos(Value); // set tracker to mouse pressed
                }

                // A jump has no grab point to preserve, so the offset is cleared and no drag state
                // is set.
                offset = 0;
                // release the mouse capture
                Capture = false;
            }
			// case: left button pressed on slider
			else
			{
                m_bMouseDown = true;
                // calculate offset between mouse pressed and the center line of the tracker
                if (Orientation == Orientation.Horizontal)
                {
					// The thumb's left edge is pos - trackerWidth / 2, so this is the thumb's
					// centre. Example: pos 100, trackerWidth 10, click at x 97 gives offset 3, and
					// a later drag to x 120 reads the value at pixel 123.
					int trackerCenter = trackerRect.Left + (trackerWidth / 2);
                    offset = (trackerCenter - e.X);
                }
                else
                {
					int trackerCenter = trackerRect.Top + (trackerWidth / 2);
                    offset = (trackerCenter - e.Y);
                }
			}

            Invalidate();
		}
		
        // used for tracker highlight
        // is called if the mouse is moving over the control
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
			
			// The hover flag is cleared first and set again only if the pointer is over the thumb
			// while no drag is active.
			m_bMouseOver = false;
			
            bool bNeedRepaint = false;

            // only do the following code if mouse button is not pressed
            if(!m_bMouseDown) 
            {
                // highlight tracker if mouse is over tracker
                if (trackerRect.Contains(new Point(e.X, e.Y)))
                {
                    m_bMouseOver = true;
                    bNeedRepaint = true;
                }
                else
                {
                    m_bMouseOver = false;
                   
					// always repaint to remove button artifacts
                        bNeedRepaint = true;
                }
            }

			// mouse is not captured and left button is not pressed
			if (Capture == false && e.Button != MouseButtons.Left)
			{
				bNeedRepaint = true;
			}

            // if the window button 1 is pressed then the slider will be moved
            // all movements of the mouse wil be transformated into real value changes
            // the end position of the tracker is corrected by the offset calculated
			// when slider is moved the mouse on no more must be inside the slider.

            if (m_bMouseDown  && e.Button == MouseButtons.Left)
            {
				Rectangle rect = ClientRectangle;

                if (Orientation == Orientation.Horizontal)
                {
					// Once the pointer passes either end of the groove the grab offset is dropped,
					// so the value lands exactly on Minimum or Maximum rather than one offset
					// short of it.
					if(e.X <= rRange.Left)
					{
						offset = 0;
					}
					if(e.X >= rRange.Right)
					{
						offset = 0;
					}

                    // GetValue clamps and rounds, and GetPixelPos snaps trackerPos to the pixel of
                    // that whole value, so the thumb moves in steps of m_fStep pixels.
                    Value = (int)GetValue(e.X + offset);
                    trackerPos = GetPixelPos(Value);
                }
                else
                {
					if(e.Y <= rRange.Top)
					{
						offset =0;
					}
					if(e.Y >= rRange.Bottom)
					{
						offset = 0;
					}
					Value = (int)GetValue(e.Y + offset);
                    trackerPos = GetPixelPos(Value);
                }
                bNeedRepaint = true;
            }
            
            // invalidate if necessary
            if (bNeedRepaint)
            {
                Invalidate();
				Update();

				SendScrollEvent();	
			}
        }
		
        // when mouse button one is released then the mouse button will be unchecked
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Right-button release shows the custom menu and returns before any value handling;
            // with no menu assigned it falls through and the left-button check ignores it.
            base.OnMouseUp(e);

            // show the context menu on right button release
			if(e.Button == MouseButtons.Right && m_ContextMenu != null)
			{
				m_ContextMenu.Show(this, new Point(e.X,e.Y));
				return;
			}

            // only react on left button release
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            // The release position is applied once more with the same end snapping as a drag, so
            // even after a jump click the value ends where the button was released.
            if(Orientation == Orientation.Horizontal)
			{
				if(e.X <= rRange.Left)
				{
					offset = 0;
				}
				if(e.X >= rRange.Right)
				{
					offset = 0;
				}

				Value = (int)GetValue(e.X + offset);
				trackerPos = GetPixelPos(Value);
			}
			else
			{
				if(e.Y <= rRange.Top)
				{
					offset = 0;
				}
				if(e.Y >= rRange.Bottom)
				{
					offset = 0;
				}
				Value = (int)GetValue(e.Y + offset);
				trackerPos = GetPixelPos(Value);
			}
            
			// Clearing the drag flag lets the next scroll timer tick stop the timer and raise
			// EndScroll.
			if(m_bMouseDown)
			{
				m_bMouseDown=false;
			}
			Capture = false;

			Invalidate();
        }
		
        /// <summary>
        /// KeyData includes modifier keys, so a key pressed with Shift, Ctrl or Alt matches none of
        /// these cases.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            bool bUse = false;
            int value = Value;

            // Example: with Value 10, Maximum 10 and SmallChange 1, Right gives 11, which is
            // clamped back to 10, so Value stays the same and ValueChanged is not raised.
            if (e.KeyData == Keys.Left || e.KeyData == Keys.Down)
            {
                value = value - this.SmallChange;
                bUse = true;
            }
            if (e.KeyData == Keys.Right || e.KeyData == Keys.Up)
            {
                value = value + this.SmallChange;
                bUse = true;
            }
            // PageUp lowers the value and PageDown raises it, the reverse of Up and Down.
            if (e.KeyData == Keys.PageUp)
            {
                value = value - this.LargeChange;
                bUse = true;
            }
            if (e.KeyData == Keys.PageDown)
            {
                value = value + this.LargeChange;
                bUse = true;
            }
            if (e.KeyData == Keys.Home)
            {
                value = Minimum;
                bUse = true;
            }
            if (e.KeyData == Keys.End)
            {
                value = Maximum;
                bUse = true;
            }

            if (bUse)
            {
                value = Math.Max(Minimum, value);
                value = Math.Min(Maximum, value);
                Value = value; // <- this will update the value and redraw the control
            }

            // Runs for every key, handled or not, so any key press repaints and raises Scroll.
            Invalidate();

			SendScrollEvent();
		}
		#endregion

		protected override void OnScroll(EventArgs e)
		{
			base.OnScroll (e);
		}

        /// <summary>
        /// Each wheel event moves the value by exactly one unit whatever the size of Delta; turning
        /// the wheel away from the user lowers the value.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            
            int nVal = Value;
            if (e.Delta > 0)
            {
                nVal--;
            }
            else
            {
                nVal++;
            }

            nVal = Math.Max(nVal, Minimum);
            nVal = Math.Min(nVal, Maximum);
            Value = nVal;

            Invalidate();
            Update();
			SendScrollEvent();
		}

		// calculation of range values if size changes
		protected override void OnResize(EventArgs e)
		{
			// With IsSizeable set, rRange is not recomputed here and keeps its last layout, which
			// only the RangeHeight setter can change.
			if(IsSizeable == false)
			{
				if(this.Orientation == Orientation.Horizontal)
				{
					// Assigning Size re-enters OnResize before this call goes on, and the nested
					// call already sees the fixed 24-pixel thickness.
					if (this.Size.Height != 24)
					{
						Size = new Size(this.Size.Width, 24);
					}

					rRange = new Rectangle( 
						trackerWidth / 2,  
						(int)((ClientRectangle.Height - ff) / 2f),        //- Used for centering
						ClientRectangle.Width - trackerWidth,
						ff
						);
					rRange.Inflate(-trackerWidth/2, 0);
				}
				else
				{
					if (this.Size.Width != 24)
					{
						Size = new Size(24, this.Size.Height);
					}

					rRange = new Rectangle( 
						(int)((ClientRectangle.Width - ff) / 2f),        //- Used for centering
						trackerWidth / 2,  
						ff,
						ClientRectangle.Height - trackerWidth
						);
					rRange.Inflate( 0, -trackerWidth/2);
				}
				if(rRange.Width <= 0 || rRange.Height <= 0)
				{
					rRange = new Rectangle( 0, 0, 0, 0 );
				}
				// Keeps trackerPos in step with the new groove; the next paint recomputes it
				// anyway.
				trackerPos = GetPixelPos(Value);
			}
			base.OnResize(e);
		}

		#region helper functions
		/// <summary>
		/// The order sets the stacking: groove, ticks, filler, centre mark, end marks, then the
		/// thumb last so it covers all of them.
		/// </summary>
		protected virtual void DrawHorizontal (  Graphics g )
		{
			CalcStepSize();
			if(Focused)
				DrawFocusRect(g, cCoralRed );

			DrawRangeRect( g, brushGray, penBlack);
			DrawHorizontalTicks( g, penBlack );
            DrawFiller(g, trackerPos);
            DrawCenterMark(g, cBlackBlue);
            DrawMinMaxMarks(g, brushDark);
            DrawHTracker(g, trackerPos);

		}
		
		// this function makes all drawing actions for vertical orientation
		protected virtual void DrawVertical ( Graphics g )
		{
			CalcStepSize();
			if(Focused)
				DrawFocusRect(g, cCoralRed );
	        
			DrawRangeRect( g, brushGray, penBlack);
			DrawVerticalTicks( g, penBlack );
            DrawFiller(g, trackerPos);
            DrawCenterMark(g, cBlackBlue);
            DrawMinMaxMarks(g, brushDark);
			DrawVTracker(g , trackerPos);
		}

        /// <summary>
        /// Horizontal marks are small right-angled triangles just above the groove's ends, drawn
        /// with the passed brush; the vertical branch uses a fixed BlackBlue brush instead of the
        /// parameter.
        /// </summary>
        protected virtual void DrawMinMaxMarks(Graphics g, Brush brush)
        {
            if (!MinMaxMark) return;
            int MM; Point p1, p2, p3; Point[] triAngle;
            if (Orientation == Orientation.Horizontal)
            {
                MM = rRange.Left - 1;
                p1 = new Point(MM , rRange.Top-1);
                p2 = new Point(MM + 4, rRange.Top - 1);
                p3 = new Point(MM + 4, rRange.Top - 5);
                triAngle = new Point[] { p1, p2, p3 };
                g.FillPolygon(brush, triAngle);

                MM = rRange.Right;
                p1 = new Point(MM , rRange.Top - 1);
                p2 = new Point(MM , rRange.Top - 8);
                p3 = new Point(MM - 7, rRange.Top - 1);
                triAngle = new Point[] { p1, p2, p3 };
                g.FillPolygon(brush, triAngle);
            }
            else
            {
                MM = rRange.Bottom + 1;
                p1 = new Point(rRange.Left - 1, MM );
                p2 = new Point(rRange.Left - 4, MM - 3);
                p3 = new Point(rRange.Left - 1, MM - 3 );
                triAngle = new Point[] { p1, p2, p3 };
                g.FillPolygon(new SolidBrush(VelmeTro.General.RALVONOColor.BlackBlue), triAngle);

                MM = rRange.Top;
                p1 = new Point(rRange.Left - 1, MM);
                p2 = new Point(rRange.Left - 6, MM);
                p3 = new Point(rRange.Left - 1, MM + 5);
                triAngle = new Point[] { p1, p2, p3 };
                g.FillPolygon(new SolidBrush(VelmeTro.General.RALVONOColor.BlackBlue), triAngle);
            }
        }

        /// <summary>
        /// Horizontal: a triangle 8 pixels wide and 4 high pointing down at the groove's midpoint,
        /// e.g. Left 10 and Width 180 put the tip at x 100. Vertical: the same shape to the left of
        /// the groove, pointing right.
        /// </summary>
        protected virtual void DrawCenterMark(Graphics g, Color color)
        {
            // Mid point line
            if (!CenterMark) return;

            int MidLine; Point p1, p2, p3; Point[] triAngle;
            if (Orientation == Orientation.Horizontal)
            {
                MidLine = rRange.Left + rRange.Width / 2;
                p1 = new Point(MidLine, rRange.Top);
                p2 = new Point(MidLine - 4, rRange.Top - 4);
                p3 = new Point(MidLine + 4, rRange.Top - 4);
                triAngle = new Point[] { p1, p2, p3 };
                g.FillPolygon(new SolidBrush(color), triAngle, FillMode.Alternate);
            }
            else
            {
                MidLine = rRange.Bottom - rRange.Height / 2;
                p1 = new Point(rRange.Left, MidLine);
                p2 = new Point(rRange.Left - 4, MidLine + 4);
                p3 = new Point(rRange.Left - 4, MidLine - 4);
                triAngle = new Point[] { p1, p2, p3 };
                g.FillPolygon(new SolidBrush(color), triAngle);
            }
        }

        /// <summary>
        /// Horizontal filling runs from the groove's left edge to the thumb; vertical filling runs
        /// from the thumb down to the bottom, the low-value end.
        /// </summary>
        protected virtual void DrawFiller(Graphics g, int pos)
        {
            if (!ColorFiller) return;
            if (Orientation == Orientation.Horizontal)
            {
                if (pos >= rRange.Left)
                {
                    // Offsets of one pixel keep the fill inside the groove outline. Example: Left
                    // 10 and pos 100 give a fill starting at x 11 with width 89.
                    Rectangle rFiller = new Rectangle(rRange.Left+1, rRange.Y+1, pos-(rRange.Left+1), rRange.Height-2);
                    if (m_bUseGradientFillColor)
                    {
                        // In gradient mode the rectangle is replaced by the whole groove interior,
                        // so the gradient ignores the thumb position.
                        rFiller = new Rectangle(rRange.Left+1, rRange.Y+1, rRange.Width-1, rRange.Height-1);
                        // LinearGradientBrush rejects an empty rectangle, so the gradient is only
                        // built when there is width to fill.
                        if (rFiller.Width > 0)
                        {
                            LinearGradientBrush lBrush = new LinearGradientBrush(rFiller, GradientFillColor_1, GradientFillColor_2, LinearGradientMode.Horizontal);
                            g.FillRectangle(new SolidBrush(GradientFillColor_1), rFiller);
                            g.FillRectangle(lBrush, rFiller);
                        }
                    }
                    else g.FillRectangle(new SolidBrush(m_FillColor), rFiller);
                }
            }
            else
            {
                if (pos <= rRange.Bottom)
                {
                    Rectangle rFillerV = new Rectangle(rRange.Left+1, pos, rRange.Width-1, rRange.Bottom - pos);
                    if (m_bUseGradientFillColor)
                    {
                        rFillerV = new Rectangle(rRange.Left+1, rRange.Y+1, rRange.Width-1, rRange.Height-1);
                        if (rFillerV.Height > 0)
                        {
                            LinearGradientBrush lBrushV = new LinearGradientBrush(rFillerV, GradientFillColor_1, GradientFillColor_2, LinearGradientMode.Vertical);                           
                            g.FillRectangle(lBrushV, rFillerV);
                        }
                    }
                    else g.FillRectangle(new SolidBrush(m_FillColor), rFillerV);
                }
            }
        }

		// this function draws the ticks below the range vor the horizontal orientation
		protected virtual void DrawHorizontalTicks ( Graphics g, Pen pen )
		{
            // calculate the distance of ticks
            double fStepSize = m_fStep * TickFrequency;
            // calculate the amount of ticks for the current step size
            double fAmount = rRange.Width / fStepSize;
			// Tick spacing is m_fStep * TickFrequency pixels; rounding the count to one decimal
			// keeps a last tick that falls a fraction short of the end. Example: Width 180 with
			// spacing 18.02 gives 9.989, rounded to 10.0, so 11 ticks.
			fAmount = Math.Round(fAmount,  1 );
			int fLoop = (int)(fAmount + 1);
			
            if (ShowTicks)
            {
				for (int i = 0; i < fLoop; i++)
                {
					//OffsetTicks
					int nPos = (int)(rRange.Left  + i * fStepSize );
					// Pins a tick that rounding pushed past the end onto the right edge, e.g. 10 +
					// 10 * 18.02 = 190.2 truncates to 190.
					nPos = Math.Min(nPos, rRange.Right);
				
                    // draw tick
					g.DrawLine( pen, nPos, rRange.Top, nPos, rRange.Top - 2);
 				}
			}
		}
		
		// this function draws the ticks left to the range vor the vertical orientation
		protected virtual void DrawVerticalTicks ( Graphics g, Pen pen )
		{
			// draw vertical ticks if needed
			if(!ShowTicks)
				return;

			Pen linepen = new Pen(VelmeTro.General.RALVONOColor.BlackBlue, 1);
			
			// calculate the distance of ticks
			double fStepSize = m_fStep * TickFrequency;
			// calculate the amount of ticks for the current step size
			double fAmount = rRange.Height / fStepSize;
			// Same count rule as the horizontal ticks, but measured up from the bottom of the
			// groove.
			fAmount = Math.Round(fAmount,  1);
			int fLoop = (int)(fAmount + 1);
            

			for ( int i = 0 ; i < fLoop; i++ ) 
			{
				//OffsetTicks
				int nPos = (int)(rRange.Bottom  - i * fStepSize);
				// keep the ticks inside the range
				nPos = Math.Min(Math.Max(nPos, rRange.Top), rRange.Bottom); 
				
				// draw tick

				g.DrawLine(pen, rRange.Left, nPos, rRange.Left-2, nPos);
			}
		}

        /// <summary>
        /// Horizontal focus outlines the whole control; vertical focus outlines the groove grown by
        /// 8 pixels on each side across it and 4 along it.
        /// </summary>
        protected virtual void DrawFocusRect(Graphics g, Color color)
        {
            Rectangle rFocus;

            if (Orientation == Orientation.Horizontal)
            {
                rFocus = new Rectangle(0, 0, Width - 1, Height - 1);
                VelmeTro.Drawing.Draw.RoundedRectangle(g, color, rFocus, new Size(3, 3));
            }
            else
            {
                rFocus = new Rectangle(rRange.X, rRange.Y, rRange.Width, rRange.Height);
                rFocus.Inflate(4 * 2, 2 * 2);
                VelmeTro.Drawing.Draw.RoundedRectangle(g, color, rFocus, new Size(3, 3));
            }
        }
        
        protected virtual void DrawRangeRect(Graphics g, Brush brush, Pen pen)
		{
            // draw range
			g.FillRectangle( brush, rRange );
            // GDI+ DrawRectangle strokes one pixel beyond the width and height it is given, so the
            // outline sits on the fill's right and bottom edges.
            g.DrawRectangle( pen, rRange.X , rRange.Y , rRange.Width, rRange.Height );
		}

        // draw the tracker
        // the tracker is a polygon and will be drawn depending on the current position
        protected virtual void DrawHTracker(Graphics g, int pos)
        {
            //adjust tracker size
            int tLeft = pos - trackerWidth / 2;
            // Example: pos 100, trackerWidth 10, trackerHeight 10 and groove top 9 give the
            // rectangle (95, 9, 10, 10) and a pentagon pointing up with its tip at (100, 9) and
            // its base from (95, 19) to (105, 19).
            trackerRect = new Rectangle(tLeft, rRange.Top, trackerWidth, trackerHeight);

            Point p1, p2, p3, p4, p5;
            // first point
            p1 = new System.Drawing.Point(trackerRect.Left, trackerRect.Bottom);

            // second point
            p2 = new System.Drawing.Point(trackerRect.Left, trackerRect.Bottom - trackerRect.Height / 2);

            // third point
            p3 = new System.Drawing.Point(tLeft + trackerRect.Width / 2, trackerRect.Top);

            // fourth point
            p4 = new System.Drawing.Point(trackerRect.Right, trackerRect.Bottom - trackerRect.Height / 2);

            // fith point
            p5 = new System.Drawing.Point(trackerRect.Right, trackerRect.Bottom);

            // Create array of own draw points
            Point[] polygone = { p1, p2, p3, p4, p5, p1 };

            //Shadow Of The tracker
            GraphicsPath shadowPath = new GraphicsPath();
            // The shadow is rendered before the thumb so the thumb body covers all but the offset
            // part of it.
            shadowPath.AddPolygon(polygone);
            VelmeTro.Drawing.Shadow trackerShadow = new VelmeTro.Drawing.Shadow(shadowPath, VelmeTro.Drawing.Shadow.ShadowStyle.BottomRight);
            trackerShadow.Enabled = Enabled;
            trackerShadow.Render(g);
            // Point is a value type, so these nudges move only the grey bevel lines drawn below;
            // the polygon array keeps the unshifted corners.
            p2.X += 1;
            p3.Y += 1;
            p4.X -= 1;
    
            g.SmoothingMode = SmoothingMode.None;

            penWhite.Width = 1;
            g.FillPolygon(brushDark, polygone);
            g.DrawPolygon(penWhite, polygone);
		
            // Hover and pressed states redraw the body in red-brown over the dark fill; the
            // pressed pass also covers the grey bevel and adds white ones.
            if (m_bMouseOver)
            {
                g.FillPolygon(brushRedBrown, polygone);
                g.DrawPolygon(penWhite, polygone);
            }

            g.DrawLine(penGrey, p2, p3);
            g.DrawLine(penGrey, p4, p3);

            if (m_bMouseDown)
            {
                g.FillPolygon(brushRedBrown, polygone);
                g.DrawPolygon(penWhite, polygone);
                p1.Y -= 1;
                p5.Y -= 1;
                g.DrawLine(penWhite, p1, p5);
                g.DrawLine(penWhite, p2, p3);
                g.DrawLine(penWhite, p4, p3);
            }
            
          }

        // draw the tracker
        // the tracker is a polygon and will be drawn depending on the current position
        protected virtual void DrawVTracker(Graphics g, int pos)
        {
            //adjust tracker size
            int tTop = pos - trackerWidth / 2;
            // The vertical thumb is a pentagon pointing left, its tip at the groove's left edge
            // and the thumb's centre; trackerHeight sets how far the point reaches across and
            // trackerWidth sets its length along the groove.
            trackerRect = new Rectangle(rRange.Left + 1, tTop, trackerWidth, trackerHeight);

            Point p1, p2, p3, p4, p5;
            // first point
            p1 = new System.Drawing.Point(trackerRect.Right, trackerRect.Top);

            // second point
            p2 = new System.Drawing.Point(trackerRect.Right - trackerRect.Height / 2, trackerRect.Top);

            // third point
            p3 = new System.Drawing.Point(trackerRect.Left, pos);

            // fourth point
            p4 = new System.Drawing.Point(trackerRect.Right - trackerRect.Height / 2, trackerRect.Bottom);

            // fith point
            p5 = new System.Drawing.Point(trackerRect.Right, trackerRect.Bottom);

            // Create array of own draw points
            Point[] polygone = { p1, p2, p3, p4, p5, p1 };

            //Shadow Of The tracker
            GraphicsPath shadowPath = new GraphicsPath();
            shadowPath.AddPolygon(polygone);
            VelmeTro.Drawing.Shadow trackerShadow = new VelmeTro.Drawing.Shadow(shadowPath, VelmeTro.Drawing.Shadow.ShadowStyle.BottomRight);
            trackerShadow.Enabled = Enabled;
            trackerShadow.Render(g);

            g.SmoothingMode = SmoothingMode.None;

            // As in the horizontal thumb, these copies only shift the bevel lines and leave the
            // polygon unchanged.
            p2.Y += 1;
            p3.X += 1;
            p4.Y -= 1;

            g.FillPolygon(brushDark, polygone);
            g.DrawPolygon(penWhite, polygone);
		
            if (m_bMouseOver)
            {
                g.FillPolygon(brushRedBrown, polygone);
                g.DrawPolygon(penWhite, polygone);
            }

            g.DrawLine(penGrey, p2, p3);
            g.DrawLine(penGrey, p4, p3);

            if (m_bMouseDown)
            {
                g.FillPolygon(brushRedBrown, polygone);
                g.DrawPolygon(penWhite, polygone);
                p1.X -= 1;
                p5.X -= 1;
                g.DrawLine(penWhite, p1, p5);
                g.DrawLine(penWhite, p2, p3);
                g.DrawLine(penWhite, p4, p3);
            }

        }
		
        // all events to ur program are called
        // tasks to do if scrolling starts and ends
        // scroll start -> start timer, the timer will be end after 1000 milliseconds
        //                 if a mouse mouse or a resize on the window occures in this 
        //                 period the timer will start again.
        // end -> 1000 milliseconds after the last action a scroll end event will be
        //        fired
        protected void SendScrollEvent()
		{
            // Raised on every call, so subscribers see each step of a drag, key press or wheel
            // turn.
            if (Scroll != null)
            {
                Scroll(this, new EventArgs());
            }

            // Only when StartScroll has a subscriber is the flag set and the interval set to one
            // second; without one, the timer runs at the default 100 milliseconds and EndScroll
            // still fires on its ticks.
            if (m_bStartScroll == false && StartScroll != null)
            {
                StartScroll(this, new EventArgs());
                this.m_bStartScroll = true;
                m_ScrollTimer.Interval = 1000;
            }
           
          // Restarting on each call pushes the tick back, so EndScroll is raised one interval
          // after the last scroll action rather than after the first.
          m_ScrollTimer.Stop();
          m_ScrollTimer.Start();
		}
		
        /// <summary>
        /// Hook for derived controls; it runs after the base orientation has changed.
        /// </summary>
        protected virtual void OnOrientationChanged()
        {
        }

        // this calculation does the mapping between pixels an the real value
        // example: if the range is 0 - 100 and the pixel area is 20 pixels width
        // then the step size would be 5.
		protected virtual void CalcStepSize()
		{
			// Example: client width 200, trackerWidth 10 and range 0..10 give (200 - 20) / 10 = 18
			// pixels per unit, which matches the 180-pixel groove built by OnResize.
			try
            {
				if (Orientation == Orientation.Horizontal)
				{
					if ( Maximum > Minimum )
					{
						if (ClientRectangle.Width > 0)
						{
							// When the range is empty or the control has no size, m_fStep keeps
							// its earlier value instead of being set to 0 or infinity.
							m_fStep = 
								((double)ClientRectangle.Width - ((double)trackerWidth*2)) / (Maximum-Minimum) ; 
						}
					}
				}
				else
				{
					if ( Maximum > Minimum )
					{
						if (ClientRectangle.Height > 0)
						{
							m_fStep = 
								((double)ClientRectangle.Height - ((double)trackerWidth*2) ) / (Maximum-Minimum) ; 
						}
					}
				}
			}
			catch
			{
			}
		}

        // this calculation does the mapping between pixel position and real value.
        // example: if the range is 0 - 100 and the pixel area is 20 pixels width,
        // then the step size would be 5. The range starts on pixel 20 and ends on pixel 40
        // when the mouse is on pixel 30 then the value is 50
        // note: both calculations works only if tracker width is 0
        protected virtual double GetValue(int position)
		{
			double val = 0;

            // A range with no span has nothing to map onto, so every position reads as Maximum.
            if (Minimum >= Maximum)
            {
                System.Console.WriteLine("An error occured in Min Max settings !!");
                return Maximum;
            }

            if (Orientation == Orientation.Horizontal)
            {
                // Inverse of GetPixelPos. Example: Left 10 and step 18 turn pixel 64 into (64 -
                // 10) / 18 = 3; vertical positions are measured up from the bottom, so higher
                // pixels give lower values.
                val = Minimum + (position - rRange.Left) / m_fStep;
			}
			else
			{
                val = Minimum + (rRange.Bottom - position) / m_fStep;
			}
            val = Math.Max((double)Minimum, val);
			val = Math.Min((double)Maximum, val);
			// Math.Round rounds a midpoint to the even neighbour, so pixel 37 with Left 10 and
			// step 18 gives 1.5, which becomes 2, and 1 + 0.5 * 18 = 19 px past Left rounds down
			// to 0.
			if(m_bUseInteger == true)
				val = Math.Round(val, 0);
			return val;

		}

        // calculates the pixel position
		private int GetPixelPos(double val)
		{
			int pos = 0;

            // Recomputing the step first keeps the mapping right when the range or size changed
            // since the last paint.
            CalcStepSize(); 

            if (Orientation == Orientation.Horizontal)
            {
                // Example: Left 10, step 18 and value 5 give pixel 100; vertically, a groove
                // bottom of 190 gives 190 - 90 = 100. The result is always clamped onto the
                // groove.
                pos = (int)(rRange.Left + ((double)(val - Minimum)) * m_fStep);
				pos = Math.Min(Math.Max(rRange.Left, pos), rRange.Right);
            }
            else
            {
				pos = (int)(rRange.Bottom - ((double)(val - Minimum)) * m_fStep);
				pos = Math.Max(Math.Min(rRange.Bottom, pos), rRange.Top);
            }

			return pos;
		}
		
		// sets the value and redraws the control
		public void SetPos( int nValue )
		{
			// Goes through Value, so ValueChanged is raised when the value changes.
			Value = nValue;
			this.Invalidate();
		}
		#endregion

		#region Observer Support Code

		// General Interface to the Observer
		public void SetObserver(VelmeTro.Pattern.SubjectID id)
		{
			// Only the first call takes effect; while an observer exists, later ids are ignored
			// and the original subscription stays.
			if(observer==null)
			{
				observer = new VelmeTro.Pattern.Observer();
				observer.UpdateEvent += new VelmeTro.Pattern.ObserverUpdateHandler(OnUpdateObserver);
				observer.Register(id);
				valueID = id;
				UpdateObserver();
			}
		}

		private void UpdateObserver()
		{
			// The value is pulled from the observer and cast to int, so any fractional part is
			// dropped; assigning through Value raises ValueChanged when it differs.
			if(observer!=null)
			{
				// get new value from the observer
				// fitting an float in an int could result in loss of data
				Value = (int)observer.GetValue(valueID);

				// refresh control
				Invalidate();
			}
		}

		/// <summary>
		/// Runs whenever the observer raises UpdateEvent and pulls the current value for the
		/// registered id.
		/// </summary>
		private void OnUpdateObserver(object sender, VelmeTro.Pattern.ObserverUpdateArgs e)
		{
			UpdateObserver();
		}

		#endregion

        /// <summary>
        /// Wires the Resize event to a handler that only invalidates; rRange itself is rebuilt in
        /// OnResize.
        /// </summary>
        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.Resize += new System.EventHandler(this.RALVONOTrackBar_Resize);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        private void RALVONOTrackBar_Resize(object sender, EventArgs e)
        {
            Invalidate();
        }

        private void m_ScrollTimer_Tick(object sender, EventArgs e)
        {
            // While a drag is still held the timer keeps ticking without ending the scroll; the
            // first tick after the button is released stops it, clears the start flag and raises
            // EndScroll.
            if (m_bMouseDown == false)
            {
                m_ScrollTimer.Stop();
                this.m_bStartScroll = false;
                if (EndScroll != null)
                {
                    EndScroll(this, new EventArgs());
                }
            }
        }

	}
}
