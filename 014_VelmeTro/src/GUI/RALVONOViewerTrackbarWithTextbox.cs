using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using VelmeTro.GUI;
using System.Diagnostics;
using VelmeTro.General;

namespace VelmeTro.GUI
{
	/// <summary>
	/// Summary description for ViewerTrackbarObserver.
	/// </summary>
	public class RALVONOViewerTrackbarWithTextbox : System.Windows.Forms.UserControl
	{
		private RALVONOViewerTrackbar	ralvonoViewerTrackbar;
		private RALVONOTextBox			ralvonoTextBox;
		private RALVONOLabel			ralvonoLabel;
		protected EnumAppearance	m_eAppearance;
		protected int				nMaxTextLength = 50;
		protected int				nSpace = 5;			//for distance between controls
		/// <summary>
		/// OnResize pins the horizontal layout to this height and the vertical layout to
		/// m_nMaxWidth. This overrides the 37 px that the initialisers set.
		/// </summary>
		private int					m_nMaxHeight = 26;		//to maintain control's height
		private int					m_nMaxWidth = 26;		//to maintain control's width

		#region Constructor and Destructor
		/// <summary>
		/// Constructor
		/// </summary>
		public RALVONOViewerTrackbarWithTextbox()
		{
			this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint |
				System.Windows.Forms.ControlStyles.AllPaintingInWmPaint |
				System.Windows.Forms.ControlStyles.DoubleBuffer,
				true);

			this.SetStyle(System.Windows.Forms.ControlStyles.SupportsTransparentBackColor, true);

			this.Name = "ViewerTrackbarObserver";
			// The children must exist before InstallControls and the Appearance setter run,
			// because both use them.
			ralvonoViewerTrackbar = new RALVONOViewerTrackbar();
			ralvonoTextBox = new RALVONOTextBox();
			ralvonoLabel = new RALVONOLabel();

			this.InstallControls();
			//set Appearance property
			Appearance = EnumAppearance.Horizontal;

			this.BackColor = RALVONOColor.B10;
		}
		#endregion

		#region Public Methods
		private void InstallControls()
		{
			((System.ComponentModel.ISupportInitialize)(ralvonoViewerTrackbar)).BeginInit();
			this.SuspendLayout();
			// 
			// ralvonoViewerTrackbar
			// 
			ralvonoViewerTrackbar.Scroll += new System.EventHandler(Trackbar_Scroll);
			ralvonoViewerTrackbar.ValueChanged += new System.EventHandler(Trackbar_ValueChanged);
			ralvonoViewerTrackbar.FillColor = System.Drawing.Color.Empty;
			ralvonoViewerTrackbar.GradientFillColor_1 = System.Drawing.Color.Empty;
			ralvonoViewerTrackbar.GradientFillColor_2 = System.Drawing.Color.Empty;
			// The trackbar is zero-based while the box shows Value + 1. This range therefore
			// appears as 1 to 11, and the initial text "1" matches Value 0.
			ralvonoViewerTrackbar.Maximum = 10;
			ralvonoViewerTrackbar.Minimum = 0;
			ralvonoViewerTrackbar.AutoSize = false;
			// With IsSizeable false, the trackbar recomputes its range in its own OnResize. With
			// Sizable true, it does not force a 31 px height over the 37 px set by the layout
			// code.
			ralvonoViewerTrackbar.IsSizeable = false;
			ralvonoViewerTrackbar.RALVONOContextMenu = null;
			ralvonoViewerTrackbar.Name = "ralvonoViewerTrackbar";
			ralvonoViewerTrackbar.Sizable = true;
			// 
			// ralvonoTextBox
			// 
			ralvonoTextBox.SubmitInterval = 3000;
			ralvonoTextBox.TextSubmitted += new System.EventHandler(this.OnTextSubmitted);
			ralvonoTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
			ralvonoTextBox.Text = "1";
			ralvonoTextBox.AutoSubmit = true;
			ralvonoTextBox.BackColor = System.Drawing.Color.White;
			ralvonoTextBox.Border = true;
			ralvonoTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
			ralvonoTextBox.ForeColor = System.Drawing.Color.Black;
			ralvonoTextBox.RALVONOContextMenu = null;
			ralvonoTextBox.Name = "ralvonoTextBox";
			ralvonoTextBox.BorderColorBottom = System.Drawing.Color.FromArgb( 127, 128, 128);
			ralvonoTextBox.BorderColorTop = System.Drawing.Color.FromArgb( 35, 39, 46);
			// 
			// ralvonoLabel
			// 
			LabelText = "Label";
			ralvonoLabel.RALVONOContextMenu = null;
			ralvonoLabel.ForeColor = System.Drawing.Color.White;
			ralvonoLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);

