using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Windows.Forms;

using VelmeTro.SubControls;
using VelmeTro.General;
using VelmeTro.Drawing;

namespace VelmeTro.GUI
{
	/// <summary>
    /// Controls for play through image stacks.
	/// </summary>
	public class RALVONOPlayerButtons : VelmeTro.Drawing.RALVONOBufferedUserControl
    {
        #region Constants

        /// <summary>
        /// Gap in pixels between neighbouring buttons, used both when laying them out in OnPaint
        /// and when summing AllButtonsWidth and AllButtonsHeight.
        /// </summary>
        private const int nButtonDist = 1;    // Distance between two button rectangles.

        /// <summary>
        /// This constant holds the value of the default interval for the timer.
        /// </summary>
        private const int DEFAULT_INTERVAL = 200;
        /// <summary>
        /// Extra pixels reserved on the right or bottom so the drop shadow drawn in OnPaint is not
        /// clipped by the control size.
        /// </summary>
        private const int nShadowWidth = 2;
        #endregion

        #region Class variables.

		public class PlayerEventArgs : EventArgs
		{
			/// <summary>
			/// Initializes a new instance of <see cref="PlayerEventArgs"/>.
			/// </summary>
			public PlayerEventArgs()
			{				
			}
		}

		/// <summary>
		/// This object controls the stepping through the image series.
		/// </summary>
		private System.Windows.Forms.Timer m_PlayTimer;

        /// <summary>
        /// These placeholders are replaced by Initialize, which assigns new buttons from
        /// CreateButton, so these first instances are never added to Controls.
        /// </summary>
        private ToolBarBtn BtnFirst         = new ToolBarBtn();
        private ToolBarBtn BtnBackwards     = new ToolBarBtn();
        private ToolBarBtn BtnPlay          = new ToolBarBtn();
        private ToolBarBtn BtnForward       = new ToolBarBtn();
        private ToolBarBtn BtnLast          = new ToolBarBtn();
        /// <summary>
        /// Top-left offset where button layout starts; SetControlSize adds it to the summed button
        /// length, for example with five 20-pixel buttons: 1 + 5 * (20 + 1) + 2 = 108.
        /// </summary>
        private Point m_StartDrawPoint      = new Point(1, 1);

        /// <summary>
        /// Contains the appearance information.
        /// </summary>
        protected EnumAppearance m_eAppearance;
        private ToolBarBtnSize m_eButtonSize    = ToolBarBtnSize.Middle;

        /// <summary>
        /// Holds the five buttons by name; Hashtable.Add throws on a duplicate key, so Initialize
        /// must run only once per instance.
        /// </summary>
        private System.Collections.Hashtable m_ButtonTable = new System.Collections.Hashtable();

        private string m_ToolTipPlayButtonStart;
        private string m_ToolTipPlayButtonPause;

        /// <summary>
        /// Read by InitTimer during construction, so it must already be true at that point for the
        /// tick handler to be attached.
        /// </summary>
        private bool m_useTimer = true;
        #endregion
		
		private  System.Windows.Forms.ToolTip m_ToolTip = new System.Windows.Forms.ToolTip();

        /// <summary>
        /// Initializes a new instance of <see cref="RALVONOPlayerButtons"/>.
        /// </summary>
        public RALVONOPlayerButtons()
            : this(EnumAppearance.Horizontal)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="RALVONOPlayerButtons"/> with the specified <paramref name="appearance"/>.
        /// </summary>
        /// <param name="appearance">The <see cref="EnumAppearance"/> to use.</param>
        public RALVONOPlayerButtons(EnumAppearance appearance)
        {
            // m_eAppearance is assigned first: SetControlSize reads Appearance while Initialize
            // runs, so the control is sized for the requested appearance.
            this.m_eAppearance = appearance;
            this.Initialize(appearance);
            this.InitTimer();
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="Control"/>
        /// and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing"><b>true </b>to release both managed and unmanaged resources;
        /// <b>false </b>to release only unmanaged resources. </param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Runs after base.Dispose; the timer is stopped but is not disposed here.
            this.StopTimer();
        }
       
        /// <summary>
        /// Occurs when the images are to be played.
        /// </summary>
        public event EventHandler Play;

