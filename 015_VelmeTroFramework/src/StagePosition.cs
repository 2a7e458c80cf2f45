/*
 * Displays stage X/Y and focus Z positions in three text boxes and in the panel caption, and turns
 * button presses and typed values into events. Host code pushes positions in through
 * UpdateXPosition, UpdateYPosition and UpdateZPosition, which move onto the control's thread,
 * store the value, format it and rebuild the caption. Holding a direction or focus button raises a
 * drive event on mouse down and a Stop drive event on mouse up. Typed values are checked on
 * validation against the stored position and raised as absolute-position events. The position and
 * drive events are static, so subscribers hear from every instance, with the raising control as
 * sender, while the stop event is per instance.
 */
namespace VelmeTro.Framework {
    using System;
    using System.Text;
    using System.Windows.Forms;
    using System.Runtime.CompilerServices;
    using System.Resources;
    using System.Drawing;
    using System.Globalization;
    using System.ComponentModel;

    using VelmeTro.GUI;
    using VelmeTro.CoreServices;

    /// <summary>
    /// User control whose visible content is the single stagePositionPanel, which the Panel
    /// property exposes so a host can place it.
    /// </summary>
    public class StagePosition : UserControl {

        private const string MilliMetres = "mm";
        private const string Microns = "µm";
        private const double MovementAccuracyMicrons = 0.1;
        private const double MovementAccuracyMM = 0.0001;

        /// <summary>
        /// Matches the UpdateX/Y/ZPosition signatures so each can re-invoke itself through
        /// Control.Invoke.
        /// </summary>
        private delegate void UpdatePositionDelegate(double position);
        public delegate void FocusDriveGUIChangedEventHandler(object sender, FocusDriveGUIChangedEventArgs e);
        public delegate void FocusGUIChangedEventHandler(object sender, FocusGUIChangedEventArgs e);
        public delegate void StageDriveGUIChangedEventHandler(object sender, StageDriveGUIChangedEventArgs e);
        public delegate void StageGUIChangedEventHandler(object sender, StageGUIChangedEventArgs e);
        public delegate void StageXYGUIChangedEventHandler(object sender, StageXYGUIChangedEventArgs e);
        
        /// <summary>
        /// Static backing fields for the static events below: one subscriber list shared by all
        /// StagePosition instances, not one per control.
        /// </summary>
        private static StagePosition.FocusGUIChangedEventHandler focusGUIChanged;
        private static StagePosition.StageGUIChangedEventHandler stageXGUIChanged;
        private static StagePosition.StageGUIChangedEventHandler stageYGUIChanged;
        private static StagePosition.FocusDriveGUIChangedEventHandler focusDriveGUIChanged;
        private static StagePosition.StageDriveGUIChangedEventHandler stageDriveGUIChanged;

        /// <summary>
        /// Holds X and Y exactly as passed to UpdateXPosition/UpdateYPosition; every display and
        /// comparison divides them by 1000 to get the value shown in mm.
        /// </summary>
        private double currentXPositionMM;
        private double currentYPositionMM;
        private RALVONOLabel xyLabel;
        private ToolTip toolTipStage;
        private ToolTip toolTipFocus;
        /// <summary>
        /// Unlike X and Y, stores Z already divided by 1000, so it is in mm; callers of the Z
        /// methods multiply it back by 1000.
        /// </summary>
        private double currentZPositionMM;
        protected RALVONOControlPanel stagePositionPanel;
        private RALVONOLabel zLabel;
        private VelmeTro.SubControls.ToolBarBtn btnStgUpLeft;
        private VelmeTro.SubControls.ToolBarBtn btnStgUp;
        private VelmeTro.SubControls.ToolBarBtn btnStgUpRight;
        private VelmeTro.SubControls.ToolBarBtn btnStgLeft;
        private VelmeTro.SubControls.ToolBarBtn btnStgCentre;
        private VelmeTro.SubControls.ToolBarBtn btnStgRight;
        private VelmeTro.SubControls.ToolBarBtn btnStgDownLeft;
        private VelmeTro.SubControls.ToolBarBtn btnStgDown;
        private VelmeTro.SubControls.ToolBarBtn btnStgDownRight;
        private RALVONOToolBar toolBarStage;
        private RALVONOButton btnZUp;
        private RALVONOButton btnZDown;
        private RALVONOTextBox txtXPosition;
        private RALVONOTextBox txtYPosition;
        private RALVONOTextBox txtZPosition;
        private RALVONOButton btnStop;
        private RALVONOLabel ralvonoLabel4;
        private RALVONOLabel ralvonoLabel5;
        private RALVONOLabel ralvonoLabel6;
        private IContainer components;
        
        /// <summary>
        /// Set by the KeyPress handlers and cleared by the Validated handlers, so a box that lost
        /// focus without accepted typing raises nothing.
        /// </summary>
        private bool xTextChanged;
        private bool yTextChanged;
        private bool zTextChanged;
        /// <summary>
        /// Per-instance backing delegate for StopButtonClicked, unlike the static fields above.
        /// </summary>
        private EventHandler stopButtonClicked;

        /// <summary>
        /// InitializeComponent must run first because the tooltips and buttons are created there.
        /// Each toolbar button gets the "stage" string and both Z buttons the "focus" string from
        /// the supplied resources.
        /// </summary>
        public StagePosition(ResourceManager centralResources) {
            this.InitializeComponent();
            foreach (VelmeTro.SubControls.ToolBarBtn current in this.toolBarStage.Buttons) {
                this.toolTipStage.SetToolTip(current, centralResources.GetString("stage"));
            }
            this.toolTipFocus.SetToolTip(this.btnZUp, centralResources.GetString("focus"));
            this.toolTipFocus.SetToolTip(this.btnZDown, centralResources.GetString("focus"));
        }