			// 
			// RALVONOViewerTrackbarWithTextbox
			// 
			this.Controls.Add(ralvonoLabel);
			this.Controls.Add(ralvonoTextBox);
			this.Controls.Add(ralvonoViewerTrackbar);
			((System.ComponentModel.ISupportInitialize)(ralvonoViewerTrackbar)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Set the initial values and calculate widths for Horizontal appearance
		/// </summary>
		protected void InititializeHorizontalMode()
		{
			// 
			// ralvonoLabel
			// 
			ralvonoLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
			ralvonoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			ralvonoLabel.Size = new System.Drawing.Size(25, 20);
			ralvonoLabel.Location = new System.Drawing.Point(2, 4);

			// 
			// ralvonoViewerTrackbarWithTextbox Trackbar
			// 
			ralvonoViewerTrackbar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left |
				System.Windows.Forms.AnchorStyles.Right;
			ralvonoViewerTrackbar.Orientation = System.Windows.Forms.Orientation.Horizontal;
			ralvonoViewerTrackbar.Location = new System.Drawing.Point(ralvonoLabel.Right + nSpace, 0);
			this.ralvonoViewerTrackbar.Size = new System.Drawing.Size(50, 37);

			// 
			// ralvonoViewerTrackbarWithTextbox ralvonoTextBox
			// 
			ralvonoTextBox.Anchor = System.Windows.Forms.AnchorStyles.Right;
			ralvonoTextBox.Location = new System.Drawing.Point(this.ralvonoViewerTrackbar.Right + nSpace-2, 8);
			// With label 25, trackbar 50, box 28 and three 5 px gaps, the control starts 118 px
			// wide. OnResize then clamps its 37 px height to 26.
			ralvonoTextBox.Size = new System.Drawing.Size(28, 20);
			
			// initial size of the control
			this.Size = new System.Drawing.Size(this.ralvonoLabel.Width + this.ralvonoViewerTrackbar.Width + this.ralvonoTextBox.Width + 3*nSpace, 37);
		}

		/// <summary>
		/// Position the child controls inside the group control
		/// </summary>
		/// 
		public void PositionControls()
		{
			// The trackbar is placed from ralvonoLabel.Right before this call moves the label, so
			// a label move reaches the trackbar only on the next call. Example, horizontal, width
			// 118, label 25, box 28: the trackbar gets 118 - 20 - 25 - 28 = 45 px. At height 26
			// the 37 px trackbar sits at y (26-37)/2 = -5.
			if (Appearance == EnumAppearance.Horizontal)	//Horizontal
			{
				//position of viewertrackbar
				ralvonoViewerTrackbar.Location = new System.Drawing.Point(ralvonoLabel.Right + nSpace, (this.Height - ralvonoViewerTrackbar.Height) / 2);

				//size of viewertrackbar
				// change the size of ralvonoViewerTrackbar accordingly
				int nWidth = this.Width - 4*nSpace  - ralvonoLabel.Width - ralvonoTextBox.Width;
				ralvonoViewerTrackbar.Size = new System.Drawing.Size(nWidth, 37);

				//position of textbox
				// place the ralvonoTextBox close by on the ralvonoViewerTrackbar
				ralvonoTextBox.Location = new System.Drawing.Point(ralvonoViewerTrackbar.Right + nSpace, (this.Height - ralvonoTextBox.Height) / 2);

				//position of label
				// place the ralvonoLabel center aligned vertically
				ralvonoLabel.Location = new System.Drawing.Point(6, (this.Height - ralvonoLabel.Height) / 2);
			}
			else	//for vertical
			{
				//position of viewertrackbar
				ralvonoViewerTrackbar.Location = new System.Drawing.Point((this.Width - ralvonoViewerTrackbar.Width) / 2, ralvonoLabel.Bottom + nSpace);

				//size of viewertrackbar
				// change the size of ralvonoViewerTrackbar accordingly
				int nHeight = this.Height - 4*nSpace  - ralvonoLabel.Height - ralvonoTextBox.Height;
				ralvonoViewerTrackbar.Size = new System.Drawing.Size(37, nHeight);

				//position of textbox
				// place the ralvonoTextBox close by on the ralvonoViewerTrackbar
				ralvonoTextBox.Location = new System.Drawing.Point((this.Width - ralvonoTextBox.Width) / 2, ralvonoViewerTrackbar.Bottom + nSpace);

				//position of label
				// place the ralvonoLabel center aligned horizontally
				ralvonoLabel.Location = new System.Drawing.Point((this.Width - ralvonoLabel.Width) / 2, 6);
			}
		}

		/// <summary>
		/// Set the initial values and calculate widths for Vertical appearance
		/// </summary>

		protected void InititializeVerticalMode()
		{
			// 
			// ralvonoLabel
			// 
			ralvonoLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
			ralvonoLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			ralvonoLabel.Size = new System.Drawing.Size(25, 20);
			ralvonoLabel.Location = new System.Drawing.Point(6, 0);

			// 
			// ralvonoViewerTrackbarWithTextbox Trackbar
			// 
			ralvonoViewerTrackbar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom |
				System.Windows.Forms.AnchorStyles.Left;
			ralvonoViewerTrackbar.Orientation = System.Windows.Forms.Orientation.Vertical;
			ralvonoViewerTrackbar.Location = new System.Drawing.Point(0, ralvonoLabel.Bottom + nSpace);
			this.ralvonoViewerTrackbar.Size = new System.Drawing.Size(37, 50);

			// 
			// ralvonoViewerTrackbarWithTextbox ralvonoTextBox
			// 
			ralvonoTextBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			ralvonoTextBox.Location = new System.Drawing.Point(4, this.ralvonoViewerTrackbar.Bottom + nSpace);
			// The control starts 37 px wide, but OnResize then clamps the width to m_nMaxWidth.
			ralvonoTextBox.Size = new System.Drawing.Size(28, 20);

			// initial size of the control
			this.Size = new System.Drawing.Size(37, this.ralvonoLabel.Height + this.ralvonoViewerTrackbar.Height + this.ralvonoTextBox.Height + 3*nSpace);
		}

		/// <summary>
		/// 
		/// </summary>
		protected override void OnCreateControl()
		{
			// to handle the change in form's size during drag and drop
			base.OnCreateControl ();
			PositionControls();

		}
		/// <summary>
		/// 
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize (e);
			//it has fixed width or height, corrspondfing to its appearance
			if (Appearance == EnumAppearance.Horizontal)	//Horizontal
			{
				// Setting Height here raises OnResize again. The nested call finds the height
				// already equal and only repositions the children.
				if(Height != m_nMaxHeight)
				{
					Height = m_nMaxHeight;
				}
			}
			else		//Vertical
			{
				if(Width != m_nMaxWidth)
				{
					Width = m_nMaxWidth;
				}
			}
			PositionControls();
		}
		#endregion


