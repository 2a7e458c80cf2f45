/*
 * Windows Forms user control whose floating panel holds a colour swatch label, a line thickness
 * spinner and a show-annotations check box, and turns their changes into the
 * SelectedColourChanged, LineThicknessChanged and ShowAnnotationsChanged events. Clicking the
 * swatch opens a colour dialog and stores the choice as the label's background colour, which is
 * the state SelectedColour reads and writes. The properties read and write the child controls
 * directly, so setting them from code raises the same events as user input. SetEnabled and
 * ShowAnnotationsEditingEnabled share the _hardDisabled flag that gates the check box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.GUI;

namespace VelmeTro.Framework.LiveAnnotation
{
    /// <summary>
    /// User-control to allow the user to customise how line annotations are created.
    /// </summary>
    internal class LiveAnnotationUi : UserControl
    {
        // Flag to store value of property during hard disable
        private bool _currentValue = false;

        /// <summary>
        /// Opens the colour dialog at the current swatch colour; on OK the choice becomes the
        /// swatch's background and SelectedColourChanged fires once, on Cancel nothing changes.
        /// </summary>
        private void _colourLabel_Click(object sender, EventArgs e)
        {
            Color colour = _colourLabel.BackColor;
            if (GetColourSelectionFromUser(ref colour))
            {
                // Example: swatch red and the user confirms red: no BackColorChanged occurs, so
                // the event is raised below; confirms blue: only the BackColorChanged handler
                // raises it.
                bool valueChanged = _colourLabel.BackColor != colour;
                _colourLabel.BackColor = colour;

                // BackColorChanged event will automatically fire when BackColor setter executes, so only raise event if not set
                if (!valueChanged)
                {
                    this.OnSelectedColourChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Also runs when SelectedColour is set from code, so programmatic changes raise
        /// SelectedColourChanged too.
        /// </summary>
        private void _colourLabel_BackColorChanged(object sender, EventArgs e)
        {
            this.OnSelectedColourChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Fires for user edits and for code that changes the value, including LineThickness and
        /// the clamping in MinimumLineThickness and MaximumLineThickness.
        /// </summary>
        private void _lineWidthNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            this.OnLineThicknessChanged(EventArgs.Empty);
        }

        /// <summary>Show annotation value changed.</summary>
        /// <param name="sender">the sender.</param>
        /// <param name="e">the e.</param>
        private void _showAnnotationsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            OnShowAnnotationsChanged(EventArgs.Empty);
        }

        /// <summary>Initializes a new instance of the LiveAnnotationUi class.</summary>
        public LiveAnnotationUi()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Floating panel holding all child controls; its form also owns the colour dialog.
        /// </summary>
        public RALVONOControlPanel AnnotationPanel
        {
            get
            {
                return _annotationPanel;
            }
        }

        public LineDrawMode DrawingMode
        {
            get
            {
                // Always returns FreehandLine; no state of the control changes it.
                return LineDrawMode.FreehandLine;
            }
        }

        public event EventHandler DrawingModeChanged;

        protected virtual void OnDrawingModeChanged(EventArgs e)
        {
            if (DrawingModeChanged != null)
            {
                DrawingModeChanged(this, e);
            }
        }

        public Color SelectedColour
        {
            get
            {
                return _colourLabel.BackColor;
            }
            set
            {
                _colourLabel.BackColor = value;
            }
        }

        /// <summary>
        /// Enables or disables the user's ability to select the colour for annotations.
        /// </summary>
        public bool ColourSelectionEnabled
        {
            get
            {
                return _colourLabel.Enabled;
            }
            set
            {
                _colourLabel.Enabled = value;
            }
        }

        public event EventHandler SelectedColourChanged;

        protected virtual void OnSelectedColourChanged(EventArgs e)
        {
            if (SelectedColourChanged != null)
            {
                SelectedColourChanged(this, e);
            }
        }

        public int LineThickness
        {
            get
            {
                // The decimal value is truncated to int; with DecimalPlaces 0 it holds whole
                // numbers.
                return (int)_lineThicknessNumericUpDown.Value;
            }
            set
            {
                _lineThicknessNumericUpDown.Value = (decimal)value;
            }
        }

        /// <summary>
        /// Enables or disables editing of the line thickness
        /// </summary>
        public bool LineThicknessEditingEnabled
        {
            get
            {
                return _lineThicknessNumericUpDown.Enabled;
            }
            set
            {
                _lineThicknessNumericUpDown.Enabled = value;
            }
        }

        /// <summary>
        /// Gets or sets the minimum line thickness.
        /// </summary>
        public int MinimumLineThickness
        {
            get
            {
                return (int)_lineThicknessNumericUpDown.Minimum;
            }
            set
            {
                _lineThicknessNumericUpDown.Minimum = (decimal)value;

                // Keeps the thickness inside the new range; example: thickness 1 with the minimum
                // set to 3 gives thickness 3.
                if (this.LineThickness < value)
                {
                    this.LineThickness = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the maximum line thickness.
        /// </summary>
        public int MaximumLineThickness
        {
            get
            {
                return (int)_lineThicknessNumericUpDown.Maximum;
            }
            set
            {
                _lineThicknessNumericUpDown.Maximum = (decimal)value;

                // Example: thickness 50 with the maximum set to 20 gives thickness 20.
                if (this.LineThickness > value)
                {
                    this.LineThickness = value;
                }
            }
        }

        public event EventHandler LineThicknessChanged;

        protected virtual void OnLineThicknessChanged(EventArgs e)
        {
            if (LineThicknessChanged != null)
            {
                LineThicknessChanged(this, e);
            }
        }


        /// <summary>Gets or sets whether annotations are shown.</summary>
        public Boolean ShowAnnotations
        {
            get
            {
                return _showAnnotationsCheckBox.Checked;
            }
            set
            {
                _showAnnotationsCheckBox.Checked = value;
            }
        }

        /// <summary>Gets or sets whether the show annotations option can be edited.</summary>
        public Boolean ShowAnnotationsEditingEnabled
        {
            get
            {
                return _showAnnotationsCheckBox.Enabled;
            }
            set
            {
                // The check box is enabled only when value is true and _hardDisabled is true;
                // example: after SetEnabled(false), setting this to true leaves it disabled.
                _showAnnotationsCheckBox.Enabled = value && _hardDisabled;
            }
        }

        /// <summary>Event: Show annotations changed.</summary>
        public event EventHandler ShowAnnotationsChanged;

        /// <summary>FireEvent: Show annotations changed.</summary>
        /// <param name="e">the Event Args.</param>
        protected virtual void OnShowAnnotationsChanged(EventArgs e)
        {
            if (ShowAnnotationsChanged != null)
            {
                ShowAnnotationsChanged(this, e);
            }
        }

        /// <summary>Queries user for new colour selection.</summary>
        /// <param name="colour">Current colour; may be replaced by user selection.</param>
        /// <returns>Returns true if new colour selected; otherwise false.</returns>
        private Boolean GetColourSelectionFromUser(ref Color colour)
        {
            // The dialog opens at the given colour, is owned by the panel's form and is disposed
            // when closed.
            using (var dialog = new RALVONOColorDialog())
            {
                dialog.Color = colour;
                if (dialog.ShowDialog(_annotationPanel.FindForm()) == DialogResult.OK)
                {
                    colour = dialog.Color;
                    return true;
                }
            }
            return false;
        }

        #region Overriden Methods

        /// <summary>Cleans up any resources being used.</summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise false.</param>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// SetEnabled(false) saves the check box state, unchecks it and disables it;
        /// SetEnabled(true) restores the saved state and re-enables it. Both change Checked, so
        /// ShowAnnotationsChanged can fire, and the saved state is false until a SetEnabled(false)
        /// call stores one.
        /// </summary>
        public void SetEnabled(Boolean value)
        {
            this._hardDisabled = value;

            if (!this._hardDisabled)
            {
                this._currentValue = this._showAnnotationsCheckBox.Checked;
                this._showAnnotationsCheckBox.Checked = false;
            }
            else
            {
                this._showAnnotationsCheckBox.Checked = this._currentValue;
            }
            this._showAnnotationsCheckBox.Enabled = this._hardDisabled;
        }

        #region Private Members

        private RALVONOControlPanel _annotationPanel;
        private RALVONOLabel _colourLabel;
        private RALVONONumericUpDown _lineThicknessNumericUpDown;
        private RALVONOCheckBox _showAnnotationsCheckBox;

        /// <summary>Designer components.</summary>
        private IContainer components;

        /// <summary>
        /// True while the check box may be edited; starts true, is written only by SetEnabled and
        /// is also read by ShowAnnotationsEditingEnabled.
        /// </summary>
        private Boolean _hardDisabled = true;

        #region WindowsFormsDesigner generated code

        /// <summary>Class Initialize Component.</summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(LiveAnnotationUi));
            this._annotationPanel = new RALVONOControlPanel();
            this._showAnnotationsCheckBox = new RALVONOCheckBox();
            this._colourLabel = new RALVONOLabel();
            this._lineThicknessNumericUpDown = new RALVONONumericUpDown();
            this._annotationPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _annotationPanel
            // 
            resources.ApplyResources(this._annotationPanel, "_annotationPanel");
            this._annotationPanel.Animation = true;
            this._annotationPanel.BackColor = Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this._annotationPanel.CaptionAsLink = false;
            this._annotationPanel.CaptionLine = true;
            this._annotationPanel.Controls.Add(this._showAnnotationsCheckBox);
            this._annotationPanel.Controls.Add(this._lineThicknessNumericUpDown);
            this._annotationPanel.Controls.Add(this._colourLabel);
            this._annotationPanel.CornerType = RoundedCorner.Right;
            this._annotationPanel.ExtendedHeight = 61;
            this._annotationPanel.Floating = true;
            this._annotationPanel.FloatingState = false;
            this._annotationPanel.HelpIcon = false;
            this._annotationPanel.RALVONOContextMenu = null;
            this._annotationPanel.MdiParent = null;
            this._annotationPanel.Name = "_annotationPanel";
            this._annotationPanel.Opacity = 0D;
            this._annotationPanel.Owner = null;
            this._annotationPanel.PanelState = ControlPanelState.Floating;
            this._annotationPanel.PanelStyle = ControlPanelStyle.Simple;
            this._annotationPanel.ShowInTaskbar = false;
            this._annotationPanel.Steps = 3;
            this._annotationPanel.TopMost = false;
            this._annotationPanel.UseBackColor = false;
            // 
            // _showAnnotationsCheckBox
            // 
            this._showAnnotationsCheckBox.BackColor = Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            resources.ApplyResources(this._showAnnotationsCheckBox, "_showAnnotationsCheckBox");
            this._showAnnotationsCheckBox.ForeColor = Color.Black;
            this._showAnnotationsCheckBox.RALVONOContextMenu = null;
            this._showAnnotationsCheckBox.Name = "_showAnnotationsCheckBox";
            this._showAnnotationsCheckBox.UseVisualStyleBackColor = false;
            this._showAnnotationsCheckBox.CheckedChanged += new System.EventHandler(this._showAnnotationsCheckBox_CheckedChanged);
            // 
            // _colourLabel
            // 
            this._colourLabel.BackColor = Color.Red;
            this._colourLabel.BorderStyle = BorderStyle.Fixed3D;
            resources.ApplyResources(this._colourLabel, "_colourLabel");
            this._colourLabel.RALVONOContextMenu = null;
            this._colourLabel.Name = "_colourLabel";
            this._colourLabel.BackColorChanged += new System.EventHandler(_colourLabel_BackColorChanged);
            this._colourLabel.Click += new System.EventHandler(this._colourLabel_Click);
            // 
            // _lineThicknessNumericUpDown
            // 
            resources.ApplyResources(this._lineThicknessNumericUpDown, "_lineThicknessNumericUpDown");
            this._lineThicknessNumericUpDown.DecimalPlaces = 0;
            this._lineThicknessNumericUpDown.Hexadecimal = false;
            this._lineThicknessNumericUpDown.Increment = new Decimal(new int[] { 1, 0, 0, 0 });
            this._lineThicknessNumericUpDown.InterceptArrowKeys = false;
            this._lineThicknessNumericUpDown.RALVONOContextMenu = null;
            this._lineThicknessNumericUpDown.Maximum = new Decimal(new int[] { 100, 0, 0, 0 });
            this._lineThicknessNumericUpDown.Minimum = new Decimal(new int[] { 0, 0, 0, 0 });
            this._lineThicknessNumericUpDown.Name = "_lineThicknessNumericUpDown";
            this._lineThicknessNumericUpDown.ReadOnly = false;
            this._lineThicknessNumericUpDown.TextAlign = HorizontalAlignment.Left;
            this._lineThicknessNumericUpDown.ThousandsSeparator = false;
            this._lineThicknessNumericUpDown.Value = new Decimal(new int[] { 1, 0, 0, 0 });
            this._lineThicknessNumericUpDown.ValueWithoutEvent = new Decimal(new int[] { 1, 0, 0, 0 });
            this._lineThicknessNumericUpDown.ValueChanged += new EventHandler(this._lineWidthNumericUpDown_ValueChanged);
            // 
            // LiveAnnotationUi
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(_annotationPanel);
            this.Name = "LiveAnnotationUi";
            this._annotationPanel.ResumeLayout(false);
            this._annotationPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #endregion
    }
}