        public RALVONOControlPanel Panel {
            get {
                return this.stagePositionPanel;
            }
        }

        /// <summary>
        /// Takes Z in the same unit the text box shows as µm. Off the control's thread it calls
        /// itself through Invoke, which blocks the caller until the UI thread has run it.
        /// </summary>
        public void UpdateZPosition(double position) {
            if (this.txtZPosition.InvokeRequired) {
                StagePosition.UpdatePositionDelegate @delegate = new StagePosition.UpdatePositionDelegate(this.UpdateZPosition);
                this.txtZPosition.Invoke(@delegate, new object[] {
                    position
                });
                return;
            }
            this.currentZPositionMM = position / 1000.0;
            // Picks the unit by size: 1500 shows "1.5" with label "mm", 250 shows "250" with label
            // "µm". The label text chosen here also drives CreatePositionTitleText and
            // txtZPosition_Validated.
            if (Math.Abs(position) >= 1000.0) {
                position /= 1000.0;
                this.zLabel.Text = "mm";
                this.txtZPosition.Text = position.ToString("0.##", CultureInfo.CurrentUICulture);
            } else {
                this.zLabel.Text = "µm";
                this.txtZPosition.Text = position.ToString("0", CultureInfo.CurrentUICulture);
            }
            // The caption is rebuilt from all three stored values, so each update refreshes the
            // whole summary, not just its own axis.
            this.stagePositionPanel.Text = this.CreatePositionTitleText();
        }

        /// <summary>
        /// Same thread handling as UpdateZPosition. The raw value is stored before division, and
        /// the box always shows mm to two decimals: 12340 shows "12.34" in a culture using a point
        /// as decimal separator.
        /// </summary>
        public void UpdateXPosition(double position) {
            if (this.txtXPosition.InvokeRequired) {
                StagePosition.UpdatePositionDelegate @delegate = new StagePosition.UpdatePositionDelegate(this.UpdateXPosition);
                this.txtXPosition.Invoke(@delegate, new object[] {
                    position
                });
                return;
            }
            this.currentXPositionMM = position;
            position /= 1000.0;
            this.txtXPosition.Text = position.ToString("0.##", CultureInfo.CurrentUICulture);
            this.stagePositionPanel.Text = this.CreatePositionTitleText();
        }

        /// <summary>
        /// Mirrors UpdateXPosition for Y. Both format with CurrentUICulture, the same culture the
        /// Validated handlers parse with, so the shown text parses back.
        /// </summary>
        public void UpdateYPosition(double position) {
            if (this.txtYPosition.InvokeRequired) {
                StagePosition.UpdatePositionDelegate @delegate = new StagePosition.UpdatePositionDelegate(this.UpdateYPosition);
                this.txtYPosition.Invoke(@delegate, new object[] {
                    position
                });
                return;
            }
            this.currentYPositionMM = position;
            position /= 1000.0;
            this.txtYPosition.Text = position.ToString("0.##", CultureInfo.CurrentUICulture);
            this.stagePositionPanel.Text = this.CreatePositionTitleText();
        }

        /// <summary>
        /// Pass-through properties: visibility of the stop button and whether each position box
        /// accepts typing.
        /// </summary>
        public bool StopButtonVisible {
            get { return this.btnStop.Visible; }
            set { this.btnStop.Visible = value; }
        }

        public bool XPositionReadOnly {
            get { return this.txtXPosition.ReadOnly; }
            set { this.txtXPosition.ReadOnly = value; }
        }

        public bool YPositionReadOnly {
            get { return this.txtYPosition.ReadOnly; }
            set { this.txtYPosition.ReadOnly = value; }
        }

        public bool ZPositionReadOnly {
            get { return this.txtZPosition.ReadOnly; }
            set { this.txtZPosition.ReadOnly = value; }
        }

        /// <summary>
        /// Static event with hand-written accessors. MethodImplOptions.Synchronized on a static
        /// accessor locks on the type, so subscriptions from any thread serialise.
        /// </summary>
        public static event StagePosition.FocusGUIChangedEventHandler FocusGUIChanged {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                StagePosition.focusGUIChanged = (StagePosition.FocusGUIChangedEventHandler) Delegate.Combine(StagePosition.focusGUIChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                StagePosition.focusGUIChanged = (StagePosition.FocusGUIChangedEventHandler) Delegate.Remove(StagePosition.focusGUIChanged, value);
            }
        }

        /// <summary>
        /// Raises the shared focus event with this instance as sender; every subscriber sees
        /// changes from any StagePosition.
        /// </summary>
        private void OnFocusGUIChanged(FocusGUIChangedEventArgs e) {
            if (StagePosition.focusGUIChanged != null) {
                StagePosition.focusGUIChanged(this, e);
            }
        }

        public static event StagePosition.StageGUIChangedEventHandler StageXGUIChanged {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                StagePosition.stageXGUIChanged = (StagePosition.StageGUIChangedEventHandler) Delegate.Combine(StagePosition.stageXGUIChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                StagePosition.stageXGUIChanged = (StagePosition.StageGUIChangedEventHandler) Delegate.Remove(StagePosition.stageXGUIChanged, value);
            }
        }

        public static event StagePosition.StageGUIChangedEventHandler StageYGUIChanged {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                StagePosition.stageYGUIChanged = (StagePosition.StageGUIChangedEventHandler) Delegate.Combine(StagePosition.stageYGUIChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                StagePosition.stageYGUIChanged = (StagePosition.StageGUIChangedEventHandler) Delegate.Remove(StagePosition.stageYGUIChanged, value);
            }
        }