        /// <summary>
        /// Occurs when the play mode is to be stopped.
        /// </summary>
        public event EventHandler Stop;

        /// <summary>
        /// Occurs when the images are to get forwarded.
        /// </summary>
        public event EventHandler Forward;

        /// <summary>
        /// Occurs when the images are to get backwarded.
        /// </summary>
        public event EventHandler Backward;

        /// <summary>
        /// Occurs when the first image is to be displayed.
        /// </summary> 
        public event EventHandler First;

        /// <summary>
        /// Occurs when the last image is to be displayed.
        /// </summary>
        public event EventHandler Last;

		/// <summary>
		/// Stops the playing of the image stack
		/// </summary>
		public void StopPlaying() 
		{
			// Loaded again on every call to restore the start image of the play button.
			ResourceManager res = new ResourceManager(typeof(RALVONOPlayerButtons));

			this.StopTimer();
			// Clearing CheckState keeps BtnPlay_Clicked and the tool tip setters consistent with
			// the stopped state.
			this.BtnPlay.CheckState = false;
			this.BtnPlay.Image = ((System.Drawing.Image)(res.GetObject("BtnPlay.Image")));

			// Listeners receive null instead of an EventArgs instance.
			if(Stop != null)
				Stop(this, null);
		}
		
        /// <summary>
        /// Starts the playing of the images.
        /// </summary>
        public void StartPlaying()
        {
            // Marks the button as checked, switches the image and tool tip, raises Play and starts
            // the timer, like a click on the play button.
            this.BtnPlay.CheckState = true;
            this.BtnPlay.Image = ResourceObjects.Instance.PLAYER_BUTTON_PAUSE;
            if (m_ToolTipPlayButtonStart != null)
            {
                m_ToolTip.SetToolTip(BtnPlay, m_ToolTipPlayButtonPause);
            }

            if (this.Play != null)
                this.Play(this, null);

            StartTimer();
        }

        /// <summary>
        /// Gets or sets the number of milliseconds between timer changes.
        /// </summary>
        [DefaultValue(DEFAULT_INTERVAL)]
        public int Interval
        {
            get { return m_PlayTimer.Interval; }
            // Set again to DEFAULT_INTERVAL whenever UseTimer is assigned true, because InitTimer
            // overwrites it.
            set { m_PlayTimer.Interval = value; }
        }

        /// <summary>
        /// Gets or sets if the control's timer should be used to update the images.
        /// </summary>
        [Browsable(false), DefaultValue(true)]
        public bool UseTimer
        {
            get { return m_useTimer; }
            set
            {
                m_useTimer = value;
                // Reattaches or detaches the tick handler; setting false also stops a running
                // timer.
                InitTimer();
            }
        }
		
		/// <summary>
		/// Raises the <see cref="Control.ParentChanged"/> event.
		/// </summary>
		/// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnParentChanged(EventArgs e)
		{
			//Set the backcolor of this control to the same as its parent.
			base.OnParentChanged(e);
			// Keeps the rounded frame background matching the parent whenever the control is
			// reparented.
			if(this.Parent != null)
				this.BackColor = this.Parent.BackColor;
		}    

        #region ToolTips

        /// <summary>
        /// Gets or sets the tool tip for the first button.
        /// </summary>
        public string ToolTipFirstButton
        {
            get { return m_ToolTip.GetToolTip(BtnFirst); }
            set { m_ToolTip.SetToolTip(BtnFirst, value); }
        }

        /// <summary>
        /// Gets or sets the tool tip for the last button.
        /// </summary>
        public string ToolTipLastButton
        {
            get { return m_ToolTip.GetToolTip(BtnLast); }
            set { m_ToolTip.SetToolTip(BtnLast, value); }
        }

        /// <summary>
        /// Gets or sets the tool tip for the backward button.
        /// </summary>
        public string ToolTipBackButton
        {
            get { return m_ToolTip.GetToolTip(BtnBackwards); }
            set { m_ToolTip.SetToolTip(BtnBackwards, value); }
        }

        /// <summary>
        /// Gets or sets the tool tip for the forward button.
        /// </summary>
        public string ToolTipForwardButton
        {
            get { return m_ToolTip.GetToolTip(BtnForward); }
            set { m_ToolTip.SetToolTip(BtnForward, value); }
        }

