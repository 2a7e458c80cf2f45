/*
 * Hosts child controls in a double-buffered panel that replaces WinForms auto-scrolling with its
 * own scrollbars. When the AutoScroll flag is on, resizes and child changes run CheckAutoScroll.
 * That method picks the largest child as the scrolled control and sets CustomScrollArea, whose
 * setter calls RecalcCustomScrollBars to add, size or remove the horizontal bar, the vertical bar
 * and a corner panel. Moving a bar fires its ValueChanged handler, which places the scrolled
 * control at the negated bar values exposed by CustomScrollPosition. The coordinate helpers
 * convert between panel and content coordinates using that same position.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.BaseControls;
using VelmeTro.GUI;
using VelmeTro.General;
using VelmeTro.Pattern;

namespace VelmeTro.Drawing
{
	/// <summary>
	/// Summary description for BufferedPanel.
	/// </summary>
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(RALVONOBufferedPanel), "RALVONOBufferedPanel.bmp")]
	public class RALVONOBufferedPanel : Panel
	{
		#region attributes and properties

		/// <summary>
		/// Off-screen buffer owned by this control; it is disposed in Dispose(bool) only when
		/// disposing is true.
		/// </summary>
		protected DoubleBuffer m_DoubleBuffer = new DoubleBuffer();
        /// <summary>
        /// Size of the scrollable content. Write it through CustomScrollArea rather than this
        /// field, because the property's setter is what lays out the bars again.
        /// </summary>
        private Size m_CustomScrollArea = new Size(0, 0);
        /// <summary>
        /// Child picked by CheckAutoScroll as the one that scrolls. It is moved to follow the bars,
        /// and its LocationChanged handler snaps it back to the scroll position.
        /// </summary>
        private Control m_ScrollControl;
        public delegate void ScrollPositionChangedEventHandler(object sender, ScrollPositionChangedEventArgs e);
        /// <summary>
        /// Carries one scrollbar move: NewValue and OldValue as given to the constructor, and Delta
        /// as OldValue minus NewValue, so a move from 10 to 30 gives a Delta of -20.
        /// </summary>
        public class ScrollPositionChangedEventArgs : EventArgs
        {
            private int m_NewValue;
            public int NewValue 
            {
                get
                {
                    return m_NewValue;
                }
            }
            private int m_OldValue;
            public int OldValue 
            {
                get
                {
                    return m_OldValue;
                }
            }
            public int Delta 
            {
                get
                {
                    return m_OldValue-m_NewValue;
                }
            }
            /// <summary>
            /// The argument order is the new value first, then the old value.
            /// </summary>
            public ScrollPositionChangedEventArgs(int p_NewValue, int p_OldValue)
            {
                m_NewValue = p_NewValue;
                m_OldValue = p_OldValue;
            }
        }
        /// <summary>
        /// Backing flag for the overridden AutoScroll; the base control's own AutoScroll is kept
        /// false.
        /// </summary>
        private bool m_bAutoScroll;
        protected EnumControlAlignment m_eControlAlignment;
        protected Point m_XYOffset;
        public int xSpace = 0;
        public int ySpace = 0;

		public RALVONOBufferedPanel()
		{
            // All painting goes through WM_PAINT, with user painting and double buffering, to
            // avoid flicker.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

			m_eControlAlignment = EnumControlAlignment.None;
            m_XYOffset = new Point(0, 0);

            m_bAutoScroll = false;
		}

		/// <summary>
		/// Setting the alignment invalidates the panel so it repaints with the new value.
		/// </summary>
		public EnumControlAlignment ControlAlignment
		{
			get
			{
				return m_eControlAlignment;
			}
			set
			{
				m_eControlAlignment = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Like ControlAlignment, a new offset triggers a repaint through Invalidate.
		/// </summary>
		public Point XYOffset
		{
			get
			{
				return m_XYOffset;
			        }
			set
			{
				m_XYOffset = value;
				Invalidate();
			}
		}

        /// <summary>
        /// Hidden from the designer and not serialized. The getter reports this class's own flag.
        /// The setter stores the flag and runs CheckAutoScroll, which does work only when the flag
        /// is true. It then forces base.AutoScroll off so the built-in scrollbars never compete
        /// with the custom ones.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool AutoScroll
        {
            get
            {
                return m_bAutoScroll;
            }
            set
            {
                m_bAutoScroll = value;
                CheckAutoScroll();
                base.AutoScroll = false;
            }
        }

        #endregion attributes and properties

        #region methods


        /// <summary>
        /// Re-colors the corner panel when it exists: RGB 87,91,94 while enabled and 133,132,127
        /// while disabled. Without a corner panel nothing changes.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            if (m_BottomRightPanel != null)
            {
                m_BottomRightPanel.BackColor = Color.FromArgb(87, 91, 94);
                if (!this.Enabled)
                {
                    m_BottomRightPanel.BackColor = Color.FromArgb(133, 132, 127);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            RALVONOColor sch = new RALVONOColor(this.Enabled);
        }

        /// <summary>
        /// Drops every message once the control is disposed, and returns early on messages with
        /// code 0x0083 so they never reach the base handler. Any exception from base processing is
        /// traced with the class name and rethrown, so callers still see it.
        /// </summary>
        protected override void WndProc(ref Message message)
        {
            if (IsDisposed)
            {
                return;
            }
            try
            {
                if (message.Msg == 0x0083)
                {
                    return;
                }
                else
                {
                    base.WndProc (ref message); 
                }
            }
            catch (Exception e)
            {
                GUILibDebugTracer.Trace("WndProc Exception of class: " + GetType().ToString());
                GUILibDebugTracer.Trace(e.ToString());
                throw;
            }
        }

        /// <summary>
        /// Recomputes the scroll area after the base resize. Failures are traced and swallowed
        /// rather than rethrown, so a layout error does not escape the resize.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (IsDisposed)
            {
                return;
            }
            try
            {
                base.OnResize(e);
                CheckAutoScroll();
            }
            catch (Exception ex)
            {
                GUILibDebugTracer.Trace(ex.ToString());
            }
        }

        /// <summary>
        /// Same handling as OnResize, for the SizeChanged notification, so CheckAutoScroll may run
        /// more than once per size change.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            if (IsDisposed)
            {
                return;
            }
            try
            {
                base.OnSizeChanged(e);
                CheckAutoScroll();
            }
            catch (Exception ex)
            {
                GUILibDebugTracer.Trace(ex.ToString());
            }
        }

        /// <summary>
        /// Each ordinary child gets a SizeChanged subscription, so any change in its size re-runs
        /// CheckAutoScroll. Scrollbars and the corner panel are left out, since
        /// RecalcCustomScrollBars sizes them itself. The panel is refreshed for every added
        /// control.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            if (IsDisposed)
            {
                return;
            }
            base.OnControlAdded(e);
            if (!(e.Control is BaseScrollBar))
            {
                if (!e.Control.Equals(m_BottomRightPanel))
                {
                    e.Control.SizeChanged += new EventHandler(Control_SizeChanged);
                    CheckAutoScroll();
                }
            }
            this.Refresh(); 
        }

        /// <summary>
        /// Undoes the SizeChanged subscription made in OnControlAdded and recomputes the scroll
        /// area, so a removed large child no longer keeps the bars open.
        /// </summary>
        protected override void OnControlRemoved(ControlEventArgs e)
        {
            if (IsDisposed)
            {
                return;
            }
            base.OnControlRemoved(e);
            if (!(e.Control is BaseScrollBar))
            {
                if (!e.Control.GetType().Equals(m_BottomRightPanel))
                {
                    e.Control.SizeChanged -= new EventHandler(Control_SizeChanged);

                    CheckAutoScroll();
                }
            } 
            this.Refresh(); 
        }

        /// <summary>
        /// The base Dispose runs first. The buffer is freed only on explicit disposal, not from a
        /// finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                m_DoubleBuffer.Dispose();
            }
        }

        /// <summary>
        /// Does nothing unless AutoScroll is on. It first drops the LocationChanged hook on the
        /// previous scrolled control. It then scans every child that is not a BaseScrollBar and
        /// tracks the largest width and the largest height separately; the scrolled control becomes
        /// the last child that raised either maximum. With a 300x50 child followed by a 100x400
        /// child, the area becomes 300x400 and the second child is scrolled.
        /// </summary>
        private void CheckAutoScroll()
        {
            int maxWidth = 0;
            int maxHeight = 0;

            if (AutoScroll == true)
            {
                if (m_ScrollControl != null)
                {
                    m_ScrollControl.LocationChanged -= new EventHandler(m_ScrollControl_LocationChanged);
                    m_ScrollControl = null;
                }
                if (this.Controls.Count > 0)
                {                      
                    for (int i = 0; i < (this.Controls.Count); i++)
                    {
                        Control ctrl = this.Controls[i];
                        if (!(ctrl is BaseScrollBar))
                        {
                            if (ctrl.Width > maxWidth)
                            {
                                maxWidth = ctrl.Width;
                                m_ScrollControl = ctrl;
                            }
                            if (ctrl.Height > maxHeight)
                            {
                                maxHeight = ctrl.Height;
                                m_ScrollControl = ctrl;
                            }
                        }
                    }
                    if (m_ScrollControl != null)
                    {
                        m_ScrollControl.LocationChanged += new EventHandler(m_ScrollControl_LocationChanged);
                    }
                }
                
                // Setting the property, not the field, triggers RecalcCustomScrollBars; with no
                // children the area is 0x0, so both bars are removed.
                CustomScrollArea = new Size(maxWidth, maxHeight);

                if (m_ScrollControl != null)
                {
                    // Places the scrolled control at the scroll position left after the bars were
                    // rebuilt, so the content and the bars agree.
                    m_ScrollControl.Location = new Point(CustomScrollPosition.X, CustomScrollPosition.Y); 
                    Refresh();
                }
            }
        }

        private void Control_SizeChanged(object sender, EventArgs e)
        {
            CheckAutoScroll();
        }

        /// <summary>
        /// Hidden from the designer. Every assignment rebuilds the bars through
        /// RecalcCustomScrollBars, even when the size is unchanged.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public virtual Size CustomScrollArea
        {
            get
            {
                return m_CustomScrollArea;
            }
            set
            {
                m_CustomScrollArea = value;
                RecalcCustomScrollBars();
            }
        }

        /// <summary>
        /// Content offset as the negated bar values: a horizontal value of 40 gives X = -40, so
        /// content placed there is shifted 40 pixels left. A missing bar contributes 0, and the
        /// setter writes the negated coordinates back to whichever bars exist.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public virtual Point CustomScrollPosition
        {
            // full logic scroll position
            get
            {
                int x = 0;
                if (m_HScroll != null)
                {
                    x = -m_HScroll.Value;
                }
                int y = 0;
                if (m_VScroll != null)
                {
                    y = -m_VScroll.Value;
                }
                return new Point(x, y);
            }
            set
            {
                if (m_HScroll != null)
                {
                    m_HScroll.Value = -value.X;
                }
                if (m_VScroll != null)
                {
                    m_VScroll.Value = -value.Y;
                }
            }
        }

        /// <summary>
        /// Client area minus the space taken by any bar. For example, a 200x100 client with a
        /// vertical bar of width w gives an area 200-w wide and 100 high. RecalcCustomScrollBars
        /// uses this for its second pass.
        /// </summary>
        public override Rectangle DisplayRectangle
        {
            get
            {
                int scrollHeight = 0;
                if (m_HScroll != null)
                {
                    scrollHeight = m_HScroll.Height;
                }
                int scrollWidth = 0;
                if (m_VScroll != null)
                {
                    scrollWidth = m_VScroll.Width;
                }
                Rectangle clientRectangle = ClientRectangle;
                return new Rectangle(clientRectangle.X, clientRectangle.Y, clientRectangle.Width - scrollWidth, clientRectangle.Height - scrollHeight);
            }
        }

        /// <summary>
        /// Only the location is converted; the size is kept as it is.
        /// </summary>
        public Rectangle RectangleAbsoluteToRelative(Rectangle p_AbsoluteRectangle)
        {
            return new Rectangle(PointAbsoluteToRelative(p_AbsoluteRectangle.Location), p_AbsoluteRectangle.Size);
        }

        public Rectangle RectangleRelativeToAbsolute(Rectangle p_RelativeRectangle)
        {
            return new Rectangle(PointRelativeToAbsolute(p_RelativeRectangle.Location), p_RelativeRectangle.Size);
        }

        /// <summary>
        /// With a scroll position of (-40,-10), the relative point (5,5) maps to absolute (45,15);
        /// PointAbsoluteToRelative adds the position back and returns (5,5).
        /// </summary>
        public Point PointRelativeToAbsolute(Point p_RelativePoint)
        {
            Point point = CustomScrollPosition;
            return new Point(p_RelativePoint.X - point.X, p_RelativePoint.Y - point.Y);
        }

        public Point PointAbsoluteToRelative(Point p_AbsolutePoint)
        {
            Point point = CustomScrollPosition;
            return new Point(p_AbsolutePoint.X + point.X, p_AbsolutePoint.Y + point.Y);
        }
        /// <summary>
        /// Clears the field before unhooking and removing the bar, so anything that runs during
        /// Controls.Remove already sees no horizontal bar. The remembered horizontal position is
        /// reset to 0 whether or not a bar existed.
        /// </summary>
        protected virtual void RemoveHScrollBar()
        {
            if (m_HScroll != null)
            {
                LMSHScrollBar vscroll = m_HScroll;
                m_HScroll = null;
                vscroll.ValueChanged -= new EventHandler(HScroll_Change);
                Controls.Remove(vscroll);
                vscroll.Dispose();
                vscroll = null;
            }
            m_OldHScrollValue = 0;
        }

        protected virtual void RemoveVScrollBar()
        {
            if (m_VScroll != null)
            {
                LMSVScrollBar vscroll = m_VScroll;
                m_VScroll = null;
                vscroll.ValueChanged -= new EventHandler(VScroll_Change);
                Controls.Remove(vscroll);
                vscroll.Dispose();
                vscroll = null;
            }
            m_OldVScrollValue = 0;
        }

        /// <summary>
        /// Creates the bar only once; later calls do nothing. Its LocationChanged handler re-runs
        /// RecalcHScrollBar to keep it docked at the bottom, and its ValueChanged event drives
        /// HScroll_Change. Unlike the vertical bar, it is taken out of the tab order.
        /// </summary>
        protected virtual void InsertHScrollBar()
        {
            if (m_HScroll == null)
            {
                m_HScroll = new LMSHScrollBar();
                m_HScroll.TabStop = false;
                m_HScroll.LocationChanged+=new EventHandler(m_HScroll_LocationChanged);
                m_HScroll.ValueChanged += new EventHandler(HScroll_Change);
                Controls.Add(m_HScroll);
            }
        }

        protected virtual void InsertVScrollBar()
        {
            if (m_VScroll == null)
            {
                m_VScroll = new LMSVScrollBar();
                m_VScroll.LocationChanged+=new EventHandler(m_VScroll_LocationChanged);
                m_VScroll.ValueChanged += new EventHandler(VScroll_Change);
                Controls.Add(m_VScroll);
            }
        }

        /// <summary>
        /// Docks the bar along the bottom edge, stopping short of the vertical bar, and sets its
        /// range. Maximum is the content width, LargeChange is the visible width (at least 5) and
        /// SmallChange is a fifth of that. For 500 pixels of content and 183 visible, LargeChange
        /// is 183, SmallChange is 36 and the highest value is 317, to which Value is clamped.
        /// </summary>
        protected virtual void RecalcHScrollBar()
        {
            if (m_HScroll != null)
            {
                int vScrollWidth = 0;
                if (m_VScroll != null)
                {
                    vScrollWidth = m_VScroll.Width;
                }
                Point location = new Point(0, ClientRectangle.Height - m_HScroll.Height);
                // The location is assigned only when it differs, because the assignment raises
                // LocationChanged, and that handler calls this method again.
                if (m_HScroll.Location != location)
                {
                    m_HScroll.Location = location;
                }
                m_HScroll.Width = ClientRectangle.Width - vScrollWidth;
                m_HScroll.Minimum = 0;
                m_HScroll.Maximum = Math.Max(0, m_CustomScrollArea.Width);
                m_HScroll.LargeChange = Math.Max(5, ClientRectangle.Width - vScrollWidth);
                m_HScroll.SmallChange = m_HScroll.LargeChange/5;
                if (m_HScroll.Value > MaximumHScroll)
                {
                    m_HScroll.Value = MaximumHScroll;
                }
                m_HScroll.BringToFront();
            }
        }

        /// <summary>
        /// Vertical counterpart of RecalcHScrollBar: docks the bar on the right edge above the
        /// horizontal bar, and derives Maximum, LargeChange, SmallChange and the clamp from the
        /// content height and the visible height.
        /// </summary>
        protected virtual void RecalcVScrollBar()
        {
            if(m_VScroll == null)
                return; 
           
            if (m_VScroll != null)
            {
                int hScrollHeight = 0;
                if (m_HScroll != null)
                {
                    hScrollHeight = m_HScroll.Height;
                }
                Point location;
                    Rectangle clientRectangle = ClientRectangle;
                    location = new Point(clientRectangle.Width - m_VScroll.Width, 0);
                if (m_VScroll.Location != location)
                {
                    m_VScroll.Location = location;
                }
                m_VScroll.Height = ClientRectangle.Height - hScrollHeight;
                m_VScroll.Minimum = 0;
                m_VScroll.Maximum = Math.Max(0, m_CustomScrollArea.Height);
                m_VScroll.LargeChange = Math.Max(5, ClientRectangle.Height - hScrollHeight);
                m_VScroll.SmallChange = m_VScroll.LargeChange/5;
                if (m_VScroll.Value > MaximumVScroll)
                {
                    m_VScroll.Value = MaximumVScroll;
                }

                
                m_VScroll.BringToFront();
                
            }
        }
        /// <summary>
        /// Works in two passes. The first compares the whole control Size with the content and adds
        /// or removes each bar. The second compares DisplayRectangle, which shrinks once a bar
        /// exists, and only adds bars. For a 200x100 panel and 190x300 content, the first pass adds
        /// the vertical bar and removes the horizontal one. If the vertical bar leaves fewer than
        /// 190 pixels of width, the second pass adds the horizontal bar too.
        /// </summary>
        protected virtual void RecalcCustomScrollBars()
        {
            try
            {
                Size size = Size;
                if (size.Height < m_CustomScrollArea.Height)
                {
                    InsertVScrollBar();
                }
                else
                {
                    RemoveVScrollBar();
                }
                if (size.Width < m_CustomScrollArea.Width)
                {
                    InsertHScrollBar();
                }
                else
                {
                    RemoveHScrollBar();
                }
                Size displayRectangle = DisplayRectangle.Size;
                if (displayRectangle.Height < m_CustomScrollArea.Height)
                {
                    InsertVScrollBar();
                }
                if (displayRectangle.Width < m_CustomScrollArea.Width)
                {
                    InsertHScrollBar();
                }
                // The corner panel exists only while both bars do; it is removed as soon as either
                // one is missing.
                if ((m_HScroll == null) || (m_VScroll == null))
                {
                    if (m_BottomRightPanel != null)
                    {
                        Controls.Remove(m_BottomRightPanel);
                        m_BottomRightPanel = null;
                    }
                }

                // Any needed bars exist by now, so each one is laid out knowing the other's size.
                RecalcVScrollBar();
                RecalcHScrollBar();
                if ((m_HScroll != null) && (m_VScroll != null))
                {
                    if (m_BottomRightPanel == null)
                    {
                        // The color set last, the system Control color, is the one the new corner
                        // panel starts with.
                        m_BottomRightPanel = new Panel();
                        m_BottomRightPanel.BackColor = Color.FromArgb(87, 91, 94);
                        m_BottomRightPanel.TabStop = false;
                        m_BottomRightPanel.BackColor = Color.FromKnownColor(KnownColor.Control);
                        Controls.Add(m_BottomRightPanel);
                    }
                    // Fills the square between the right end of the horizontal bar and the bottom
                    // of the vertical bar.
                    m_BottomRightPanel.Location = new Point(m_HScroll.Right, m_VScroll.Bottom);
                    m_BottomRightPanel.Size = new Size(m_VScroll.Width, m_HScroll.Height);
                    m_BottomRightPanel.BringToFront();

                    
                }
                InvalidateScrollableArea();
            }
            catch (Exception e)
            {
                GUILibDebugTracer.Trace(e.ToString());
            }
        }
        /// <summary>
        /// Highest useful bar value, Maximum minus LargeChange: 500 - 100 = 400 for 500 pixels of
        /// content in a 100-pixel view. It is 0 when there is no bar.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public virtual int MaximumVScroll
        {
            get
            {
                if (m_VScroll == null)
                {
                    return 0;
                }
                return m_VScroll.Maximum - m_VScroll.LargeChange;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public virtual int MinimumVScroll
        {
            get
            {
                return 0;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public virtual int MinimumHScroll
        {
            get
            {
                return 0;
            }
        }
        /// <summary>
        /// Horizontal counterpart of MaximumVScroll; 0 when no horizontal bar exists.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public virtual int MaximumHScroll
        {
            get
            {
                if (m_HScroll == null)
                {
                    return 0;
                }
                return m_HScroll.Maximum - m_HScroll.LargeChange;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public LMSVScrollBar VScrollBar
        {
            get
            {
                return m_VScroll;
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public LMSHScrollBar HScrollBar
        {
            get
            {
                return m_HScroll;
            }
        }

        /// <summary>
        /// Null unless both bars are shown.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public Panel BottomRightPanel
        {
            get
            {
                return m_BottomRightPanel;
            }
        }
        

        /// <summary>
        /// Called at the end of every RecalcCustomScrollBars run; repaints at once through Refresh.
        /// </summary>
        protected virtual void InvalidateScrollableArea()
        {
            Refresh();
        }

        private LMSVScrollBar m_VScroll;
        private LMSHScrollBar m_HScroll;
        private Panel m_BottomRightPanel;
        /// <summary>
        /// Last CustomScrollPosition.Y and .X seen by the change handlers, that is, the negated bar
        /// values. Each is reset to 0 when its bar is removed.
        /// </summary>
        private int m_OldVScrollValue;
        private int m_OldHScrollValue;

        // declare the event
        public event ScrollPositionChangedEventHandler VScrollPositionChanged;

        // dedicated event-firing method
        protected virtual void OnVScrollPositionChanged(ScrollPositionChangedEventArgs e)
        {
            // check to see if it is null and call the event to notify clients
            if (VScrollPositionChanged != null)
            {
                VScrollPositionChanged(this, e);
            }
        }

        // declare the event
        public event ScrollPositionChangedEventHandler HScrollPositionChanged;

        // dedicated event-firing method
        protected virtual void OnHScrollPositionChanged(ScrollPositionChangedEventArgs e)
        {
            // check to see if it is null and call the event to notify clients
            if (HScrollPositionChanged != null)
            {
                HScrollPositionChanged(this, e);
            }
        }

        /// <summary>
        /// Moves the scrolled control to the new X and keeps Y from the last vertical move. With a
        /// vertical value of 10 and a horizontal value of 40, the control goes to (-40,-10). The
        /// new X is then remembered for VScroll_Change.
        /// </summary>
        protected virtual void HScroll_Change(object sender, EventArgs e)
        {
            int newX;
            Point point = CustomScrollPosition;
            newX = point.X;

            if (m_ScrollControl != null)
            {
                m_ScrollControl.Location = new Point(newX, m_OldVScrollValue);
            }
            m_OldHScrollValue = CustomScrollPosition.X;
            Refresh();
        }

        /// <summary>
        /// Mirror of HScroll_Change for the vertical bar, reusing the remembered X.
        /// </summary>
        protected virtual void VScroll_Change(object sender, EventArgs e)
        {
            int newY;
            Point point = CustomScrollPosition;
            newY = point.Y;
            if (m_ScrollControl != null)
            {
                m_ScrollControl.Location = new Point(m_OldHScrollValue, newY);
            }
            m_OldVScrollValue = CustomScrollPosition.Y;
            Refresh();
        }

        #endregion  methods

        /// <summary>
        /// Re-docks the vertical bar whenever something moves it.
        /// </summary>
        private void m_VScroll_LocationChanged(object sender, EventArgs e)
        {
            RecalcVScrollBar(); 
        }

        private void m_HScroll_LocationChanged(object sender, EventArgs e)
        {
            RecalcHScrollBar();
        }

        /// <summary>
        /// Snaps the scrolled control back if anything moves it away from the scroll position.
        /// Setting Top or Left raises LocationChanged again, but that second call finds the
        /// coordinates equal and stops.
        /// </summary>
        private void m_ScrollControl_LocationChanged(object sender, EventArgs e)
        {
            if (m_ScrollControl.Location.Y != CustomScrollPosition.Y)
                m_ScrollControl.Top = CustomScrollPosition.Y;

            if (m_ScrollControl.Location.X != CustomScrollPosition.X)
                m_ScrollControl.Left = CustomScrollPosition.X;
        }
	}
}