        public static event StagePosition.FocusDriveGUIChangedEventHandler FocusDriveGUIChanged {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                StagePosition.focusDriveGUIChanged = (StagePosition.FocusDriveGUIChangedEventHandler) Delegate.Combine(StagePosition.focusDriveGUIChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                StagePosition.focusDriveGUIChanged = (StagePosition.FocusDriveGUIChangedEventHandler) Delegate.Remove(StagePosition.focusDriveGUIChanged, value);
            }
        }

        public static event StagePosition.StageDriveGUIChangedEventHandler StageDriveGUIChanged {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                StagePosition.stageDriveGUIChanged = (StagePosition.StageDriveGUIChangedEventHandler) Delegate.Combine(StagePosition.stageDriveGUIChanged, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                StagePosition.stageDriveGUIChanged = (StagePosition.StageDriveGUIChangedEventHandler) Delegate.Remove(StagePosition.stageDriveGUIChanged, value);
            }
        }

        /// <summary>
        /// The components container owns the two tooltips, so disposing it releases them along with
        /// the control.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Builds the panel, the 3x3 toolbar and the boxes, and wires the handlers below. The
        /// centre toolbar button gets no mouse handlers, so pressing it raises no event. Layout is
        /// suspended while controls are added and resumed at the end.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StagePosition));
            this.stagePositionPanel = new RALVONOControlPanel();
            this.ralvonoLabel6 = new RALVONOLabel();
            this.ralvonoLabel5 = new RALVONOLabel();
            this.ralvonoLabel4 = new RALVONOLabel();
            this.btnStop = new RALVONOButton();
            this.txtZPosition = new RALVONOTextBox();
            this.txtYPosition = new RALVONOTextBox();
            this.txtXPosition = new RALVONOTextBox();
            this.btnZDown = new RALVONOButton();
            this.btnZUp = new RALVONOButton();
            this.toolBarStage = new RALVONOToolBar();
            this.btnStgUpLeft = new VelmeTro.SubControls.ToolBarBtn();
            this.btnStgUp = new VelmeTro.SubControls.ToolBarBtn();
            this.btnStgUpRight = new VelmeTro.SubControls.ToolBarBtn();
            this.btnStgLeft = new VelmeTro.SubControls.ToolBarBtn();
            this.btnStgCentre = new VelmeTro.SubControls.ToolBarBtn();
            this.btnStgRight = new VelmeTro.SubControls.ToolBarBtn();
            this.btnStgDownLeft = new VelmeTro.SubControls.ToolBarBtn();
            this.btnStgDown = new VelmeTro.SubControls.ToolBarBtn();
            this.btnStgDownRight = new VelmeTro.SubControls.ToolBarBtn();
            this.zLabel = new RALVONOLabel();
            this.xyLabel = new RALVONOLabel();
            this.toolTipStage = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipFocus = new System.Windows.Forms.ToolTip(this.components);
            this.stagePositionPanel.SuspendLayout();
            this.toolBarStage.SuspendLayout();
            this.SuspendLayout();
            this.stagePositionPanel.Animation = true;
            this.stagePositionPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.stagePositionPanel.CaptionAsLink = false;
            this.stagePositionPanel.CaptionLine = true;
            this.stagePositionPanel.Controls.Add(this.ralvonoLabel6);
            this.stagePositionPanel.Controls.Add(this.ralvonoLabel5);
            this.stagePositionPanel.Controls.Add(this.ralvonoLabel4);
            this.stagePositionPanel.Controls.Add(this.btnStop);
            this.stagePositionPanel.Controls.Add(this.txtZPosition);
            this.stagePositionPanel.Controls.Add(this.txtYPosition);
            this.stagePositionPanel.Controls.Add(this.txtXPosition);
            this.stagePositionPanel.Controls.Add(this.btnZDown);
            this.stagePositionPanel.Controls.Add(this.btnZUp);
            this.stagePositionPanel.Controls.Add(this.toolBarStage);
            this.stagePositionPanel.Controls.Add(this.zLabel);
            this.stagePositionPanel.Controls.Add(this.xyLabel);
            this.stagePositionPanel.CornerType = VelmeTro.GUI.RoundedCorner.All;
            this.stagePositionPanel.ExtendedHeight = 168;
            this.stagePositionPanel.Floating = false;
            this.stagePositionPanel.FloatingState = false;
            resources.ApplyResources(this.stagePositionPanel, "stagePositionPanel");
            this.stagePositionPanel.HelpIcon = false;
            this.stagePositionPanel.RALVONOContextMenu = null;
            this.stagePositionPanel.MdiParent = null;
            this.stagePositionPanel.Name = "stagePositionPanel";
            this.stagePositionPanel.Opacity = 0;
            this.stagePositionPanel.Owner = null;
            this.stagePositionPanel.PanelState = VelmeTro.GUI.ControlPanelState.Expanded;
            this.stagePositionPanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Default;
            this.stagePositionPanel.ShowInTaskbar = false;
            this.stagePositionPanel.Steps = 3;
            this.stagePositionPanel.TopMost = false;
            this.stagePositionPanel.UseBackColor = false;
            resources.ApplyResources(this.ralvonoLabel6, "ralvonoLabel6");
            this.ralvonoLabel6.RALVONOContextMenu = null;
            this.ralvonoLabel6.Name = "ralvonoLabel6";
            resources.ApplyResources(this.ralvonoLabel5, "ralvonoLabel5");
            this.ralvonoLabel5.RALVONOContextMenu = null;
            this.ralvonoLabel5.Name = "ralvonoLabel5";
            resources.ApplyResources(this.ralvonoLabel4, "ralvonoLabel4");
            this.ralvonoLabel4.RALVONOContextMenu = null;
            this.ralvonoLabel4.Name = "ralvonoLabel4";
            resources.ApplyResources(this.btnStop, "btnStop");
            this.btnStop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.btnStop.CornerType = VelmeTro.GUI.RoundedCorner.All;
            this.btnStop.FixAlignment = true;
            this.btnStop.FixButtonSize = VelmeTro.GUI.ButtonSize.Square;
            this.btnStop.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnStop.RALVONOContextMenu = null;
            this.btnStop.Name = "btnStop";
            this.btnStop.SecondTextLine = "";
            this.btnStop.UseVisualStyleBackColor = false;
            this.btnStop.Valid = false;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            resources.ApplyResources(this.txtZPosition, "txtZPosition");
            this.txtZPosition.AutoSubmit = false;
            this.txtZPosition.BackColor = System.Drawing.Color.White;
            this.txtZPosition.Border = true;
            this.txtZPosition.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.txtZPosition.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.txtZPosition.ForeColor = System.Drawing.Color.Black;
            this.txtZPosition.RALVONOContextMenu = null;
            this.txtZPosition.Name = "txtZPosition";
            this.txtZPosition.SubmitInterval = 2000;
            this.txtZPosition.Validated += new System.EventHandler(this.txtZPosition_Validated);
            this.txtZPosition.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtZPosition_KeyPress);
            resources.ApplyResources(this.txtYPosition, "txtYPosition");
            this.txtYPosition.AutoSubmit = false;
            this.txtYPosition.BackColor = System.Drawing.Color.White;
            this.txtYPosition.Border = true;
            this.txtYPosition.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.txtYPosition.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.txtYPosition.ForeColor = System.Drawing.Color.Black;
            this.txtYPosition.RALVONOContextMenu = null;
            this.txtYPosition.Name = "txtYPosition";
            this.txtYPosition.SubmitInterval = 2000;
            this.txtYPosition.Validated += new System.EventHandler(this.txtYPosition_Validated);
            this.txtYPosition.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtYPosition_KeyPress);
            resources.ApplyResources(this.txtXPosition, "txtXPosition");
            this.txtXPosition.AutoSubmit = false;
            this.txtXPosition.BackColor = System.Drawing.Color.White;
            this.txtXPosition.Border = true;
            this.txtXPosition.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.txtXPosition.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            this.txtXPosition.ForeColor = System.Drawing.Color.Black;
            this.txtXPosition.RALVONOContextMenu = null;
            this.txtXPosition.Name = "txtXPosition";
            this.txtXPosition.SubmitInterval = 2000;
            this.txtXPosition.Validated += new System.EventHandler(this.txtXPosition_Validated);
            this.txtXPosition.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtXPosition_KeyPress);
            resources.ApplyResources(this.btnZDown, "btnZDown");
            this.btnZDown.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.btnZDown.CornerType = VelmeTro.GUI.RoundedCorner.All;
            this.btnZDown.FixAlignment = true;
            this.btnZDown.FixButtonSize = VelmeTro.GUI.ButtonSize.Normal;
            this.btnZDown.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnZDown.RALVONOContextMenu = null;
            this.btnZDown.Name = "btnZDown";
            this.btnZDown.SecondTextLine = "";
            this.btnZDown.UseVisualStyleBackColor = false;
            this.btnZDown.Valid = false;
            this.btnZDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnZDown_MouseDown);
            this.btnZDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnZDown_MouseUp);
            resources.ApplyResources(this.btnZUp, "btnZUp");
            this.btnZUp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.btnZUp.CornerType = VelmeTro.GUI.RoundedCorner.All;
            this.btnZUp.FixAlignment = true;
            this.btnZUp.FixButtonSize = VelmeTro.GUI.ButtonSize.Normal;
            this.btnZUp.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnZUp.RALVONOContextMenu = null;
            this.btnZUp.Name = "btnZUp";
            this.btnZUp.SecondTextLine = "";
            this.btnZUp.UseVisualStyleBackColor = false;
            this.btnZUp.Valid = false;
            this.btnZUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnZUp_MouseDown);
            this.btnZUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnZUp_MouseUp);
            this.toolBarStage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.toolBarStage.Buttons.AddRange(new VelmeTro.SubControls.ToolBarBtn[] {
                        this.btnStgUpLeft,
                        this.btnStgUp,
                        this.btnStgUpRight,
                        this.btnStgLeft,
                        this.btnStgCentre,
                        this.btnStgRight,
                        this.btnStgDownLeft,
                        this.btnStgDown,
                        this.btnStgDownRight});
            this.toolBarStage.ButtonSize = VelmeTro.SubControls.ToolBarBtnSize.Normal;
            this.toolBarStage.Columns = 3;
            this.toolBarStage.Controls.Add(this.btnStgUpLeft);
            this.toolBarStage.Controls.Add(this.btnStgUp);
            this.toolBarStage.Controls.Add(this.btnStgUpRight);
            this.toolBarStage.Controls.Add(this.btnStgLeft);
            this.toolBarStage.Controls.Add(this.btnStgCentre);
            this.toolBarStage.Controls.Add(this.btnStgRight);
            this.toolBarStage.Controls.Add(this.btnStgDownLeft);
            this.toolBarStage.Controls.Add(this.btnStgDown);
            this.toolBarStage.Controls.Add(this.btnStgDownRight);
            this.toolBarStage.DarkShadow = false;
            this.toolBarStage.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.toolBarStage.RALVONOContextMenu = null;
            resources.ApplyResources(this.toolBarStage, "toolBarStage");
            this.toolBarStage.MaxColumnCount = 4;
            this.toolBarStage.Name = "toolBarStage";
            this.toolBarStage.Rows = 3;
            this.btnStgUpLeft.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnStgUpLeft.BtnSize = VelmeTro.SubControls.ToolBarBtnSize.Normal;
            this.btnStgUpLeft.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnStgUpLeft.CheckState = false;
            this.btnStgUpLeft.DataString = null;
            this.btnStgUpLeft.DisabledImage = null;
            resources.ApplyResources(this.btnStgUpLeft, "btnStgUpLeft");
            this.btnStgUpLeft.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnStgUpLeft.Index = -1;
            this.btnStgUpLeft.RALVONOContextMenu = null;
            this.btnStgUpLeft.Name = "btnStgUpLeft";
            this.btnStgUpLeft.PermanentClick = false;
            this.btnStgUpLeft.Style = VelmeTro.SubControls.ToolBarBtnStyle.RoundedCorner;
            this.btnStgUpLeft.UserColor = false;
            this.btnStgUpLeft.UseVisualStyleBackColor = false;
            this.btnStgUpLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnStgUpLeft_MouseDown);
            this.btnStgUpLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnStgUpLeft_MouseUp);
            this.btnStgUp.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnStgUp.BtnSize = VelmeTro.SubControls.ToolBarBtnSize.Normal;
            this.btnStgUp.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnStgUp.CheckState = false;
            this.btnStgUp.DataString = null;
            this.btnStgUp.DisabledImage = null;
            resources.ApplyResources(this.btnStgUp, "btnStgUp");
            this.btnStgUp.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnStgUp.Index = -1;
            this.btnStgUp.RALVONOContextMenu = null;
            this.btnStgUp.Name = "btnStgUp";
            this.btnStgUp.PermanentClick = false;
            this.btnStgUp.Style = VelmeTro.SubControls.ToolBarBtnStyle.RoundedCorner;
            this.btnStgUp.UserColor = false;
            this.btnStgUp.UseVisualStyleBackColor = false;
            this.btnStgUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnStgUp_MouseDown);
            this.btnStgUp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnStgUp_MouseUp);
            this.btnStgUpRight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnStgUpRight.BtnSize = VelmeTro.SubControls.ToolBarBtnSize.Normal;
            this.btnStgUpRight.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnStgUpRight.CheckState = false;
            this.btnStgUpRight.DataString = null;
            this.btnStgUpRight.DisabledImage = null;
            resources.ApplyResources(this.btnStgUpRight, "btnStgUpRight");
            this.btnStgUpRight.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnStgUpRight.Index = -1;
            this.btnStgUpRight.RALVONOContextMenu = null;
            this.btnStgUpRight.Name = "btnStgUpRight";
            this.btnStgUpRight.PermanentClick = false;
            this.btnStgUpRight.Style = VelmeTro.SubControls.ToolBarBtnStyle.RoundedCorner;
            this.btnStgUpRight.UserColor = false;
            this.btnStgUpRight.UseVisualStyleBackColor = false;
            this.btnStgUpRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnStgUpRight_MouseDown);
            this.btnStgUpRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnStgUpRight_MouseUp);
            this.btnStgLeft.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnStgLeft.BtnSize = VelmeTro.SubControls.ToolBarBtnSize.Normal;
            this.btnStgLeft.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnStgLeft.CheckState = false;
            this.btnStgLeft.DataString = null;
            this.btnStgLeft.DisabledImage = null;
            resources.ApplyResources(this.btnStgLeft, "btnStgLeft");
            this.btnStgLeft.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnStgLeft.Index = -1;
            this.btnStgLeft.RALVONOContextMenu = null;
            this.btnStgLeft.Name = "btnStgLeft";
            this.btnStgLeft.PermanentClick = false;
            this.btnStgLeft.Style = VelmeTro.SubControls.ToolBarBtnStyle.RoundedCorner;
            this.btnStgLeft.UserColor = false;
            this.btnStgLeft.UseVisualStyleBackColor = false;
            this.btnStgLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnStgLeft_MouseDown);
            this.btnStgLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnStgLeft_MouseUp);
            this.btnStgCentre.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnStgCentre.BtnSize = VelmeTro.SubControls.ToolBarBtnSize.Normal;
            this.btnStgCentre.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnStgCentre.CheckState = false;
            this.btnStgCentre.DataString = null;
            this.btnStgCentre.DisabledImage = null;
            resources.ApplyResources(this.btnStgCentre, "btnStgCentre");
            this.btnStgCentre.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnStgCentre.Index = -1;
            this.btnStgCentre.RALVONOContextMenu = null;
            this.btnStgCentre.Name = "btnStgCentre";
            this.btnStgCentre.PermanentClick = false;
            this.btnStgCentre.Style = VelmeTro.SubControls.ToolBarBtnStyle.RoundedCorner;
            this.btnStgCentre.UserColor = false;
            this.btnStgCentre.UseVisualStyleBackColor = false;
            this.btnStgRight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnStgRight.BtnSize = VelmeTro.SubControls.ToolBarBtnSize.Normal;
            this.btnStgRight.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnStgRight.CheckState = false;
            this.btnStgRight.DataString = null;
            this.btnStgRight.DisabledImage = null;
            resources.ApplyResources(this.btnStgRight, "btnStgRight");
            this.btnStgRight.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnStgRight.Index = -1;
            this.btnStgRight.RALVONOContextMenu = null;
            this.btnStgRight.Name = "btnStgRight";
            this.btnStgRight.PermanentClick = false;
            this.btnStgRight.Style = VelmeTro.SubControls.ToolBarBtnStyle.RoundedCorner;
            this.btnStgRight.UserColor = false;
            this.btnStgRight.UseVisualStyleBackColor = false;
            this.btnStgRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnStgRight_MouseDown);
            this.btnStgRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnStgRight_MouseUp);
            this.btnStgDownLeft.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnStgDownLeft.BtnSize = VelmeTro.SubControls.ToolBarBtnSize.Normal;
            this.btnStgDownLeft.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnStgDownLeft.CheckState = false;
            this.btnStgDownLeft.DataString = null;
            this.btnStgDownLeft.DisabledImage = null;
            resources.ApplyResources(this.btnStgDownLeft, "btnStgDownLeft");
            this.btnStgDownLeft.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnStgDownLeft.Index = -1;
            this.btnStgDownLeft.RALVONOContextMenu = null;
            this.btnStgDownLeft.Name = "btnStgDownLeft";
            this.btnStgDownLeft.PermanentClick = false;
            this.btnStgDownLeft.Style = VelmeTro.SubControls.ToolBarBtnStyle.RoundedCorner;
            this.btnStgDownLeft.UserColor = false;
            this.btnStgDownLeft.UseVisualStyleBackColor = false;
            this.btnStgDownLeft.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnStgDownLeft_MouseDown);
            this.btnStgDownLeft.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnStgDownLeft_MouseUp);
            this.btnStgDown.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnStgDown.BtnSize = VelmeTro.SubControls.ToolBarBtnSize.Normal;
            this.btnStgDown.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnStgDown.CheckState = false;
            this.btnStgDown.DataString = null;
            this.btnStgDown.DisabledImage = null;
            resources.ApplyResources(this.btnStgDown, "btnStgDown");
            this.btnStgDown.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnStgDown.Index = -1;
            this.btnStgDown.RALVONOContextMenu = null;
            this.btnStgDown.Name = "btnStgDown";
            this.btnStgDown.PermanentClick = false;
            this.btnStgDown.Style = VelmeTro.SubControls.ToolBarBtnStyle.RoundedCorner;
            this.btnStgDown.UserColor = false;
            this.btnStgDown.UseVisualStyleBackColor = false;
            this.btnStgDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnStgDown_MouseDown);
            this.btnStgDown.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnStgDown_MouseUp);
            this.btnStgDownRight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnStgDownRight.BtnSize = VelmeTro.SubControls.ToolBarBtnSize.Normal;
            this.btnStgDownRight.ButtonColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnStgDownRight.CheckState = false;
            this.btnStgDownRight.DataString = null;
            this.btnStgDownRight.DisabledImage = null;
            resources.ApplyResources(this.btnStgDownRight, "btnStgDownRight");
            this.btnStgDownRight.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnStgDownRight.Index = -1;
            this.btnStgDownRight.RALVONOContextMenu = null;
            this.btnStgDownRight.Name = "btnStgDownRight";
            this.btnStgDownRight.PermanentClick = false;
            this.btnStgDownRight.Style = VelmeTro.SubControls.ToolBarBtnStyle.RoundedCorner;
            this.btnStgDownRight.UserColor = false;
            this.btnStgDownRight.UseVisualStyleBackColor = false;
            this.btnStgDownRight.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btnStgDownRight_MouseDown);
            this.btnStgDownRight.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnStgDownRight_MouseUp);
            resources.ApplyResources(this.zLabel, "zLabel");
            this.zLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.zLabel.RALVONOContextMenu = null;
            this.zLabel.Name = "zLabel";
            resources.ApplyResources(this.xyLabel, "xyLabel");
            this.xyLabel.RALVONOContextMenu = null;
            this.xyLabel.Name = "xyLabel";
            this.Controls.Add(this.stagePositionPanel);
            this.Name = "StagePosition";
            resources.ApplyResources(this, "$this");
            this.stagePositionPanel.ResumeLayout(false);
            this.stagePositionPanel.PerformLayout();
            this.toolBarStage.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Builds the caption, for example "X: 12.34 mm, Y: -0.5 mm, Z: 250 µm" from stored X
        /// 12340, Y -500 and Z 0.25 mm with zLabel showing µm.
        /// </summary>
        private string CreatePositionTitleText() {
            StringBuilder builder = new StringBuilder("X: ");
            double num = this.currentXPositionMM / 1000.0;
            builder.Append(num.ToString("0.##", CultureInfo.CurrentUICulture));
            builder.Append(" ");
            builder.Append("mm");
            builder.Append(", Y: ");
            double num2 = this.currentYPositionMM / 1000.0;
            builder.Append(num2.ToString("0.##", CultureInfo.CurrentUICulture));
            builder.Append(" ");
            builder.Append("mm");
            builder.Append(", Z: ");
            // Z follows the unit currently on zLabel, so the caption and the text box always agree
            // on the unit.
            if (this.zLabel.Text == "µm") {
                double num3 = this.currentZPositionMM * 1000.0;
                builder.Append(num3.ToString("0.", CultureInfo.CurrentUICulture));
                builder.Append(" ");
                builder.Append("µm");
            } else {
                builder.Append(this.currentZPositionMM.ToString("0.##", CultureInfo.CurrentUICulture));
                builder.Append(" ");
                builder.Append("mm");
            }
            return builder.ToString();
        }

        /// <summary>
        /// Like OnFocusGUIChanged, these raise the static events to all subscribers, with this
        /// instance as sender.
        /// </summary>
        private void OnStageXGUIChanged(StageGUIChangedEventArgs e) {
            if (StagePosition.stageXGUIChanged != null) {
                StagePosition.stageXGUIChanged(this, e);
            }
        }

        private void OnStageYGUIChanged(StageGUIChangedEventArgs e) {
            if (StagePosition.stageYGUIChanged != null) {
                StagePosition.stageYGUIChanged(this, e);
            }
        }

        private void OnFocusDriveGUIChanged(FocusDriveGUIChangedEventArgs e) {
            if (StagePosition.focusDriveGUIChanged != null) {
                StagePosition.focusDriveGUIChanged(this, e);
            }
        }

        private void OnStageDriveGUIChanged(StageDriveGUIChangedEventArgs e) {
            if (StagePosition.stageDriveGUIChanged != null) {
                StagePosition.stageDriveGUIChanged(this, e);
            }
        }

        /// <summary>
        /// Focus buttons act while held: mouse down sends Up or Down, and the matching mouse up
        /// always sends Stop.
        /// </summary>
        private void btnZUp_MouseDown(object sender, MouseEventArgs e) {
            this.OnFocusDriveGUIChanged(new FocusDriveGUIChangedEventArgs(FocusDriveGUIChangedEventArgs.State.Up));
        }

        private void btnZUp_MouseUp(object sender, MouseEventArgs e) {
            this.OnFocusDriveGUIChanged(new FocusDriveGUIChangedEventArgs(FocusDriveGUIChangedEventArgs.State.Stop));
        }

        private void btnZDown_MouseDown(object sender, MouseEventArgs e) {
            this.OnFocusDriveGUIChanged(new FocusDriveGUIChangedEventArgs(FocusDriveGUIChangedEventArgs.State.Down));
        }

        private void btnZDown_MouseUp(object sender, MouseEventArgs e) {
            this.OnFocusDriveGUIChanged(new FocusDriveGUIChangedEventArgs(FocusDriveGUIChangedEventArgs.State.Stop));
        }

        /// <summary>
        /// The up arrow drives Y in the Down state and the down arrow drives Y in the Up state.
        /// Left and right map to X Down and X Up.
        /// </summary>
        private void btnStgUp_MouseDown(object sender, MouseEventArgs e) {
            this.OnStageDriveGUIChanged(new StageDriveGUIChangedEventArgs(StageDriveGUIChangedEventArgs.StageAxis.Y, StageDriveGUIChangedEventArgs.State.Down));
        }

        private void btnStgUp_MouseUp(object sender, MouseEventArgs e) {
            this.OnStageDriveGUIChanged(new StageDriveGUIChangedEventArgs(StageDriveGUIChangedEventArgs.StageAxis.Y, StageDriveGUIChangedEventArgs.State.Stop));
        }

        private void btnStgDown_MouseDown(object sender, MouseEventArgs e) {
            this.OnStageDriveGUIChanged(new StageDriveGUIChangedEventArgs(StageDriveGUIChangedEventArgs.StageAxis.Y, StageDriveGUIChangedEventArgs.State.Up));
        }

        private void btnStgDown_MouseUp(object sender, MouseEventArgs e) {
            this.OnStageDriveGUIChanged(new StageDriveGUIChangedEventArgs(StageDriveGUIChangedEventArgs.StageAxis.Y, StageDriveGUIChangedEventArgs.State.Stop));
        }

        private void btnStgRight_MouseDown(object sender, MouseEventArgs e) {
            this.OnStageDriveGUIChanged(new StageDriveGUIChangedEventArgs(StageDriveGUIChangedEventArgs.StageAxis.X, StageDriveGUIChangedEventArgs.State.Up));
        }

        private void btnStgRight_MouseUp(object sender, MouseEventArgs e) {
            this.OnStageDriveGUIChanged(new StageDriveGUIChangedEventArgs(StageDriveGUIChangedEventArgs.StageAxis.X, StageDriveGUIChangedEventArgs.State.Stop));
        }

        private void btnStgLeft_MouseDown(object sender, MouseEventArgs e) {
            this.OnStageDriveGUIChanged(new StageDriveGUIChangedEventArgs(StageDriveGUIChangedEventArgs.StageAxis.X, StageDriveGUIChangedEventArgs.State.Down));
        }

        private void btnStgLeft_MouseUp(object sender, MouseEventArgs e) {
            this.OnStageDriveGUIChanged(new StageDriveGUIChangedEventArgs(StageDriveGUIChangedEventArgs.StageAxis.X, StageDriveGUIChangedEventArgs.State.Stop));
        }

        /// <summary>
        /// Diagonals call both single-axis handlers, so subscribers get two events, Y then X, on
        /// press and again on release.
        /// </summary>
        private void btnStgUpLeft_MouseDown(object sender, MouseEventArgs e)
        {
            this.btnStgUp_MouseDown(sender, e);
            this.btnStgLeft_MouseDown(sender, e);
        }

        private void btnStgUpLeft_MouseUp(object sender, MouseEventArgs e)
        {
            this.btnStgUp_MouseUp(sender, e);
            this.btnStgLeft_MouseUp(sender, e);
        }

        private void btnStgUpRight_MouseDown(object sender, MouseEventArgs e)
        {
            this.btnStgUp_MouseDown(sender, e);
            this.btnStgRight_MouseDown(sender, e);
        }

        private void btnStgUpRight_MouseUp(object sender, MouseEventArgs e)
        {
            this.btnStgUp_MouseUp(sender, e);
            this.btnStgRight_MouseUp(sender, e);
        }


        private void btnStgDownRight_MouseDown(object sender, MouseEventArgs e) {
            this.btnStgDown_MouseDown(sender, e);
            this.btnStgRight_MouseDown(sender, e);
        }

        private void btnStgDownRight_MouseUp(object sender, MouseEventArgs e) {
            this.btnStgDown_MouseUp(sender, e);
            this.btnStgRight_MouseUp(sender, e);
        }

        private void btnStgDownLeft_MouseDown(object sender, MouseEventArgs e) {
            this.btnStgDown_MouseDown(sender, e);
            this.btnStgLeft_MouseDown(sender, e);
        }

        private void btnStgDownLeft_MouseUp(object sender, MouseEventArgs e) {
            this.btnStgDown_MouseUp(sender, e);
            this.btnStgLeft_MouseUp(sender, e);
        }

        /// <summary>
        /// Runs when the box loses focus after validation; it does nothing unless a non-letter key
        /// was accepted since the last check.
        /// </summary>
        private void txtXPosition_Validated(object sender, EventArgs e) {
            if (this.xTextChanged) {
                bool flag = false;
                double num;
                // Example: stored 12000 (shown "12"), user types "12.5"; the difference 0.5
                // exceeds 0.0001, so the event carries 12500, back in the unit UpdateXPosition
                // takes.
                if ((((System.Double.TryParse(this.txtXPosition.Text, NumberStyles.Number, CultureInfo.CurrentUICulture, out num) && (num >= System.Double.MinValue)) && ((num <= System.Double.MaxValue) && (Math.Abs((double)(num - this.currentXPositionMM / 1000.0)) > 0.0001))) && (!flag))) {
                    this.OnStageXGUIChanged(new StageGUIChangedEventArgs(num * 1000.0));
                    flag = true;
                }
                // On unparsable text or an unchanged value, rewrites the box from the stored
                // value, so typing "12" over "12" just restores "12".
                if (!flag) {
                    this.UpdateXPosition(this.currentXPositionMM);
                }
                // Clearing here means a later focus loss without new typing raises nothing.
                this.xTextChanged = false;
            }
        }

        /// <summary>
        /// Same flow as X, comparing against currentYPositionMM/1000 and raising StageYGUIChanged
        /// with the value times 1000.
        /// </summary>
        private void txtYPosition_Validated(object sender, EventArgs e) {
            if (this.yTextChanged) {
                bool flag = false;
                double num;
                if ((((System.Double.TryParse(this.txtYPosition.Text, NumberStyles.Number, CultureInfo.CurrentUICulture, out num) && (num >= System.Double.MinValue)) && ((num <= System.Double.MaxValue) && (Math.Abs((double)(num - this.currentYPositionMM / 1000.0)) > 0.0001))) && (!flag))) {
                    this.OnStageYGUIChanged(new StageGUIChangedEventArgs(num * 1000.0));
                    flag = true;
                }
                if (!flag) {
                    this.UpdateYPosition(this.currentYPositionMM);
                }
                this.yTextChanged = false;
            }
        }

        /// <summary>
        /// The typed number is read in whatever unit zLabel shows. With zLabel "mm" and stored 2.5
        /// mm, typing "3" becomes 3000, which differs from 2500 by more than 0.1 and is raised.
        /// </summary>
        private void txtZPosition_Validated(object sender, EventArgs e) {
            if (this.zTextChanged) {
                double micron;
                // Only an unparsable entry restores the box. An entry within 0.1 of the stored
                // value raises nothing and leaves the typed text as it is.
                if (!System.Double.TryParse(this.txtZPosition.Text, NumberStyles.Number, CultureInfo.CurrentUICulture, out micron)) {
                    UpdateZPosition(currentZPositionMM * 1000);
                } else if (micron >= double.MinValue && micron <= double.MaxValue) {
                    if (this.zLabel.Text == "mm") {
                        micron *= 1000;
                    }
                    if (Math.Abs(micron - this.currentZPositionMM * 1000.0) > 0.1) {
                        this.OnFocusGUIChanged(new FocusGUIChangedEventArgs(micron));
                    }
                }

                this.zTextChanged = false;
            }
        }

        /// <summary>
        /// Letters are swallowed by setting Handled. The changed flag follows only the latest key,
        /// so a rejected letter clears it even after accepted digits.
        /// </summary>
        private void txtXPosition_KeyPress(object sender, KeyPressEventArgs e) {
            bool flag = this.CharIsValid(e.KeyChar);
            e.Handled = !flag;
            this.xTextChanged = flag;
        }

        private void txtYPosition_KeyPress(object sender, KeyPressEventArgs e) {
            bool flag = this.CharIsValid(e.KeyChar);
            e.Handled = !flag;
            this.yTextChanged = flag;
        }

        private void txtZPosition_KeyPress(object sender, KeyPressEventArgs e) {
            bool flag = this.CharIsValid(e.KeyChar);
            e.Handled = !flag;
            this.zTextChanged = flag;
        }

        /// <summary>
        /// Rejects only letters; digits, signs, separators, spaces and control keys such as
        /// backspace pass and count as edits.
        /// </summary>
        private bool CharIsValid(char c) {
            return !char.IsLetter(c);
        }

        /// <summary>
        /// Instance event: synchronized accessors on an instance member lock on this control, not
        /// on the type.
        /// </summary>
        public event EventHandler StopButtonClicked
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.stopButtonClicked = (EventHandler)Delegate.Combine(this.stopButtonClicked, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.stopButtonClicked = (EventHandler)Delegate.Remove(this.stopButtonClicked, value); }
        }

        /// <summary>
        /// Virtual so a subclass can add behaviour; it forwards the original sender, which is the
        /// stop button rather than this control.
        /// </summary>
        protected virtual void OnStopButtonClicked(object sender, EventArgs e) {
            if (this.stopButtonClicked != null) {
                this.stopButtonClicked(sender, e);
            }
        }

        /// <summary>
        /// The stop button raises only this instance event; it sends no Stop drive state.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e) {
            this.OnStopButtonClicked(sender, e);
        }
    }
}
