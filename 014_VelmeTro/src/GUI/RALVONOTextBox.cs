using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using VelmeTro.Win32;
using VelmeTro.General;

namespace VelmeTro.GUI
{
	/// <summary>
	/// A TextBox consistent with the corporate identity.
	/// </summary>
	/// <remarks>
	/// <para>The RALVONOTextbox provides a textbox control. The background colour as well as the font is taken into account.</para>
	/// <para>On double click the selected text will be coloured with the background colour SandYellow.</para>
	/// <para>In opposite to TextBox, the text being selected will be coloured white to enhance the readability.</para>
	/// <para>It is coloured according to whether white will make it too light for the human eye to discern.</para>
	/// <para>The RALVONOTextBox has an ontextsubmitted event which will be fired a short time after the last keypress,</para>
	/// <para>or when the return button has been pressed.</para>
	/// </remarks>
	/// <code>
	/// private void ralvonoTextBox1_TextSubmitted(object sender, EventArgs e)
	/// {
	///		MessageBox.Show(this.ralvonoTextBox1.Text);
	/// }
	/// </code>
	/// <code>
	/// Private Sub ralvonoTextBox1_TextSubmitted(ByVal sender As Object, ByVal e As EventArgs) 
	///		MessageBox.Show(ralvonoTextBox1.Text)
	/// End Sub
	/// </code>
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(RALVONOTextBox), "RALVONOTextBox.bmp")]
	public class RALVONOTextBox : System.Windows.Forms.TextBox
	{
		private const int WM_RBUTTONUP = 0x0205;
		private const int WM_KEYDOWN = 0x0100;
		private const int WM_MOUSELEAVE = 0x02A3;

		/// <summary>
		/// Class for selection changed event arguments.
		/// </summary>
		public class SelectionChangedArgs : EventArgs
		{
			/// <summary>
			/// True if all text was selected, false otherwise.
			/// </summary>
			public bool SelectedAll;
		}

		/// <summary>
		/// Class for providing a picturebox to cover the whole control bounds.
		/// </summary>
		/// <remarks>
		/// This control passes mouse windows messages to its parent.
		/// </remarks>
		public class uPictureBox : PictureBox
		{
			/// <summary>
			/// constructor
			/// </summary>
			public uPictureBox()
			{
				// Not selectable, so the overlay never takes focus from the text box under it.
				SetStyle(System.Windows.Forms.ControlStyles.Selectable, false);
				SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
				SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
				SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
				Cursor = null;
				Enabled = true;
				SizeMode = PictureBoxSizeMode.Normal;
			}

			/// <summary>
			/// Called on windows messages.
			/// </summary>
			/// <remarks>
			/// The windows messages "WM_LBUTTONDOWN", "WM_RBUTTONDOWN", "WM_LBUTTONDBLCLK", "WM_MOUSELEAVE", "WM_MOUSEMOVE" are passed to the parent.
			/// On "WM_LBUTTONUP" the parent is invalidated.
			/// </remarks>
			/// <seealso cref="WndProc"/>
			protected override void WndProc(ref Message m)
			{		
				// Mouse messages are posted on to the parent text box, so clicks and drags on the
				// overlay still move the caret and selection.
				if(m.Msg==WindowsAPI.WM_LBUTTONDOWN || m.Msg==WindowsAPI.WM_RBUTTONDOWN || m.Msg==WindowsAPI.WM_LBUTTONDBLCLK
					|| m.Msg==WM_MOUSELEAVE || m.Msg==WindowsAPI.WM_MOUSEMOVE)
				{
					WindowsAPI.PostMessage(this.Parent.Handle,m.Msg,m.WParam.ToInt32(),m.LParam.ToInt32());
				}
				else if(m.Msg==WindowsAPI.WM_LBUTTONUP)
				{
					// The button-up is consumed here; invalidating the parent repaints it, which
					// rebuilds or hides the overlay.
					this.Parent.Invalidate();
				}
				else
				{
					base.WndProc (ref m);
				}

			}
		}


		private Color m_cTransparent;
		private bool m_bSelectAll;
		private uPictureBox m_PictureBox;
		private Bitmap m_Bitmap;
		private Color m_OldBackColor;
		private System.Windows.Forms.Timer m_Timer;
		private bool m_bBorder=true;
		private Color m_BorderColTop;
		private Color m_BorderColBottom;
		private bool m_bAutoSubmit;
		private RALVONOContextMenu m_ContextMenu;



		/// <summary>
		/// Event fired when the text selction was changed.
		/// </summary>
		[Category("Behavior"), Description("Event fired when the text selction was changed."), Browsable(true)]
		public event EventHandler SelectionChanged;

		/// <summary>
		/// Event fired after text was editted and return was pressed, or keys weren't pressed for a little time.
		/// </summary>
		[Category("Behavior"), Description("Event fired after text was editted and return was pressed, or keys weren't pressed for a little time."), Browsable(true)]
		public event EventHandler TextSubmitted;

		/// <summary>
		/// Switches the textbox into global disable mode which means white on grey instead of the normal grey on white.
		/// </summary>
		public static bool Disabled;

		delegate Color PixelChanger(Color pixelColour);
		Color [] interpColour = new Color[256];
		int interpR;
		int interpG;
		int interpB;

		/// <summary>
		/// constructor
		/// </summary>
		public RALVONOTextBox() 
		{
			m_PictureBox = new uPictureBox();
			// The picture box fills the whole control and is shown over the text only while a
			// recoloured selection is displayed.
			Controls.Add(m_PictureBox);
			m_PictureBox.BackColor = Color.Transparent;
			m_PictureBox.Dock = DockStyle.Fill;
			m_PictureBox.Visible = false;
			InitializeComponent();
			Font=FontHelper.F02_Medium;
			ForeColor=Color.Black;
			BackColor=Color.White;
			m_cTransparent=BackColor;
			m_BorderColTop=General.RALVONOColor.BlackBlue;
			m_BorderColBottom=General.RALVONOColor.DustyGray;
			m_Bitmap=null;
			m_Timer = new System.Windows.Forms.Timer();
			// Two seconds between the last change and the automatic submission.
			SubmitInterval=2000;
			AutoSubmit=false;
			m_Timer.Tick+=new EventHandler(timer_Tick);
		}

		/// <summary>
		/// REmoved handler when control gets disposed.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// The removed handler is a new delegate to the same method, which delegate
				// equality treats as the same subscription.
				m_Timer.Tick-=new EventHandler(timer_Tick);
			}
			base.Dispose( disposing );
		}

		#region Eventhandlers

		private void InitializeComponent()
		{
			this.Leave += new System.EventHandler(this.RALVONOTextBox_Leave);
			this.Enter += new System.EventHandler(this.RALVONOTextBox_Enter);
		}
		private void RALVONOTextBox_Enter(object sender, System.EventArgs e)
		{
			Invalidate();
		}

		private void RALVONOTextBox_Leave(object sender, System.EventArgs e)
		{
			Invalidate();
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			// The timer is stopped on the first tick, so one pause in typing raises exactly one
			// submission.
			m_Timer.Stop();
			if(TextSubmitted!=null)	TextSubmitted(this,new EventArgs());
		}

		/// <summary>
		/// Sets proper background color.
		/// </summary>
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged (e);
			// Used as the outermost border line colour so the border blends into the parent
			// background.
			if(Parent!=null)
				m_cTransparent=Parent.BackColor;

		}

		/// <summary>
		/// Sets proper background color.
		/// </summary>
		protected override void OnParentBackColorChanged(EventArgs e)
		{
			base.OnParentBackColorChanged (e);
			if(Parent!=null)
				m_cTransparent=Parent.BackColor;

		}

		/// <summary>
		/// Used if user gets focus via a click on itself or via tab.
		/// Selects the text.
		/// </summary>
		/// <remarks>
		/// Shows the bitmap if text has been selected.
		/// </remarks>
		/// <seealso cref="GetBitmaps"/>
		/// <seealso cref="SelectionChanged"/>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus (e);
			// A selection made by double click before focus is shown with the SandYellow
			// background.
			if(m_bSelectAll)
			{
				m_OldBackColor=BackColor;
				BackColor=General.RALVONOColor.SandYellow;
			}
			if(this.SelectionLength!=0 && Focused)
			{
				m_PictureBox.Visible=true;
				GetBitmaps();
				if(m_PictureBox.Image!=null) m_PictureBox.Image.Dispose();
				m_PictureBox.Image=(Bitmap)m_Bitmap.Clone();
				SendSelectionChangedEvent(m_bSelectAll);
			}
			else
			{
				m_PictureBox.Visible=false;
			}
		
		}

		/// <summary>
		/// Used if user lost focus. Resets the background colour if it was changed before.
		/// </summary>
		/// <remarks>
		/// Always invisalizes the pictureBox on itself.
		/// </remarks>
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus (e);
			// m_OldBackColor is restored only in select-all mode, when it holds the saved colour.
			if(m_bSelectAll) BackColor=m_OldBackColor;
			m_PictureBox.Visible=false;
			// Leaving the control always submits when there is a handler, with or without
			// AutoSubmit, and cancels any pending timed submission.
			if(TextSubmitted!=null)
			{
				m_Timer.Stop();
				TextSubmitted(this,new EventArgs());
			}
		}
		#endregion

		#region RALVONO Events

		/// <summary>
		/// Turns the colors around if the background of the textbox is greyed.
		/// </summary>
		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged (e);
			// A read-only box keeps the colours set by OnReadOnlyChanged when enabled state
			// changes.
			if(!this.ReadOnly)
			{
				if(this.Enabled)
				{
					BackColor=General.RALVONOColor.B01;
					ForeColor=General.RALVONOColor.T_01;
				}
				else
				{
					BackColor=General.RALVONOColor.B14;
					ForeColor=General.RALVONOColor.T_11;
				}
				Invalidate();
				Update();
			}
		}

		/// <summary>
		/// Starts the Timer to automatically submit, if the submit-property is true.
		/// </summary>
		/// <remarks>
		/// The event is fired a given number of milli seconds after the last event occured.
		/// This number is set with the SubmitInterval-property which is 2000 milli seconds as default.
		/// </remarks>
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged (e);
			if(AutoSubmit)
			{
				// Restarting on every change makes the interval count from the last key press.
				m_Timer.Stop();
				m_Timer.Start();
			}
		}

		/// <summary>
		/// Turns the colors around if the background of the textbox is greyed.
		/// </summary>
		protected override void OnReadOnlyChanged(EventArgs e)
		{
			base.OnReadOnlyChanged (e);
			if(this.ReadOnly)
			{
				BackColor=General.RALVONOColor.B14;
			}
			else
			{
				BackColor=General.RALVONOColor.B01;
			}
			// The read-only colour becomes the one restored after select-all and on losing focus.
			m_OldBackColor=BackColor;
			Invalidate();
			Update();

		}

		private void SendSelectionChangedEvent(bool bSelectAll)
		{
			if(SelectionChanged!=null)
			{
				SelectionChangedArgs e = new SelectionChangedArgs();
				e.SelectedAll = bSelectAll;
				SelectionChanged(this, e);
			}
		}
		#endregion

		#region AsssistMethods
		/// <summary>
		/// Returns the bounding rectangle of the textbox.
		/// </summary>
		private Rectangle GetTextBoxRect()
		{
			RECT r = new RECT();
			WindowsAPI.GetWindowRect ( this.Handle, ref r);
			// Only the size is kept; the origin is 0,0 because drawing goes into the window DC.
			Rectangle rectTextbox = new Rectangle(0,0, r.right - r.left, r.bottom - r.top);
			return rectTextbox;
		}

		/// <summary>
		/// Returns the bounding rectangle of the text itself.
		/// </summary>
		/// <param name="rect">the bounding rectangle of the textbox</param>
		private RectangleF GetTextRect(Graphics g,Rectangle rect)
		{
			SizeF sizef=g.MeasureString(Text,Font);
			PointF pt = new PointF(rect.Left,rect.Top + (rect.Height-sizef.Height)/2);
			RectangleF rt = new RectangleF(pt,sizef);

			CharacterRange[] charRanges = {
                              new CharacterRange(0, Text.Length-1)
                            };
			StringFormat stringFormat =  new StringFormat();
			stringFormat.SetMeasurableCharacterRanges (charRanges);

            Region[] charRangeBounds = new Region[1];
			charRangeBounds=g.MeasureCharacterRanges(Text,Font,rt,stringFormat);
			
			return charRangeBounds[0].GetBounds(g);
		}

		/// <summary>
		/// Draws the textbox.
		/// </summary>
		/// <remarks>
		/// Border colors are chosen on behalf of their state in connection with the RALVONOColor class.
		/// Painting is done in doublebuffering flavor.
		/// </remarks>
		private void DrawRALVONOTextBox() 
		{
			RALVONOColor ralvonoColor = new RALVONOColor(Enabled);
			// The window DC includes the non-client area, so the border can be drawn over the
			// native frame.
			IntPtr hdc = WindowsAPI.GetWindowDC(Handle);
			Graphics g = Graphics.FromHdc(hdc);
			VelmeTro.Drawing.DoubleBuffer buffer = new VelmeTro.Drawing.DoubleBuffer();

			Rectangle rect = GetTextBoxRect();
			Graphics gBuffer =buffer.GetBufferGraphicsDevice(Color.Transparent, rect.Size, true,System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			if(m_bBorder)
			{
				Pen pBackColor = new Pen(m_cTransparent);
				Rectangle r =  rect;
				// DrawRectangle covers width plus one pixels, so the size is reduced by one to
				// stay inside the window.
				r.Width-=1;
				r.Height-=1;
				gBuffer.DrawRectangle(pBackColor,r);
				r.Inflate(-1,-1);

				// When focused, two offset rectangles form a frame with clipped corners in place
				// of the two-tone border.
				if (Focused)
				{
					Pen pFocus = new Pen(General.RALVONOColor.CoralRed);
					Rectangle r2=new Rectangle(0,0,0,0);
					Rectangle r3 = new Rectangle(0,0,0,0);
					r2.X=rect.X;
					r2.Y=rect.Y+1;
					r2.Width=rect.Width-1;
					r2.Height=rect.Height-3;
					gBuffer.DrawRectangle(pFocus,r2);
					r3.X=rect.X+1;
					r3.Y=rect.Y;
					r3.Width=rect.Width-3;
					r3.Height=rect.Height-1;
					gBuffer.DrawRectangle(pFocus,r3);
				}
				else
				{
					Color colortop=ralvonoColor.GetColor(m_BorderColTop);
					Color colorbottom=ralvonoColor.GetColor(m_BorderColBottom); 			
					Pen pBottom = new Pen(colorbottom);
					Pen pTop = new Pen(colortop); 			
					// The bottom colour draws the whole rectangle and the top and left edges are
					// then overdrawn, giving a sunken look.
					gBuffer.DrawRectangle(pBottom,r);
					gBuffer.DrawLine(pTop,r.Left,r.Top,r.Right,r.Top);
					gBuffer.DrawLine(pTop,r.Left,r.Top,r.Left,r.Bottom);
				}
			}
			buffer.PaintBuffer(g,rect.Left,rect.Top);
			buffer.Dispose();
			g.Dispose();
			WindowsAPI.ReleaseDC(Handle,hdc);

		}
	


		/// <summary>
		/// Returns the rectangle of the measured text.
		/// </summary>
		/// <remarks>
		/// Should not be needed in the future but the textselection by MSFT was not trustworthy.
		/// </remarks>
		protected Rectangle GetSelectionRect()
		{
			IntPtr hdc = WindowsAPI.GetWindowDC(Handle);
			Graphics g = Graphics.FromHdc(hdc);

			SizeF sizef = g.MeasureString(Text,Font);
			Rectangle rf = new Rectangle(0,0,Convert.ToInt32(sizef.Width), Convert.ToInt32(sizef.Height));

			g.Dispose();
			WindowsAPI.ReleaseDC(Handle,hdc);		
			return rf;

		}

	
		/// <summary>
		/// Creates the bitmap used for recolouring the selection.
		/// </summary>
		/// <remarks>
		/// The bitmap is a copy of the overall window.
		/// The selection rectangle is found by scanning it pixel by pixel for the system highlight colour.
		/// The pixels within that rectangle are then recoloured.
		/// </remarks>
		private void GetBitmaps()
		{
			if(m_Bitmap!=null)
			{
				m_Bitmap.Dispose();
				m_Bitmap=null;
			}

			Rectangle r1=GetTextBoxRect();
			m_Bitmap = new Bitmap(r1.Width, r1.Height);
			Tools.CaptureWindow(this,ref m_Bitmap);

			
		
			Color SelectionColor = ColorTranslator.FromWin32(WindowsAPI.GetSysColor(WindowsAPI.COLOR_HIGHLIGHT)); //Highlight color
			Color SelectionTextColor = ColorTranslator.FromWin32(WindowsAPI.GetSysColor(WindowsAPI.COLOR_HIGHLIGHTTEXT)); 

			//Create two points: start and end of selection.
			Point ptSelStart = new Point(0,0);
			Point ptSelEnd = new Point(0,0);
			
			//Iterate through match column wise starting from left.
			//You need not to return to 0 because MultiLine is not allowed for RALVONOTextBox
			if(!Multiline)
			{
				// The measured rectangle is not used by the scan below.
				Rectangle rSel=GetSelectionRect(); 
				for (int i=0;i<m_Bitmap.Width;i++)
				{
					// The scan runs along the middle row of the captured window; if no pixel there
					// matches the highlight colour the start stays at column 0.
					Color c = m_Bitmap.GetPixel(i,m_Bitmap.Height/2); //middle of visible text
					if(c.ToArgb()==SelectionColor.ToArgb()) 
						//if your selected columnindex has the selected text pixels, your done!
					{
						ptSelStart.X=i;
						break;
					}
				}
				for (int i=0;i<m_Bitmap.Height;i++)
				{
					Color c = m_Bitmap.GetPixel(ptSelStart.X,i);
					if(c.ToArgb()==SelectionColor.ToArgb()) 
						//if your selected line has the selected text pixels, your done!
					{
						ptSelStart.Y=i;
						break;
					}
				}
			
				// The end is searched from the right on the row where the start was found, so the
				// selection is taken as one rectangle between the two corners.
				for (int i=m_Bitmap.Width-1;i>=0;i--)
				{
					Color c = m_Bitmap.GetPixel(i,ptSelStart.Y);
					if(c.ToArgb()==SelectionColor.ToArgb()) 
						// if your selected line has the selected text pixels, your done!
					{
						ptSelEnd.X=i;
						break;
					}
				}
				for (int i=m_Bitmap.Height-1;i>=0;i--)
				{
					Color c = m_Bitmap.GetPixel(ptSelEnd.X,i);
					if(c.ToArgb()==SelectionColor.ToArgb()) 
						//if your selected line has the selected text pixels, your done!
					{
						ptSelEnd.Y=i;
						break;
					}
				}
				

				PixelChanger pc;
				if(Disabled)
				{
					pc = new PixelChanger(unchanged);
				}
				else if(greyness(SelectionTextColor)>127)
				{
					pc = new PixelChanger(greyInvert);
				}
				else
				{
					pc = new PixelChanger(greyNoInvert);
				}
				repaintBitmap(SelectionColor,SelectionTextColor,ptSelStart,ptSelEnd,pc);			
			}
		}

		/// <summary>
		/// 
		/// Mark the pixels in the bitmap with with colors to simulate the XP selection highlights.
		/// 
		/// </summary>
		/// <param name="ptTop">Top of selection to be repainted.</param>
		/// <param name="ptBottom">Bottom of selection to be repainted.</param>
		/// <param name="changer">the pixel changer function</param>
		private void repaintBitmap(Color selColor,Color selTextColor,Point ptTop,Point ptBottom,PixelChanger changer)
		{
			fillInterpolationTables(selColor,selTextColor);
			
			// Both corners are inclusive, so a one pixel selection still repaints that pixel.
			for(int x=ptTop.X;x<=ptBottom.X;x++)
			{
				for(int y=ptTop.Y;y<=ptBottom.Y;y++)
				{
					Color pixelColour = m_Bitmap.GetPixel(x,y);
					// Pixels in exactly the system highlight colour become the selection
					// background; all other pixels in the rectangle are treated as text and
					// recoloured through the chosen changer.
					if(pixelColour.ToArgb() == selColor.ToArgb())
					{				
						pixelColour=General.RALVONOColor.SandYellow;
					}
					else
					{
						pixelColour = changer(pixelColour);
					}
					m_Bitmap.SetPixel(x,y,pixelColour);
				}
			}
		}

		private Color unchanged(Color pixelColour)
		{
			return ForeColor;
		}
		private Color greyInvert(Color pixelColour)
		{
			// Index 255 minus the grey level: a light pixel maps towards the fore colour end of
			// the table and a dark pixel towards the SandYellow end.
			return interpColour[255-greyness(pixelColour)];
		}
		private Color greyNoInvert(Color pixelColour)
		{
			return interpColour[greyness(pixelColour)];
		}
		private int greyness(Color pixelColour)
		{
			// Each channel is weighted by .333, so pure white gives 254 rather than 255, and the
			// table index stays within 0 to 254.
			return (int)(.333*pixelColour.R+.333*pixelColour.G+.333*pixelColour.B);
		}
		private void fillInterpolationTables(Color selColor,Color selTextColor)
		{
			int orgR=General.RALVONOColor.SandYellow.R;
			int repR=ForeColor.R;
			int orgG=General.RALVONOColor.SandYellow.G;
			int repG=ForeColor.G;
			int orgB=General.RALVONOColor.SandYellow.B;
			int repB=ForeColor.B;
			for (int i=0;i<256;i++)
			{
				// we must use something like gamma-log red rather than red...
				interpR=(int)Math.Sqrt((repR-(repR-orgR)*i/255)*255);
				interpG=(int)Math.Sqrt((repG-(repG-orgG)*i/255)*255);
				interpB=(int)Math.Sqrt((repB-(repB-orgB)*i/255)*255);
				interpColour[i]=Color.FromArgb(interpR,interpG,interpB);
			}
		}

		#endregion

		#region Windows messages
		/// <summary>
		/// Called on WindowsMessages.
		/// WM_PAINT,WM_LBUTTONDBLCLK,WM_LBUTTONDOWN,WM_RBUTTONUP,WM_MOUSEMOVE and WM_KEYDOWN are intercepted to handle the selections properly.
		/// </summary>
		/// <seealso cref="OnGotFocus"/>
		/// <seealso cref="OnLostFocus"/>
		protected override void WndProc(ref Message m)
		{
			switch(m.Msg)
			{
				// The base paints first so the capture in GetBitmaps sees the native selection,
				// which the picture box then covers with the recoloured copy; the border is drawn
				// last so it sits over both.
				case WindowsAPI.WM_PAINT:
					base.WndProc (ref m);
					if(this.SelectionLength!=0 && Focused)
					{
						m_PictureBox.Visible=true;
						GetBitmaps();
						if(m_PictureBox.Image!=null) m_PictureBox.Image.Dispose();
						m_PictureBox.Image=(Bitmap)m_Bitmap.Clone();
						SendSelectionChangedEvent(m_bSelectAll);
					}
					else
					{
						m_PictureBox.Visible=false;
					}
					//DRAWING
					DrawRALVONOTextBox();
					break;
				case WindowsAPI.WM_LBUTTONDBLCLK:
					// The current colour is kept so that a later click, key press or loss of focus
					// restores it.
					m_OldBackColor=BackColor;
					BackColor=General.RALVONOColor.SandYellow;
					m_bSelectAll=true;
					// The colour and select-all flag are set before the base handles the double
					// click, so the selection the base makes is already reported as select-all.
					base.WndProc (ref m);
					if(this.SelectionLength!=0 && Focused)
					{
						m_PictureBox.Visible=true;
						GetBitmaps();
						if(m_PictureBox.Image!=null) m_PictureBox.Image.Dispose();
						m_PictureBox.Image=(Bitmap)m_Bitmap.Clone();
						SendSelectionChangedEvent(m_bSelectAll);
					}
					else
					{
						m_PictureBox.Visible=false;
					}
					break;
				case WindowsAPI.WM_LBUTTONDOWN:
					// A single click ends select-all mode and restores the colour saved before the
					// double click.
					base.WndProc (ref m);
					if(m_bSelectAll) BackColor=m_OldBackColor;
					m_bSelectAll=false;
					SendSelectionChangedEvent(m_bSelectAll);
					break;
				// The base handler is not called, so the native text box menu never appears; with
				// no RALVONOContextMenu set a right click shows nothing.
				case WM_RBUTTONUP:
					if(m_ContextMenu!=null)
					{
						Cursor=System.Windows.Forms.Cursors.Arrow;
						// The low and high words of lParam hold the client coordinates of the
						// click.
						m_ContextMenu.Show(this,new Point(Tools.LoWord(m.LParam.ToInt32()),Tools.HiWord(m.LParam.ToInt32())));
					}
					Cursor=System.Windows.Forms.Cursors.IBeam;
					break;
				case WindowsAPI.WM_MOUSEMOVE:
					base.WndProc (ref m);
					// The overlay is only refreshed while dragging with just the left button held.
					if((int)m.WParam==WindowsAPI.MK_LBUTTON)
					{
						if(this.SelectionLength!=0 && Focused)
						{
							m_PictureBox.Visible=true;
							GetBitmaps();
							if(m_PictureBox.Image!=null) m_PictureBox.Image.Dispose();
							m_PictureBox.Image=(Bitmap)m_Bitmap.Clone();
							SendSelectionChangedEvent(m_bSelectAll);
						}
						else
						{
							m_PictureBox.Visible=false;
						}
					}
					break;
				case WM_KEYDOWN:
					base.WndProc (ref m);
					if(m_bSelectAll) BackColor=m_OldBackColor;
					m_bSelectAll=false;
					// Only Shift or Ctrl+Shift can extend a selection from the keyboard, so only
					// then is the overlay rebuilt; any other key hides it.
					if(ModifierKeys==System.Windows.Forms.Keys.Shift || (ModifierKeys&System.Windows.Forms.Keys.Control)==System.Windows.Forms.Keys.Control
						&& (ModifierKeys&System.Windows.Forms.Keys.Shift)==System.Windows.Forms.Keys.Shift)
					{
						
						if(this.SelectionLength!=0 && Focused)
						{
							m_PictureBox.Visible=true;
							GetBitmaps();
							if(m_PictureBox.Image!=null) m_PictureBox.Image.Dispose();
							m_PictureBox.Image=(Bitmap)m_Bitmap.Clone();
							SendSelectionChangedEvent(m_bSelectAll);
						}
						else
						{
							m_PictureBox.Visible=false;
						}
					}
					else
					{
						m_PictureBox.Visible=false;
						// Return submits at once and stops the pending timer so the same edit is
						// not submitted twice.
						if((int)m.WParam==WindowsAPI.VK_RETURN && TextSubmitted!=null)
						{
							m_Timer.Stop();
							TextSubmitted(this,new EventArgs());
						}
					}
					break;
				default:
					base.WndProc (ref m);
					break;					
			}
		}
		#endregion

		#region Properties



		/// <summary>
		/// Gets or sets the RALVONOContextMenu associated with the control.
		/// </summary>
		/// <value>A <see cref="RALVONOContextMenu"/> that represents the shortcut menu for the control.</value>
		/// <remarks> The ContextMenu property specifies the RALVONOContextMenu to be used for right clicking over the control.
		/// A RALVONOContextMenu instance must exist where there is supposed to be a context menu which is not the case usually.</remarks>
		[
		Category("Behavior"),
		Browsable(false),
		Description("Gets or sets the RALVONOContextMenu associated with the control."),
		DefaultValue("")
		]
		public RALVONOContextMenu RALVONOContextMenu
		{
			set
			{
				m_ContextMenu=value;
			}
			get
			{
				return m_ContextMenu;
			}
		}

		/// <summary>
		/// Overriden property.
		/// </summary>
		/// <value>Always null.</value>
		/// <remarks>
		/// See RALVONOContextMenu property.
		/// </remarks>
		/// <seealso cref="RALVONOContextMenu"/>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new ContextMenu ContextMenu
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Set a border to a stand alone textbox, or deselect the border for an embedded textbox
		/// </summary>
		[Browsable(true), Category("Appearance"), Description("Set a border to a stand alone textbox, or deselect the border for an embedded textbox")]
		public bool Border
		{
			set
			{
				m_bBorder=value;
				if(m_bBorder)
				{
					this.BorderStyle=System.Windows.Forms.BorderStyle.Fixed3D;
				}
				else
				{
					this.BorderStyle=System.Windows.Forms.BorderStyle.None;
				}
				Invalidate();
			}
			get
			{
				return m_bBorder;
			}
		}

		/// <summary>
		/// Sets/ Gets the upper left of a border of a standalone textbox. If the control is enabled, the SystemSettings-Color will be retrieved.
		/// </summary>
		public Color BorderColorTop
		{
			get
			{
				return m_BorderColTop;
			}
			set
			{
				m_BorderColTop=value;
				Invalidate();
				Update();
			}
		}
		/// <summary>
		/// Sets/ Gets the lower right of a border of a standalone textbox. If the control is enabled, the SystemSettings-Color will be retrieved.
		/// </summary>
		public Color BorderColorBottom
		{
			get
			{
				return m_BorderColBottom;
			}
			set
			{
				m_BorderColBottom=value;
				Invalidate();
				Update();
			}
		}


		/// <summary>
		/// Activates/deactivates continous text event returns, i.e. automatic submission of text.
		/// </summary>
		public bool AutoSubmit
		{
			get
			{
				return m_bAutoSubmit;
			}
			set
			{
				m_bAutoSubmit=value;
				// Enabling the timer here already starts it, so turning AutoSubmit on can submit
				// once without any typing.
				m_Timer.Enabled=m_bAutoSubmit;
			}
		}

		/// <summary>
		/// The event of automatic submitted text will be fired "SubmitInterval" milli seconds after the last key was pressed.
		/// </summary>
		public int SubmitInterval
		{
			get
			{
				return m_Timer.Interval;
			}
			set
			{
				m_Timer.Interval=value;
			}
		}
		#endregion
	}
}
