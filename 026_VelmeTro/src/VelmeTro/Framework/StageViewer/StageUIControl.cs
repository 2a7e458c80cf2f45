/*
 * Shows a zoomable, scrollable map of a stage's movement range in microns. Rulers are drawn on the
 * control surface. The current stage position appears as a red cross and circle, and scan patterns
 * draw themselves through this control's position conversions. The visible window is the leftmost
 * and topmost visible positions plus a span equal to the movement range divided by the
 * magnification, and the scroll bars mirror those two positions in whole microns. Setting StageMin
 * or StageMax resets magnification to 1, resizes the control and reconfigures the scroll bars, so
 * set the limits before zooming or scrolling. Mouse drags pan the view, double clicks only raise a
 * move request, and callers report the real position back through SetStagePosition.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Runtime.InteropServices;
namespace VelmeTro.Framework.StageViewer
{
	/// <summary>
	/// Displays the stage area with rulers, the current stage position and the scan patterns.
	/// </summary>
	[ComVisible(false)]
	public class StageUIControl : System.Windows.Forms.UserControl,IPositionConverter
	{
        #region Constants
        /// <summary>
        /// Line width of the red pen used for both the position crosshair and the position circle.
        /// </summary>
        private const float PositionPenWidth = 1.5f;
        #endregion // Constants

        #region UI controls
        /// <summary>
        /// Child panel where patterns and the position marker are painted; its Location doubles as
        /// the ruler sizes, because the rulers fill the strips left of and above it.
        /// </summary>
        private System.Windows.Forms.Panel stageArea;
		private System.Windows.Forms.HScrollBar horizScrollBar;
		private System.Windows.Forms.VScrollBar vertScrollBar;
		private VelmeTro.GUI.RALVONOPanel emptyCorner;
        private System.ComponentModel.Container components;
	    #endregion // UI controls

        #region Event declarations
        /// <summary>
        /// Carries the stage position under the cursor together with the original mouse event.
        /// </summary>
        [ComVisible(false)]public delegate void MouseMoveOverStageEventHandler(object sender, MouseMoveOverStageEventArgs e);
        /// <summary>
        /// Carries the stage position, in microns, that a double click asked the stage to move to.
        /// </summary>
        [ComVisible(false)]public delegate void StagePositionChangeRequestedEventHandler(object sender, StagePositionChangeEventArgs e);
        /// <summary>
        /// Handlers can veto a unit change through the Cancel flag of the arguments.
        /// </summary>
        public delegate void DisplayUnitsChangingEventHandler(Object sender, DisplayUnitsChangingEventArgs e);
        #endregion // Event declarations

        #region Events
        /// <summary>
        /// The user moves the mouse over the stage.
        /// </summary>
        public event MouseMoveOverStageEventHandler MouseMoveOverStage;
        /// <summary>
        /// Fires when the DisplayUnits property is about to be changed.
        /// </summary>
        public event DisplayUnitsChangingEventHandler DisplayUnitsChangingEvent;
        /// <summary>
        /// Fires when the DisplayUnits property has been changed.
        /// </summary>
        public event EventHandler DisplayUnitsChangedEvent;
        /// <summary>
        /// The user has requested that the stage be moved to a new position.
        /// </summary>
        public event StagePositionChangeRequestedEventHandler StagePositionChangeRequested;
	    #endregion // Events

        /// <summary>
        /// The numeric values also act as the display multiplier choice: Microns divides by 1 and
        /// Millimetres by 1000 in UpdateDisplayUnitsText.
        /// </summary>
        public enum MeasurementUnit {Microns = 0, Millimetres = 1};

        #region Instance variables

        #region Physical stage attributes and current position
        /// <summary>
        /// Current scale in microns per pixel; always MaxMicronsPerPixel divided by Magnification
        /// once limits are set, and kept positive by the MicronsPerPixel setter.
        /// </summary>
        private double _micronsPerPixel = 1;
        /// <summary>
        /// Recomputed only by the StageMin and StageMax setters, so it stays 0 by 0 until one of
        /// them is assigned, whatever the default limits are.
        /// </summary>
        private Size _stageMovementRange = new Size();
        /// <summary>
        /// Default limits span 0 to 1000000 microns on both axes.
        /// </summary>
        private Point _stageMin = new Point();
        private Point _stageMax = new Point(1000000, 1000000);
        /// <summary>
        /// The stage position in X.
        /// </summary>
        private double _stagePositionX;
        /// <summary>
        /// The stage position in Y.
        /// </summary>
        private double _stagePositionY;
	    #endregion // Physical stage attributes and current position

        #region Visualisation attributes
	    private int _magnification = 1;
		private string _displayUnitsText = "";
		/// <summary>
		/// Divisor from microns to the selected display unit: 1 for microns, 1000 for millimetres.
		/// </summary>
		private int displayUnitMultiplier = 1;
        private int _rulertickMajorInterval = 5;
        private Pen rulerTicksPen = null;
        private Brush positionTextBrush = null;
        /// <summary>
        /// Largest width or height the control may take when it resizes itself; fixed from the size
        /// at construction.
        /// </summary>
        private int _maxWidthAndHeight;
        /// <summary>
        /// Supplies the localised unit names looked up under the keys microns and millimetres.
        /// </summary>
        private ResourceManager stringResourcesManager = new ResourceManager("VelmeTro.Framework.Resources.ScanPatternViewerStrings", System.Reflection.Assembly.GetExecutingAssembly());
        private Font rulerFont;

	    #endregion // Visualisation attributes

        #region Drag N Drop variables
        /// <summary>
        /// Stage position in microns that was under the cursor when the left button went down; it
        /// stays fixed for the whole drag.
        /// </summary>
        private double mouseDownPosX;
        private double mouseDownPosY;
	    #endregion // Drag N Drop variables

        private MeasurementUnit _displayUnits;
        /// <summary>
        /// Stage position in microns shown at pixel 0 of the stage area; mirrored by the horizontal
        /// scroll bar value.
        /// </summary>
        private double _leftMostVisibleStagePosition;
        private double _topMostVisibleStagePosition;
	    #endregion // Instance variables

        #region Constructor/destructor
        /// <summary>
        /// Runs in a fixed order: layout comes from resources, then the size read by
        /// ResetMaxWidthAndHeight is the one set by InitializeComponent, then styles and the
        /// pattern collection are set up.
        /// </summary>
        public StageUIControl()
		{
			// Built before InitializeComponent applies the resource font, so it takes the font
			// family in effect at that moment at 6.5 points.
			rulerFont = new Font(this.Font.FontFamily.Name, 6.5f);
			InitializeComponent();
            UpdateDisplayUnitsText();
            ResetMaxWidthAndHeight();

            this.ResizeRedraw = true;
            // User painting with double buffering draws the whole control in WM_PAINT off screen,
            // so rulers do not flicker on redraw.
            this.SetStyle(ControlStyles.UserPaint|ControlStyles.AllPaintingInWmPaint|ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // Both collection events repaint the stage area, so adding, removing or changing a
            // pattern shows up without a caller invalidating the control.
            this.scanPatternsCollection = CreateObjectCollection();
            this.scanPatternsCollection.PatternsChanged += new EventHandler(scanPatternsCollection_PatternsChanged);
            this.scanPatternsCollection.PatternsItemChanged += new EventHandler(scanPatternsCollection_PatternsItemChanged);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The control disposes every pattern still in its collection, so patterns handed to it
			// must not be used after the control is disposed.
			if( disposing )
			{
                int count = scanPatternsCollection.Count;
                for (int i = 0; i < count; ++i)
                {
                    scanPatternsCollection[i].Dispose();
                }
                scanPatternsCollection.Clear();

                if (components != null) 
				{
					components.Dispose();
				}
            }
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager resources = new System.Resources.ResourceManager(typeof(StageUIControl));
			this.stageArea = new System.Windows.Forms.Panel();
			this.horizScrollBar = new System.Windows.Forms.HScrollBar();
			this.vertScrollBar = new System.Windows.Forms.VScrollBar();
			this.emptyCorner = new VelmeTro.GUI.RALVONOPanel();
			this.SuspendLayout();
			// 
			// stageArea
			// 
			this.stageArea.AccessibleDescription = resources.GetString("stageArea.AccessibleDescription");
			this.stageArea.AccessibleName = resources.GetString("stageArea.AccessibleName");
			this.stageArea.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("stageArea.Anchor")));
			this.stageArea.AutoScroll = ((bool)(resources.GetObject("stageArea.AutoScroll")));
			this.stageArea.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("stageArea.AutoScrollMargin")));
			this.stageArea.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("stageArea.AutoScrollMinSize")));
			this.stageArea.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.stageArea.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("stageArea.BackgroundImage")));
			this.stageArea.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.stageArea.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("stageArea.Dock")));
			this.stageArea.Enabled = ((bool)(resources.GetObject("stageArea.Enabled")));
			this.stageArea.Font = ((System.Drawing.Font)(resources.GetObject("stageArea.Font")));
			this.stageArea.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("stageArea.ImeMode")));
			this.stageArea.Location = ((System.Drawing.Point)(resources.GetObject("stageArea.Location")));
			this.stageArea.Name = "stageArea";
			this.stageArea.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("stageArea.RightToLeft")));
			this.stageArea.Size = ((System.Drawing.Size)(resources.GetObject("stageArea.Size")));
			this.stageArea.TabIndex = ((int)(resources.GetObject("stageArea.TabIndex")));
			this.stageArea.Text = resources.GetString("stageArea.Text");
			this.stageArea.Visible = ((bool)(resources.GetObject("stageArea.Visible")));
			this.stageArea.MouseUp += new System.Windows.Forms.MouseEventHandler(this.stageArea_MouseUp);
			this.stageArea.Paint += new System.Windows.Forms.PaintEventHandler(this.stageArea_Paint);
			this.stageArea.MouseMove += new System.Windows.Forms.MouseEventHandler(this.stageArea_MouseMove);
			this.stageArea.MouseDown += new System.Windows.Forms.MouseEventHandler(this.stageArea_MouseDown);
			// 
			// horizScrollBar
			// 
			this.horizScrollBar.AccessibleDescription = resources.GetString("horizScrollBar.AccessibleDescription");
			this.horizScrollBar.AccessibleName = resources.GetString("horizScrollBar.AccessibleName");
			this.horizScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("horizScrollBar.Anchor")));
			this.horizScrollBar.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.horizScrollBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("horizScrollBar.BackgroundImage")));
			this.horizScrollBar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("horizScrollBar.Dock")));
			this.horizScrollBar.Enabled = ((bool)(resources.GetObject("horizScrollBar.Enabled")));
			this.horizScrollBar.Font = ((System.Drawing.Font)(resources.GetObject("horizScrollBar.Font")));
			this.horizScrollBar.ForeColor = System.Drawing.Color.White;
			this.horizScrollBar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("horizScrollBar.ImeMode")));
			this.horizScrollBar.Location = ((System.Drawing.Point)(resources.GetObject("horizScrollBar.Location")));
			this.horizScrollBar.Name = "horizScrollBar";
			this.horizScrollBar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("horizScrollBar.RightToLeft")));
			this.horizScrollBar.Size = ((System.Drawing.Size)(resources.GetObject("horizScrollBar.Size")));
			this.horizScrollBar.TabIndex = ((int)(resources.GetObject("horizScrollBar.TabIndex")));
			this.horizScrollBar.Visible = ((bool)(resources.GetObject("horizScrollBar.Visible")));
			this.horizScrollBar.ValueChanged += new System.EventHandler(this.horizScrollBar_ValueChanged);
			// 
			// vertScrollBar
			// 
			this.vertScrollBar.AccessibleDescription = resources.GetString("vertScrollBar.AccessibleDescription");
			this.vertScrollBar.AccessibleName = resources.GetString("vertScrollBar.AccessibleName");
			this.vertScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("vertScrollBar.Anchor")));
			this.vertScrollBar.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.vertScrollBar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("vertScrollBar.BackgroundImage")));
			this.vertScrollBar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("vertScrollBar.Dock")));
			this.vertScrollBar.Enabled = ((bool)(resources.GetObject("vertScrollBar.Enabled")));
			this.vertScrollBar.Font = ((System.Drawing.Font)(resources.GetObject("vertScrollBar.Font")));
			this.vertScrollBar.ForeColor = System.Drawing.Color.White;
			this.vertScrollBar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("vertScrollBar.ImeMode")));
			this.vertScrollBar.Location = ((System.Drawing.Point)(resources.GetObject("vertScrollBar.Location")));
			this.vertScrollBar.Name = "vertScrollBar";
			this.vertScrollBar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("vertScrollBar.RightToLeft")));
			this.vertScrollBar.Size = ((System.Drawing.Size)(resources.GetObject("vertScrollBar.Size")));
			this.vertScrollBar.TabIndex = ((int)(resources.GetObject("vertScrollBar.TabIndex")));
			this.vertScrollBar.Visible = ((bool)(resources.GetObject("vertScrollBar.Visible")));
			this.vertScrollBar.ValueChanged += new System.EventHandler(this.vertScrollBar_ValueChanged);
			// 
			// emptyCorner
			// 
			this.emptyCorner.AccessibleDescription = resources.GetString("emptyCorner.AccessibleDescription");
			this.emptyCorner.AccessibleName = resources.GetString("emptyCorner.AccessibleName");
			this.emptyCorner.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("emptyCorner.Anchor")));
			this.emptyCorner.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("emptyCorner.AutoScrollMargin")));
			this.emptyCorner.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("emptyCorner.AutoScrollMinSize")));
			this.emptyCorner.BackColor = System.Drawing.Color.Silver;
			this.emptyCorner.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("emptyCorner.BackgroundImage")));
			this.emptyCorner.ControlAlignment = VelmeTro.Drawing.EnumControlAlignment.TopLeft;
			this.emptyCorner.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("emptyCorner.Dock")));
			this.emptyCorner.Enabled = ((bool)(resources.GetObject("emptyCorner.Enabled")));
			this.emptyCorner.Font = ((System.Drawing.Font)(resources.GetObject("emptyCorner.Font")));
			this.emptyCorner.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("emptyCorner.ImeMode")));
			this.emptyCorner.RALVONOContextMenu = null;
			this.emptyCorner.Location = ((System.Drawing.Point)(resources.GetObject("emptyCorner.Location")));
			this.emptyCorner.Name = "emptyCorner";
			this.emptyCorner.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("emptyCorner.RightToLeft")));
			this.emptyCorner.Size = ((System.Drawing.Size)(resources.GetObject("emptyCorner.Size")));
			this.emptyCorner.TabIndex = ((int)(resources.GetObject("emptyCorner.TabIndex")));
			this.emptyCorner.Text = resources.GetString("emptyCorner.Text");
			this.emptyCorner.Visible = ((bool)(resources.GetObject("emptyCorner.Visible")));
			this.emptyCorner.XYOffset = new System.Drawing.Point(0, 0);
			// 
			// StageViewer1
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.Color.Silver;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.emptyCorner);
			this.Controls.Add(this.horizScrollBar);
			this.Controls.Add(this.stageArea);
			this.Controls.Add(this.vertScrollBar);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "StageViewer1";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
		#endregion // Component Designer generated code
        #endregion // Constructor/destructor

        #region Public properties

        #region Visualisation properties

        /// <summary>
        /// The ruler width is not stored separately; it is the X position of the stage area. The
        /// setter moves the stage area and horizontal scroll bar to start at the new width and
        /// stretch to the vertical scroll bar. For example, with a 400 pixel control, a 17 pixel
        /// scroll bar and a value of 16, both become 367 pixels wide.
        /// </summary>
        [Category("Rulers")]
		[Description("Width of the vertical ruler.")]
		[DefaultValue(16)]
		[Browsable(true)]
		[Localizable(true)]
		public int VerticalRulerWidth 
		{
			get
			{
				return (stageArea.Location.X);
			}
			set
			{
                int maxRulerWidth = this.Size.Width - this.vertScrollBar.Width;
                if (value <= maxRulerWidth)
				{
					stageArea.Bounds = new Rectangle(value, stageArea.Location.Y, this.Size.Width - vertScrollBar.Width - value, stageArea.Height);
					horizScrollBar.Bounds = new Rectangle(value, horizScrollBar.Location.Y, this.Size.Width - vertScrollBar.Width - value, horizScrollBar.Height);
                    Invalidate();
                }
				else
				{
					System.Text.StringBuilder sb = new System.Text.StringBuilder();
					sb.Append("Vertical ruler width must be less than or equal to the width of the control, excluding the vertical scroll bar.");
					sb.Append(Environment.NewLine);
					sb.Append(Environment.NewLine);
					sb.Append("Current control width: ");
					sb.Append(this.Width);
					sb.Append(". Current vert. scroll bar width: ");
					sb.Append(this.vertScrollBar.Width);
					sb.Append(". Max width of vert. ruler = ");
					sb.Append(maxRulerWidth);
					// Thrown before any layout change, so the existing layout is kept when the
					// width is too large.
					throw new ArgumentOutOfRangeException("", sb.ToString());
				}
			}
		}

		/// <summary>
		/// Like VerticalRulerWidth, this is the Y position of the stage area. Setting it moves the
		/// stage area and vertical scroll bar down and shrinks them so they still end at the
		/// horizontal scroll bar.
		/// </summary>
		[Category("Rulers")]
		[Description("Height of the horizontal ruler.")]
		[DefaultValue(16)]
		[Browsable(true)]
		[Localizable(true)]
		public int HorizontalRulerHeight
		{
			get
			{
				return (stageArea.Location.Y);
			}
			set
			{
                int maxRulerHeight = this.Size.Height - horizScrollBar.Height;
                if (value <= maxRulerHeight)
				{
					stageArea.Bounds = new Rectangle(stageArea.Location.X, value, stageArea.Width, this.Size.Height - value - horizScrollBar.Height);
					vertScrollBar.Bounds = new Rectangle(vertScrollBar.Location.X, value, vertScrollBar.Width, this.Size.Height - value - horizScrollBar.Height);
                    Invalidate();
                }
				else
				{
					System.Text.StringBuilder sb = new System.Text.StringBuilder();
					sb.Append("Horizontal ruler height must be less than or equal to the height of the control, excluding the horizontal scroll bar.");
					sb.Append(Environment.NewLine);
					sb.Append(Environment.NewLine);
					sb.Append("Current control height: ");
					sb.Append(this.Height);
					sb.Append(". Current horiz. scroll bar height: ");
					sb.Append(this.horizScrollBar.Height);
					sb.Append(". Max height of horiz. ruler = ");
					sb.Append(maxRulerHeight);
					throw new ArgumentOutOfRangeException("", sb.ToString());
				}
			}
		}

		/// <summary>
		/// The change runs in two phases: handlers of DisplayUnitsChangingEvent can cancel it, and
		/// only if none does is the field set, the unit text and multiplier refreshed and
		/// DisplayUnitsChangedEvent raised. Assigning the current value still raises both events.
		/// </summary>
		[Category("Appearance")]
		[Description("Units of measurement used for display purposes.")]
		[DefaultValue(MeasurementUnit.Microns)]
		[Browsable(true)]
		[Localizable(false)]
		public MeasurementUnit DisplayUnits 
		{
			get{return (_displayUnits);}
			set
			{
				bool cancel = OnDisplayUnitsChanging(value);
				if (!cancel)
				{
                    _displayUnits = value;
                    OnDisplayUnitsChanged();
                }
			}
		}

        [Category("")]
        [Description("")]
        [DefaultValue(5)]
        [Browsable(true)]
        [Localizable(true)]
        protected int RulerMajorTickInterval
        {
            // Stored for derived classes; the ruler drawing here picks its tick spacing from
            // GetOptimumResolution instead.
            get { return _rulertickMajorInterval; }
            set { _rulertickMajorInterval = value; }
        }

	    #endregion // Visualisation properties

        #region Stage properties
        /// <summary>
		/// Gets the physical range of movement of the stage in microns in X and Y.
		/// </summary>
        [Category("Stage")]
        [Description("Physical range of movement of the stage in microns in X and Y.")]
        [Localizable(true)]
        [Browsable(true)]
        public Size StageMovementRange
        {
            // Size is a struct, so callers get a copy and cannot alter the range through this
            // property.
            get{return (_stageMovementRange);}
        }

        /// <summary>
        /// Gets or sets the smallest position in X and Y.
        /// </summary>
        [Category("Stage")]
        [Description("Smallest position in X and Y.")]
        [Localizable(true)]
        [Browsable(true)]
        public Point StageMin
        {
            // Assigning the minimum recomputes the range and resets magnification to 1, which
            // shows the whole range from StageMin. Scroll bar limits and the control size are only
            // updated when both range dimensions are positive.
            get{return (_stageMin);}
            set
            {
                _stageMin = value;
                _stageMovementRange.Width = _stageMax.X - _stageMin.X;
                _stageMovementRange.Height = _stageMax.Y - _stageMin.Y;
                Magnification = 1;
                // Keeps the view inside the new lower limit; OnMagnificationChanged has usually
                // already moved it to StageMin.
                if (LeftmostVisibleStagePosition < _stageMin.X) LeftmostVisibleStagePosition = _stageMin.X;
                if (TopmostVisibleStagePosition < _stageMin.Y) TopmostVisibleStagePosition = _stageMin.Y;
                if ((StageMovementRange.Width > 0) && (StageMovementRange.Height > 0))
                    OnStageMovementRangeChanged();
            }
        }
		
        /// <summary>
        /// Gets or sets the largest position in X and Y.
        /// </summary>
        [Category("Stage")]
		[Description("Largest position in X and Y.")]
		[Localizable(true)]
		[Browsable(true)]
		public Point StageMax
        {
            // Mirrors StageMin: it recomputes the range, resets magnification and pulls the view
            // back if it now starts beyond the new upper limit.
            get{return (_stageMax);}
            set
            {
                _stageMax = value;
                _stageMovementRange.Width = _stageMax.X - _stageMin.X;
                _stageMovementRange.Height = _stageMax.Y - _stageMin.Y;
                Magnification = 1;
                if (LeftmostVisibleStagePosition > _stageMax.X) LeftmostVisibleStagePosition = _stageMax.X;
                if (TopmostVisibleStagePosition > _stageMax.Y) TopmostVisibleStagePosition = _stageMax.Y;
                if ((StageMovementRange.Width > 0) && (StageMovementRange.Height > 0))
                    OnStageMovementRangeChanged();
            }
        }

		/// <summary>
		/// Zoom factor over the full-range view. Each change recomputes MicronsPerPixel as
		/// MaxMicronsPerPixel divided by the factor. For example, 2500 microns per pixel at
		/// magnification 4 gives 625, and the visible span becomes a quarter of the range.
		/// </summary>
		[Category("")]
		[Description("")]
        [DefaultValue(1)]
		[Browsable(false)]
        [Localizable(false)]
        public int Magnification
        {
            get{return (_magnification);}
            set
            {
                if (value > 0)
                {
                    _magnification = value;
                    OnMagnificationChanged();
                }
                else
                {
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    sb.Append("Magnification must be greater than or equal to 1.");
                    // Zero and negative factors are rejected before anything changes; for integers
                    // this matches the at-least-1 wording of the message.
                    throw new ArgumentOutOfRangeException("", sb.ToString());
                }
            }
        }
        /// <summary>
        /// Gets the stage position in X.
        /// </summary>
        [Localizable(false)]
        [Browsable(false)]
        public double StagePositionX
        {
            get
            {
                // Last value passed to SetStagePosition; the control never moves it by itself.
                return _stagePositionX;
            }
        }
        /// <summary>
        /// Gets the stage position in Y.
        /// </summary>
        [Localizable(false)]
        [Browsable(false)]
        public double StagePositionY
        {
            get
            {
                return _stagePositionY;
            }
        }

        /// <summary>
        /// Sets the stage position.
        /// </summary>
        /// <param name="positionX">The X position to use.</param>
        /// <param name="positionY">The Y position to use.</param>
        public void SetStagePosition(double positionX, double positionY)
        {
			// Only the stage area is repainted, and the view is not scrolled. Call
			// TrackStagePosition afterwards to keep the marker visible.
			_stagePositionX = positionX;
			_stagePositionY = positionY;
            OnStagePositionChanged();
        }

        #endregion // Stage properties

        #region Other properties
        /// <summary>
        /// Gets the text to be displayed for the display units. Changes whenever 
        /// the user changes the DisplayUnits option.
        /// </summary>
        public string DisplayUnitsText
        {
            get
            {
                // Refills the text lazily when it is null or empty, such as when the resource
                // lookup has not yet produced a name.
                if (_displayUnitsText == null || _displayUnitsText.Length < 1)
                    UpdateDisplayUnitsText();
                return (_displayUnitsText);
            }
        }
        #endregion // Other properties
        #endregion // Public properties

        #region Event handlers
        private void vertScrollBar_ValueChanged(object sender, EventArgs e)
		{
			// Feeds the scroll position back through the clamping setter. That setter writes the
			// scroll bar value again, but the value is then unchanged, so the round trip stops
			// after one pass.
			TopmostVisibleStagePosition = vertScrollBar.Value;
            Invalidate();
        }

        /// <summary>
        /// Invalidate also repaints the rulers, and OnPaint then invalidates the stage area, so
        /// both follow the scroll.
        /// </summary>
        private void horizScrollBar_ValueChanged(object sender, EventArgs e)
        {
            LeftmostVisibleStagePosition = horizScrollBar.Value;
            Invalidate();
        }

        private void stageArea_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Stage coordinates are taken relative to the stage area because the mouse events
                // come from that panel.
                mouseDownPosX = ConvertPixelPosToStagePos(Axis.Horizontal, e.X);
                mouseDownPosY = ConvertPixelPosToStagePos(Axis.Vertical, e.Y);
            }
            // A double click only raises StagePositionChangeRequested with the clicked stage
            // position; moving the stage and calling SetStagePosition is left to the handler.
            if (e.Clicks > 1)
            {
                double stagePositionX = ConvertPixelPosToStagePos(Axis.Horizontal, e.X);
                double stagePositionY = ConvertPixelPosToStagePos(Axis.Vertical, e.Y);
                OnStagePositionChangeRequested(new StagePositionChangeEventArgs(stagePositionX, stagePositionY));
            }
        }

        private void stageArea_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            double stagePosX = ConvertPixelPosToStagePos(Axis.Horizontal, e.X);
            double stagePosY = ConvertPixelPosToStagePos(Axis.Vertical, e.Y);
            PointF p = new PointF((float)stagePosX, (float)stagePosY);
            MouseMoveOverStageEventArgs ea = new MouseMoveOverStageEventArgs(p, e);

            // Panning keeps the grabbed stage point under the cursor. If the press was at 5000
            // microns and the cursor now maps to 6000, the centre moves by minus 1000. The pixel
            // then maps back to 5000, so later moves are measured against the shifted view.
            if (e.Button == MouseButtons.Left)
            {
                CentreDisplayPositionX += (this.mouseDownPosX - stagePosX);
                CentreDisplayPositionY += (this.mouseDownPosY - stagePosY);
                this.Cursor = Cursors.NoMove2D;
            }
            OnMouseMoveOverStage(ea);
        }

        /// <summary>
        /// Restores the cursor changed by a drag; the drag itself needs no end state because
        /// panning only happens while the left button is held.
        /// </summary>
        private void stageArea_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.Cursor = Cursors.Default;
        }
        #endregion // Event handlers

        #region Protected methods
        #region On???? methods
        /// <summary>
        /// Calls the event handlers for the MouseMoveOverStage event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnMouseMoveOverStage(MouseMoveOverStageEventArgs e)
        {
            if (MouseMoveOverStage != null)
                MouseMoveOverStage(this, e);
        }

        /// <summary>
        /// The view is reset to the stage minimum only at magnification 1. At higher factors the
        /// top-left position is kept, and the smaller view span only takes effect on the next
        /// scroll or centring.
        /// </summary>
        protected virtual void OnMagnificationChanged()
        {
            MicronsPerPixel = MaxMicronsPerPixel / Magnification;
            Invalidate();
            if (Magnification == 1)
            {
                LeftmostVisibleStagePosition = StageMin.X;
                TopmostVisibleStagePosition = StageMin.Y;
            }
        }

        /// <summary>
        /// Scroll bar limits are set before MicronsPerPixel so that OnMicronsPerPixelChanged
        /// computes LargeChange from the new range. The control then grows to fit the range at full
        /// scale, capped at MaxWidthAndHeight. For example, a 1000000 by 500000 range at about 2725
        /// microns per pixel with 16 pixel rulers and 17 pixel scroll bars gives 400 by 216 pixels.
        /// </summary>
        protected virtual void OnStageMovementRangeChanged()
        {
            horizScrollBar.Minimum = StageMin.X;
            horizScrollBar.Maximum = StageMax.X;
            vertScrollBar.Minimum = StageMin.Y;
            vertScrollBar.Maximum = StageMax.Y;
            MicronsPerPixel = MaxMicronsPerPixel;
            // Set the size of the control.
            int widthInPixels = (int)(VerticalRulerWidth + vertScrollBar.Width + (StageMovementRange.Width / MicronsPerPixel));
            if(widthInPixels < MaxWidthAndHeight)  
                this.Width = widthInPixels; 
            else 
                this.Width = MaxWidthAndHeight; 
            int heightInPixels = (int)(HorizontalRulerHeight + horizScrollBar.Height + (StageMovementRange.Height / MicronsPerPixel));
            if (heightInPixels < MaxWidthAndHeight) 
                this.Height = heightInPixels; 
            else 
                this.Height = MaxWidthAndHeight; 
            Invalidate();
        }

        /// <summary>
        /// LargeChange is the visible span in microns, so the scroll bar thumb matches the view. A
        /// Windows Forms scroll bar only reaches Maximum minus LargeChange plus 1 by user input,
        /// which keeps the view inside the range. At full scale the bars are disabled because
        /// everything is visible. For example, a range of 1000000 at magnification 4 gives
        /// LargeChange 250000 and SmallChange 25000.
        /// </summary>
        protected virtual void OnMicronsPerPixelChanged()
        {
            int xRange = horizScrollBar.Maximum - horizScrollBar.Minimum;
            int yRange = vertScrollBar.Maximum - vertScrollBar.Minimum;
            // Compared at two decimals because MicronsPerPixel is a quotient of doubles and may
            // not match the full-scale value exactly.
            if (DoubleEquals(MicronsPerPixel, MaxMicronsPerPixel))
            {
                horizScrollBar.LargeChange = xRange;
                vertScrollBar.LargeChange = yRange;
                horizScrollBar.Enabled = false;
                vertScrollBar.Enabled = false;
            }
            else
            {
                horizScrollBar.LargeChange = xRange / Magnification;
                vertScrollBar.LargeChange = yRange / Magnification;
                horizScrollBar.Enabled = true;
                vertScrollBar.Enabled = true;
            }
            horizScrollBar.SmallChange = Math.Max(1, horizScrollBar.LargeChange / 10);
            vertScrollBar.SmallChange = Math.Max(1, vertScrollBar.LargeChange / 10);
        }

        protected virtual void OnLeftmostVisibleStagePosition(double value)
        {
			// Rounds to whole microns (for example 12345.6 becomes 12346) and clamps, because
			// ScrollBar.Value throws for values outside Minimum and Maximum.
			int intValue = (int)(value + 0.5);
			if (intValue < horizScrollBar.Minimum) intValue = horizScrollBar.Minimum;
            if (intValue > horizScrollBar.Maximum) intValue = horizScrollBar.Maximum;
            horizScrollBar.Value = intValue;
        }

        protected virtual void OnTopmostVisibleStagePosition(double value)
        {
			int intValue = (int)(value + 0.5);
			if (intValue < vertScrollBar.Minimum) intValue = vertScrollBar.Minimum;
            if (intValue > vertScrollBar.Maximum) intValue = vertScrollBar.Maximum;
            vertScrollBar.Value = intValue;
        }
        #endregion // On???? methods

        /// <summary>
        /// Rulers are painted on the control surface around the stage area. Invalidating the child
        /// is needed because invalidating the control does not repaint child controls, so without
        /// it the patterns and marker would not follow scroll or zoom.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            DrawRulerHoriz(g);
            DrawRulerVert(g);
			stageArea.Invalidate();
			base.OnPaint(e);
        }

        private void stageArea_Paint(object sender, PaintEventArgs e)
        {
            Draw(e.Graphics);
        }
		#endregion // Protected methods

        #region Protected/Private methods
        #region Events handling

        /// <summary>
        /// Returns true when any handler set Cancel. The arguments carry both the current and the
        /// requested unit.
        /// </summary>
        protected virtual bool OnDisplayUnitsChanging(MeasurementUnit newUnits)
		{
			DisplayUnitsChangingEventArgs a = new DisplayUnitsChangingEventArgs(this.DisplayUnits, newUnits);
			if (DisplayUnitsChangingEvent != null)
				DisplayUnitsChangingEvent(this, a);
			return (a.Cancel);
		}

        protected virtual void OnDisplayUnitsChanged()
        {
            UpdateDisplayUnitsText();
            Invalidate();
            if (DisplayUnitsChangedEvent != null)
                DisplayUnitsChangedEvent(this, new EventArgs());
        }

		protected virtual void OnStagePositionChanged()
		{
			stageArea.Invalidate();
		}
		#endregion // Events handling

		#region On???? methods
		protected virtual void OnStagePositionChangeRequested(StagePositionChangeEventArgs e)
		{
			if (StagePositionChangeRequested != null)
				StagePositionChangeRequested(this, e);
		}
		#endregion // On???? methods

		/// <summary>
		/// Sets both the localised label and the divisor used by ConvertStagePosToDisplayUnits, so
		/// the two always describe the same unit.
		/// </summary>
		private void UpdateDisplayUnitsText()
        {
            switch (DisplayUnits)
            {
                case MeasurementUnit.Microns:
                    _displayUnitsText = this.stringResourcesManager.GetString("microns");
                    displayUnitMultiplier = 1;
                    break;
                case MeasurementUnit.Millimetres:
                    _displayUnitsText = this.stringResourcesManager.GetString("millimetres");
                    displayUnitMultiplier = 1000;
                    break;
            }
        }
        
        
        /// <summary>
        /// Treats two values as equal when their two-decimal invariant texts match. For example,
        /// 1.231 and 1.234 both give 1.23 and match, while 1.234 and 1.236 give 1.23 and 1.24 and
        /// do not.
        /// </summary>
        public static bool DoubleEquals(double value1, double value2)
        {
            string value1String = String.Format(CultureInfo.InvariantCulture, "{0:#.##}", value1);
            string value2String = String.Format(CultureInfo.InvariantCulture, "{0:#.##}", value2);
            return value1String == value2String;
        }

        /// <summary>
        /// The centre is derived from the leftmost position plus half the view width. Setting it
        /// goes through the clamping setter, so near the range edges the view may not end up
        /// centred on the requested value.
        /// </summary>
        public double CentreDisplayPositionX
        {
            get { return LeftmostVisibleStagePosition + ViewWidth / 2.0; }
            set { LeftmostVisibleStagePosition = value - ViewWidth / 2.0;}
        }

		public double CentreDisplayPositionY
		{
			get {return TopmostVisibleStagePosition + ViewHeight / 2.0;}
			set {TopmostVisibleStagePosition = value - ViewHeight / 2.0;}
		}

        /// <summary>
        /// Moves the display to centre on the current stage position when that position lies outside the visible area.
        /// </summary>
        public void TrackStagePosition()
        {
            if (StagePositionX < LeftmostVisibleStagePosition)
                CentreDisplayPositionX = StagePositionX;
            else if (StagePositionX > RightmostVisibleStagePosition)
                CentreDisplayPositionX = StagePositionX;
            if (StagePositionY < TopmostVisibleStagePosition)
                CentreDisplayPositionY = StagePositionY;
            else if (StagePositionY > BottommostVisibleStagePosition)
                CentreDisplayPositionY = StagePositionY;
        }

        /// <summary>
		/// Gets/sets microns in X on the leftmost visible pixel in the display.
		/// </summary>
		protected double LeftmostVisibleStagePosition 
		{
            get { return _leftMostVisibleStagePosition; }
            // Values below StageMin.X snap to the minimum. Values up to StageMax.X are limited so
            // the right edge, value plus ViewWidth, does not pass StageMax.X. Values above
            // StageMax.X are ignored and leave the view unchanged. Every accepted value is pushed
            // to the scroll bar.
            set
            {
                if (value < StageMin.X)
                {
                    _leftMostVisibleStagePosition = StageMin.X;
                    OnLeftmostVisibleStagePosition(StageMin.X);
                }
                else if (value <= StageMax.X)
                {
                    if (value > (StageMax.X - ViewWidth))
                        value = StageMax.X - ViewWidth;
                    else if (value < StageMin.X)
                        value = StageMin.X;
                    _leftMostVisibleStagePosition = value;
                    OnLeftmostVisibleStagePosition(value);
                }
            }
        }

        /// <summary>
		/// Gets/sets microns in Y on the topmost visible pixel in the display.
		/// </summary>
		protected double TopmostVisibleStagePosition 
		{
            get { return _topMostVisibleStagePosition; }
            // Same clamping as LeftmostVisibleStagePosition, applied to the vertical axis against
            // StageMin.Y, StageMax.Y and ViewHeight.
            set
            {
                if (value < StageMin.Y)
                {
                    _topMostVisibleStagePosition = StageMin.Y;
                    OnTopmostVisibleStagePosition(StageMin.Y);
                }
                else if (value <= StageMax.Y)
                {
                    if (value > (StageMax.Y - ViewHeight))
                        value = StageMax.Y - ViewHeight;
                    else if (value < StageMin.Y)
                        value = StageMin.Y;
                    _topMostVisibleStagePosition = value;
                    OnTopmostVisibleStagePosition(value);
                }
            }
        }

        /// <summary>
        /// Microns in X on the rightmost visible pixel in the display.
        /// </summary>
        protected double RightmostVisibleStagePosition
        {
            // Right edge of the view in microns, used by TrackStagePosition and by the horizontal
            // ruler as its end position.
            get{return (LeftmostVisibleStagePosition + ViewWidth);}
        }

        /// <summary>
        /// Microns in Y on the bottommost visible pixel in the display.
        /// </summary>
        protected double BottommostVisibleStagePosition
        {
            get{return (TopmostVisibleStagePosition + ViewHeight);}
        }

        private void DrawRulerHoriz(Graphics g)
        {
            RectangleF rulerRect;
            // The ruler strip runs along the top of the control, starting right of the vertical
            // ruler and as wide as the stage area.
            rulerRect = new RectangleF(VerticalRulerWidth, 0, stageArea.Width, HorizontalRulerHeight);
            DrawRuler(g, rulerRect, RulerLayout.Horizontal);
        }

        private void DrawRulerVert(Graphics g)
        {
            RectangleF rulerRect;
            rulerRect = new RectangleF(0, HorizontalRulerHeight, VerticalRulerWidth, stageArea.Height - HorizontalRulerHeight);
            DrawRuler(g, rulerRect, RulerLayout.Vertical);
        }



        /// <summary>
        /// Returns the smallest multiple of the resolution that is not below the value. For
        /// example, 123456 with a resolution of 300000 gives 300000.
        /// </summary>
        private double GetNextMajorPos(double value, double resolution)
        {
            return Math.Ceiling(value / resolution) * resolution;
        }


        /// <summary>
        /// Picks a tick spacing of the form d times a power of ten, with d from 1 to 10, giving at
        /// most maxPositions intervals. For example, a range of 1000000 with 4 positions needs at
        /// least 250000. Log10 gives power 5, 2.5 rounds up to 3, and the spacing is 300000, giving
        /// ticks at 0, 300000, 600000 and 900000.
        /// </summary>
        private double GetOptimumResolution(double range, int maxPositions)
        {
            double minResolution = range / maxPositions;
            int tenPower = (int)Math.Log10(minResolution);
            double val = minResolution / Math.Pow(10, tenPower);
            int roundval = (int)Math.Ceiling(val);
            double resolution = roundval * Math.Pow(10, tenPower);
            return resolution;
        }

        protected enum RulerLayout { Horizontal, Vertical };

        /// <summary>
        /// Patterns are drawn first so the position marker stays on top of them.
        /// </summary>
        protected virtual void Draw(Graphics g)
        {
            DrawPatterns(g);
            DrawPosition(g);
        }

        /// <summary>
        /// Ticks and labels are placed at every multiple of the chosen resolution from the first
        /// one inside the view up to its far edge. Only the height or width of the layout rectangle
        /// is used, as the tick length reference.
        /// </summary>
        protected virtual void DrawRuler(Graphics g, RectangleF layoutRect, RulerLayout rulerLayout)
        {
            double startPos;
            double endPos;
            int maxLineLength;
            if (rulerLayout == RulerLayout.Horizontal)
            {
                startPos = this.LeftmostVisibleStagePosition;
                endPos = this.RightmostVisibleStagePosition;
                maxLineLength = (int)layoutRect.Height;
            }
            else
            {
                startPos = this.TopmostVisibleStagePosition;
                endPos = this.BottommostVisibleStagePosition;
                maxLineLength = (int)layoutRect.Width;
            }

            double range = endPos - startPos;
            double resolution = GetOptimumResolution(range, 4);
            double currentPos = GetNextMajorPos(startPos, resolution);
            while (currentPos <= endPos)
            {
                DrawTickMarks(g, maxLineLength, rulerLayout, currentPos);
                DrawPositionText(g, rulerLayout, currentPos);
                currentPos += resolution;
            }
        }

        /// <summary>
        /// Draws a tick mark at a specific stage position along the ruler.
        /// </summary>
        /// <param name="g">The graphics object to use for drawing the tick marks.</param>
        /// <param name="maxLineLength">The number of pixels full length tickmarks will be, measured perpendicular to the ruler.</param>
        /// <param name="rulerLayout">The layout of the ruler - RulerLayout.Horizontal or RulerLayout.Vertical</param>
        /// <param name="stagePos">The stage position (in microns) along the ruler.</param>
        private void DrawTickMarks(Graphics g, int maxLineLength, RulerLayout rulerLayout, double stagePos)
        {
            // A tick runs from the ruler's inner edge, next to the stage area, back 30 percent of
            // the ruler depth. For example, a 16 pixel ruler gives ticks from 16 to 12. The pen is
            // created from ForeColor on first use and then reused.
            int intMinorTickChange = (int)(maxLineLength * 0.3);
            if (rulerTicksPen == null) rulerTicksPen = new Pen(ForeColor);
              

            if (rulerLayout == RulerLayout.Horizontal)
            {
                // Uses the control-relative conversion, which includes the stage area offset,
                // because rulers are painted on the control's own surface.
                int pixelPos = ConvertStagePosToPixelPos(Axis.Horizontal, stagePos);
                g.DrawLine(rulerTicksPen, pixelPos, maxLineLength, pixelPos, maxLineLength - intMinorTickChange);

            }
            else
            {
                int pixelPos = ConvertStagePosToPixelPos(Axis.Vertical, stagePos);
                g.DrawLine(rulerTicksPen, maxLineLength , pixelPos, maxLineLength - intMinorTickChange, pixelPos);
            }
        }

        /// <summary>
        /// Draws the position text on the ruler for given position.
        /// </summary>
        /// <param name="g">The graphics object to draw with.</param>
        /// <param name="rulerLayout">The layout of the ruler.</param>
        /// <param name="stagePos">The stage position (in microns) along the ruler.</param>
        private void DrawPositionText(Graphics g, RulerLayout rulerLayout, double stagePos)
        {
            int pixelPos;
            if (rulerLayout == RulerLayout.Horizontal)
            {
                pixelPos = ConvertStagePosToPixelPos(Axis.Horizontal, stagePos);
            }
            else
            {
                pixelPos = ConvertStagePosToPixelPos(Axis.Vertical, stagePos);
            }
            // Labels are centred on the tick, and the vertical ruler's labels are drawn rotated
            // with DirectionVertical.
            StringFormatFlags sff = new StringFormatFlags();
            sff = StringFormatFlags.NoWrap;
            if (rulerLayout == RulerLayout.Vertical)
            {
                sff |= StringFormatFlags.DirectionVertical;
            }
            StringFormat sf = new StringFormat(sff);
            sf.Alignment = StringAlignment.Center;
            if (positionTextBrush == null) positionTextBrush = new SolidBrush(ForeColor);
            
            if (rulerLayout == RulerLayout.Horizontal)
            {
                // Horizontal labels sit just below the top edge, at 1 percent of the ruler height.
                float positionTextVOffset = 0 + HorizontalRulerHeight * 0.01f;

                // The label is shown in the selected display unit; for example, 2500 microns in
                // millimetres becomes 2.50.
                double displayPos = ConvertStagePosToDisplayUnits(stagePos);
                string strDisplayPos = ConvertStagePosToString(displayPos);
                g.DrawString(strDisplayPos, rulerFont, positionTextBrush, pixelPos, positionTextVOffset, sf);
            }
            else
            {
                float positionTextHOffset = -3;
                double displayPos = ConvertStagePosToDisplayUnits(stagePos);
                string strDisplayPos = ConvertStagePosToString(displayPos);
                g.DrawString(strDisplayPos, rulerFont, positionTextBrush, positionTextHOffset, pixelPos, sf);
            }
        }
        /// <summary>
        /// Draws a cross at the stage position.
        /// </summary>
        /// <param name="g">The device context.</param>
        protected virtual void DrawPosition(Graphics g)
        {
            // Converted to stage-area coordinates because this drawing goes to the stage area
            // panel's own Graphics.
            int stagePosX = ConvertStagePosToStageAreaPixelPos(Axis.Horizontal, StagePositionX);
			int stagePosY = ConvertStagePosToStageAreaPixelPos(Axis.Vertical, StagePositionY);
            Point centrePos = new Point(stagePosX, stagePosY);
            // A red cross 4 pixels each way with a 4 pixel circle at its centre.
            DrawPositionCrosshair(g, centrePos, 4);
            DrawPositionCircle(g, centrePos, 2);
        }

        private void DrawPositionCrosshair(Graphics g, Point centrePos, int radius)
        {
            int left = centrePos.X - radius;
            int right = centrePos.X + radius;
            int top = centrePos.Y - radius;
            int bottom = centrePos.Y + radius;
            using (Pen p = new Pen(Color.Red, PositionPenWidth))
            {
                g.DrawLine(p, left, centrePos.Y, right, centrePos.Y);
                g.DrawLine(p, centrePos.X, top, centrePos.X, bottom);
            }
        }

        private void DrawPositionCircle(Graphics g, Point centrePos, int radius)
        {
            int left = centrePos.X - radius;
            int right = centrePos.X + radius;
            int top = centrePos.Y - radius;
            int d = right - left; //diameter
            using (Pen p = new Pen(Color.Red, PositionPenWidth))
            {
                g.DrawEllipse(p, left, top, d, d);
            }
        }

        /// <summary>
        /// Each pattern draws itself and receives this control as its converter between microns and
        /// pixels. Patterns are drawn in collection order, so later ones cover earlier ones.
        /// </summary>
        protected virtual void DrawPatterns(Graphics g)
        {
            foreach (ScanPatternBase p in this.ScanPatternsCollection)
            {
				p.Draw(g, this);
            }
        }

        /// <summary>
        /// Converts a rectangle in microns to a rectangle in pixels.
        /// </summary>
        /// <param name="rect">The rectangle to convert</param>
        /// <returns>The rectangle converted into pixels</returns>
        public RectangleF ConvertStagePosToPixelPos(RectangleF rect)
        {
			// Position is rounded to stage-area pixels, while width and height are scaled without
			// rounding.
			RectangleF r = new RectangleF();
			r.X = this.ConvertStagePosToStageAreaPixelPos(Axis.Horizontal, rect.X);
			r.Y = this.ConvertStagePosToStageAreaPixelPos(Axis.Vertical, rect.Y);
			r.Width = (float)this.ConvertStageDeltaToPixelDelta(rect.Width);
			r.Height = (float)this.ConvertStageDeltaToPixelDelta(rect.Height);
			return r;
        }
        
        /// <summary>
        /// Converts an array of rectangles in microns to an array of rectangles in pixels.
        /// </summary>
        /// <param name="rectArray">The array of rectangle to convert</param>
        /// <returns>The array of rectangles converted into pixels</returns>
        public RectangleF[] ConvertStagePosToPixelPos(RectangleF[] rectArray)
        {
            // A null array yields null; otherwise a new array of the same length is returned and
            // the input is left unchanged.
            if (rectArray != null)
            {
                RectangleF[] micronArray;
                micronArray = new RectangleF[rectArray.Length];
                for (int i = 0; i < rectArray.Length; i++)
                {
                    micronArray[i] = this.ConvertStagePosToPixelPos(rectArray[i]);
                }
                return micronArray;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Converts a stage position to display units.
        /// </summary>
        /// <param name="stagePosition">The stage position (in microns).</param>
        /// <returns>A position in the display units.</returns>
        public double ConvertStagePosToDisplayUnits(double stagePosition)
        {
            return (stagePosition / displayUnitMultiplier);
        }

        /// <summary>
        /// Converts a position to the text shown on the rulers.
        /// </summary>
        /// <param name="stagePosition">The position to format.</param>
        /// <returns>The position as text, with two decimals when it has a fractional part.</returns>
        public string ConvertStagePosToString(double stagePosition)
        {
            // Zero prints as 0. A value whose fractional part is zero at two decimals prints as a
            // whole number, otherwise with two decimals, both in the current UI culture. For
            // example, 3.0 gives 3 and 2.5 gives 2.50.
            string posString;
            if (DoubleEquals(stagePosition, 0))
                posString = "0";
            else
            {
                double fracPart = GetFracPart(stagePosition);
                if (DoubleEquals(fracPart, 0))
                    posString = stagePosition.ToString("0", CultureInfo.CurrentUICulture);
                else
                    posString = stagePosition.ToString("0.00", CultureInfo.CurrentUICulture);
            }
            return posString;
        }

        private double GetFracPart(double number)
        {
            // The cast truncates toward zero, so a negative number keeps a negative fraction, such
            // as -0.5 for -2.5.
            int intPart = (int)number;
            double fracPart = number - intPart;
            return fracPart;
        }

 		/// <summary>
		/// Converts a pixel position in the stage viewer display to a stage position.
		/// </summary>
		/// <param name="axis">The axis along which the pixel position is measured.</param>
		/// <param name="pixelPosition">The position in pixels to be converted.</param>
		/// <returns>The position in the stage (in microns).</returns>
		public double ConvertPixelPosToStagePos(Axis axis, double pixelPosition)
		{
			if (axis == Axis.Horizontal)
			{
				// Pixel 0 of the stage area maps to the leftmost visible position. For example,
				// pixel 10 at 100 microns per pixel with a leftmost position of 2000 gives 3000.
				double posInMicrons = pixelPosition * MicronsPerPixel + LeftmostVisibleStagePosition;
				return posInMicrons;
			}
			else
			{
				double posInMicrons = pixelPosition * MicronsPerPixel + TopmostVisibleStagePosition;
				return posInMicrons;
			}
		}


		/// <summary>
		/// Converts a stage position to a pixel position in the stage viewer display.
		/// </summary>
		/// <param name="axis">The axis along which the stage position is measured.</param>
		/// <param name="stagePosition">The stage position (in microns).</param>
		/// <returns>The position in pixels.</returns>
		public int ConvertStagePosToPixelPos(Axis axis, double stagePosition)
		{
			// Returns control coordinates, rounded by adding 0.5 before truncation. For example,
			// with the stage area at X 16, a leftmost position of 0 and 2000 microns per pixel,
			// position 10000 maps to 16 plus 5.5, giving 21.
			if (axis == Axis.Horizontal)
				return (int)(stageArea.Location.X + ((stagePosition - LeftmostVisibleStagePosition) / MicronsPerPixel + 0.5));
			else
				return (int)(stageArea.Location.Y + ((stagePosition - TopmostVisibleStagePosition) / MicronsPerPixel + 0.5));

		}

		/// <summary>
		/// Converts a stage position to a pixel position in the stage viewer display's stage area.
		/// </summary>
		/// <param name="axis">The axis along which the stage position is measured.</param>
		/// <param name="stagePosition">The stage position (in microns).</param>
		/// <returns>The position in pixels in the stage area (a rectangle at the bottom right of the stage viewer).</returns>
		public int ConvertStagePosToStageAreaPixelPos(Axis axis, double stagePosition)
		{
			int offSetPos;
			if(axis == Axis.Horizontal)
				offSetPos = stageArea.Location.X;
			else
				offSetPos = stageArea.Location.Y;
			// Removes the stage area offset from the control-relative result, so patterns and the
			// marker can draw in the panel's own coordinates.
			return ConvertStagePosToPixelPos(axis, stagePosition) - offSetPos;
		}

		/// <summary>
		/// Converts a stage position deviation to a pixel position deviation in the stage viewer display.
		/// </summary>
		/// <param name="stageDelta">The stage position deviation (in microns).</param>
		/// <returns>The pixel position deviation</returns>
        public double ConvertStageDeltaToPixelDelta(double stageDelta)
        {
            // Scales a length only, with no view offset and no rounding.
            return (stageDelta / MicronsPerPixel);
        }

        private double MicronsPerPixel
        {
            get { return (_micronsPerPixel); }
            set
            {
                // Non-positive values are ignored, such as a maximum of 0 when the range is empty,
                // so the scroll bar settings are then left as they were.
                if (value > 0)
                {
                    _micronsPerPixel = value;
                    OnMicronsPerPixelChanged();
                }
            }
        }

        /// <summary>
        /// Full-scale resolution: the longer range axis divided by the pixel length available along
        /// it. For example, 1000000 microns over 367 pixels gives about 2725 microns per pixel.
        /// </summary>
        public double MaxMicronsPerPixel
        {
            get
            {
                         
                if (StageMovementRange.Width >= StageMovementRange.Height)
                    return (StageMovementRange.Width / MaxWidthAndHeightStageArea);
                else
                    return (StageMovementRange.Height / MaxWidthAndHeightStageArea);
            }
        }

        private double MaxWidthAndHeightStageArea
        {
            get
            {
                // Pixel room along each axis once rulers and scroll bars are removed from the size
                // cap. The result is the X room when the range is at least as wide as it is high,
                // and the Y room otherwise.
                int maxXWidth = MaxWidthAndHeight - VerticalRulerWidth - vertScrollBar.Width;
                int maxYHeight = MaxWidthAndHeight - HorizontalRulerHeight - horizScrollBar.Height;
                if (StageMovementRange.Width > maxXWidth && StageMovementRange.Width > StageMovementRange.Height)
                    return (maxXWidth);
                else if (StageMovementRange.Width >= StageMovementRange.Height)
                    return (maxXWidth);
                else
                    return (maxYHeight);
            }
        }

        private double ViewWidth
        {
            // Integer division of the range by the magnification; for example, 1000000 at
            // magnification 3 gives 333333 microns.
            get { return StageMovementRange.Width / Magnification; }
        }

        private double ViewHeight
        {
            get { return StageMovementRange.Height / Magnification; }
        }

        private ScanPatternsCollection CreateObjectCollection()
        {
            return new ScanPatternsCollection();
        }

        private int MaxWidthAndHeight
        {
            get { return _maxWidthAndHeight; }
            set { _maxWidthAndHeight = value; }
        }

        /// <summary>
        /// Takes the larger side of the control's size at that moment as the cap later used when
        /// OnStageMovementRangeChanged resizes the control.
        /// </summary>
        private void ResetMaxWidthAndHeight()
        {
            if(this.Size.Width >= this.Size.Height)
                MaxWidthAndHeight = this.Size.Width;
            else
                MaxWidthAndHeight = this.Size.Height;
        }
        #endregion // Protected/Private methods


        #region Members to work with scan patterns

        #region Member Variables

        /// <summary>
        /// Contains the scan patterns to display.
        /// </summary>
        private ScanPatternsCollection scanPatternsCollection;

        #endregion // Member Variables

        #region Properties

        /// <summary>
        /// Gets the scan patterns collection.
        /// </summary>
        public ScanPatternsCollection ScanPatternsCollection
        {
            // Returns the live collection; changes made through it trigger a repaint through the
            // handlers subscribed in the constructor.
            get
            {
                return scanPatternsCollection;
            }
        }

		#endregion // Properties
	
		#region Event Handlers

        private void scanPatternsCollection_PatternsChanged(object sender, System.EventArgs e)
        {
            // Update paints the invalidated area at once instead of waiting for the next paint
            // message, so pattern changes appear immediately.
            this.Invalidate(stageArea.Region);
            this.Update();
        }

        private void scanPatternsCollection_PatternsItemChanged(object sender, System.EventArgs e)
        {
            this.Invalidate(stageArea.Region);
            this.Update();
        }

        #endregion // Event Handlers

		#endregion // Members to work with scan patterns

    }
}
