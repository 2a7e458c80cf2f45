/*
 * Binds a trackbar, a caption label and a value label to an IIndexTracker target. A user move only
 * records the trackbar position. A one-shot System.Timers.Timer, armed by StartTracking, later
 * writes that position to the target's Index on a timer thread and rearms itself while tracking
 * stays enabled, so a fast drag sends at most one update per interval. Changes raised by the
 * target are marshalled to the UI thread, and they refresh the control only when no user change is
 * pending, judged by comparing the current trackbar value with the last value sent. m_lockTimer
 * guards the enabled flag and the timer state, and m_TrackbarValueLock guards the stored trackbar
 * value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Timers;
using System.Threading;
using System.Windows.Forms;

using VelmeTro.Framework;
using VelmeTro.Framework.Resources;
using Alrinor.GUI;

namespace VelmeTro.GUI
{
    public class RALVONOIndexTracker : System.Windows.Forms.UserControl
    {
        private IIndexTracker m_target;
        private RALVONOTrackBar m_trackbar;
        private VelmeTro.GUI.RALVONOLabel m_label;
        private VelmeTro.GUI.RALVONOLabel m_value;
        private System.Timers.Timer m_timer;
        private bool m_enabled;
        private System.ComponentModel.Container components = null;
        private IFormatter formatter;
        /// <summary>
        /// Last index written to the target or loaded from it in UpdateControl; it equals the
        /// current trackbar value when nothing is pending.
        /// </summary>
        private int lastSent = 0;
        /// <summary>
        /// Copy of the trackbar position that the timer thread reads through CurrentTrackbarValue.
        /// </summary>
        private int currentTrackbarValue = -1;

        private object m_TrackbarValueLock = new object();
        private object m_lockTimer = new object();
        public RALVONOIndexTracker()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Tracking is stopped first so that an elapsed tick cannot rearm the timer while the
            // control is torn down.
            StopTracking();

            if( disposing )
            {
                if (m_target != null)
                {
                    // Removing a new delegate instance works because delegates compare equal by
                    // target and method.
                    m_target.IndexChanged -= new IndexTrackerChangedEventHandler(tracker_IndexChanged);
                }
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RALVONOIndexTracker));
            this.m_trackbar = new RALVONOTrackBar();
            this.m_label = new RALVONOLabel();
            this.m_value = new RALVONOLabel();
            this.m_timer = new System.Timers.Timer();
            ((System.ComponentModel.ISupportInitialize)(this.m_trackbar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timer)).BeginInit();
            this.SuspendLayout();
            // 
            // m_track
            // 
            ((System.Windows.Forms.Control)(this.m_trackbar)).AccessibleDescription = resources.GetString("m_track.AccessibleDescription");
            ((System.Windows.Forms.Control)(this.m_trackbar)).AccessibleName = resources.GetString("m_track.AccessibleName");
            ((System.Windows.Forms.Control)(this.m_trackbar)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_track.Anchor")));
            ((System.Windows.Forms.Control)(this.m_trackbar)).AutoSize = false;
            ((System.Windows.Forms.Control)(this.m_trackbar)).BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_track.BackgroundImage")));
            ((System.Windows.Forms.Control)(this.m_trackbar)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_track.Dock")));
            ((System.Windows.Forms.Control)(this.m_trackbar)).Enabled = ((bool)(resources.GetObject("m_track.Enabled")));
            this.m_trackbar.FillColor = System.Drawing.Color.Empty;
            ((System.Windows.Forms.Control)(this.m_trackbar)).Font = ((System.Drawing.Font)(resources.GetObject("m_track.Font")));
            this.m_trackbar.GradientFillColor_1 = System.Drawing.Color.Empty;
            this.m_trackbar.GradientFillColor_2 = System.Drawing.Color.Empty;
            ((System.Windows.Forms.TrackBar)(this.m_trackbar)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_track.ImeMode")));
            this.m_trackbar.IsSizeable = false;
            this.m_trackbar.RALVONOContextMenu = null;
            ((System.Windows.Forms.Control)(this.m_trackbar)).Location = ((System.Drawing.Point)(resources.GetObject("m_track.Location")));
            this.m_trackbar.Maximum = 10;
            this.m_trackbar.Minimum = 0;
            this.m_trackbar.Name = "m_trackbar";
            this.m_trackbar.Orientation = ((System.Windows.Forms.Orientation)(resources.GetObject("m_track.Orientation")));
            ((System.Windows.Forms.Control)(this.m_trackbar)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_track.RightToLeft")));
            ((System.Windows.Forms.Control)(this.m_trackbar)).Size = ((System.Drawing.Size)(resources.GetObject("m_track.Size")));
            ((System.Windows.Forms.Control)(this.m_trackbar)).TabIndex = ((int)(resources.GetObject("m_track.TabIndex")));
            ((System.Windows.Forms.Control)(this.m_trackbar)).Text = resources.GetString("m_track.Text");
            ((System.Windows.Forms.TrackBar)(this.m_trackbar)).TickFrequency = 0;
            this.m_trackbar.TransparentBackround = true;
            this.m_trackbar.ValueWithoutEvent = 0;
            ((System.Windows.Forms.Control)(this.m_trackbar)).Visible = ((bool)(resources.GetObject("m_track.Visible")));
            this.m_trackbar.ValueChanged += new System.EventHandler(this.track_ValueChanged);
            // 
            // m_label
            // 
            ((System.Windows.Forms.Control)(this.m_label)).AccessibleDescription = resources.GetString("m_label.AccessibleDescription");
            ((System.Windows.Forms.Control)(this.m_label)).AccessibleName = resources.GetString("m_label.AccessibleName");
            ((System.Windows.Forms.Control)(this.m_label)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_label.Anchor")));
            ((System.Windows.Forms.Control)(this.m_label)).AutoSize = ((bool)(resources.GetObject("m_label.AutoSize")));
            ((System.Windows.Forms.Control)(this.m_label)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_label.Dock")));
            ((System.Windows.Forms.Control)(this.m_label)).Enabled = ((bool)(resources.GetObject("m_label.Enabled")));
            ((System.Windows.Forms.Control)(this.m_label)).Font = ((System.Drawing.Font)(resources.GetObject("m_label.Font")));
            ((System.Windows.Forms.Label)(this.m_label)).Image = ((System.Drawing.Image)(resources.GetObject("m_label.Image")));
            ((System.Windows.Forms.Label)(this.m_label)).ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_label.ImageAlign")));
            ((System.Windows.Forms.Label)(this.m_label)).ImageIndex = ((int)(resources.GetObject("m_label.ImageIndex")));
            ((System.Windows.Forms.Label)(this.m_label)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_label.ImeMode")));
            this.m_label.RALVONOContextMenu = null;
            ((System.Windows.Forms.Control)(this.m_label)).Location = ((System.Drawing.Point)(resources.GetObject("m_label.Location")));
            ((System.Windows.Forms.Control)(this.m_label)).Name = "m_label";
            ((System.Windows.Forms.Control)(this.m_label)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_label.RightToLeft")));
            ((System.Windows.Forms.Control)(this.m_label)).Size = ((System.Drawing.Size)(resources.GetObject("m_label.Size")));
            ((System.Windows.Forms.Control)(this.m_label)).TabIndex = ((int)(resources.GetObject("m_label.TabIndex")));
            ((System.Windows.Forms.Control)(this.m_label)).Text = resources.GetString("m_label.Text");
            ((System.Windows.Forms.Label)(this.m_label)).TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_label.TextAlign")));
            ((System.Windows.Forms.Control)(this.m_label)).Visible = ((bool)(resources.GetObject("m_label.Visible")));
            // 
            // m_value
            // 
            ((System.Windows.Forms.Control)(this.m_value)).AccessibleDescription = resources.GetString("m_value.AccessibleDescription");
            ((System.Windows.Forms.Control)(this.m_value)).AccessibleName = resources.GetString("m_value.AccessibleName");
            ((System.Windows.Forms.Control)(this.m_value)).Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_value.Anchor")));
            ((System.Windows.Forms.Control)(this.m_value)).AutoSize = ((bool)(resources.GetObject("m_value.AutoSize")));
            ((System.Windows.Forms.Control)(this.m_value)).Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_value.Dock")));
            ((System.Windows.Forms.Control)(this.m_value)).Enabled = ((bool)(resources.GetObject("m_value.Enabled")));
            ((System.Windows.Forms.Control)(this.m_value)).Font = ((System.Drawing.Font)(resources.GetObject("m_value.Font")));
            ((System.Windows.Forms.Label)(this.m_value)).Image = ((System.Drawing.Image)(resources.GetObject("m_value.Image")));
            ((System.Windows.Forms.Label)(this.m_value)).ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_value.ImageAlign")));
            ((System.Windows.Forms.Label)(this.m_value)).ImageIndex = ((int)(resources.GetObject("m_value.ImageIndex")));
            ((System.Windows.Forms.Label)(this.m_value)).ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_value.ImeMode")));
            this.m_value.RALVONOContextMenu = null;
            ((System.Windows.Forms.Control)(this.m_value)).Location = ((System.Drawing.Point)(resources.GetObject("m_value.Location")));
            ((System.Windows.Forms.Control)(this.m_value)).Name = "m_value";
            ((System.Windows.Forms.Control)(this.m_value)).RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_value.RightToLeft")));
            ((System.Windows.Forms.Control)(this.m_value)).Size = ((System.Drawing.Size)(resources.GetObject("m_value.Size")));
            ((System.Windows.Forms.Control)(this.m_value)).TabIndex = ((int)(resources.GetObject("m_value.TabIndex")));
            ((System.Windows.Forms.Control)(this.m_value)).Text = resources.GetString("m_value.Text");
            ((System.Windows.Forms.Label)(this.m_value)).TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_value.TextAlign")));
            ((System.Windows.Forms.Control)(this.m_value)).Visible = ((bool)(resources.GetObject("m_value.Visible")));
            // 
            // m_timer
            // 
            this.m_timer.AutoReset = false;
            this.m_timer.Interval = 200;
            this.m_timer.Elapsed += new System.Timers.ElapsedEventHandler(this.timer_Elapsed);
            // 
            // DetailedTrackBar
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.m_trackbar);
            this.Controls.Add(this.m_label);
            this.Controls.Add(this.m_value);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "DetailedTrackBar";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            ((System.ComponentModel.ISupportInitialize)(this.m_trackbar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_timer)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		#region Properties

        [Browsable(false)]
		public IFormatter Formatter
        {
            get { return this.formatter; }
            set { this.formatter = value; }
        }

		[Browsable(false)]
		public IIndexTracker Target 
		{
			get { return m_target; }
			// Unsubscribes from the old target before switching, and fills the control from the
			// new target before attaching its IndexChanged handler.
			set
			{
				if (m_target != null) 
				{
					m_target.IndexChanged -= new IndexTrackerChangedEventHandler(tracker_IndexChanged);
				}
				m_target = value;
				if (m_target != null) 
				{
					UpdateControl();
					m_target.IndexChanged += new IndexTrackerChangedEventHandler(tracker_IndexChanged);
				}
			}
		}
		[DefaultValue("RALVONOIndexTracker")]
		[Browsable(true)]
		public override string Text 
		{
			get { return m_label.Text; }
			set { m_label.Text = value; }
		}

		[DefaultValue(false)]
		public bool ShowCenterMark
		{
			get { return m_trackbar.CenterMark; }
			set { m_trackbar.CenterMark = value; }
		}

		#endregion

		/// <summary>
		/// With a formatter set, the index is mapped to a value through Target.ValueFromIndex, so
		/// Target must be non-null in that case. Otherwise the raw index is printed in the current
		/// culture, e.g. 7 gives "7".
		/// </summary>
		public virtual string FormatValueText(int index) {
            if (this.formatter != null)
            {
                double d = Target.ValueFromIndex(index);
                return this.Formatter.Format(d);
            }
            else
            {
                return index.ToString(System.Globalization.NumberFormatInfo.CurrentInfo);
            }
		}

		/// <summary>
		/// Tracking must be started for user moves to reach the target; until then the timer does
		/// not run.
		/// </summary>
		public void StartTracking() 
		{
            lock (m_lockTimer)
            {
                m_enabled = true;
                m_timer.Enabled = true;
            }
		}

		public void StopTracking()
		{
            lock (m_lockTimer)
            {
                m_enabled = false;
                m_timer.Enabled = false;
            }
		}

		public void SyncToTarget()
		{
			UpdateControl();
		}

		public double UpdateInterval
		{
			get { return m_timer.Interval; }
			set { m_timer.Interval = value; }
		}


        /// <summary>
        /// Runs on a timer thread. lastSent changes only after a successful write, so when the
        /// target throws, the exception is swallowed and the same value is tried again on the next
        /// tick. Example: with lastSent 3 and the trackbar at 5, the tick writes Index 5 and sets
        /// lastSent to 5; the next tick sees no change and sends nothing.
        /// </summary>
        private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            int newValue = -1;
            bool eventRequired = false;

            lock (m_lockTimer)
            {
                if (m_enabled)
                {
                    newValue = this.CurrentTrackbarValue;
                    eventRequired = (newValue != lastSent);
                }
            }

            try
            {
                if (eventRequired && m_target != null)
                {
                    m_target.Index = newValue;
                    lastSent = newValue;
                }
            }
            catch (System.Exception)
            {
            }

            // do this last to give the target a chance to reset its
            // control values before the trackbar does a value changed
            // event into the target.
            lock (m_lockTimer)
            {
                m_timer.Enabled = m_enabled;
            }
        }

        /// <summary>
        /// Only records and displays the new position; the target is updated later by
        /// timer_Elapsed.
        /// </summary>
        private void track_ValueChanged(object sender, EventArgs e)
        {
            this.CurrentTrackbarValue = m_trackbar.Value;
            m_value.Text = FormatValueText(m_trackbar.Value);
        }

        /// <summary>
        /// A target range of 0 to 10 gives trackbar bounds of 0 to 9, and a negative index is shown
        /// as 0. Setting both CurrentTrackbarValue and lastSent to the new position clears any
        /// pending user change, so the timer won't send the value back to the target.
        /// </summary>
        private void UpdateControl()
        {
            if (m_target != null)
            {
                int index = Target.Index;
                m_trackbar.Maximum = Target.Range.Max - 1; // Range.Max is an excluding boundary (cf. IndexRange).
                m_trackbar.Minimum = Target.Range.Min;
                m_trackbar.ValueWithoutEvent = index > 0 ? index : 0;
                this.CurrentTrackbarValue = m_trackbar.Value;
                lastSent = m_trackbar.Value;
                m_value.Text = FormatValueText(m_target.Index);
            }
        }

        /// <summary>
        /// The target may raise IndexChanged from another thread, so the handler runs on the UI
        /// thread before it touches any control. Invoke is synchronous and blocks the raising
        /// thread until the update finishes.
        /// </summary>
        private void tracker_IndexChanged(object sender, IndexTrackerChangedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                MethodInvoker method = new MethodInvoker(this.TargetIndexChanged);
                this.Invoke(method);
            }
            else
            {
                this.TargetIndexChanged();
            }
        }

        private void TargetIndexChanged()
        {
            // don't update control if user is using the tracker
            if (this.CurrentTrackbarValue == this.lastSent)
            {
                UpdateControl();
            }
        }

        /// <summary>
        /// Locked because track_ValueChanged writes it on the UI thread while timer_Elapsed reads
        /// it on a timer thread.
        /// </summary>
        private int CurrentTrackbarValue
        {
            get 
            {
                int returnValue;

                lock (this.m_TrackbarValueLock)
                {
                    returnValue = this.currentTrackbarValue;
                }

                return returnValue;
            }
            set 
            {
                lock (this.m_TrackbarValueLock)
                {
                    this.currentTrackbarValue = value;
                }
            }
        }
    }
}