        /// <summary>
        /// Gets or sets the start tool tip for the play button.
        /// </summary>
        public string ToolTipPlayButtonStart
        {
            get { return m_ToolTipPlayButtonStart; }
            set
            {
                m_ToolTipPlayButtonStart = value;
                // The tool tip shown now only changes if the button is in the stopped state;
                // otherwise the value is kept for the next switch.
                if (!BtnPlay.CheckState)
                {
                    m_ToolTip.SetToolTip(BtnPlay, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the stop tool tip for the play button.
        /// </summary>
        public string ToolTipPlayButtonPause
        {
            get { return m_ToolTipPlayButtonPause; }
            set
            {
                m_ToolTipPlayButtonPause = value;
                // Same rule for the pause text: applied at once only while the button is checked.
                if (BtnPlay.CheckState)
                {
                    m_ToolTip.SetToolTip(BtnPlay, value);
                }
            }
        }

        /// <summary>
        /// Gets the tool tip of the play button.
        /// </summary>
        /// <remarks>The tool tip currently shown, either the start or the pause tool tip.</remarks>
        public string ToolTipPlayButton
        {
            get { return m_ToolTip.GetToolTip(BtnPlay); }
        } 

        #endregion
		
		
		/// <summary>
		/// Raises the <see cref="Control.BackColorChanged"/> event.
		/// </summary>
		/// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnParentBackColorChanged(EventArgs e)
		{
			// Set the backcolor of this control to the same as its parent.
			base.OnParentBackColorChanged(e);
			if(this.Parent != null)
				this.BackColor = this.Parent.BackColor;
		}
		
		/// <summary>
		/// Raises the <see cref="Control.Resize"/> event.
		/// </summary>
		/// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnResize(EventArgs e)
		{
			// Pass event on to base class.
			base.OnResize (e);            			
			// Size follows the button count and button size, so any outside resize is overridden.
			SetControlSize(ToolBarBtn.GetSize(m_eButtonSize));
		}

        /// <summary>
        /// Paints the RALVONOPlayer with buttons.
        /// </summary>
        /// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Pass event on to base class.
            base.OnPaint(e);

            int x = m_StartDrawPoint.X;
            int y = m_StartDrawPoint.Y;
            Graphics grafic = e.Graphics;
            RALVONOColor theColor = new RALVONOColor(this.Enabled);
            GraphicsPath path = new GraphicsPath();
            Pen LinePen = new Pen(theColor.GetAgateGray());
            LinePen.Width = 1.0f;
            ToolBarBtn loToolBarBtn = null;
            
			// Both branches position child buttons inside OnPaint, so layout only updates when the
			// control repaints.
			if (this.Appearance == EnumAppearance.Vertical)
            {
                // Create rectangular region.
                path.AddRectangle(new Rectangle(0, 4, this.Width - 2, this.Height - (2 + 4)));
                
                // Set smoothing mode.
                grafic.SmoothingMode = SmoothingMode.AntiAlias;

                //Draw shadow
                Shadow shadow = new Shadow(path, Shadow.ShadowStyle.BottomRight);
                shadow.Enabled = this.Enabled;
                shadow.Render(grafic);
                shadow.Dispose();

				// Width and height minus 2 + 1 leave room for the shadow and the 1-pixel outline;
				// rounded corners on the top match the TopRound border of the first button in
				// vertical order.
				Draw.OutlinedSpecialRoundedRect(grafic, BackColor, theColor.GetAgateGray(), new Rectangle(0,0, this.Width-(2+1), this.Height-(2+1)), new Size(14,14), RoundedCorner.Top);

                //Set the rest of the buttons
                for (int i = 0; i < this.Controls.Count; i++)
                {
                    if (this.Controls[i] is ToolBarBtn)
                    {
                        loToolBarBtn = (ToolBarBtn)this.Controls[i];

                        loToolBarBtn.Location = new Point(x, y);

                        // The next button starts one pixel below this one, leaving the separator
                        // line drawn at Bottom visible between them.
                        y = loToolBarBtn.Bottom + nButtonDist;

                        // No separator after the last child control, so the line does not overlap
                        // the frame edge.
                        if (i != (this.Controls.Count - 1))
                            grafic.DrawLine(LinePen, new Point(0, loToolBarBtn.Bottom), new Point(this.Width - (2 + 1), loToolBarBtn.Bottom));

                        loToolBarBtn.Refresh();
                    }
                }
            }
            else if (this.Appearance == EnumAppearance.Horizontal)
            {
                // Create rectangular region.
                path.AddRectangle(new Rectangle(4, 0, this.Width - (2 + 4), this.Height - 2));


                // Set smoothing mode.
                grafic.SmoothingMode = SmoothingMode.AntiAlias;

                //Draw shadow
                Shadow shadow = new Shadow(path, Shadow.ShadowStyle.BottomRight);
                shadow.Enabled = this.Enabled;
                shadow.Render(grafic);
                shadow.Dispose();

				// The left side is rounded here to match the LeftRound border of BtnFirst, the
				// first button in horizontal order.
				Draw.OutlinedSpecialRoundedRect(grafic, BackColor, theColor.GetAgateGray(), new Rectangle(0,0, this.Width-(2+1), this.Height-(2+1)), new Size(14,14), RoundedCorner.Left);

                //Set the rest of the buttons
                for (int i = 0; i < this.Controls.Count; i++)
                {
                    if (this.Controls[i] is ToolBarBtn)
                    {
                        loToolBarBtn = (ToolBarBtn)this.Controls[i];

                        loToolBarBtn.Location = new Point(x, y);

                        x = loToolBarBtn.Right + nButtonDist;

                        if (i != (this.Controls.Count - 1))
                            grafic.DrawLine(LinePen, new Point(loToolBarBtn.Right, 0), new Point(loToolBarBtn.Right, this.Height - (2 + 1)));
                    }
                }
            }

            // Only the path is disposed; LinePen is not.
            path.Dispose();
        }
        
        #region Overriden Timer
        private void PlayTimer_Elapsed(object sender, EventArgs e)
        {
            // Checking Enabled ignores a tick already queued after the timer was stopped.
            if ((this.Forward != null) && (this.m_PlayTimer.Enabled == true))
            {
                // Stopping the timer while Forward runs keeps ticks from piling up during slow
                // handlers; the interval restarts after it returns unless playback was stopped.
                this.m_PlayTimer.Stop();
                this.Forward(this, null);
                if (this.BtnPlay.CheckState)
                    this.StartTimer();
            }
        }
        #endregion

        #region Initialization of the controls

        private void Initialize(EnumAppearance appearance)
        {
            ResourceManager res = new ResourceManager(typeof(RALVONOPlayerButtons));

            // Horizontal order is First to Last from left to right; the vertical branch adds them
            // reversed, so Last is on top and First at the bottom.
            if (appearance == EnumAppearance.Horizontal)
            {
                // CreateButton sets Index from Controls.Count before any button is added, so all
                // five get the same Index.
                this.BtnFirst = CreateButton("First", ToolBarBtnBorder.LeftRound, ToolBarBtnStyle.ToggleButton);
                this.BtnBackwards = CreateButton("Backwards", ToolBarBtnBorder.Rectangle, ToolBarBtnStyle.ToggleButton);
                this.BtnPlay = CreateButton("Play", ToolBarBtnBorder.Rectangle, ToolBarBtnStyle.PushButton);
                this.BtnForward = CreateButton("Forwards", ToolBarBtnBorder.Rectangle, ToolBarBtnStyle.ToggleButton);
                this.BtnLast = CreateButton("Last", ToolBarBtnBorder.Rectangle, ToolBarBtnStyle.ToggleButton);


                this.BtnFirst.Image = ((System.Drawing.Image)(res.GetObject("BtnFirst.Image")));
                this.BtnBackwards.Image = ((System.Drawing.Image)(res.GetObject("BtnBackwards.Image")));
                this.BtnPlay.Image = ((System.Drawing.Image)(res.GetObject("BtnPlay.Image")));
                this.BtnForward.Image = ((System.Drawing.Image)(res.GetObject("BtnForward.Image")));
                this.BtnLast.Image = ((System.Drawing.Image)(res.GetObject("BtnLast.Image")));

                this.Controls.Add(this.BtnFirst);
                this.Controls.Add(this.BtnBackwards);
                this.Controls.Add(this.BtnPlay);
                this.Controls.Add(this.BtnForward);
                this.Controls.Add(this.BtnLast);

                this.m_ButtonTable.Add("First", this.BtnFirst);
                this.m_ButtonTable.Add("Backwards", this.BtnBackwards);
                this.m_ButtonTable.Add("Play", this.BtnPlay);
                this.m_ButtonTable.Add("Forwards", this.BtnForward);
                this.m_ButtonTable.Add("Last", this.BtnLast);

            }
            else
            {
                this.BtnFirst = CreateButton("First", ToolBarBtnBorder.Rectangle, ToolBarBtnStyle.ToggleButton);
                this.BtnBackwards = CreateButton("Backwards", ToolBarBtnBorder.Rectangle, ToolBarBtnStyle.ToggleButton);
                this.BtnPlay = CreateButton("Play", ToolBarBtnBorder.Rectangle, ToolBarBtnStyle.PushButton);
                this.BtnForward = CreateButton("Forwards", ToolBarBtnBorder.Rectangle, ToolBarBtnStyle.ToggleButton);
                this.BtnLast = CreateButton("Last", ToolBarBtnBorder.TopRound, ToolBarBtnStyle.ToggleButton);

                this.BtnFirst.Image = ResourceObjects.Instance.PLAYER_BUTTON_BOTTOM;
                this.BtnBackwards.Image = ResourceObjects.Instance.PLAYER_BUTTON_DOWN;
                this.BtnPlay.Image = ((System.Drawing.Image)(res.GetObject("BtnPlay.Image")));
                this.BtnForward.Image = ResourceObjects.Instance.PLAYER_BUTTON_UP;
                this.BtnLast.Image = ResourceObjects.Instance.PLAYER_BUTTON_TOP;

                this.Controls.Add(this.BtnLast);
                this.Controls.Add(this.BtnForward);
                this.Controls.Add(this.BtnPlay);
                this.Controls.Add(this.BtnBackwards);
                this.Controls.Add(this.BtnFirst);

                this.m_ButtonTable.Add("Last", this.BtnLast);
                this.m_ButtonTable.Add("Forwards", this.BtnForward);
                this.m_ButtonTable.Add("Play", this.BtnPlay);
                this.m_ButtonTable.Add("Backwards", this.BtnBackwards);
                this.m_ButtonTable.Add("First", this.BtnFirst);
            }
            // Sizing here uses m_eAppearance, which the constructor assigns before calling this.
            this.SuspendLayout();
            SetControlSize(ToolBarBtn.GetSize(m_eButtonSize));
            this.Name = "RALVONOPlayerButtons";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Name must match one of the cases in OnButtonClicked, or the click is ignored.
        /// </summary>
        private ToolBarBtn CreateButton(string Name, ToolBarBtnBorder eBorderStyle, ToolBarBtnStyle BtnStyle)
        {
            ToolBarBtn Btn = new ToolBarBtn();
            Btn.CheckState = false;
            Btn.Click += new EventHandler(OnButtonClicked);
            // Setting Parent adds the button to Controls before the explicit Controls.Add calls in
            // Initialize.
            Btn.Parent = this;
            Btn.Index = this.Controls.Count;
            Btn.BtnSize = this.m_eButtonSize;
            Btn.Style = BtnStyle;
            Btn.SetButtonBorder(eBorderStyle);
            Btn.Name = Name;
            Btn.ForeColor = System.Drawing.Color.Black;
            Btn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.0F);
            Btn.EnsureClick = true;
            // Called with the button size, so the control grows as each button is added.
            SetControlSize(Btn.Size);
            return Btn;
        }

        private void RemoveButton(ToolBarBtn Btn)
        {
            Btn.Click -= new EventHandler(OnButtonClicked);
            this.Controls.Remove(Btn);
            Btn.Dispose();
            // Reads Size after Dispose; SetControlSize only uses the width or height along the
            // cross axis.
            SetControlSize(Btn.Size);
        }

        #endregion

        #region EventHandler from the internal Buttons
        private void BtnBackwards_Clicked()
        {
            // Any step or jump cancels playback first, so Stop is raised before the navigation
            // event.
            StopPlaying();
            if (this.Backward != null)
                this.Backward(this, null);
        }

        private void BtnFirst_Clicked()
        {
            StopPlaying();
            if (this.First != null)
                this.First(this, null);
        }

        private void BtnForward_Clicked()
        {
            StopPlaying();
            if (this.Forward != null)
                this.Forward(this, null);
        }

        private void BtnLast_Clicked()
        {
            StopPlaying();
            if (this.Last != null)
                this.Last(this, null);
        }

        private void BtnPlay_Clicked()
        {
            ResourceManager res = new ResourceManager(typeof(RALVONOPlayerButtons));
            // CheckState has already been flipped by the button's own click handling, so true here
            // means the user just started playback.
            if (BtnPlay.CheckState)
            {
                this.BtnPlay.Image = ResourceObjects.Instance.PLAYER_BUTTON_PAUSE;
                // Tests the start text but sets the pause text, so a pause text is only applied
                // once a start text also exists.
                if (m_ToolTipPlayButtonStart != null)
                {
                    m_ToolTip.SetToolTip(BtnPlay, m_ToolTipPlayButtonPause);
                }

                if (this.Play != null)
                    this.Play(this, null);

                // Play is raised before the timer starts, so listeners can prepare before the
                // first Forward tick.
                StartTimer();
            }
            else
            {
                this.BtnPlay.Image = ((System.Drawing.Image)(res.GetObject("BtnPlay.Image")));
                // Mirrors the check above: start text is restored only if a pause text was set.
                if (m_ToolTipPlayButtonPause != null)
                {
                    m_ToolTip.SetToolTip(BtnPlay, m_ToolTipPlayButtonStart);
                }

                StopTimer();

                if (this.Stop != null)
                    this.Stop(this, null);
            }
        }

        private void OnButtonClicked(Object sender, EventArgs e)
        {
            if (!(sender is ToolBarBtn))
                return;

            ToolBarBtn Btn = (ToolBarBtn)sender;

            // Dispatches on the name given in CreateButton; an unknown name does nothing.
            switch (Btn.Name)
            {
                case "Play": BtnPlay_Clicked(); break;
                case "First": BtnFirst_Clicked(); break;
                case "Last": BtnLast_Clicked(); break;
                case "Backwards": BtnBackwards_Clicked(); break;
                case "Forwards": BtnForward_Clicked(); break;
            }
        }
        #endregion

        #region Styling Issues

        /// <summary>
        /// Gets or sets the appearance for the buttons.
        /// </summary>
        [Browsable(true)]
        public EnumAppearance Appearance
        {
            get { return this.m_eAppearance; }
            set
            {
                this.m_eAppearance = value;

                // Borders, arrow images and button order are switched to match the appearance.
                if (BtnFirst != null)
                {
                    ResourceManager res = new ResourceManager(typeof(RALVONOPlayerButtons));
                    if (value == EnumAppearance.Horizontal)
                    {
                        this.BtnFirst.SetButtonBorder(ToolBarBtnBorder.LeftRound);
                        this.BtnLast.SetButtonBorder(ToolBarBtnBorder.Rectangle);
                        this.BtnFirst.Image = ((System.Drawing.Image)(res.GetObject("BtnFirst.Image")));
                        this.BtnBackwards.Image = ((System.Drawing.Image)(res.GetObject("BtnBackwards.Image")));
                        this.BtnForward.Image = ((System.Drawing.Image)(res.GetObject("BtnForward.Image")));
                        this.BtnLast.Image = ((System.Drawing.Image)(res.GetObject("BtnLast.Image")));
                        this.SetButtonOrder(this.BtnFirst, this.BtnBackwards, this.BtnPlay, this.BtnForward, this.BtnLast);
                    }
                    else
                    {
                        this.BtnLast.SetButtonBorder(ToolBarBtnBorder.TopRound);
                        this.BtnFirst.SetButtonBorder(ToolBarBtnBorder.Rectangle);
                        this.BtnFirst.Image = ResourceObjects.Instance.PLAYER_BUTTON_BOTTOM;
                        this.BtnBackwards.Image = ResourceObjects.Instance.PLAYER_BUTTON_DOWN;
                        this.BtnForward.Image = ResourceObjects.Instance.PLAYER_BUTTON_UP;
                        this.BtnLast.Image = ResourceObjects.Instance.PLAYER_BUTTON_TOP;
                        this.SetButtonOrder(this.BtnLast, this.BtnForward, this.BtnPlay, this.BtnBackwards, this.BtnFirst);
                    }
                }
                SetControlSize(ToolBarBtn.GetSize(m_eButtonSize));
                this.Refresh();
            }
        }

        private void SetButtonOrder(params ToolBarBtn[] buttons)
        {
            for (int i = 0; i < buttons.Length; i++)
                this.Controls.SetChildIndex(buttons[i], i);
        }

        /// <summary>
        /// Gets the overall height from all buttons.
        /// </summary>
        [Browsable(false)]
        public int AllButtonsHeight
        {
            get
            {
                // Counts every button plus one gap each, so the result is one gap larger than the
                // buttons need.
                int Height = 0;
                for (int i = 0; i < this.Controls.Count; i++)
                {
                    if (this.Controls[i] is ToolBarBtn)
                    {
                        ToolBarBtn loToolBarBtnTemp = (ToolBarBtn)this.Controls[i];
                        Height += loToolBarBtnTemp.Height + nButtonDist;
                    }
                }
                return Height;
            }
        }

        /// <summary>
        /// Gets the overall width from all buttons.
        /// </summary>
        [Browsable(false)]
        public int AllButtonsWidth
        {
            get
            {
                int width = 0;

                for (int i = 0; i < this.Controls.Count; i++)
                {
                    if (this.Controls[i] is ToolBarBtn)
                    {
                        ToolBarBtn loToolBarBtnTemp = (ToolBarBtn)this.Controls[i];
                        width += loToolBarBtnTemp.Width + nButtonDist;
                    }
                }
                return width;
            }
        }

        /// <summary>
        /// ButtonSize only sets the cross-axis size; the main axis comes from the current buttons,
        /// plus 2 for the frame and the shadow width.
        /// </summary>
        private void SetControlSize(Size ButtonSize)
        {
            if (this.Appearance == EnumAppearance.Vertical)
            {
                this.Height = this.m_StartDrawPoint.Y + this.AllButtonsHeight + nShadowWidth;
                this.Width = ButtonSize.Width + 2 + nShadowWidth;
            }

            if (this.Appearance == EnumAppearance.Horizontal)
            {
                this.Width = this.m_StartDrawPoint.X + this.AllButtonsWidth + nShadowWidth;
                this.Height = ButtonSize.Height + 2 + nShadowWidth;
            }

            this.Refresh();
        }

        #endregion

        #region Timer provides play functionality

        /// <summary>
        /// Creates a timer if it doesn't exist and attaches or detaches its tick handler depending on <see cref="UseTimer"/>.
        /// </summary>
        private void InitTimer()
        {
            // Reuse keeps UseTimer changes from creating extra timers.
            if (this.m_PlayTimer == null)
            {
                this.m_PlayTimer = new System.Windows.Forms.Timer();
            }

            if (UseTimer == true)
            {
                this.m_PlayTimer.Interval = DEFAULT_INTERVAL;
                // Removing before adding keeps exactly one handler attached when this is called
                // more than once.
                this.m_PlayTimer.Tick -= new EventHandler(this.PlayTimer_Elapsed);
                this.m_PlayTimer.Tick += new EventHandler(this.PlayTimer_Elapsed);
            }
            else
            {
                // Always true after the creation step above.
                if (this.m_PlayTimer != null)
                {
                    StopTimer();
                    this.m_PlayTimer.Tick -= new EventHandler(this.PlayTimer_Elapsed);
                }
            }
        }

		/// <summary>
		/// Starts the m_PlayTimer.
		/// </summary>
		private void StartTimer()
        {
            if (UseTimer == true)
            {
                this.m_PlayTimer.Start();
            }
        }
        
		/// <summary>
		/// Stops the m_PlayTimer.
		/// </summary>
		private void StopTimer()
        {
            this.m_PlayTimer.Stop();
        }
        #endregion
    }	
}