		#region Public Properties
		/// <summary>
		/// Sets the underlying label's Text's property.
		/// 
		/// @since 1.5.0 RALVONOViewerTrackbarWithTextbox created
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		public string LabelText
		{
			get
			{
				return ralvonoLabel.Text;
			}

			set
			{
				// Unchanged text skips the measuring, but the label is still refreshed.
				if(value!=ralvonoLabel.Text)
				{
					try
					{
						//check text width
						Graphics grfx = this.CreateGraphics();
						if (Appearance == EnumAppearance.Horizontal)	//Horizontal
						{
							SizeF size = grfx.MeasureString(value, ralvonoLabel.Font);
							// The label is the text width + 5 px, capped at nMaxTextLength + 5 =
							// 55 when the text is truncated. For example, a measured 31.6 px gives
							// a width of 36.
							if(size.Width >= nMaxTextLength)
							{
								ralvonoLabel.Text = StringHelpers.TruncateString(value, nMaxTextLength, grfx, ralvonoLabel.Font);
								ralvonoLabel.Width = nMaxTextLength + 5;
							}
							else
							{
								ralvonoLabel.Text = value;
								ralvonoLabel.Width = (int)size.Width + 5;
							}
						}
						else			//for vertical
						{
							// The vertical layout also recentres the label horizontally.
							SizeF size = grfx.MeasureString(value, ralvonoLabel.Font);
							if(size.Width >= nMaxTextLength)
							{
								ralvonoLabel.Text = StringHelpers.TruncateString(value, nMaxTextLength, grfx, ralvonoLabel.Font);
								ralvonoLabel.Width = nMaxTextLength + 5;
							}
							else
							{
								ralvonoLabel.Text = value;
								ralvonoLabel.Width = (int)size.Width + 5;
							}
							// align it center
							ralvonoLabel.Location = new System.Drawing.Point((this.Width - ralvonoLabel.Width) / 2, ralvonoLabel.Location.Y);
						}
					}
					catch(Exception e)
					{
						// Any failure is traced and swallowed, and the label keeps whatever was
						// already set.
						VelmeTro.Pattern.GUILibDebugTracer.Trace(e.ToString());
					}
				}
				ralvonoLabel.Update();
			}
		}

