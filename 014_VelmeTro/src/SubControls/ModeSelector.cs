/*
 * A user control that keeps a list of mode commands and paints the current mode's image inside a
 * bordered box with a small down-pointing triangle at its right edge. A click opens a popup where
 * another mode can be picked. The first mode added becomes current automatically. Every change of
 * the current mode goes through SetMode, which raises ModeChanged with the previous and new mode
 * and then repaints. previousMode is updated only by the click handler and by RemoveAllModes, so a
 * direct SetMode call reports whichever previous mode was recorded last.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using VelmeTro.General;
using VelmeTro.Collections;
using VelmeTro.Drawing;

namespace VelmeTro.SubControls
{
	/// <summary>
	/// A user control which shows the currently selected application mode.
	/// Clicking on it opens a popup to select another mode.
	/// </summary>
	public class ModeSelector : UserControl
    {
        public delegate void ModeChangedEventHandler(object sender, ModeChangedEventArgs e);
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;


        #region Events
        /// <summary>
        /// Backing delegate for ModeChanged; it stays null while no handler is attached, and
        /// OnModeChanged checks for that before invoking it.
        /// </summary>
        private ModeChangedEventHandler modeChanged;

        public event ModeChangedEventHandler ModeChanged
        {
            // Synchronized makes each accessor lock on the instance, so concurrent add and remove
            // calls cannot lose a subscription.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                modeChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                modeChanged -= value;
            }
        }
        #endregion

        /// <summary>
        /// A new popup is created on every click; this holds the most recent one.
        /// </summary>
        private PopupModeDropDown modeDropdown = null;

        /// <summary>
        /// Null before any mode is added and after RemoveAllModes; OnPaint skips the mode image in
        /// that case.
        /// </summary>
        private AppDropDownCommand currentMode = null;
        private AppDropDownCommand previousMode = null;

        VelmeTro.Collections.AppDropDownCommandCollection modes;

        public ModeSelector()
        {
            InitializeComponent();

            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.Selectable, false);

            modes = new AppDropDownCommandCollection();
        }

        public void AddMode(AppDropDownCommand mode)
        {
            modes.Add(mode);

            // Only the first addition selects a mode. Adding A and then B leaves A current and
            // raises ModeChanged once.
            if (modes.Count == 1)
                this.SetMode(mode);
        }

        public void RemoveMode(AppDropDownCommand mode)
        {
            // Removing the current mode does not clear currentMode, so that mode keeps being
            // painted.
            if (modes.Contains(mode))
                modes.Remove(mode);
        }

        /// <summary>
        /// Accepts null and does not check that mode is in the collection; ModeChanged is raised
        /// even when mode is already current.
        /// </summary>
        public void SetMode(AppDropDownCommand mode)
        {
            this.currentMode = mode;

            this.OnModeChanged();
            this.Invalidate();
        }

        public void RemoveAllModes()
        {
            this.modes.Clear();

            // Recorded before SetMode(null) so the event reports the mode that was dropped, with
            // NewMode null.
            this.previousMode = this.currentMode;

            this.SetMode(null);
        }

        public int Count
        {
            get
            {
                return this.modes.Count;
            }
        }

        protected void OnModeChanged()
        {
            if (modeChanged != null)
                this.modeChanged(this, new ModeChangedEventArgs(this.previousMode, this.currentMode));
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(Color.White);

            using(System.Drawing.Pen pen = new Pen(RALVONOColor.B04, 2))
            {
                // The 2-pixel pen is offset by 1 so the border stays inside the client area; the
                // top edge is left open.
                e.Graphics.DrawLine(pen, this.ClientRectangle.Left + 1, this.ClientRectangle.Top, this.ClientRectangle.Left + 1, this.ClientRectangle.Bottom);
                e.Graphics.DrawLine(pen, this.ClientRectangle.Left, this.ClientRectangle.Bottom - 1, this.ClientRectangle.Right, this.ClientRectangle.Bottom - 1);
                e.Graphics.DrawLine(pen, this.ClientRectangle.Right - 1, this.ClientRectangle.Top, this.ClientRectangle.Right - 1, this.ClientRectangle.Bottom);
            }

            // A 14x14 box, 18 pixels in from the right edge and 3 above the vertical middle. At
            // the default 100x68 size it starts at (82, 31).
            Rectangle rectTriangle = new Rectangle(this.ClientRectangle.Right - 18, this.ClientRectangle.Top + this.ClientRectangle.Height / 2 - 3, 14, 14);
            
            using (System.Drawing.Drawing2D.GraphicsPath trianglePath = new System.Drawing.Drawing2D.GraphicsPath())
            {
                // The last point repeats the first to close the shape. At the default size the
                // points are (85,36), (93,36) and (89,42), giving an 8-pixel-wide triangle
                // pointing down.
                trianglePath.AddPolygon(
                    new Point[]{	
                                    new Point(rectTriangle.X + 3, rectTriangle.Y + 5),
                                    new Point(rectTriangle.X + 11, rectTriangle.Y + 5),
                                    new Point(rectTriangle.X + 7, rectTriangle.Bottom - 3),
                                    new Point(rectTriangle.X + 3, rectTriangle.Y + 5)});

                using (Brush brush = new SolidBrush(RALVONOColor.BlackBlue))
                {
                    e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    e.Graphics.FillPath(brush, trianglePath);
                    // Anti-aliasing is switched on only for the triangle and reset before the mode
                    // image is drawn.
                    e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
                }
            }

            // draw current mode image
            if (this.currentMode != null)
            {
                // The image fills the space left of the triangle. At 100x68 this is 100-5-14-8 =
                // 73 wide and 68-8 = 60 high, starting at (5, 2).
                Rectangle rectCurrentModeImage = new Rectangle(
                    this.ClientRectangle.X + 5, 
                    this.ClientRectangle.Y + 2, 
                    this.ClientRectangle.Width - (this.ClientRectangle.X + 5) - rectTriangle.Width - 8, 
                    this.ClientRectangle.Height - 8);

                e.Graphics.DrawImage(this.currentMode.Image, rectCurrentModeImage);
            }
        }

        #region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Name = "ModeSelector";
            this.Size = new System.Drawing.Size(100, 68);
            this.Click += new EventHandler(ModeSelector_Click);
        }
		#endregion

        void ModeSelector_Click(object sender, EventArgs e)
        {
            this.modeDropdown = new PopupModeDropDown();

            // the popup caption comes from the resources
            this.modeDropdown.HorizontalCaption = ResourceObjects.Instance.S_MODE_SELECT_CAPTION;

            int overlapCount = 0;

            // The popup is anchored at the control's bottom-left corner, converted to screen
            // coordinates.
            Point loc = this.PointToScreen(new Point(this.ClientRectangle.Left, this.ClientRectangle.Bottom));
            // Saved before the popup opens so ModeChanged can report the mode that was current
            // before the pick.
            this.previousMode = this.currentMode;
            
            AppDropDownCommand mode = modeDropdown.TrackAppDropDownPopup(
                loc, 
                new Point(0,0), 
                this.modes, 
                0, 
                true, 
                null, 
                false, 
                ref overlapCount, 
                Orientation.Horizontal );

            // A null result leaves the current mode unchanged and raises no event.
            if (mode != null)
                SetMode(mode);

            // Repaints even when nothing was picked.
            this.Invalidate();
        }
    }

    public class ModeChangedEventArgs : EventArgs
    {
        private AppDropDownCommand newMode = null;
        private AppDropDownCommand previousMode = null;

        /// <summary>
        /// The constructor takes previous first and current second, the reverse of the field order.
        /// </summary>
        public ModeChangedEventArgs(AppDropDownCommand previous, AppDropDownCommand current)
        {
            this.newMode = current;
            this.previousMode = previous;
        }

        public AppDropDownCommand NewMode
        {
            get
            {
                return this.newMode;
            }
        }


        public AppDropDownCommand PreviousMode
        {
            get
            {
                return this.previousMode;
            }
        }

    }
}
