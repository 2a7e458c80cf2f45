/*
 * Combines a row of player buttons and a trackbar-with-textbox into one strip that can be laid out
 * horizontally or vertically. Setting Appearance configures both children, resizes the strip and
 * calls PositionControls, and OnResize keeps the thin side fixed at 28 pixels before
 * repositioning. The button events move the inner ImageSlider's Value by one step, to either end,
 * or back to 0 before play, each under m_Mutex. The slider's ValueChanged and Scroll events are
 * re-raised with this control as sender.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using VelmeTro.Drawing;
using System.Threading;

namespace VelmeTro.GUI
{
   public class RALVONOPlayerWithTrackbar : RALVONOBufferedUserControl
	{
		#region Private Members
		private RALVONOViewerTrackbarWithTextbox		ralvonoViewerTrackbarWithTextbox;
		protected RALVONOPlayerButtons					ralvonoPlayerButtons;
		protected EnumAppearance					m_eAppearance;
		/// <summary>
		/// Held by every button handler while it reads and writes ImageSlider.Value, so each
		/// check-and-step completes before another thread can change the value; a Mutex is owned
		/// per thread and the same thread can enter it again.
		/// </summary>
		private Mutex m_Mutex = new Mutex();
		/// <summary>
		/// Fixed thickness of the strip: OnResize forces Height to this value in horizontal layout,
		/// and Width to m_nMaxWidth in vertical layout.
		/// </summary>
		private int m_nMaxHeight = 28;
		private int m_nMaxWidth = 28;
		#endregion
		#region Public Events
		[Category("Action")]
		[Description("Occurs when value of trackbar changes")]
		[Browsable(true)]
		public event EventHandler TrackbarValueChangedEvent;
		[Category("Action")]
		[Description("Occurs when the trackbar is scrolled")]
		[Browsable(true)]
		public event EventHandler TrackbarScrollEvent;
		#endregion
       #region Public Constructor

       public RALVONOPlayerWithTrackbar(EnumAppearance appearance)
       {
          SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
          SetStyle(ControlStyles.SupportsTransparentBackColor, true);
          ralvonoPlayerButtons = new RALVONOPlayerButtons(appearance);
          ralvonoViewerTrackbarWithTextbox = new RALVONOViewerTrackbarWithTextbox();

          Name = "RALVONOPlayerWithTrackbar";
          // InstallControls must run before Appearance is set, because the Appearance setter
          // configures and positions both child controls.
          InstallControls();
          Appearance = appearance;

			//some things are just in the PlayerWithTrackbar
			 ralvonoViewerTrackbarWithTextbox.ImageSlider.ValueChanged += new EventHandler(ImageSlider_ValueChanged); 
			 // The slider's events are relayed through ImageSlider_ValueChanged and
			 // ImageSlider_Scroll, so outside code can subscribe to this control instead of the
			 // slider.
			 ralvonoViewerTrackbarWithTextbox.ImageSlider.Scroll += new EventHandler(ImageSlider_Scroll);

          //connect the handlers for the player buttons
          ralvonoPlayerButtons.Backward += new EventHandler(OnPlayerButtonsBackward);
          ralvonoPlayerButtons.First    += new EventHandler(OnPlayerButtonsFirst);
          ralvonoPlayerButtons.Forward  += new EventHandler(OnPlayerButtonsForward);
          ralvonoPlayerButtons.Last     += new EventHandler(OnPlayerButtonsLast);
          ralvonoPlayerButtons.Play     += new EventHandler(OnPlayerButtonsPlay);
          // The paint hook adds a small patch in the trackbar's colour over the corner of the
          // buttons that touches the trackbar.
          ralvonoPlayerButtons.Paint    += new PaintEventHandler(OnPlayerButtonsPaint);
       }

       #endregion
       #region Private Methods
       private void InstallControls()
       {
          SuspendLayout();

          // ralvonoPlayerButtons
          ralvonoPlayerButtons.Name = "ralvonoPlayerButtons";
          ralvonoPlayerButtons.TabIndex = 0;
          // ralvonoViewerTrackbarWithTextbox
          ralvonoViewerTrackbarWithTextbox.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
          ralvonoViewerTrackbarWithTextbox.BackColor = Color.FromArgb(87, 91, 94);
          ralvonoViewerTrackbarWithTextbox.Name = "ralvonoViewerTrackbarWithTextbox";
          ralvonoViewerTrackbarWithTextbox.TabIndex = 1;

          Controls.Add(ralvonoViewerTrackbarWithTextbox);
          Controls.Add(ralvonoPlayerButtons);

          ResumeLayout(false);
       }

       /// <summary>
       /// Places the buttons at the origin and gives the trackbar the rest of the strip, beside the
       /// buttons when horizontal and below them when vertical; for example a 500-wide horizontal
       /// strip with 100-wide buttons puts the trackbar at x 100, 400 wide, at full height.
       /// </summary>
       public void PositionControls()
       {
          if (Appearance == EnumAppearance.Horizontal)
          {
             // Player-Buttons

             ralvonoPlayerButtons.Location = new Point(0, 0);

             // Trackbar

             ralvonoViewerTrackbarWithTextbox.Location = new Point(ralvonoPlayerButtons.Right, 0);
             ralvonoViewerTrackbarWithTextbox.Size = new Size(Width - ralvonoPlayerButtons.Width, Height);
          }
          else
          {
             // Player-Buttons

             ralvonoPlayerButtons.Location = new Point(0, 0);

             // Trackbar

             ralvonoViewerTrackbarWithTextbox.Location = new Point(0, ralvonoPlayerButtons.Bottom);
             ralvonoViewerTrackbarWithTextbox.Size = new Size(Width, Height - ralvonoPlayerButtons.Height);
          }
       }

       #region Initialize

       /// <summary>
       /// Switches both children to horizontal and sizes the strip 500 wide by m_nMaxHeight; a
       /// change of size runs OnResize, which repositions the children.
       /// </summary>
       private void InititializeHorizontalView()
       {
          ralvonoPlayerButtons.Appearance = EnumAppearance.Horizontal;
          ralvonoViewerTrackbarWithTextbox.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
          ralvonoViewerTrackbarWithTextbox.Appearance = EnumAppearance.Horizontal;
          Size = new Size(500, m_nMaxHeight);
       }

       private void InititializeVerticalView()
       {
          SuspendLayout();

          ralvonoPlayerButtons.Appearance = EnumAppearance.Vertical;
          // In vertical layout the trackbar stretches with the bottom edge instead of the right
          // edge.
          ralvonoViewerTrackbarWithTextbox.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Bottom;
          ralvonoViewerTrackbarWithTextbox.Appearance = EnumAppearance.Vertical;
          Size = new Size(m_nMaxWidth, 500);
       }

       #endregion

       /// <summary>
       /// Setting Height or Width here raises OnResize again, but the inner call finds the size
       /// already fixed and stops, so there is at most one nested call. Example: a horizontal strip
       /// resized to 600 x 40 becomes 600 x 28 before the children are positioned.
       /// </summary>
       protected override void OnResize(EventArgs e)
       {
          base.OnResize(e);

          if (Appearance == EnumAppearance.Horizontal)
          {
             if (Height != m_nMaxHeight)
             {
                Height = m_nMaxHeight;
             }
          }
          else
          {
             if (Width != m_nMaxWidth)
             {
                Width = m_nMaxWidth;
             }
          }

          PositionControls();
       }

       #endregion

       #region Public Properties
       /// <summary>
       /// Reads and writes the embedded trackbar control's text instead of this control's own base
       /// Text.
       /// </summary>
       public string Text
		{
			get
			{ 
				return ralvonoViewerTrackbarWithTextbox.Text;
			}
			set
			{
				ralvonoViewerTrackbarWithTextbox.Text = value; 
			}
		}

        public RALVONOViewerTrackbarWithTextbox TrackbarWithTextbox
		{
			get
			{
                return ralvonoViewerTrackbarWithTextbox;
			}
		}

		[Browsable(true)]
		public EnumAppearance Appearance
		{
			get
			{
				return m_eAppearance;
			}
			set
			{
				// The field is stored first because PositionControls and OnResize branch on
				// Appearance; the Invalidate and Update calls that follow repaint at once.
				m_eAppearance = value;

				if (value == EnumAppearance.Horizontal)
				{
					InititializeHorizontalView();
					PositionControls();
				}
				else
				{
					InititializeVerticalView();
					PositionControls(); 
				}

				Invalidate();
				Update();
			}
		}
		#endregion
		#region Private Handler
		/// <summary>
		/// Re-raised with this control as sender, so handlers see the composite control and not the
		/// slider; nothing happens when there are no subscribers.
		/// </summary>
		private void ImageSlider_ValueChanged(object sender, System.EventArgs e)
		{
			if (TrackbarValueChangedEvent != null)
				TrackbarValueChangedEvent(this,e);
		}
		private void ImageSlider_Scroll(object sender, System.EventArgs e)
		{
			if (TrackbarScrollEvent != null)
				TrackbarScrollEvent(this,e);
		}
		/// <summary>
		/// Delegates to the buttons' own StopPlaying; OnPlayerButtonsForward also calls it when the
		/// slider is already at Maximum.
		/// </summary>
		public void StopPlaying()
		{
			if (ralvonoPlayerButtons != null)
			{
				ralvonoPlayerButtons.StopPlaying();
			}
		}
		/// <summary>
		/// Steps back one position and never goes below 0; at 0 the press is ignored.
		/// </summary>
		private void OnPlayerButtonsBackward(object sender, EventArgs e)
		{
			m_Mutex.WaitOne();
			if (ralvonoViewerTrackbarWithTextbox.ImageSlider.Value > 0)
			{
				ralvonoViewerTrackbarWithTextbox.ImageSlider.Value -= 1;
			}
			m_Mutex.ReleaseMutex();
		}

        private void OnPlayerButtonsFirst(object sender, EventArgs e)
		{
			m_Mutex.WaitOne();
			ralvonoViewerTrackbarWithTextbox.ImageSlider.Value = 0;
			m_Mutex.ReleaseMutex();
		}
        /// <summary>
        /// Steps forward one position; at Maximum it stops playback instead, so stepping forward
        /// ends on the last position. StopPlaying runs while m_Mutex is still held.
        /// </summary>
        private void OnPlayerButtonsForward(object sender, EventArgs e)
		{
			m_Mutex.WaitOne();
			if (ralvonoViewerTrackbarWithTextbox.ImageSlider.Value < ralvonoViewerTrackbarWithTextbox.ImageSlider.Maximum)
			{
				ralvonoViewerTrackbarWithTextbox.ImageSlider.Value += 1;
			}
			else
			{
				StopPlaying();
			}
			m_Mutex.ReleaseMutex();
		}
        private void OnPlayerButtonsLast(object sender, EventArgs e)
		{
			m_Mutex.WaitOne();
			ralvonoViewerTrackbarWithTextbox.ImageSlider.Value = ralvonoViewerTrackbarWithTextbox.ImageSlider.Maximum;
			m_Mutex.ReleaseMutex();
		}
        /// <summary>
        /// Before playing, a slider sitting at Maximum is rewound to 0 so playback starts again
        /// from the first position; at any other position the value is left unchanged.
        /// </summary>
        private void OnPlayerButtonsPlay(object sender, EventArgs e)
		{
			m_Mutex.WaitOne();
			if (ralvonoViewerTrackbarWithTextbox.ImageSlider.Value == ralvonoViewerTrackbarWithTextbox.ImageSlider.Maximum)
			{
				ralvonoViewerTrackbarWithTextbox.ImageSlider.Value  = 0;
			}
			m_Mutex.ReleaseMutex();
		}

		/// <summary>
		/// Fills a 2 x 2 square in the trackbar's back colour at the corner of the buttons that
		/// touches the trackbar: top-right when horizontal, bottom-left when vertical.
		/// </summary>
		private void OnPlayerButtonsPaint(object sender,	PaintEventArgs e)
		{
			Graphics g;
			RALVONOPlayerButtons tmp;

			tmp = (RALVONOPlayerButtons)sender;
         g = e.Graphics;

			if (Appearance == EnumAppearance.Horizontal)
				g.FillRectangle(new SolidBrush(ralvonoViewerTrackbarWithTextbox.BackColor), new Rectangle(tmp.Width - 2, 0, 2, 2));
			else
				g.FillRectangle(new SolidBrush(ralvonoViewerTrackbarWithTextbox.BackColor), new Rectangle(0, tmp.Height - 2, 2, 2));
		}
		#endregion
	}
}