		/// <summary>
		/// Gets the underlying trackbar.
		/// 
		/// @since 1.5.0 RALVONOViewerTrackbarWithTextbox created
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public RALVONOViewerTrackbar ImageSlider
		{
			get
			{
				return ralvonoViewerTrackbar;
			}
		}

		/// <summary>
		/// Gets or sets position of the result slider
		/// </summary>
		[Browsable(false)]
		public int Value
		{
			get
			{
				// This is the raw zero-based trackbar value, one less than the number shown in the
				// box.
				return ralvonoViewerTrackbar.Value;
			}
			set
			{
				ralvonoViewerTrackbar.Value = value;
			}
		}
		
		/// <summary>
		/// Sets the underlying trackbar's orientation and textbox's appearance.
		/// 
		/// @since 1.5.0 RALVONOViewerTrackbarWithTextbox created
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		public EnumAppearance Appearance
		{
			get
			{
				return m_eAppearance;
			}
			set
			{
				// Switching appearance reruns the full initialiser, which resets child sizes,
				// anchors and the control size. Update paints at once.
				m_eAppearance = value;
				// reset the appearance
				if(value == EnumAppearance.Horizontal)
				{
					this.InititializeHorizontalMode();	
				}
				else
				{
					this.InititializeVerticalMode();
				}
				Invalidate();
				Update();
			}
		}
		#endregion


		#region Protected and Private Methods
		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Trackbar_ValueChanged(object sender, System.EventArgs e)
		{
			// The display is one-based, so Value 0 shows as "1".
			int Val = ralvonoViewerTrackbar.Value + 1;
			CheckFontSize(Val);
			ralvonoTextBox.Text = Val.ToString();
			ralvonoTextBox.Update();
		}

		/// <summary>
		/// This function checks the font size of the value text, and make the text smaller if
		/// The value is too big. A max len of three digits are recommended for the best layout effect
		/// </summary>
		/// <param name="Val"></param>
		private void CheckFontSize(double Val)
		{
			// Values of 10000 and up (log10 >= 4) get the 6 pt font, while 9999 gives about 3.99
			// and keeps 7 pt.
			if(Math.Abs(Math.Log10(Val)) >= 4)
			{
				ralvonoTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F);
			}
			else
			{
				ralvonoTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F);
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Trackbar_Scroll(object sender, System.EventArgs e)
		{
			// Scroll updates the box the same way as ValueChanged.
			int Val = ralvonoViewerTrackbar.Value + 1;
			CheckFontSize(Val);
			ralvonoTextBox.Text = Val.ToString();
			ralvonoTextBox.Update();
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTextSubmitted(object sender, System.EventArgs e)
		{
			try
			{
				// Text that is not a whole number, or does not fit an int, throws and shows the
				// message box. Zero and negative numbers are ignored, and the text is left as
				// typed.
				int nNumber = System.Convert.ToInt32(ralvonoTextBox.Text);
				// value should not be Zero
				if(nNumber > 0)
				{
					nNumber = nNumber - 1;
					// Example with range 0 to 10: "12" becomes 11, which is then clamped to 10.
					nNumber = Math.Max(Math.Min(nNumber, ralvonoViewerTrackbar.Maximum), ralvonoViewerTrackbar.Minimum);
					ralvonoViewerTrackbar.Value = nNumber;
				}
			}
			catch(Exception ex) 
			{
				System.Console.WriteLine("Exception :" + ex.Message);
				RALVONOMessageBox.Show("Sorry, this is not a valid number.");
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnTextChanged(object sender, System.EventArgs e)
		{
			string strCurBox = ((RALVONOTextBox)sender).Text;
		}
		#endregion
	}
}
