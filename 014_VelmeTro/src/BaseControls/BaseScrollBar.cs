/*
 * Draws and drives a hand-painted scroll bar with two end buttons, a track region and a draggable
 * thumb, each drawn with a shadow and a rounded outline. A left press on a button or on the track
 * changes Value by SmallChange or LargeChange, and starts a timer that repeats the step while the
 * press lasts. A press on the thumb captures the mouse, so OnMouseMove drags the thumb and
 * converts its pixel position back into Value. Each paint recomputes the thumb from Value, except
 * during a drag, when the dragged rectangle is kept. The button, region and thumb rectangles are
 * protected and start empty, so the layout must be filled in before anything is drawn or
 * hit-tested.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using VelmeTro.Drawing;
using VelmeTro.General;
using VelmeTro.GUI;

namespace VelmeTro.BaseControls
{
	[ToolboxItem(false)]
	public class BaseScrollBar : System.Windows.Forms.Control
	{
        #region Eigenschaften
        /// <summary>
        /// Selects the axis the thumb moves along; every layout, drag and drawing branch tests
        /// m_eOrientation against these two values.
        /// </summary>
        public enum Orientation
        {
            SBVertical = 0,
            SBHorizontal = 1
        }

        /// <summary>
        /// Starts as SBVertical, the zero value of the enum; it is protected and read by all
        /// orientation-dependent code.
        /// </summary>
        protected Orientation	m_eOrientation;

        private int			m_Minimum;
        [Description("The minimum position of the thumb.")]
        [Bindable(true)]
        [Category("Behavior")]
        public int Minimum 
        { 
            get
            {
                return m_Minimum;
            }
            set 
            {
                // Stored without checking against Maximum or the current Value; Value is only
                // re-clamped the next time it is assigned.
                m_Minimum = value; 
                Invalidate();
            }
        }
			
        private int			m_Maximum = 100;
        [Description("The maximum position of the thumb.")]
        [Bindable(true)]
        [Category("Behavior")]
        public int Maximum 
        { 
            get
            {
                return m_Maximum;
            }
            set 
            {
                // Stored as given; it only shapes the thumb length and the upper clamp applied by
                // the Value setter.
                m_Maximum = value; 
                Invalidate();
            }
        }
			
        private int			m_Value;
        [Category("Behavior")]
        [Description("The position of the thumb.")]
        [Bindable(true)]
        public int Value 
        { 
            get
            {
                return m_Value; 
            }
            set 
            {
                // Kept so the catch block can put the previous value back.
                int	oldValue = m_Value;
                try
                {
                    // The comparison uses the raw input before clamping, so assigning an
                    // out-of-range number that clamps back to the current value still raises
                    // ValueChanged.
                    if(m_Value != value)
                    {
                        m_Value = value;
                        if(m_Value < Minimum)
                        {
                            m_Value = Minimum;
                        }
                        // The highest reachable value is Maximum - LargeChange + 1, which lets the
                        // thumb's far edge meet Maximum: with Minimum 0, Maximum 100 and
                        // LargeChange 10, assigning 95 stores 91. The cap is skipped when that
                        // limit is zero or less.
                        if(m_Value > Maximum - LargeChange + 1
                            && Maximum - LargeChange + 1 > 0)
                        {
                            m_Value = Maximum - LargeChange + 1;
                            // Hitting the upper limit also stops the auto-repeat timer, so held
                            // buttons and paging stop there.
                            timer.Enabled = false;
                        }
                        // ValueChanged fires before the repaint is queued; an exception thrown by
                        // a handler lands in the catch below.
                        SendValueChangedEvent();
                        Invalidate();
                    }
                }
                catch(Exception e)
                {
                    // A failure is only written to the console, and the old value is restored
                    // without raising ValueChanged again.
                    System.Console.WriteLine(e.ToString());
                    m_Value = oldValue;
                }
            }
        }

        private int			m_SmallChange = 1;
        [Description("The change in the position of the thumb when user clicks one of the arrows or uses an arrow key.")]
        [Bindable(true)]
        [Category("Behavior")]
        public int SmallChange
        {
            get 
            {
                return m_SmallChange; 
            }
            set 
            {
                // A new step is dropped silently unless it lies between Minimum and LargeChange
                // inclusive.
                if(value >= Minimum
                    && value <= LargeChange)
                {
                    m_SmallChange = value; 
                    Invalidate();
                }
            }
        }



        private int			m_LargeChange = 10;
        [Category("Behavior")]
        [Description("The change in the position of the thumb when user clicks in the scroll bar area or uses PgUp/PgDn.")]
        [Bindable(true)]
        public int LargeChange
        {
            get 
            {
                return m_LargeChange; 
            }
            set 
            {
                // Accepted only between SmallChange and Maximum inclusive; otherwise the old page
                // size stays.
                if(value >= SmallChange
                    && value <= Maximum)
                {
                    m_LargeChange = value; 
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// OnMouseUp shows this menu at the pointer position when the right button is released.
        /// </summary>
        protected RALVONOContextMenu	m_ContextMenu;
		[DefaultValue("")]
		[Browsable(false)]
        [Category("Behavior")]
		[Description("Gets or sets the RALVONOContextMenu associated with the control.")]
		public RALVONOContextMenu RALVONOContextMenu 
		{
			get
			{				
				return m_ContextMenu;				
			}
			set
			{
				m_ContextMenu = value;
			}
		}

		/// <summary>
		/// Hides the inherited ContextMenu from the designer and the editor. The getter always
		/// returns null and there is no setter, so a menu can only be attached through
		/// RALVONOContextMenu.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public new ContextMenu ContextMenu 
		{
			get
			{				
				return null;				
			}
		}

        /// <summary>
        /// OnPaint fills an enabled control with this fixed palette colour; it does not follow
        /// BackColor.
        /// </summary>
        [Browsable(false)]
        public System.Drawing.Color BackroundColor 
        { 
            get
            {
                return RALVONOColor.B10;
            }
        }
		#endregion
		
		#region Default Konstruktor
		public BaseScrollBar()
        {
            // ResizeRedraw repaints on every size change, and user paint with double buffering
            // lets OnPaint draw the whole surface itself.
            this.ResizeRedraw = true;
            SetStyle(ControlStyles.UserPaint|ControlStyles.AllPaintingInWmPaint|ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            InitializeComponent();
            this.BackColor = RALVONOColor.BlackBlue;
            this.ForeColor = Color.White;
        }
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer timer;

        /// <summary>
        /// The timer belongs to the components container. Its 200 ms interval is replaced by 500 ms
        /// on each press and by 50 ms after the first tick.
        /// </summary>
        private void InitializeComponent() 
        {
            this.components = new System.ComponentModel.Container();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.timer.Interval = 200;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
        }
		#endregion
		#region Public Methods

		/// <summary>
		/// Paints in a fixed order: background, both end buttons, the thumb, and finally a
		/// highlight over the part of the track being paged.
		/// </summary>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle rect = this.ClientRectangle;
            Color backcolor = BackroundColor;
            if(!this.Enabled)
            {
                // A disabled control gets a fixed grey background instead of BackroundColor.
                backcolor = Color.FromArgb(133, 132, 127);
            }
            using(Brush brush = new SolidBrush(backcolor))
            {
                g.FillRectangle(brush, rect);
            }
            DrawTopLeftButton(g);
            DrawBottomRightButton(g); 
            // During a drag the thumb rectangle comes from the mouse, so the value-based layout
            // must not overwrite it.
            if(!m_bMoveThumb) 
            {
                CalculateThumb(); 
            }
            DrawThumb(g);
            using(Brush brush = new SolidBrush(RALVONOColor.CoralRed))
            {
                if(m_bMouseDownUnderThumb)
                { 
                    // Paging forward highlights from one pixel past the thumb to one pixel before
                    // the far button: with thumb Bottom 120 and button Top 200, the highlight
                    // starts at 121 and is 78 high.
                    Rectangle rectangle = rect;
                    if(m_eOrientation == Orientation.SBVertical)
                    { 
                        rectangle = new Rectangle(rect.X, m_rThumb.Bottom + 1, rect.Width, 
                            m_rBottomRightButton.Top - m_rThumb.Bottom - 2); 
                    } 
                    if(m_eOrientation == Orientation.SBHorizontal)
                    {
                        rectangle = new Rectangle(m_rThumb.Right + 1, rect.Y, 
                            m_rBottomRightButton.Left - m_rThumb.Right - 2, rect.Height);
                    } 
                    g.FillRectangle(brush, rectangle);
                }
                // Paging backward highlights from the region's origin up to two pixels short of
                // the thumb.
                if(m_bMouseDownOverThumb)
                { 
                    Rectangle rectangle = rect;
                    if(m_eOrientation == Orientation.SBVertical)
                    {
                        rectangle = new Rectangle(rect.X, m_rThumbRegion.Y, rect.Width, 
                            m_rThumb.Top - m_rTopLeftButton.Bottom - 2); 
                    } 
                    if(m_eOrientation == Orientation.SBHorizontal)
                    { 
                        rectangle = new Rectangle(m_rThumbRegion.X, rect.Y, 
                            m_rThumb.Left - m_rTopLeftButton.Right - 2, rect.Height);
                    }
                    g.FillRectangle(brush, rectangle);
                }
            }
		}

		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseUp (e);
            // Only a right release opens the menu, but the press state below is reset on a release
            // of any button.
            if (e.Button == MouseButtons.Right && this.m_ContextMenu != null)
            {
                m_ContextMenu.Show(this, new Point(e.X, e.Y));
            }
            // Releasing capture and clearing every press flag ends dragging, paging and repeating
            // together. EndScroll is raised even if no scroll had begun.
            Capture = false;
			m_bMoveThumb = false; 
            m_bMouseDownTopLeft = false;
            m_bMouseDownBottomRight = false;
            m_bMouseDownThumb = false;
            m_bMouseDownUnderThumb = false;
            m_bMouseDownOverThumb = false;
            this.timer.Enabled = false;
            OnEndScroll();
			Invalidate();
		}

		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseMove (e);

			// The hover flags feed the red-brown borders in the Draw methods and timer_Tick, which
			// repeats a button step only while the pointer stays over that button.
			if(m_rTopLeftButton.Contains(e.X, e.Y)) 
			{ 
				Cursor = System.Windows.Forms.Cursors.Hand;
				m_bMouseOverTopLeft = true; 
				m_bMouseOverBottomRight = false; 
			}

			else if(m_rBottomRightButton.Contains(e.X, e.Y)) 
			{ 
				Cursor = System.Windows.Forms.Cursors.Hand;
				m_bMouseOverBottomRight = true; 
				m_bMouseOverTopLeft = false; 
			}

			else if(m_rThumb.Contains(e.X, e.Y)) 
			{ 
				Cursor = System.Windows.Forms.Cursors.Hand;
				m_bMouseOverThumb = true; 
			}

			else
			{ 
				Cursor = System.Windows.Forms.Cursors.Default;
				m_bMouseOverBottomRight = false; 
				m_bMouseOverTopLeft = false; 
				m_bMouseOverThumb = false; 
			}

			// 移动滑块
			if(m_bMoveThumb)
			{
				// Movement is measured from the previous mouse position, not from the press point.
				// mouseOffset is advanced after each step, so each move adds only its own delta.
				int mouseOffsetX = e.X - mouseOffset.X;
				int mouseOffsetY = e.Y - mouseOffset.Y;

				if(m_eOrientation == Orientation.SBVertical) 
				{ 
					m_rThumb.Y += mouseOffsetY; 
				}

				if(m_eOrientation == Orientation.SBHorizontal)
				{ 
					m_rThumb.X += mouseOffsetX; 
				}

				// The thumb is clamped before being converted, so Value is never derived from a
				// thumb lying outside the track.
				CheckThumbRect();
				CheckValueByMoving();

				mouseOffset.X = e.X;
				mouseOffset.Y = e.Y;
			}
			// Invalidating on every move keeps the hover borders current.
			Invalidate();
		}
		#endregion
		#region Private Methods

		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			// Only a left press scrolls; other buttons are ignored here.
			if((e.Button & MouseButtons.Left) == 0)
			{
				return;
			}

            // Hit tests run in the order near button, far button, thumb, then track, so a press on
            // the thumb never pages.
            bool valueChanged = false;

			// 判断点击区域
			if(m_rTopLeftButton.Contains(e.X, e.Y)) //左、上键
			{ 
				m_bMouseDownTopLeft = true;
				// Value changes and Scroll fires at once; the timer then waits 500 ms before its
				// first repeat.
				Value -= SmallChange;
				SendScrollEvent(ScrollEventType.SmallDecrement);
				timer.Interval = 500;
				timer.Enabled = true;
                valueChanged = true;
			}

			else if(m_rBottomRightButton.Contains(e.X, e.Y)) //右、下键
			{ 
				m_bMouseDownBottomRight = true;
				Value += SmallChange;
				SendScrollEvent(ScrollEventType.SmallIncrement);
				timer.Interval = 500;
				timer.Enabled = true;
                valueChanged = true;
			}

			else if(m_rThumb.Contains(e.X, e.Y)) //滑块
			{ 
				m_bMouseDownThumb = true;
				// Capturing the mouse keeps move and release events arriving if the pointer leaves
				// the control during a drag.
				Capture = true;
				m_bMoveThumb = true;
				mouseOffset.X = mouseStart.X = e.X;
				mouseOffset.Y = mouseStart.Y = e.Y;
                // A thumb press counts as the start of a scroll even though Value is unchanged.
                valueChanged = true;
			}
			else
			{
                // Inside the track, a point past the thumb's bottom or right edge pages forward,
                // and one before its top or left pages back. mouseStart keeps the point so
                // timer_Tick can stop paging once the thumb covers it.
                if(m_rThumbRegion.Contains(e.X, e.Y))
                {
					if(e.Y > m_rThumb.Bottom || e.X > m_rThumb.Right)
					{
						m_bMouseDownUnderThumb = true;
						mouseStart.X = e.X;
						mouseStart.Y = e.Y;
						Value += LargeChange;
						SendScrollEvent(ScrollEventType.LargeIncrement);
						timer.Interval = 500;
                        timer.Enabled = true;
                        valueChanged = true;
					}

					else if(e.Y < m_rThumb.Top || e.X < m_rThumb.Left)
					{
						m_bMouseDownOverThumb = true;
						mouseStart.X = e.X;
						mouseStart.Y = e.Y;
						Value -= LargeChange;
						SendScrollEvent(ScrollEventType.LargeDecrement);
						timer.Interval = 500;
                        timer.Enabled = true;
                        valueChanged = true;
					}
				}
            }

            // BeginScroll is raised after the first step has already changed Value and raised
            // Scroll.
            if(valueChanged)
            {
                this.OnBeginScroll();
                Invalidate();
            }

		}

        /// <summary>
        /// Set by OnMouseMove, not by presses; timer_Tick reads them to decide whether an arrow
        /// step repeats.
        /// </summary>
        private bool m_bMouseOverBottomRight;
		private bool m_bMouseOverTopLeft;

		/// <summary>
		/// Repeats whichever action the current flags request: arrow steps while the pointer is
		/// over a button, and page steps until the thumb covers the press point.
		/// </summary>
		private void timer_Tick(object sender, EventArgs e)
		{
			if(m_bMouseOverTopLeft)
			{
				Value -= SmallChange;
				SendScrollEvent(ScrollEventType.SmallDecrement);
			}

			if(m_bMouseOverBottomRight)
			{
				Value += SmallChange;
				SendScrollEvent(ScrollEventType.SmallIncrement);
			}

			if(m_bMouseDownOverThumb)
			{
				// 判断鼠标当前位置是否处于thumb部位上
				if(m_rThumb.Contains(mouseStart))
				{
					// Once the thumb has paged under the press point, paging and its highlight
					// end; the timer stays off until the next press.
					timer.Enabled = false;
					m_bMouseDownOverThumb = false;
					Invalidate();
				}
				else
				{
					Value -= LargeChange;
					SendScrollEvent(ScrollEventType.LargeDecrement);
				}
			}

			if(m_bMouseDownUnderThumb)
			{
				// Forward paging stops the same way once the thumb reaches the press point.
				if(m_rThumb.Contains(mouseStart))
				{
					timer.Enabled = false;
					m_bMouseDownUnderThumb = false;
					Invalidate();
				}
				else
				{
					Value += LargeChange;
					SendScrollEvent(ScrollEventType.LargeIncrement);
				}
			}
			// After the first tick, repeats run every 50 ms, so a held press waits 500 ms and then
			// steps about 20 times a second.
			timer.Interval = 50;
		}

		private bool m_bMouseDownBottomRight;	//右、下按钮是否按下
		private bool m_bMouseDownTopLeft;		//左、上按钮是否按下

		private bool m_bMoveThumb;				//滑块是否移动
		private bool m_bMouseOverThumb;			//鼠标是否在滑块上
		private bool m_bMouseDownThumb;			//跳块上是否有鼠标按下

		private bool m_bMouseDownUnderThumb;	//在滑块下方鼠标按下
		private bool m_bMouseDownOverThumb;		//在滑块上方鼠标按下
		/// <summary>
		/// Holds the last pointer position seen during a drag rather than a difference.
		/// </summary>
		private Point mouseOffset = new System.Drawing.Point(0, 0);	//鼠标偏移量

		// 鼠标开始点击位置
		private Point mouseStart = new System.Drawing.Point(0, 0);

        /// <summary>
        /// Shadow colours go through RALVONOColor.GetColor, so the disabled state can alter them.
        /// </summary>
        private readonly Color m_lightShadow = System.Drawing.Color.FromArgb(45, 49, 52);
        private readonly Color m_darkShadow = System.Drawing.Color.FromArgb(12, 14, 13);
        /// <summary>
        /// Corner size handed to Draw.OutlinedRoundedRectangle for the buttons and the thumb.
        /// </summary>
        private readonly Size m_roundedSize = new Size(3, 3);

        // 单击按钮
        protected virtual void OnBeginScroll()
        {
            // Handlers run before m_isScrolling is set, so IsScrolling still reads false inside
            // BeginScroll.
            if(this.BeginScroll != null)
            {
                BeginScroll(this, EventArgs.Empty);
            }
            m_isScrolling = true;
        }

        // 松开鼠标
        protected virtual void OnEndScroll()
        {
            // Cleared before the EndScroll handlers run, so they also see IsScrolling as false.
            m_isScrolling = false;
            if(this.EndScroll != null)
            {
                this.EndScroll(this, EventArgs.Empty);
            }
        }

        // 发送滚动事件
        private void SendScrollEvent(ScrollEventType type)
        {
            if(this.Scroll != null)
            {
                // The event carries Value after clamping, so a step cut short at a limit reports
                // the limit.
                ScrollEventArgs e = new ScrollEventArgs(type, this.Value);
                this.Scroll(this, e);
            }
        }

        // 发送属性值改变事件
        private void SendValueChangedEvent()
        {
            if(this.ValueChanged != null)
            {
                EventArgs e = new EventArgs();
                this.ValueChanged(this, e);
            }
        }

        // 检查thumb位置
        private void CheckThumbRect()
        {
            // Pulls the thumb back inside the region along the moving axis only. If the thumb is
            // longer than the region, the second test wins and aligns the thumb's far edge.
            if(m_eOrientation == Orientation.SBVertical)
            {					
                if(m_rThumb.Top < m_rThumbRegion.Top)
                {
                    m_rThumb.Y = m_rThumbRegion.Top;
                }
                if(m_rThumb.Bottom > m_rThumbRegion.Bottom)
                {
                    m_rThumb.Y = m_rThumbRegion.Bottom - m_rThumb.Height;
                }
            }

            if(m_eOrientation == Orientation.SBHorizontal)
            {
                if(m_rThumb.Left < m_rThumbRegion.Left)
                {
                    m_rThumb.X = m_rThumbRegion.Left;
                }
                if(m_rThumb.Right > m_rThumbRegion.Right)
                {
                    m_rThumb.X = m_rThumbRegion.Right - m_rThumb.Width;
                }
            }
        }
        /// <summary>
        /// Layout rectangles used for both hit-testing and drawing. They start empty, and
        /// CalculateThumb derives the thumb only from m_rThumbRegion.
        /// </summary>
        protected Rectangle m_rTopLeftButton = new Rectangle(0, 0, 0, 0);
        protected Rectangle m_rBottomRightButton = new Rectangle(0, 0, 0, 0);
        protected Rectangle m_rThumbRegion = new Rectangle(0, 0, 0, 0);

        protected Rectangle m_rThumb = new Rectangle(0, 0, 0, 0);
        
        //计算滑块的位置和大小
        private void CalculateThumb()
        {
            try
            {
                // Reset first, so a region of 7 pixels or less, or an exception before the
                // assignment, leaves an empty thumb that hit-tests nothing.
                m_rThumb = new Rectangle(0,0,0,0); 
                if(m_eOrientation == Orientation.SBVertical && m_rThumbRegion.Height > 7)
                {
                    //一个LargeChange在总体当中的比例
                    double LargeChangeOverBound = (double)LargeChange / (double)(Maximum - Minimum);
                    //滑块的高度
                    int iThumbHeight = (int)((double)m_rThumbRegion.Height * LargeChangeOverBound);
                    //滑块的高度最小为7
                    iThumbHeight = Math.Max(iThumbHeight, 7);
                    //value和滑块位置的比例，根据这个比例可以在滚动时根据value设置其滑块位置
                    double PositionRatio = 1;               
                    // The thumb takes the track share of one page, with a minimum of 7: a region
                    // 200 high with Minimum 0, Maximum 100 and LargeChange 10 gives 20. The
                    // remaining 180 pixels are spread over 91 steps, about 1.98 px each, so Value
                    // 91 puts the top at region.Top + 180.
                    PositionRatio = (m_rThumbRegion.Height - iThumbHeight) / (Maximum - Minimum - (LargeChange - 1d));

                    int iThumbTop = (int)((Value - Minimum) * PositionRatio) + m_rThumbRegion.Top;
                    // The rectangle moves down one pixel and loses two in height, so the example
                    // thumb is 18 high starting at region.Top + 181; CheckThumbRect then clamps
                    // it.
                    m_rThumb = new Rectangle(m_rThumbRegion.X, iThumbTop + 1, m_rThumbRegion.Width, iThumbHeight - 2);
                    CheckThumbRect();
                }

                if(m_eOrientation == Orientation.SBHorizontal && m_rThumbRegion.Width > 7)
                {
                    //一个LargeChange在总体当中的比例
                    double LargeChangeOverBound = (double)(LargeChange - 1) / (double)(Maximum - Minimum);
                    //滑块的宽度
                    int iThumbWidth = (int)((double)m_rThumbRegion.Width * LargeChangeOverBound);
                    //滑块的宽度最小为7
                    iThumbWidth = Math.Max(iThumbWidth, 7);
                    //value和滑块位置的比例，根据这个比例可以在滚动时根据value设置其滑块位置
                    double PositionRatio = 1;               
                    // This axis sizes the thumb with LargeChange - 1: a width of 200 with the same
                    // range gives 18, and the ratio is 182 / 91 = 2 px per value.
                    PositionRatio = (m_rThumbRegion.Width - iThumbWidth) / (Maximum - Minimum - (LargeChange - 1d));

                    int iThumbLeft = (int)((Value - Minimum) * PositionRatio) + m_rThumbRegion.Left;
                    // The rectangle moves right one pixel and loses one in width, so that thumb is
                    // 17 wide.
                    m_rThumb = new Rectangle(iThumbLeft + 1, m_rThumbRegion.Y, iThumbWidth - 1, m_rThumbRegion.Height);
                    CheckThumbRect();
                }
            }
            catch(Exception e)
            {
                // Errors are only logged; the thumb keeps whatever rectangle it had reached.
                System.Console.WriteLine(e.ToString());
            }

        }

        // 检测是否由移动引起的value变化，如果是则将移动变成value的变化
        private void CheckValueByMoving()
        {
            double positionRatio = 1;
            // params1 equals the upper clamp of Value minus Minimum; when it is zero the ratio
            // stays 1, so each pixel maps to one value.
            int params1 = (Maximum - Minimum - (LargeChange - 1));
            if(m_eOrientation == Orientation.SBVertical)
            {
                if(params1 != 0)
                {
                    // value和滑块位置的比例，通过它来判断value，这点和CalculateThumb方法恰恰相反
                    positionRatio = (double)(m_rThumbRegion.Height - m_rThumb.Height) / (double)params1;
                }
                // This reverses the thumb layout. A region 200 high and a dragged thumb 18 high
                // with params1 91 give a ratio of 2, so a thumb 90 pixels below the region top
                // yields Value 45 plus Minimum; the cast truncates and the setter clamps.
                Value = (int)((m_rThumb.Top - m_rThumbRegion.Top) / positionRatio) 
                    + Minimum;
            }
            else if(m_eOrientation == Orientation.SBHorizontal)
            {
                if(params1 != 0)
                {
                    // value和滑块位置的比例，通过它来判断value，这点和CalculateThumb方法恰恰相反
                    positionRatio = (double)(m_rThumbRegion.Width - m_rThumb.Width) / (double)(params1);
                }
                Value = (int)((m_rThumb.Left - m_rThumbRegion.Left) / positionRatio) 
                    + Minimum;
            }

            // 发送滚动改变事件
            SendScrollEvent(ScrollEventType.ThumbTrack);
        }

		//绘制左、上按钮
		private void DrawTopLeftButton(Graphics g)
		{
            // The one instance, built from Enabled, supplies the shadow, border and fill colours.
            RALVONOColor col = new RALVONOColor(this.Enabled);
                
            using(GraphicsPath  shadowsPath = new GraphicsPath())
            {
                shadowsPath.AddRectangle(m_rTopLeftButton);
                shadowsPath.CloseFigure();
                // The shadow is rendered first so the outlined button is drawn over it.
                using (Shadow rShadow = new Shadow(shadowsPath, Shadow.ShadowStyle.BottomRight))
                {
                    rShadow.Enabled = Enabled;
                    rShadow.Render(g, col.GetColor(m_lightShadow), col.GetColor(m_darkShadow));
                }
            }

            Color borderColour = col.GetBlackBlue();
            Color fillColour = col.GetWhite();
            float borderWidth = 1;
            // Hovering turns the border red-brown. A press also thickens the border to 2, and
            // because the press test comes second it wins.
            if(m_bMouseOverTopLeft)
            {
                borderColour = RALVONOColor.RedBrown;
            }
            if(m_bMouseDownTopLeft)
            {
                borderColour = RALVONOColor.RedBrown;
                borderWidth = 2;
            }
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Draw.OutlinedRoundedRectangle(g, borderColour, fillColour, borderWidth, m_rTopLeftButton, m_roundedSize);
            // The arrow is drawn only when the button is at least 8 by 8, enough room for its
            // 4-pixel chevron arms.
            if(m_rTopLeftButton.Width >= 8 && m_rTopLeftButton.Height >= 8) 
            {
                DrawTopLeftArrow(g); 
            }
		}
	
		//绘制右、下按钮
		private void DrawBottomRightButton(Graphics g)
		{
            // Same steps as DrawTopLeftButton, using the far button's rectangle and flags.
            RALVONOColor col = new RALVONOColor(this.Enabled);
                
            using(GraphicsPath  shadowsPath = new GraphicsPath())
            {
                shadowsPath.AddRectangle(m_rBottomRightButton);
                shadowsPath.CloseFigure();
                using(Shadow rShadow = new Shadow(shadowsPath, Shadow.ShadowStyle.BottomRight))
                {
                    rShadow.Enabled = Enabled;
                    rShadow.Render(g, col.GetColor(m_lightShadow), col.GetColor(m_darkShadow));
                }
            }

            Color borderColour = col.GetBlackBlue();
            Color fillColour = col.GetWhite();
            float borderWidth = 1;
            if(m_bMouseOverBottomRight)
            {
                borderColour = RALVONOColor.RedBrown;
            }
            if(m_bMouseDownBottomRight)
            {
                borderColour = RALVONOColor.RedBrown;
                borderWidth = 2;
            }
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Draw.OutlinedRoundedRectangle(g, borderColour, fillColour, borderWidth, m_rBottomRightButton, m_roundedSize);
            if(m_rBottomRightButton.Width >= 8 && m_rBottomRightButton.Height >= 8) 
            {
                DrawBottomRightArrow(g); 
            }
		}
		
		//绘制滑块
		private void DrawThumb(Graphics g)
		{
            // Draws the thumb with the same shadow and border rules as the buttons, then adds grip
            // lines in the fill colour.
            RALVONOColor col = new RALVONOColor(this.Enabled);
            using(GraphicsPath  shadowsPath = new GraphicsPath())
            {
                shadowsPath.AddRectangle(m_rThumb);
                shadowsPath.CloseFigure();
                using(Shadow rShadow = new Shadow(shadowsPath, Shadow.ShadowStyle.BottomRight))
                {
                    rShadow.Enabled = Enabled;
                    rShadow.Render(g, col.GetColor(m_lightShadow), col.GetColor(m_darkShadow));
                }
            }

            Color borderColour = col.GetBlackBlue();
            Color fillColour = col.GetWhite();
            float borderWidth = 1;
            if(m_bMouseOverThumb)
            {
                borderColour = RALVONOColor.RedBrown;
            }
            if(m_bMouseDownThumb)
            {
                borderColour = RALVONOColor.RedBrown;
                borderWidth = 2;
            }
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Draw.OutlinedRoundedRectangle(g, borderColour, fillColour, borderWidth, m_rThumb, m_roundedSize);
            using(Pen pen = new Pen(fillColour, 2))
            {
                if(m_eOrientation == Orientation.SBVertical)
                {
                    if(m_rThumb.Height >= 30)
                    {
                        float orgY = m_rThumb.Y + (m_rThumb.Height - 18) / 2;
                        float x1 = m_rThumb.X + 4;
                        float x2 = m_rThumb.Right - 4;
                        g.SmoothingMode = SmoothingMode.Default;
                        for(int i = 0; i <= 16; i += 4)
                        { 
                            g.DrawLine(pen, x1, orgY + i, x2, orgY + i); 
                        } 
                    } 
                } 
                else if(m_eOrientation == Orientation.SBHorizontal)
                { 
                    // The horizontal grip places the same five lines across the width once the
                    // thumb is at least 30 wide.
                    if(m_rThumb.Width >= 30) 
                    {
                        float orgX = m_rThumb.X + (m_rThumb.Width - 18) / 2;
                        float y1 = m_rThumb.Y + 4;
                        float y2 = m_rThumb.Bottom - 4;
                        g.SmoothingMode = SmoothingMode.Default;
                        for(int i = 0; i <= 16; i += 4)
                        { 
                            g.DrawLine(pen, orgX + i, y1, orgX + i, y2);
                        } 
                    } 
                }
            }
		}
	
		private void DrawTopLeftArrow(Graphics g)
		{
            RALVONOColor  col = new RALVONOColor(this.Enabled);
            using(Pen pen = new Pen(col.GetWhite(), 2))
            {
                if(m_eOrientation == Orientation.SBVertical)
                {//上
                    // The apex sits 2 pixels above centre and the arms run 4 down and out, so the
                    // chevron spans from centre - 2 to centre + 2.
                    int y = m_rTopLeftButton.Top + m_rTopLeftButton.Height / 2 - 2;
                    int x = m_rTopLeftButton.Left + m_rTopLeftButton.Width / 2;
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.DrawLine(pen, x, y, x + 4, y + 4);
                    g.DrawLine(pen, x, y, x - 4, y + 4);
                }
                else if(m_eOrientation == Orientation.SBHorizontal)
                {//左
                    int y = m_rTopLeftButton.Top + m_rTopLeftButton.Height / 2;
                    // The apex sits 2 pixels left of centre and the arms run 4 right, centring the
                    // left-pointing chevron.
                    int x = m_rTopLeftButton.Left + m_rTopLeftButton.Width / 2 - 2;
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.DrawLine(pen, x, y, x + 4, y - 4);
                    g.DrawLine(pen, x, y, x + 4, y + 4);
                }
            }
		}
	
		private void DrawBottomRightArrow(Graphics g)
		{
            RALVONOColor  col = new RALVONOColor(this.Enabled);
            using(Pen pen = new Pen(col.GetWhite(), 2))
            {
                if(m_eOrientation == Orientation.SBVertical)
                {//下
                    // The apex sits 2 pixels below centre and the arms rise 4, the mirror of the
                    // up arrow.
                    int y = m_rBottomRightButton.Top + m_rBottomRightButton.Height / 2 + 2;
                    int x = m_rBottomRightButton.Left + m_rBottomRightButton.Width / 2;
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.DrawLine(pen, x, y, x + 4, y - 4);
                    g.DrawLine(pen, x, y, x - 4, y - 4);
                }
                else if(m_eOrientation == Orientation.SBHorizontal)
                {//右
                    int y = m_rBottomRightButton.Top + m_rBottomRightButton.Height / 2;
                    // The apex sits 2 pixels right of centre and the arms run 4 left, the mirror
                    // of the left arrow.
                    int x = m_rBottomRightButton.Left + m_rBottomRightButton.Width / 2 + 2;
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.DrawLine(pen, x, y, x - 4, y - 4);
                    g.DrawLine(pen, x, y, x - 4, y + 4);
                }
            }
        }
		#endregion
        #region virtual methods
        /// <summary>
        /// Raised for every arrow, page and drag step, with that step's ScrollEventType and the
        /// clamped Value.
        /// </summary>
        [Description("Occurs when the thumb is moved")]
        [Category("Action")]
        [Browsable(true)]
        public event ScrollEventHandler Scroll;

        /// <summary>
        /// Raised by the Value setter, whether Value is set from code or through the mouse.
        /// </summary>
        [Category("Action")]
        [Browsable(true)]
        [Description("Occurs when the value of the control changes.")]
        public event EventHandler ValueChanged;

        /// <summary>
        /// Raised once for each left press that hits a button, the thumb or a paging part of the
        /// track.
        /// </summary>
        [Category("Action")]
        [Browsable(true)]
        [Description("Occurs before scrolling starts")]
        public event EventHandler BeginScroll;

        /// <summary>
        /// Raised on every mouse release over the control or while it holds capture.
        /// </summary>
        [Category("Action")]
        [Browsable(true)]
        [Description("Occurs after scrolling is complete")]
        public event EventHandler EndScroll;
        #endregion
        private bool m_isScrolling;

        /// <summary>
        /// True from a press that starts scrolling until the next mouse release.
        /// </summary>
        public bool IsScrolling
        {
            get
            {
                return m_isScrolling;
            }
        }
    }
}
