/*
 * Provides a numeric up-down control built from an embedded borderless RALVONOTextBox and a
 * custom-drawn pair of up and down buttons. The decimal Value is clamped to Minimum..Maximum
 * whenever it is set, and each change rewrites the text box through GetFormattedText. Text the
 * user submits travels the other way: m_TextBox_TextSubmitted parses it and assigns it back
 * through Value. OnResize fixes the control's height to match the text box and computes the button
 * rectangles that painting and mouse hit tests rely on, so these stay empty until the first
 * resize. Holding a button repeats the step through an accelerating timer, and the Up and Down
 * keys step the value when InterceptArrowKeys is set.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using VelmeTro.General;
using VelmeTro.Drawing;
using VelmeTro.GUI;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Numeric up-down control with custom drawn up and down buttons.
	/// </summary>
	public class RALVONONumericUpDown : System.Windows.Forms.Control
	{
		/// <summary>
		/// The current value, clamped by the Value and ValueWithoutEvent setters. Changing Minimum
		/// or Maximum afterwards does not reclamp it.
		/// </summary>
		private decimal m_Value;
		private decimal m_Maximum;
		private decimal m_Minimum;

		/// <summary>
		/// The amount added or subtracted by UpButton and DownButton, applied through the Value
		/// setter.
		/// </summary>
		private decimal m_Increment;

		/// <summary>
		/// The number of digits after the decimal point in the displayed text; it is ignored in
		/// hexadecimal mode.
		/// </summary>
		private int  m_DecimalPlaces;
		private bool m_bThousandsSeparator;
		private bool m_bHexadecimal;
		/// <summary>
		/// Backs InterceptArrowKeys. It is off by default, so ProcessCmdKey leaves arrow keys to
		/// normal handling.
		/// </summary>
		private bool m_bArrowKeys;
		
		// Up-down buttons variable

		private Rectangle m_rTopButton = new Rectangle(0, 0, 0, 0);
		/// <summary>
		/// These are the drawing and hit-test areas for the whole button strip and its two halves,
		/// and they remain zero-sized until OnResize lays them out.
		/// </summary>
		private Rectangle m_rBottomButton = new Rectangle(0, 0, 0, 0);
		private Rectangle m_rUpDownRegion = new Rectangle(0, 0, 0, 0);

		/// <summary>
		/// Hover flags set by OnMouseMove; they are read only to choose button colors.
		/// </summary>
		private bool m_bMouseOverBottom;
		private bool m_bMouseOverTop;
		/// <summary>
		/// Press flags are set by a left press over a button and cleared on any mouse release.
		/// While one is set, each timer tick repeats that button's step.
		/// </summary>
		private bool m_bMouseDownBottom;
		private bool m_bMouseDownTop;

		private System.Windows.Forms.Timer m_Timer;
		/// <summary>
		/// Counts ticks since the press to shorten the repeat interval, and is reset on mouse
		/// release.
		/// </summary>
		private int m_TimerCount = 0;
		/// <summary>
		/// Mirrors the text box's focus and tells OnPaint to draw the focus outline.
		/// </summary>
		private bool m_bFocus;

		private RALVONOTextBox m_TextBox;

		private RALVONOContextMenu m_ContextMenu;

		/// <summary>
		/// Raised when the Value property has been changed in some way.
		/// </summary>
		[Browsable(true)]
		[Description("Occurs when the Value property has been changed in some way.")]
		[Category("Action")]
		public event System.EventHandler ValueChanged;

		/// <summary>
		/// Event fired after text was editted and return was pressed, or keys weren't pressed for a little time.
		/// </summary>
		[Category("Behavior")]
		[Browsable(true)]
		[Description("Event fired after text was editted and return was pressed, or keys weren't pressed for a little time.")]
		public event System.EventHandler TextSubmitted;

		/// <summary>
		/// Enables double-buffered custom painting and creates the inner text box without a border,
		/// since OnPaint draws the frame. The text box's focus, resize, click, mouse and submit
		/// events are routed back into this control. Defaults are value 0 in the range 0..100 with
		/// a step of 1.
		/// </summary>
		public RALVONONumericUpDown()
		{
			ResizeRedraw = true;

			SetStyle( ControlStyles.UserPaint | 
				ControlStyles.AllPaintingInWmPaint | 
				ControlStyles.DoubleBuffer, true);		
			SetStyle( ControlStyles.SupportsTransparentBackColor, true);		

			m_Value		 = 0;
			m_Maximum	 = 100;
			m_Minimum	 = 0;
			m_Increment	 = 1;
			m_DecimalPlaces = 0;
			m_bThousandsSeparator = false;
			m_bHexadecimal = false;
			m_bArrowKeys = false;

			// The timer starts disabled; OnMouseDown sets its interval and enables it.
			m_Timer			  = new Timer();
			m_Timer.Enabled   = false;

			m_Timer.Tick	+= new System.EventHandler(timer_Tick);

			m_TextBox = new RALVONOTextBox();
			m_TextBox.Border  = false;
			m_TextBox.AutoSubmit = false;
			// The text is set only after the fields above are initialized, because
			// GetFormattedText reads Value and the format flags.
			m_TextBox.Text = GetFormattedText();

			m_TextBox.GotFocus += new System.EventHandler(m_TextBox_GotFocus);
			m_TextBox.LostFocus += new System.EventHandler(m_TextBox_LostFocus);
			m_TextBox.Resize += new System.EventHandler(m_TextBox_Resize);
			m_TextBox.TextSubmitted += new System.EventHandler(m_TextBox_TextSubmitted);
			m_TextBox.Click += new System.EventHandler(m_TextBox_Click);
			m_TextBox.MouseDown += new System.Windows.Forms.MouseEventHandler(m_TextBox_MouseDown);
			m_TextBox.MouseUp += new System.Windows.Forms.MouseEventHandler(m_TextBox_MouseUp);

			this.Controls.Add(m_TextBox);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				m_Timer.Tick	-= new System.EventHandler(timer_Tick);
			}
			
			base.Dispose( disposing );
		}


		/// <summary>
		/// Update paints immediately, so the focus outline appears or disappears without waiting
		/// for the next paint message.
		/// </summary>
		private void m_TextBox_GotFocus(object sender, EventArgs e)
		{
			m_bFocus = true;
			Invalidate();
			Update();
		}

		private void m_TextBox_LostFocus(object sender, EventArgs e)
		{
			m_bFocus = false;
			Invalidate();
			Update();
		}

		/// <summary>
		/// A change in the text box's height re-runs this control's layout, which resizes the
		/// control to fit.
		/// </summary>
		private void m_TextBox_Resize(object sender, EventArgs e)
		{
			OnResize(e);
		}

		private void m_TextBox_Click(object sender, EventArgs e)
		{
			OnClick(e);
		}

		/// <summary>
		/// Text box mouse events are forwarded with their arguments unchanged, so the release
		/// handling in OnMouseUp, which ends auto-repeat, also runs when the mouse is released over
		/// the text.
		/// </summary>
		private void m_TextBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			OnMouseDown(e);
		}
		
		private void m_TextBox_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			OnMouseUp(e);
		}

		/// <summary>
		/// Parses the submitted text back into Value, reading it as base 16 first in hex mode (for
		/// example, "FF" becomes "255"). Convert.ToDecimal uses the current culture. Values beyond
		/// the bounds are clamped, so 150 with Maximum 100 stores 100 and rewrites the text as
		/// "100". Submitting the current value raises TextSubmitted but not ValueChanged, because
		/// the setter sees no change.
		/// </summary>
		private void m_TextBox_TextSubmitted(object sender, EventArgs e)
		{
			try
			{
				string value    = m_TextBox.Text;
				if (this.Hexadecimal)
				{
					value   = System.Convert.ToInt32(value, 16 ).ToString();
				}

				decimal newvalue = System.Convert.ToDecimal(value);
				
				Value = newvalue;
				SendTextSubmittedEvent();
			}
			catch
			{
				// Text that cannot be parsed or overflows is replaced by the formatted current
				// value, and ValueChanged is raised instead of TextSubmitted.
				m_TextBox.Text = GetFormattedText();
				SendValueChangedEvent();
			}
		}


		/// <summary>
		/// Repeats the held button's step and speeds up over time. Starting from the 700 ms set on
		/// press, the first three steps come 700 ms apart. The third tick switches the interval to
		/// 100 ms, and from the eleventh tick onward it is 10 ms.
		/// </summary>
		private void timer_Tick(object sender, EventArgs e)
		{
			if (m_bMouseDownTop)
				UpButton();
			if (m_bMouseDownBottom)
				DownButton();

			if (m_TimerCount > 1 && m_TimerCount < 10)
				m_Timer.Interval = 100;
			if (m_TimerCount >= 10)
				m_Timer.Interval = 10;

			m_TimerCount++;
		}

		/// <summary>
		/// Any click on the control, including clicks forwarded from the text box, moves focus into
		/// the text box.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			base.OnClick (e);
			m_TextBox.Focus();
		}


		/// <summary>
		/// Focus actually lives in the inner text box, so Focused reports the text box's state.
		/// </summary>
		public override bool Focused
		{
			get 
			{
				return m_TextBox.Focused;
			}
		}

		/// <summary>
		/// The text box sits at (5,5); the fill starts at (3,3) and is 4 px larger, leaving a 2 px
		/// frame around it. That frame gets separate top and left edges, then the button strip and,
		/// while focused, an outline are drawn.
		/// </summary>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint (e);
			Graphics g = e.Graphics;

			Rectangle rect = new Rectangle(3, 3, m_TextBox.Width + 4, m_TextBox.Height+4 );
			
			g.FillRectangle(new SolidBrush(m_TextBox.BackColor), rect);
			
			Pen borderPen	     = new Pen(RALVONOColor.L_04); 
			Pen topLeftPen		 = new Pen(RALVONOColor.L_03); 

			rect.Width = rect.Width-1;
			rect.Height = rect.Height-1;

			g.DrawRectangle(borderPen, rect);
			g.DrawLine(topLeftPen, rect.Left, rect.Top, rect.Right, rect.Top );
			g.DrawLine(topLeftPen, rect.Left, rect.Top, rect.Left, rect.Bottom ); 


			DrawUpDownControl(g);

			
			// The two overlapping rectangles, one inset horizontally and one vertically, combine
			// into an outline whose corner pixels are left undrawn.
			if (this.m_bFocus)
			{
				Pen focusPen = new Pen(RALVONOColor.L_08); 
				Rectangle rh = new Rectangle(0, 0, 0, 0);
				Rectangle rv = new Rectangle(0, 0, 0, 0);

				rh.X	 = this.ClientRectangle.X;
				rh.Y     = this.ClientRectangle.Y+1;
				rh.Width = this.ClientRectangle.Width-1;
				rh.Height= this.ClientRectangle.Height-3;

				g.DrawRectangle(focusPen, rh);

				rv.X	 = this.ClientRectangle.X+1;
				rv.Y     = this.ClientRectangle.Y;
				rv.Width = this.ClientRectangle.Width-3;
				rv.Height= this.ClientRectangle.Height-1;

				g.DrawRectangle(focusPen, rv);
			}
		}

		/// <summary>
		/// Tracks which button the pointer is over and shows a hand cursor there. It repaints on
		/// every move so the hover color follows the pointer.
		/// </summary>
		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseMove (e);

			if (m_rTopButton.Contains(e.X, e.Y))
			{
				this.Cursor = Cursors.Hand;
				m_bMouseOverTop    = true;
				m_bMouseOverBottom = false;
			}
			else if (m_rBottomButton.Contains(e.X, e.Y))
			{
				this.Cursor = Cursors.Hand;
				m_bMouseOverBottom = true;
				m_bMouseOverTop    = false;
			}
			else
			{
				this.Cursor = Cursors.Default;
				m_bMouseOverBottom = false;
				m_bMouseOverTop    = false;
			}

			this.Invalidate();
		}

		/// <summary>
		/// A left press on a button steps the value once immediately, then starts auto-repeat with
		/// an initial delay of 700 ms.
		/// </summary>
		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseDown (e);

			if (e.Button == System.Windows.Forms.MouseButtons.Left )
			{
				if (m_rTopButton.Contains(e.X, e.Y))
				{
					this.m_bMouseDownTop = true;
					this.UpButton();
					this.m_Timer.Interval = 700;
					this.m_Timer.Enabled = true;
					this.Invalidate();
				}

				if (m_rBottomButton.Contains(e.X, e.Y))
				{
					this.m_bMouseDownBottom = true;
					this.DownButton();
					this.m_Timer.Interval = 700;
					this.m_Timer.Enabled = true;
					this.Invalidate();
				}
			}	
		}

		/// <summary>
		/// Releasing any mouse button stops auto-repeat and resets the acceleration. A right
		/// release also opens the assigned RALVONOContextMenu, if there is one.
		/// </summary>
		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseUp (e);
			if (e.Button == System.Windows.Forms.MouseButtons.Right && this.m_ContextMenu != null)
			{
				m_ContextMenu.Show(this, new Point(e.X, e.Y));
			}

			this.m_bMouseDownTop	= false;
			this.m_bMouseDownBottom = false;
			this.m_Timer.Enabled   = false;
			this.m_TimerCount      = 0;
			this.Invalidate();
		}

		/// <summary>
		/// Lays out the text box with the 16 px button strip to its right. Example: a text box
		/// height of 20 forces the control to height 30. The strip height of 25 is rounded up to 26
		/// so it splits evenly into two 12 px buttons at Y 3 and 16, with the divider line at 15
		/// and the strip ending at 28.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			// fix height of m_TextBox/this
			if (this.Size.Height != m_TextBox.Height+10)
			{
				// Assigning Size calls OnResize again; that inner call finds the height already
				// matching and does not resize further.
				this.Size = new Size(this.Width, m_TextBox.Height + 10);
			}
			m_TextBox.Location = new Point(5, 5);
			// Subtracting 26 px leaves room for the 5 px left margin, the 2 px gap, the 16 px
			// strip and a small right margin.
			m_TextBox.Size = new Size(this.Width - 26, m_TextBox.Height);

			int height = m_TextBox.Height + 5;
			if (height % 2 != 0)
				height++;
			

			m_rUpDownRegion = new Rectangle(m_TextBox.Right + 2,
											m_TextBox.Top - 3,
											16,
											height );

			



			this.m_rTopButton  = new Rectangle(m_rUpDownRegion.Left+1,
											m_rUpDownRegion.Top+1,
											m_rUpDownRegion.Width-1,
											height/2-1 );

			m_rBottomButton  = new Rectangle(m_rUpDownRegion.Left+1,
											m_rTopButton.Bottom+1,
											m_rUpDownRegion.Width-1,
											height/2-1 );

			this.Invalidate();
			this.Update();
		}


		/// <summary>
		/// When InterceptArrowKeys is on, Up and Down key presses aimed at this control or its text
		/// box step the value. Returning true stops the key from going further, while every other
		/// key takes the normal path.
		/// </summary>
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			if (this.InterceptArrowKeys)
			{
				if (msg.Msg==WinMessages.WM_KEYDOWN)
				{
					if (msg.HWnd == this.Handle || msg.HWnd == m_TextBox.Handle)
					{
						if (keyData == System.Windows.Forms.Keys.Down)
						{
							DownButton();
							return true;
						}

						if (keyData == System.Windows.Forms.Keys.Up)
						{
							UpButton();
							return true;
						}
					}
				}
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Both buttons go through the Value setter, so clamping and ValueChanged apply. For
		/// example, at Maximum 100 with Increment 1, Up assigns 101, which is clamped back to 100
		/// and still raises ValueChanged.
		/// </summary>
		public virtual void DownButton()
		{
			Value -= Increment;
		}

		public virtual void UpButton()
		{
			Value += Increment;
		}

		/// <summary>
		/// Converts the value of this instance to its MinMax equivalent string representation.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			string ret = base.ToString() + ", Minimum = " + this.Minimum.ToString() + ", Maximum = "
				+ this.Maximum.ToString();
			return ret;
		}

		/// <summary>
		/// Draws the Up and Down buttons.
		/// </summary>
		/// <param name="g"></param>
		private void DrawUpDownControl(Graphics g)
		{
			// Draws a shadow under the strip, its rounded outline, the divider, each button's fill
			// and, when there is room, each arrow. A hovered or pressed button is filled RedBrown,
			// and a pressed one is also inset by 1 px with a white line at the divider so it looks
			// pushed in.
			RALVONOColor color		= new RALVONOColor(this.Enabled);

			GraphicsPath buttonpath = Regions.PathOfRoundedRect( m_rUpDownRegion, new Size(2,2));
			Shadow       shadow		= new Shadow(buttonpath, Shadow.ShadowStyle.BottomRight);
			shadow.Enabled = Enabled;
			shadow.Render(g, color.GetColor(Color.FromArgb(45,49,52)), color.GetColor(Color.FromArgb(12,14,13)));
			shadow.Dispose();

			buttonpath.Dispose();
			
			Color topButtonBackColor    = color.GetBlackBlue();
			Color bottomButtonBackColor = color.GetBlackBlue();
			Color borderColor		    = color.GetWhite();

			if (m_bMouseOverTop || m_bMouseDownTop)
			{
				topButtonBackColor = RALVONOColor.RedBrown;
			}

			if (m_bMouseOverBottom || m_bMouseDownBottom)
			{
				bottomButtonBackColor = RALVONOColor.RedBrown;
			}

			g.SmoothingMode = SmoothingMode.AntiAlias;
			Draw.OutlinedRoundedRectangle(g,
				RALVONOColor.BlackBlue,
				borderColor,
				2,
				m_rUpDownRegion,
				new Size(3, 3));

			g.SmoothingMode = SmoothingMode.Default;

			Pen BottomTopLine = new Pen(RALVONOColor.B_03);

			g.DrawLine(BottomTopLine,
				m_rTopButton.X, 
				m_rTopButton.Bottom,
				m_rTopButton.Right - 1, 
				m_rTopButton.Bottom);

			SolidBrush topbrush = new SolidBrush(topButtonBackColor);

			Rectangle rTop	  = m_rTopButton;

			if (m_bMouseDownTop)
			{
				rTop.Inflate(-1, -1);
				g.DrawLine(Pens.White,
					m_rTopButton.Left,
					m_rTopButton.Bottom,
					m_rTopButton.Right - 1,
					m_rTopButton.Bottom);
			}

			g.FillRectangle(topbrush, rTop);

			SolidBrush bottombrush = new SolidBrush(bottomButtonBackColor);

			Rectangle rBottom = m_rBottomButton;
			if (m_bMouseDownBottom)
			{
				rBottom.Inflate(-1, -1);
				g.DrawLine(Pens.White,
					m_rBottomButton.Left, 
					m_rBottomButton.Top-1,
					m_rBottomButton.Right-1,
					m_rBottomButton.Top-1);
			}

			g.FillRectangle(bottombrush, rBottom);

			// Arrows are skipped on buttons smaller than 8x8 px, because the arrow's fixed offsets
			// need that much room.
			if (m_rTopButton.Width >= 8 &&
				m_rTopButton.Height >= 8)
				DrawTopArrow(g);
			if (m_rBottomButton.Width >= 8 &&
				m_rBottomButton.Height >= 8)
				DrawBottomArrow(g);
		}


		/// <summary>
		/// Draws an up arrow 7 px in from the button's left edge, which centers it in the strip. It
		/// is made of three white rows widening down to a 5 px base, outlined by a dark chevron one
		/// pixel higher.
		/// </summary>
		private void DrawTopArrow(Graphics g)
		{
			RALVONOColor LiColor = new RALVONOColor(this.Enabled);

			Pen pileft  = new Pen(LiColor.GetWhite(), 1 );
			int y		= m_rTopButton.Top+3;
			int x		= m_rTopButton.Left+7;
			g.DrawLine(pileft, x, y, x, y+2 );
			g.DrawLine(pileft, x-1, y+1, x+1, y+1 );
			g.DrawLine(pileft, x-2, y+2, x+2, y+2 );

			Pen dark = new Pen(RALVONOColor.B_03, 1);

			y--;
			g.DrawLine(dark, x, y, x-3, y+3);
			g.DrawLine(dark, x, y, x+3, y+3);

		}

		/// <summary>
		/// Mirrors DrawTopArrow, measuring up from the button's bottom edge so the arrow points
		/// down.
		/// </summary>
		private void DrawBottomArrow(Graphics g)
		{
			RALVONOColor LiColor = new RALVONOColor(this.Enabled);

			Pen pileft  = new Pen(LiColor.GetWhite(), 1 );
			int y		= m_rBottomButton.Bottom-4;
			int x		= m_rBottomButton.Left+7;
			g.DrawLine(pileft, x, y, x, y-2 );
			g.DrawLine(pileft, x-1, y-1, x+1, y-1 );
			g.DrawLine(pileft, x-2, y-2, x+2, y-2 );

			Pen dark = new Pen(RALVONOColor.B_03, 1);

			y++;
			g.DrawLine(dark, x, y, x-3, y-3);
			g.DrawLine(dark, x, y, x+3, y-3);

		}

		/// <summary>
		/// Formats the Text according to the specifications of the numericupdown
		/// (with Thousand-Seperator, Hexdecimal .....)
		/// </summary>
		/// <returns>Formatted string.</returns>
		private string GetFormattedText()
		{
			// Example with Value 1234.5 and DecimalPlaces 2: "F2" gives 1234.50, and
			// ThousandsSeparator switches to "N2" for 1,234.50 in an English culture. Hexadecimal
			// overrides both by rounding to an int, so 255 shows as FF. Values outside the int
			// range throw OverflowException.
			string s = "F" + DecimalPlaces.ToString();

			s = Value.ToString(s);
			if (this.ThousandsSeparator)
			{
				s = "N" + DecimalPlaces.ToString();
				s = Value.ToString(s);
			}

			if (this.Hexadecimal)
			{
				s = "X";
				int value = System.Convert.ToInt32(Value);
				
				s = value.ToString(s);
			}
			
			return s;
		}

		private void SendValueChangedEvent()
		{
			if (this.ValueChanged !=null)
			{
				System.EventArgs args = new System.EventArgs();
				this.ValueChanged(this, args);
			}
		}


		private void SendTextSubmittedEvent()
		{

			if (this.TextSubmitted !=null)
			{
				System.EventArgs args = new System.EventArgs();
				this.TextSubmitted(this, args);
			}
		}




		/// <summary>
		/// This property is not relevant for this class.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text
		{
			// The visible text belongs to the inner text box, so this property always returns an
			// empty string.
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// This property is not relevant for this class.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override ContextMenu ContextMenu 
		{
			// The standard menu is hidden; right releases show RALVONOContextMenu instead.
			get { return null; }
		}

		/// <summary>
		/// Gets or sets the value assigned to the up-down control.
		/// </summary>
		[Browsable(true)]
		[Category("Appearance")]
		[Description("Gets or sets the value assigned to the up-down control.")]
		public decimal Value 
		{
			get { return m_Value; }
			// The comparison happens before clamping, so any different input rewrites the text and
			// raises ValueChanged, even one that clamps back to the current value.
			set
			{
				if (m_Value != value)
				{
					m_Value = value;
					if (m_Value > Maximum)
					{
						m_Value = Maximum;
					}
					if (m_Value < Minimum)
					{
						m_Value = Minimum;
					}

					m_TextBox.Text = GetFormattedText();
					SendValueChangedEvent();
				}
			}
		}

		/// <summary>
		/// Gets or sets the value assigned to the up-down control without fireing an value changed event.
		/// </summary>
		[Browsable(true), 
			Category("Appearance"), 
			Description("Gets or sets the value assigned to the up-down control without fireing an value changed event.")]
		public decimal ValueWithoutEvent 
		{
			get
			{
				return m_Value;
			}
			// Applies the same clamping and text refresh as Value, but never raises ValueChanged.
			set
			{
				if (m_Value != value)
				{
					this.m_Value = value;
					if (m_Value > Maximum)
					{
						m_Value = Maximum;
					}
					if (m_Value < Minimum)
					{
						m_Value = Minimum;
					}

					m_TextBox.Text = GetFormattedText();
				}
			}
		}

		/// <summary>
		/// Gets or sets the minimum allowed value for the up-down control.
		/// </summary>
		[Browsable(true)]
		[Category("Data")]
		[Description("Gets or sets the minimum allowed value for the up-down control.")]
		public decimal Minimum 
		{
			get { return m_Minimum; }
			// Changing a bound neither reclamps the current value nor refreshes the text.
			set { m_Minimum = value; }
		}

		/// <summary>
		/// Gets or sets the maximum value for the up-down control.
		/// </summary>
		[Browsable(true)]
		[Category("Data")]
		[Description("Gets or sets the maximum value for the up-down control.")]
		public decimal Maximum 
		{
			get { return m_Maximum; }
			set { m_Maximum = value; }
		}

		/// <summary>
		/// Gets or sets the value to increment or decrement the up-down control when the up or down buttons are clicked.
		/// </summary>
		[Browsable(true)]
		[Category("Data")]
		[Description("Gets or sets the value to increment or decrement the up-down control when the up or down buttons are clicked.")]
		public decimal Increment 
		{
			get { return m_Increment; }
			set { m_Increment = value; }
		}

		/// <summary>
		/// Gets or sets the number of decimal places to display in the up-down control.
		/// </summary>
		[Browsable(true)]
		[Category("Data")]
		[Description("Gets or sets the number of decimal places to display in the up-down control.")]
		public int DecimalPlaces 
		{
			get { return m_DecimalPlaces; }
			set
			{
				// Each format setter rewrites the text box right away so the display matches the
				// new format.
				m_DecimalPlaces = value;
				m_TextBox.Text  = GetFormattedText();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether a thousands
		/// separator is displayed in the up-down control when
		/// appropriate.
		/// </summary>
		[Browsable(true)]
		[Category("Data")]
		[Description("Gets or sets a value indicating whether a thousands separator is displayed in the up-down control when appropriate.")]
		public bool ThousandsSeparator
		{
			get { return m_bThousandsSeparator; }
			set
			{
				m_bThousandsSeparator = value;
				m_TextBox.Text = GetFormattedText();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the up-down
		/// control should display the value it contains in
		/// hexadecimal format.
		/// </summary>
		[Browsable(true)]
		[Category("Appearance")]
		[Description("Gets or sets a value indicating whether the up-down control should display the value it contains in hexadecimal format.")]
		public bool Hexadecimal 
		{
			get 
			{ 
				return m_bHexadecimal; 
			}
			set 
			{ 	
				m_bHexadecimal = value;
				m_TextBox.Text = GetFormattedText();
			}
		}

		/// <summary>
		/// Gets or sets how text is aligned.
		/// </summary>
		[Browsable(true)]
		[Category("Behavior")]
		[Description("Gets or sets how text is aligned.")]
		public HorizontalAlignment TextAlign 
		{
			get
			{ 
				return m_TextBox.TextAlign;
			}
			set
			{
				// The alignment is stored only in the text box.
				m_TextBox.TextAlign = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the user can use the UP ARROW and DOWN ARROW keys to select values.
		/// </summary>
		[Browsable(true)]
		[Category("Behavior")]
		[Description("Gets or sets a value indicating whether the user can use the UP ARROW and DOWN ARROW keys to select values.")]
		public bool InterceptArrowKeys 
		{
			get 
			{ 
				return m_bArrowKeys; 
			}
			set 
			{ 
				m_bArrowKeys = value;
			}
		}

		/// <summary>
		/// True if the text cannot be changed and may be changed by the use of the up or down buttons only.
		/// </summary>
		[Browsable(true)]
		[Category("Behavior")]
		[Description("Gets or sets a value indicating whether the text may be changed by the use of the up or down buttons only.")]
		public bool ReadOnly
		{
			// This blocks typing in the text box only; the buttons and intercepted arrow keys
			// still change Value.
			get {return m_TextBox.ReadOnly;}
			set {m_TextBox.ReadOnly = value;}
		}

		/// <summary>
		/// Gets or sets the context menu of the control.
		/// </summary>
		[Browsable(false)]
		[Category("Behavior")]
		[Description("Gets or sets the RALVONOContextMenu associated with the control.")]
		[DefaultValue("")] 
		public RALVONOContextMenu RALVONOContextMenu 
		{
			get { return m_ContextMenu;} 
			// OnMouseUp shows this menu on right release, and null means no menu is shown.
			set { m_ContextMenu = value;} 
		}
	}
}
