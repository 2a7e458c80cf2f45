/*
 * Draws a custom progress bar as an arrow-shaped outline with a gradient fill, an optional
 * percentage label and an optional Cancel button, and keeps the control's height at 30 pixels.
 * OnPaint measures the label, places the label and button against the right edge, and derives the
 * bar's width from the space left. It then calls DrawBar for the outline and DrawFiller for the
 * fill and the label text. The fill comes from Value clamped into Minimum..Maximum, while Value
 * itself is stored unclamped. Pressing Cancel raises EventCancelProgress with a MyMessageArgs and
 * resets Value to 0.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using VelmeTro.Drawing;
using VelmeTro.General;

namespace VelmeTro.GUI
{
   [ToolboxBitmapAttribute(typeof(RALVONOProgressBar), "RALVONOProgressBar.bmp"), ToolboxItem(true)]
	public class RALVONOProgressBar : System.Windows.Forms.Control
	{
		#region public Event: EventCancelProgess

		public event System.EventHandler EventCancelProgress;
		/// <summary>
		/// Carries the cancel flag; EventCancelProgress is typed as a plain EventHandler, so
		/// subscribers must cast e to this class to read CanceledProgress.
		/// </summary>
		public class MyMessageArgs : EventArgs
		{
			public bool CanceledProgress;
			public MyMessageArgs()
			{
			}
		}

		#endregion
		#region Private Members
		private Label					 m_TextLabel;
		private int						 m_percent;
		/// <summary>
		/// Height of the bar rectangle, 12 pixels, centred vertically in the 30-pixel control, so
		/// its top sits at (30 - 12) / 2 = 9.
		/// </summary>
		private int						 m_BarHeight;
		/// <summary>
		/// Set in OnPaint to the measured width of "000.000" in the current font; the same width is
		/// applied to the label.
		/// </summary>
		private int						 m_MaxLabelWidth;
		private int						 m_Max;
		private int						 m_Min;
		private int						 m_Value;
		private int						 m_Step;
		private bool					 m_bCancelButton;
		private RALVONOButton				 m_CancelButton;
		/// <summary>
		/// Fixed control height; OnResize resets any other height to this value.
		/// </summary>
		private int                      m_nMaxControlHeight = 30;

		Color							 cAgateGray;
		Color							 cWhite;
		Color							 cBlackBlue;
		Color							 cDustyGray;
		Color							 cCoralRed;
		Color							 cRedBrown;
		Pen								 penWhite;
		Pen								 penGrey;
		Pen								 penBlack;
		Pen								 penGray;
		Pen								 penCoralRed;
		Brush							 brush;
		Brush							 brushDark;
		Brush							 brushGray;
		Brush							 brushRedBrown;
		RALVONOContextMenu					 m_ContextMenu;
		#endregion
		#region Constructor, Destructor, Initialise

		public RALVONOProgressBar()
		{
         ResizeRedraw = true;

			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);

			// The font is set before the label is created so the label can copy it; OnPaint copies
			// it to the label again on every paint.
			Font = new Font("Microsoft Sans Serif", 8.0f, FontStyle.Bold);
			Text = "0%";

			m_TextLabel = new Label();
			m_TextLabel.Parent = this;
			m_TextLabel.Visible = true;
			m_TextLabel.Text = "100 %";
			m_TextLabel.Width = 20;
			m_TextLabel.Text = Text;
			m_TextLabel.BackColor = Color.Transparent;
			m_TextLabel.Font = Font;
			m_TextLabel.TextAlign = ContentAlignment.MiddleCenter;

			m_CancelButton = new RALVONOButton();
			m_CancelButton.Parent = this;
			m_CancelButton.BackColor = Color.Transparent;
			m_CancelButton.Text = "Cancel";
			// The button starts hidden, and the CancelButton property keeps this field and the
			// button's visibility in step.
			m_CancelButton.Visible = m_bCancelButton = false;

			m_BarHeight = 12;
			m_Max = 100;
			m_Min = 0;
			m_Step = 10;

			Size = new Size(300, m_nMaxControlHeight);

			m_CancelButton.Enter += new EventHandler(EnterCancelButton);
			m_CancelButton.Leave += new EventHandler(LeaveCancelButton);
			m_CancelButton.Click += new EventHandler(CancelButtonDown);
		}

		#endregion
		#region Public Properties

		[Browsable(true), Category("Behavior"), DefaultValue(true),Description("Shows progress in percent value")]
		public bool Label
		{
			get
			{
				return m_TextLabel.Visible;
			}
			set
			{
				m_TextLabel.Visible = value;
				Invalidate();
				Update();
			}
		}

		[Browsable(true), Category("Behavior"), Description("Has a button to abort progress controls work")]
		public bool CancelButton
		{
			get
			{
				return m_bCancelButton;
			}
			set
			{
				m_bCancelButton = value;
				m_CancelButton.Visible = value;
				Invalidate();
				Update();
			}
		}

		[Browsable(true), Category("Behavior"), DefaultValue(10),Description("Step size")]
		public int Step
		{
			get
			{
				return m_Step;
			}
			set
			{
				m_Step = value;
				Invalidate();
				Update();
			}
		}

		/// <summary>
		/// A new maximum is accepted only if it is above Minimum, and Minimum only accepts values
		/// below Maximum, so Maximum - Minimum stays at least 1 and DrawFiller never divides by
		/// zero. A value outside these bounds is silently dropped: setting Maximum to 0 while
		/// Minimum is 0 leaves Maximum unchanged.
		/// </summary>
		[Browsable(true), Category("Behavior"), DefaultValue(true),Description("The upper bound of range this Progress Bar is working with")]
		public int Maximum
		{
			get
			{
				return m_Max;
			}
			set
			{
				if (m_Max != value)
				{
					if (value > m_Min)
					{
						m_Max = value;
						Invalidate();
						Update();
					}
				}
			}
		}

		/// <summary>
		/// Stored without clamping, so Value can fall outside Minimum..Maximum, for instance after
		/// PerformStep; only the drawn fill and the percentage are clamped.
		/// </summary>
		[Browsable(true), Category("Behavior"), DefaultValue(0), Description("Current value of progress")]
		public int Value
		{
			get
			{
				return m_Value;
			}
			set
			{
				m_Value = value;
				Invalidate();
				Update();
			}
		}

		[Browsable(true), Category("Behavior"), DefaultValue(true), Description("The lower bound of range this Progress Bar is working with")]
		public int Minimum
		{
			get
			{
				return m_Min;
			}
			set
			{
				if (m_Min != value)
				{
					if (value < m_Max)
					{
						m_Min = value;
						Invalidate();
						Update();
					}
				}
			}
		}

		[Category("Behavior"),  DefaultValue(""), Browsable(false), Description("Gets or sets the RALVONOContextMenu associated with the control.")]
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
		/// Hides the inherited ContextMenu so only RALVONOContextMenu is used; the getter always
		/// returns null.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new ContextMenu ContextMenu
		{
			get
			{
				return null;
			}
		}
		#endregion
		#region Drawing

		/// <summary>
		/// Layout is recomputed on every paint. With both label and button shown, the button sits 2
		/// pixels from the right edge and the label 10 pixels to its left. The bar starts at x 5
		/// and is label.Left - 20 wide, so it ends 15 pixels before the label. With neither shown,
		/// a 300-wide control gives a bar from x 5 to x 295.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			m_TextLabel.Font = Font;
			System.Drawing.SizeF size = g.MeasureString("000.000", m_TextLabel.Font);
			m_MaxLabelWidth = m_TextLabel.Width = (int)size.Width;

			RALVONOColor m_VisualProperties;
			// Colours come from RALVONOColor built with Enabled, so a disabled bar is painted
			// from a different palette.
			m_VisualProperties = new RALVONOColor(Enabled);

			cAgateGray = m_VisualProperties.GetAgateGray();
			cWhite = m_VisualProperties.GetWhite();
			cBlackBlue = m_VisualProperties.GetBlackBlue();
			cDustyGray = m_VisualProperties.GetDustyGray();
			cCoralRed = m_VisualProperties.GetColor(RALVONOColor.CoralRed);
			cRedBrown = m_VisualProperties.GetColor(RALVONOColor.RedBrown);

			brush = new SolidBrush(BackColor);
			brushDark = new SolidBrush(cBlackBlue);
			penWhite = new Pen(cWhite);
			penGrey = new Pen(cAgateGray);
			penBlack = new Pen(cBlackBlue);
			penGray = new Pen(cDustyGray);
			penCoralRed = new Pen(cCoralRed);
			brushGray = new SolidBrush(cAgateGray);
			brushRedBrown = new SolidBrush(cRedBrown);

			int nWidth = 0;
			if (m_bCancelButton && Label == true)
			{
				m_CancelButton.Left = Width - m_CancelButton.Width - 2;
				m_TextLabel.Left = m_CancelButton.Left - m_TextLabel.Width - 10;
				nWidth = m_TextLabel.Left - 20;
			}
			else 
			{
				if (Label == true)
				{
					m_TextLabel.Left = Width - m_TextLabel.Width - 2;
					nWidth = m_TextLabel.Left - 20;
				}
				else 
				{
					if (m_bCancelButton == true)
					{
						m_CancelButton.Left = Width - m_CancelButton.Width - 2;
						nWidth = m_CancelButton.Left - 20;
					}
					else 
					{
						nWidth = ClientRectangle.Width - 10;
					}
				}
			}

			Rectangle rect = new Rectangle(5, (ClientRectangle.Height - m_BarHeight)/ 2, nWidth, m_BarHeight);

			// The label and the button are centred on the bar's vertical midpoint.
			m_TextLabel.Top = rect.Top + (rect.Height / 2) - (m_TextLabel.Height / 2);
			m_CancelButton.Top = rect.Top + (rect.Height / 2) - (m_CancelButton.Height / 2);
			// DrawBar must run before DrawFiller, because the fill is painted over the white
			// interior that DrawBar draws.
			DrawBar(g, rect);
			DrawFiller(g, rect);
		}
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);

			if (Height != m_nMaxControlHeight)
			{
				Height = m_nMaxControlHeight;
			}
		}
		/// <summary>
		/// Releasing the right button shows RALVONOContextMenu at the click point; other buttons,
		/// or a null menu, do nothing here.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				if (m_ContextMenu != null)
				{
					m_ContextMenu.Show(this, new Point(e.X, e.Y));
				}
			}
		}
		/// <summary>
		/// Builds a five-point arrow one pixel outside BarRect, with a flat left edge, shoulders 6
		/// pixels before the right edge and the tip at the vertical middle one pixel past Right. It
		/// is filled white and outlined in black, then the two tip edges are redrawn in gray one
		/// pixel inward.
		/// </summary>
		private void DrawBar(Graphics g, Rectangle BarRect)
		{
			Point p1 = new Point(BarRect.Left - 1, BarRect.Top - 1);
			Point p2 = new Point(BarRect.Right - 6, BarRect.Top- 1);
			Point p3 = new Point(BarRect.Right + 1, BarRect.Top + (BarRect.Height / 2));
			Point p4 = new Point(BarRect.Right - 6, BarRect.Bottom + 1);
			Point p5 = new Point(BarRect.Left - 1, BarRect.Bottom + 1);

			PointF[] pPoints = new PointF[5];
			pPoints[0] = p1;
			pPoints[1] = p2;
			pPoints[2] = p3;
			pPoints[3] = p4;
			pPoints[4] = p5;
			GraphicsPath path = new GraphicsPath();
			path.AddPolygon(pPoints);

			g.FillPath(Brushes.White, path);
			g.DrawPath(penBlack, path);
			p2.Y += 1;
			p3.X -= 1;
			p4.Y -= 1;
			g.DrawLine(penGray, p2, p3);
			g.DrawLine(penGray, p3, p4);
		}

		/// <summary>
		/// Example: Minimum 0, Maximum 200 and Value 50 give 25 %, and with BarRect at x 5 and 206
		/// wide the tip lands at (206 - 6) * 0.25 + 11 = 61. The percentage is truncated, so 1 out
		/// of 300 shows 0 % and nothing is filled, while a Value of 250 is clamped to 200 and shows
		/// 100 %.
		/// </summary>
		private void DrawFiller(Graphics g, Rectangle BarRect)
		{
			double fPercentage;
			fPercentage = (double)Value;
			fPercentage = System.Math.Min(System.Math.Max(fPercentage, Minimum), Maximum);

			m_percent = (int)((fPercentage - Minimum) / (Maximum - Minimum) * 100.00);
			// The label text is rewritten on every paint from the clamped percentage, so text set
			// on the label elsewhere is replaced.
			m_TextLabel.Text = m_percent.ToString() + " %";
			
			if(m_percent != 0)
			{
				int nWidth = (int)((BarRect.Width - 6) * (float)(m_percent / 100.00) + (BarRect.Left + 6));

				Point p1 = new Point(BarRect.Left, BarRect.Top);
				Point p2 = new Point(nWidth - 6, BarRect.Top);
				Point p3 = new Point(nWidth, BarRect.Top + (BarRect.Height / 2));
				Point p4 = new Point(nWidth - 6, BarRect.Bottom);
				Point p5 = new Point(BarRect.Left, BarRect.Bottom);

				PointF[] pPoints = new PointF[5];
				pPoints[0] = p1;
				pPoints[1] = p2;
				pPoints[2] = p3;
				pPoints[3] = p4;
				pPoints[4] = p5;

				// The gradient runs from the bar's top-left corner to the tip, red-brown to coral
				// red, and the shape gets a white outline.
				LinearGradientBrush LinBrush = new LinearGradientBrush(p1, p3, cRedBrown, cCoralRed);
				GraphicsPath path = new GraphicsPath();
				path.AddPolygon(pPoints);
				g.FillPath(LinBrush, path);
				g.DrawPath(new Pen(Color.White), path);
			}
		}
		#endregion
		#region Public Methods

		/// <summary>
		/// Adds Step to Value with no bound: with Minimum 0, Maximum 100 and Step 10, a Value of 90
		/// becomes 100, and a further call gives 110, which still draws as 100 %.
		/// </summary>
		public void PerformStep()
		{
			Value = Value + m_Step;
		}
		#endregion
		#region EventHandlers

		/// <summary>
		/// Raises EventCancelProgress only when there are subscribers, passing the flag in a
		/// MyMessageArgs.
		/// </summary>
		private void CancelProgress(bool bCancel)
		{
			// raise an event
			if (EventCancelProgress != null)
			{
				MyMessageArgs args = new MyMessageArgs();
				args.CanceledProgress = bCancel;
				EventCancelProgress(this, args);
			}
		}

		/// <summary>
		/// Entering repaints only the button, while leaving, below, repaints the whole control.
		/// </summary>
		private void EnterCancelButton(object sender, EventArgs e)
		{
			m_CancelButton.Invalidate();
			Update();
		}

		private void LeaveCancelButton(object sender, EventArgs e)
		{
			Invalidate();
			Update();
		}

		/// <summary>
		/// Subscribers are notified before Value is reset to 0, so during the event Value still
		/// holds the progress reached; the next paint shows 0 % through DrawFiller.
		/// </summary>
		private void CancelButtonDown(object sender, EventArgs e)
		{
			CancelProgress(true);
			Value = 0;
			Text = "0 %";
			Invalidate();
			Update();
		}
		#endregion
	}
}
