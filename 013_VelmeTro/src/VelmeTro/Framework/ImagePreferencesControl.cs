/*
 * A preferences form for image capture. It covers what happens after a capture, auto-save naming,
 * format and bit depth, the movie player program and the calibration units. InitializeComponent
 * builds the controls, and their text and layout come from the form's resources. The event
 * handlers then keep the controls consistent: dependent inputs are enabled or disabled to follow a
 * radio button or check box, and the bit depth choices are rebuilt when the save format changes.
 * Typed file names are filtered, and the movie program path is kept in full while the text box
 * shows a trimmed form of it. The browse button does no browsing here; it re-raises its click as
 * an event for subscribers.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using VelmeTro.GUI;
namespace VelmeTro.Framework
{
    /// <summary>
    /// Most controls are internal fields, so their values can be read and set from elsewhere in the
    /// assembly.
    /// </summary>
    public class ImagePreferencesControl : System.Windows.Forms.Form
    {
        #region Controls
        internal RALVONOControlPanel afterCaptureGroupBox;
        internal RALVONONumericUpDown defaultNameLeadZeros;
        internal RALVONOTextBox defaultNameTextBox;
        internal RALVONOComboBox defaultSaveFormat;
        internal RALVONORadioButton doNothinRadioBtn;
        internal RALVONOButton findExeBtn;
        internal TabPage imageTabPage;
        private RALVONOLabel formatLabel;
        private RALVONOLabel paddingLabel;
        private RALVONOLabel folderNameLabel;
        private RALVONOLabel imageNameLabel;
        private RALVONOLabel bitdepthLabel;
        private RALVONOComboBox mruListComboBox;
        /// <summary>
        /// This is a read-only accessor for the private MRU combo box.
        /// </summary>
        internal RALVONOComboBox MRUListComboBox
        {
            get { return mruListComboBox; }
        }
        internal RALVONOTextBox openExeTxtBox;
        internal RALVONORadioButton openImageInBrowseRadioBtn;
        internal RALVONORadioButton openImageUsingRadioBtn;
        internal RALVONOComboBox saveColourDepthComboBox;
        internal RALVONOControlPanel saveImagesGroupBox;
        private TabControl tabControl1;
        internal ToolTip toolTip1;
        internal RALVONOComboBox workflowItems;
        internal RALVONOCheckBox autoSaveCheckBox;
        internal RALVONOButton folderBrowseButton;

        private RALVONOButton browseMovieExeButton;
        internal RALVONOControlPanel movieApplicationPanel;
        
        internal RALVONOControlPanel ez4dCalibrationPanel;
        private RALVONOLabel ez4dCalibrationUnitsLabel;
        internal RALVONOComboBox ez4dCalibrationUnitsCombo;

        private System.ComponentModel.IContainer components;
        private RALVONOTextBox playMovieExeTextBox;
        /// <summary>
        /// This holds the full movie program path, while playMovieExeTextBox may show a shortened
        /// form of it. It starts as an empty string.
        /// </summary>
        private string playMovieExePath = "";
        #endregion

        #region Constructors
        public ImagePreferencesControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Deconstructors
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// Layout is suspended on every panel until all children are added and configured, and then
        /// resumed. This avoids repeated relayout while the form is being built.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImagePreferencesControl));
            this.afterCaptureGroupBox = new RALVONOControlPanel();
            this.workflowItems = new RALVONOComboBox();
            this.findExeBtn = new RALVONOButton();
            this.openExeTxtBox = new RALVONOTextBox();
            this.openImageUsingRadioBtn = new RALVONORadioButton();
            this.openImageInBrowseRadioBtn = new RALVONORadioButton();
            this.doNothinRadioBtn = new RALVONORadioButton();
            this.saveImagesGroupBox = new RALVONOControlPanel();
            this.folderBrowseButton = new RALVONOButton();
            this.autoSaveCheckBox = new RALVONOCheckBox();
            this.mruListComboBox = new RALVONOComboBox();
            this.paddingLabel = new RALVONOLabel();
            this.defaultSaveFormat = new RALVONOComboBox();
            this.formatLabel = new RALVONOLabel();
            this.saveColourDepthComboBox = new RALVONOComboBox();
            this.bitdepthLabel = new RALVONOLabel();
            this.defaultNameLeadZeros = new RALVONONumericUpDown();
            this.defaultNameTextBox = new RALVONOTextBox();
            this.imageNameLabel = new RALVONOLabel();
            this.folderNameLabel = new RALVONOLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.browseMovieExeButton = new RALVONOButton();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.imageTabPage = new System.Windows.Forms.TabPage();
            this.ez4dCalibrationPanel = new VelmeTro.GUI.RALVONOControlPanel();
            this.ez4dCalibrationUnitsLabel = new RALVONOLabel();
            this.ez4dCalibrationUnitsCombo = new RALVONOComboBox();
            this.movieApplicationPanel = new VelmeTro.GUI.RALVONOControlPanel();
            this.playMovieExeTextBox = new RALVONOTextBox();
            this.afterCaptureGroupBox.SuspendLayout();
            this.saveImagesGroupBox.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.imageTabPage.SuspendLayout();
            this.ez4dCalibrationPanel.SuspendLayout();
            this.movieApplicationPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // afterCaptureGroupBox
            // 
            this.afterCaptureGroupBox.Animation = true;
            this.afterCaptureGroupBox.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
            this.afterCaptureGroupBox.CaptionAsLink = false;
            this.afterCaptureGroupBox.CaptionLine = true;
            this.afterCaptureGroupBox.Controls.Add(this.workflowItems);
            this.afterCaptureGroupBox.Controls.Add(this.findExeBtn);
            this.afterCaptureGroupBox.Controls.Add(this.openExeTxtBox);
            this.afterCaptureGroupBox.Controls.Add(this.openImageUsingRadioBtn);
            this.afterCaptureGroupBox.Controls.Add(this.openImageInBrowseRadioBtn);
            this.afterCaptureGroupBox.Controls.Add(this.doNothinRadioBtn);
            this.afterCaptureGroupBox.CornerType = VelmeTro.GUI.RoundedCorner.All;
            this.afterCaptureGroupBox.ExtendedHeight = 158;
            this.afterCaptureGroupBox.Floating = false;
            this.afterCaptureGroupBox.FloatingState = false;
            resources.ApplyResources(this.afterCaptureGroupBox, "afterCaptureGroupBox");
            this.afterCaptureGroupBox.HelpIcon = false;
            this.afterCaptureGroupBox.RALVONOContextMenu = null;
            this.afterCaptureGroupBox.MdiParent = null;
            this.afterCaptureGroupBox.Name = "afterCaptureGroupBox";
            this.afterCaptureGroupBox.Opacity = 0D;
            this.afterCaptureGroupBox.Owner = null;
            this.afterCaptureGroupBox.PanelState = VelmeTro.GUI.ControlPanelState.ExtendedPanel;
            this.afterCaptureGroupBox.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Office2007;
            this.afterCaptureGroupBox.ShowInTaskbar = false;
            this.afterCaptureGroupBox.Steps = 3;
            this.afterCaptureGroupBox.TopMost = false;
            this.afterCaptureGroupBox.UseBackColor = false;
            // 
            // workflowItems
            // 
            this.workflowItems.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
            this.workflowItems.DataSource = null;
            resources.ApplyResources(this.workflowItems, "workflowItems");
            this.workflowItems.ForeColor = System.Drawing.Color.White;
            this.workflowItems.ItemHeight = 13;
            this.workflowItems.RALVONOContextMenu = null;
            this.workflowItems.MaxDropDownItem = 6;
            this.workflowItems.Name = "workflowItems";
            this.workflowItems.ReadOnly = false;
            this.workflowItems.SelectedIndex = -1;
            this.workflowItems.SelectedIndexWithoutEvent = -1;
            this.workflowItems.SelectedItem = null;
            // 
            // findExeBtn
            // 
            resources.ApplyResources(this.findExeBtn, "findExeBtn");
            this.findExeBtn.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
            this.findExeBtn.CornerType = VelmeTro.GUI.RoundedCorner.All;
            this.findExeBtn.FixAlignment = true;
            this.findExeBtn.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
            this.findExeBtn.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.findExeBtn.RALVONOContextMenu = null;
            this.findExeBtn.Name = "findExeBtn";
            this.findExeBtn.SecondTextLine = "";
            this.findExeBtn.UseVisualStyleBackColor = false;
            this.findExeBtn.Valid = false;
            // 
            // openExeTxtBox
            // 
            resources.ApplyResources(this.openExeTxtBox, "openExeTxtBox");
            this.openExeTxtBox.AutoSubmit = true;
            this.openExeTxtBox.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.openExeTxtBox.Border = true;
            this.openExeTxtBox.BorderColorBottom = System.Drawing.Color.FromArgb(127, 128, 128);
            this.openExeTxtBox.BorderColorTop = System.Drawing.Color.FromArgb(35, 39, 46);
            this.openExeTxtBox.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.openExeTxtBox.RALVONOContextMenu = null;
            this.openExeTxtBox.Name = "openExeTxtBox";
            this.openExeTxtBox.SubmitInterval = 2000;
            // 
            // openImageUsingRadioBtn
            // 
            this.openImageUsingRadioBtn.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
            resources.ApplyResources(this.openImageUsingRadioBtn, "openImageUsingRadioBtn");
            this.openImageUsingRadioBtn.ForeColor = System.Drawing.Color.Black;
            this.openImageUsingRadioBtn.RALVONOContextMenu = null;
            this.openImageUsingRadioBtn.Name = "openImageUsingRadioBtn";
            this.openImageUsingRadioBtn.UseVisualStyleBackColor = false;
            this.openImageUsingRadioBtn.CheckedChanged += new System.EventHandler(this.openImageUsingRadioBtn_CheckedChanged);
            // 
            // openImageInBrowseRadioBtn
            // 
            this.openImageInBrowseRadioBtn.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
            this.openImageInBrowseRadioBtn.Checked = true;
            resources.ApplyResources(this.openImageInBrowseRadioBtn, "openImageInBrowseRadioBtn");
            this.openImageInBrowseRadioBtn.ForeColor = System.Drawing.Color.Black;
            this.openImageInBrowseRadioBtn.RALVONOContextMenu = null;
            this.openImageInBrowseRadioBtn.Name = "openImageInBrowseRadioBtn";
            this.openImageInBrowseRadioBtn.TabStop = true;
            this.openImageInBrowseRadioBtn.UseVisualStyleBackColor = false;
            // 
            // doNothinRadioBtn
            // 
            this.doNothinRadioBtn.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
            resources.ApplyResources(this.doNothinRadioBtn, "doNothinRadioBtn");
            this.doNothinRadioBtn.ForeColor = System.Drawing.Color.Black;
            this.doNothinRadioBtn.RALVONOContextMenu = null;
            this.doNothinRadioBtn.Name = "doNothinRadioBtn";
            this.doNothinRadioBtn.UseVisualStyleBackColor = false;
            // 
            // saveImagesGroupBox
            // 
            this.saveImagesGroupBox.Animation = true;
            this.saveImagesGroupBox.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
            this.saveImagesGroupBox.CaptionAsLink = false;
            this.saveImagesGroupBox.CaptionLine = true;
            this.saveImagesGroupBox.Controls.Add(this.folderBrowseButton);
            this.saveImagesGroupBox.Controls.Add(this.autoSaveCheckBox);
            this.saveImagesGroupBox.Controls.Add(this.mruListComboBox);
            this.saveImagesGroupBox.Controls.Add(this.paddingLabel);
            this.saveImagesGroupBox.Controls.Add(this.defaultSaveFormat);
            this.saveImagesGroupBox.Controls.Add(this.formatLabel);
            this.saveImagesGroupBox.Controls.Add(this.saveColourDepthComboBox);
            this.saveImagesGroupBox.Controls.Add(this.bitdepthLabel);
            this.saveImagesGroupBox.Controls.Add(this.defaultNameLeadZeros);
            this.saveImagesGroupBox.Controls.Add(this.defaultNameTextBox);
            this.saveImagesGroupBox.Controls.Add(this.imageNameLabel);
            this.saveImagesGroupBox.Controls.Add(this.folderNameLabel);
            this.saveImagesGroupBox.CornerType = VelmeTro.GUI.RoundedCorner.All;
            this.saveImagesGroupBox.ExtendedHeight = 316;
            this.saveImagesGroupBox.Floating = false;
            this.saveImagesGroupBox.FloatingState = false;
            resources.ApplyResources(this.saveImagesGroupBox, "saveImagesGroupBox");
            this.saveImagesGroupBox.HelpIcon = false;
            this.saveImagesGroupBox.RALVONOContextMenu = null;
            this.saveImagesGroupBox.MdiParent = null;
            this.saveImagesGroupBox.Name = "saveImagesGroupBox";
            this.saveImagesGroupBox.Opacity = 0D;
            this.saveImagesGroupBox.Owner = null;
            this.saveImagesGroupBox.PanelState = VelmeTro.GUI.ControlPanelState.ExtendedPanel;
            this.saveImagesGroupBox.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Office2007;
            this.saveImagesGroupBox.ShowInTaskbar = false;
            this.saveImagesGroupBox.Steps = 3;
            this.saveImagesGroupBox.TopMost = false;
            this.saveImagesGroupBox.UseBackColor = false;
            // 
            // folderBrowseButton
            // 
            resources.ApplyResources(this.folderBrowseButton, "folderBrowseButton");
            this.folderBrowseButton.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
            this.folderBrowseButton.CornerType = VelmeTro.GUI.RoundedCorner.All;
            this.folderBrowseButton.FixAlignment = true;
            this.folderBrowseButton.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
            this.folderBrowseButton.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.folderBrowseButton.RALVONOContextMenu = null;
            this.folderBrowseButton.Name = "folderBrowseButton";
            this.folderBrowseButton.SecondTextLine = "";
            this.toolTip1.SetToolTip(this.folderBrowseButton, resources.GetString("folderBrowseButton.ToolTip"));
            this.folderBrowseButton.UseVisualStyleBackColor = false;
            this.folderBrowseButton.Valid = false;
            // 
            // autoSaveCheckBox
            // 
            this.autoSaveCheckBox.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
            resources.ApplyResources(this.autoSaveCheckBox, "autoSaveCheckBox");
            this.autoSaveCheckBox.ForeColor = System.Drawing.Color.Black;
            this.autoSaveCheckBox.RALVONOContextMenu = null;
            this.autoSaveCheckBox.Name = "autoSaveCheckBox";
            this.autoSaveCheckBox.UseVisualStyleBackColor = false;
            this.autoSaveCheckBox.CheckStateChanged += new System.EventHandler(this.autoSaveCheckBox_CheckStateChanged);
            // 
            // mruListComboBox
            // 
            this.mruListComboBox.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
            this.mruListComboBox.DataSource = null;
            resources.ApplyResources(this.mruListComboBox, "mruListComboBox");
            this.mruListComboBox.ForeColor = System.Drawing.Color.White;
            this.mruListComboBox.ItemHeight = 13;
            this.mruListComboBox.RALVONOContextMenu = null;
            this.mruListComboBox.MaxDropDownItem = 6;
            this.mruListComboBox.Name = "mruListComboBox";
            this.mruListComboBox.ReadOnly = false;
            this.mruListComboBox.SelectedIndex = -1;
            this.mruListComboBox.SelectedIndexWithoutEvent = -1;
            this.mruListComboBox.SelectedItem = null;
            // 
            // paddingLabel
            // 
            resources.ApplyResources(this.paddingLabel, "paddingLabel");
            this.paddingLabel.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
            this.paddingLabel.RALVONOContextMenu = null;
            this.paddingLabel.Name = "paddingLabel";
            // 
            // defaultSaveFormat
            // 
            resources.ApplyResources(this.defaultSaveFormat, "defaultSaveFormat");
            this.defaultSaveFormat.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
            this.defaultSaveFormat.DataSource = null;
            this.defaultSaveFormat.ForeColor = System.Drawing.Color.White;
            this.defaultSaveFormat.ItemHeight = 13;
            this.defaultSaveFormat.Items.AddRange(new object[] {
            "Tiff",
            "Jpeg",
            "Bitmap"});
            this.defaultSaveFormat.RALVONOContextMenu = null;
            this.defaultSaveFormat.MaxDropDownItem = 8;
            this.defaultSaveFormat.Name = "defaultSaveFormat";
            this.defaultSaveFormat.ReadOnly = false;
            this.defaultSaveFormat.SelectedIndex = -1;
            this.defaultSaveFormat.SelectedIndexWithoutEvent = -1;
            this.defaultSaveFormat.SelectedItem = null;
            this.defaultSaveFormat.SelectionChangeCommitted += new System.EventHandler(this.defaultSaveFormat_SelectionChangeCommitted);
            // 
            // formatLabel
            // 
            this.formatLabel.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
            resources.ApplyResources(this.formatLabel, "formatLabel");
            this.formatLabel.RALVONOContextMenu = null;
            this.formatLabel.Name = "formatLabel";
            // 
            // saveColourDepthComboBox
            // 
            resources.ApplyResources(this.saveColourDepthComboBox, "saveColourDepthComboBox");
            this.saveColourDepthComboBox.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
            this.saveColourDepthComboBox.DataSource = null;
            this.saveColourDepthComboBox.ForeColor = System.Drawing.Color.White;
            this.saveColourDepthComboBox.ItemHeight = 13;
            this.saveColourDepthComboBox.Items.AddRange(new object[] {
            "Use Image bitdepth",
            "8-Bit",
            "16-Bit"});
            this.saveColourDepthComboBox.RALVONOContextMenu = null;
            this.saveColourDepthComboBox.MaxDropDownItem = 3;
            this.saveColourDepthComboBox.Name = "saveColourDepthComboBox";
            this.saveColourDepthComboBox.ReadOnly = false;
            this.saveColourDepthComboBox.SelectedIndex = -1;
            this.saveColourDepthComboBox.SelectedIndexWithoutEvent = -1;
            this.saveColourDepthComboBox.SelectedItem = null;
            // 
            // bitdepthLabel
            // 
            this.bitdepthLabel.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
            resources.ApplyResources(this.bitdepthLabel, "bitdepthLabel");
            this.bitdepthLabel.RALVONOContextMenu = null;
            this.bitdepthLabel.Name = "bitdepthLabel";
            // 
            // defaultNameLeadZeros
            // 
            resources.ApplyResources(this.defaultNameLeadZeros, "defaultNameLeadZeros");
            this.defaultNameLeadZeros.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
            this.defaultNameLeadZeros.DecimalPlaces = 0;
            this.defaultNameLeadZeros.Hexadecimal = false;
            this.defaultNameLeadZeros.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.defaultNameLeadZeros.InterceptArrowKeys = false;
            this.defaultNameLeadZeros.RALVONOContextMenu = null;
            this.defaultNameLeadZeros.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.defaultNameLeadZeros.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.defaultNameLeadZeros.Name = "defaultNameLeadZeros";
            this.defaultNameLeadZeros.ReadOnly = false;
            this.defaultNameLeadZeros.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.defaultNameLeadZeros.ThousandsSeparator = false;
            this.defaultNameLeadZeros.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.defaultNameLeadZeros.ValueWithoutEvent = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // defaultNameTextBox
            // 
            resources.ApplyResources(this.defaultNameTextBox, "defaultNameTextBox");
            this.defaultNameTextBox.AutoSubmit = true;
            this.defaultNameTextBox.BackColor = System.Drawing.Color.White;
            this.defaultNameTextBox.Border = true;
            this.defaultNameTextBox.BorderColorBottom = System.Drawing.Color.FromArgb(127, 128, 128);
            this.defaultNameTextBox.BorderColorTop = System.Drawing.Color.FromArgb(35, 39, 46);
            this.defaultNameTextBox.ForeColor = System.Drawing.Color.Black;
            this.defaultNameTextBox.RALVONOContextMenu = null;
            this.defaultNameTextBox.Name = "defaultNameTextBox";
            this.defaultNameTextBox.SubmitInterval = 2000;
            this.defaultNameTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.defaultNameTextBox_KeyPress);
            // 
            // imageNameLabel
            // 
            this.imageNameLabel.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
            resources.ApplyResources(this.imageNameLabel, "imageNameLabel");
            this.imageNameLabel.RALVONOContextMenu = null;
            this.imageNameLabel.Name = "imageNameLabel";
            // 
            // folderNameLabel
            // 
            resources.ApplyResources(this.folderNameLabel, "folderNameLabel");
            this.folderNameLabel.RALVONOContextMenu = null;
            this.folderNameLabel.Name = "folderNameLabel";
            // 
            // browseMovieExeButton
            // 
            resources.ApplyResources(this.browseMovieExeButton, "browseMovieExeButton");
            this.browseMovieExeButton.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
            this.browseMovieExeButton.CornerType = VelmeTro.GUI.RoundedCorner.All;
            this.browseMovieExeButton.FixAlignment = true;
            this.browseMovieExeButton.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
            this.browseMovieExeButton.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.browseMovieExeButton.RALVONOContextMenu = null;
            this.browseMovieExeButton.Name = "browseMovieExeButton";
            this.browseMovieExeButton.SecondTextLine = "";
            this.toolTip1.SetToolTip(this.browseMovieExeButton, resources.GetString("browseMovieExeButton.ToolTip"));
            this.browseMovieExeButton.UseVisualStyleBackColor = false;
            this.browseMovieExeButton.Valid = false;
            this.browseMovieExeButton.Click += new System.EventHandler(this.browseMovieExeButton_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.imageTabPage);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // imageTabPage
            // 
            this.imageTabPage.Controls.Add(this.ez4dCalibrationPanel);
            this.imageTabPage.Controls.Add(this.movieApplicationPanel);
            this.imageTabPage.Controls.Add(this.saveImagesGroupBox);
            this.imageTabPage.Controls.Add(this.afterCaptureGroupBox);
            resources.ApplyResources(this.imageTabPage, "imageTabPage");
            this.imageTabPage.Name = "imageTabPage";
            // 
            // ez4dCalibrationPanel
            // 
            this.ez4dCalibrationPanel.Animation = true;
            this.ez4dCalibrationPanel.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
            this.ez4dCalibrationPanel.CaptionAsLink = false;
            this.ez4dCalibrationPanel.CaptionLine = true;
            this.ez4dCalibrationPanel.Controls.Add(this.ez4dCalibrationUnitsLabel);
            this.ez4dCalibrationPanel.Controls.Add(this.ez4dCalibrationUnitsCombo);
            this.ez4dCalibrationPanel.CornerType = VelmeTro.GUI.RoundedCorner.All;
            this.ez4dCalibrationPanel.ExtendedHeight = 90;
            this.ez4dCalibrationPanel.Floating = false;
            this.ez4dCalibrationPanel.FloatingState = false;
            resources.ApplyResources(this.ez4dCalibrationPanel, "ez4dCalibrationPanel");
            this.ez4dCalibrationPanel.HelpIcon = false;
            this.ez4dCalibrationPanel.RALVONOContextMenu = null;
            this.ez4dCalibrationPanel.MdiParent = null;
            this.ez4dCalibrationPanel.Name = "ez4dCalibrationPanel";
            this.ez4dCalibrationPanel.Opacity = 0D;
            this.ez4dCalibrationPanel.Owner = null;
            this.ez4dCalibrationPanel.PanelState = VelmeTro.GUI.ControlPanelState.ExtendedPanel;
            this.ez4dCalibrationPanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Office2007;
            this.ez4dCalibrationPanel.ShowInTaskbar = false;
            this.ez4dCalibrationPanel.Steps = 3;
            this.ez4dCalibrationPanel.TopMost = false;
            this.ez4dCalibrationPanel.UseBackColor = false;
            // 
            // ez4dCalibrationUnitsLabel
            // 
            this.ez4dCalibrationUnitsLabel.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
            resources.ApplyResources(this.ez4dCalibrationUnitsLabel, "ez4dCalibrationUnitsLabel");
            this.ez4dCalibrationUnitsLabel.RALVONOContextMenu = null;
            this.ez4dCalibrationUnitsLabel.Name = "ez4dCalibrationUnitsLabel";
            // 
            // ez4dCalibrationUnitsCombo
            // 
            resources.ApplyResources(this.ez4dCalibrationUnitsCombo, "ez4dCalibrationUnitsCombo");
            this.ez4dCalibrationUnitsCombo.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
            this.ez4dCalibrationUnitsCombo.DataSource = null;
            this.ez4dCalibrationUnitsCombo.ForeColor = System.Drawing.Color.White;
            this.ez4dCalibrationUnitsCombo.ItemHeight = 13;
            this.ez4dCalibrationUnitsCombo.RALVONOContextMenu = null;
            this.ez4dCalibrationUnitsCombo.MaxDropDownItem = 6;
            this.ez4dCalibrationUnitsCombo.Name = "ez4dCalibrationUnitsCombo";
            this.ez4dCalibrationUnitsCombo.ReadOnly = false;
            this.ez4dCalibrationUnitsCombo.SelectedIndex = -1;
            this.ez4dCalibrationUnitsCombo.SelectedIndexWithoutEvent = -1;
            this.ez4dCalibrationUnitsCombo.SelectedItem = null;
            // 
            // movieApplicationPanel
            // 
            this.movieApplicationPanel.Animation = true;
            this.movieApplicationPanel.BackColor = System.Drawing.Color.FromArgb(212, 211, 204);
            this.movieApplicationPanel.CaptionAsLink = false;
            this.movieApplicationPanel.CaptionLine = true;
            this.movieApplicationPanel.Controls.Add(this.browseMovieExeButton);
            this.movieApplicationPanel.Controls.Add(this.playMovieExeTextBox);
            this.movieApplicationPanel.CornerType = VelmeTro.GUI.RoundedCorner.All;
            this.movieApplicationPanel.ExtendedHeight = 62;
            this.movieApplicationPanel.Floating = false;
            this.movieApplicationPanel.FloatingState = false;
            resources.ApplyResources(this.movieApplicationPanel, "movieApplicationPanel");
            this.movieApplicationPanel.HelpIcon = false;
            this.movieApplicationPanel.RALVONOContextMenu = null;
            this.movieApplicationPanel.MdiParent = null;
            this.movieApplicationPanel.Name = "movieApplicationPanel";
            this.movieApplicationPanel.Opacity = 0D;
            this.movieApplicationPanel.Owner = null;
            this.movieApplicationPanel.PanelState = VelmeTro.GUI.ControlPanelState.ExtendedPanel;
            this.movieApplicationPanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Office2007;
            this.movieApplicationPanel.ShowInTaskbar = false;
            this.movieApplicationPanel.Steps = 3;
            this.movieApplicationPanel.TopMost = false;
            this.movieApplicationPanel.UseBackColor = false;
            // 
            // playMovieExeTextBox
            // 
            resources.ApplyResources(this.playMovieExeTextBox, "playMovieExeTextBox");
            this.playMovieExeTextBox.AutoSubmit = true;
            this.playMovieExeTextBox.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.playMovieExeTextBox.Border = true;
            this.playMovieExeTextBox.BorderColorBottom = System.Drawing.Color.FromArgb(127, 128, 128);
            this.playMovieExeTextBox.BorderColorTop = System.Drawing.Color.FromArgb(35, 39, 46);
            this.playMovieExeTextBox.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.playMovieExeTextBox.RALVONOContextMenu = null;
            this.playMovieExeTextBox.Name = "playMovieExeTextBox";
            this.playMovieExeTextBox.SubmitInterval = 2000;
            this.playMovieExeTextBox.Leave += new System.EventHandler(this.playMovieExeTextBox_Leave);
            // 
            // ImagePreferencesControl
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tabControl1);
            this.Name = "ImagePreferencesControl";
            this.afterCaptureGroupBox.ResumeLayout(false);
            this.afterCaptureGroupBox.PerformLayout();
            this.saveImagesGroupBox.ResumeLayout(false);
            this.saveImagesGroupBox.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.imageTabPage.ResumeLayout(false);
            this.ez4dCalibrationPanel.ResumeLayout(false);
            this.ez4dCalibrationPanel.PerformLayout();
            this.movieApplicationPanel.ResumeLayout(false);
            this.movieApplicationPanel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region OpenImageUsingRadioBtn_CheckedChanged
        /// <summary>
        /// The program path box and its find button are usable only while the "open using" option
        /// is checked.
        /// </summary>
        private void openImageUsingRadioBtn_CheckedChanged(object sender, System.EventArgs e)
        {
            if (openImageUsingRadioBtn.Checked)
            {
                openExeTxtBox.Enabled = true;
                findExeBtn.Enabled = true;
            }
            else
            {
                openExeTxtBox.Enabled = false;
                findExeBtn.Enabled = false;
            }

        }
        #endregion

        #region DefaultSaveFormat_SelectionChangeCommitted
        private void defaultSaveFormat_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            FillBitDepthOptions();
        }

        /// <summary>
        /// Index 0 is "Tiff" because of the item order set in InitializeComponent. Tiff gets three
        /// depth choices, and every other index, including -1 for no selection, gets "8-Bit" only.
        /// For example, picking Jpeg (index 1) leaves a single "8-Bit" item selected. The depth
        /// selection is reset to the first item on every call, so any earlier depth choice is lost.
        /// </summary>
        internal void FillBitDepthOptions()
        {
            if (defaultSaveFormat.SelectedIndex == 0)
            {
                // Tiff
                saveColourDepthComboBox.Items.Clear();
                saveColourDepthComboBox.Items.AddRange(new object[] { "Use Image bitdepth", "8-Bit", "16-Bit" });
                saveColourDepthComboBox.SelectedIndex = 0;
            }
            else
            {
                // Jpeg and Bitmap
                saveColourDepthComboBox.Items.Clear();
                saveColourDepthComboBox.Items.AddRange(new object[] { "8-Bit" });
                saveColourDepthComboBox.SelectedIndex = 0;
            }
        }
        #endregion

        #region AutoSaveCheckBox_CheckStateChanged
        private void autoSaveCheckBox_CheckStateChanged(object sender, System.EventArgs e)
        {
            // The name, padding, format, depth and recent-folder inputs all follow the auto-save
            // check box.
            bool enabled = this.autoSaveCheckBox.Checked;
            this.defaultNameTextBox.Enabled = enabled;
            this.defaultNameLeadZeros.Enabled = enabled;
            this.defaultSaveFormat.Enabled = enabled;
            this.saveColourDepthComboBox.Enabled = enabled;
            this.mruListComboBox.Enabled = enabled;
        }
        #endregion

        #region DefaultNameTextBox_KeyPress
        private void defaultNameTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Backspace is character 8, and Path.GetInvalidFileNameChars includes control
            // characters. Without this early return the filter below would block deleting text.
            if (e.KeyChar == (char) System.Windows.Forms.Keys.Back)
            {
                return;
            }

            char[] invalidChars = Path.GetInvalidFileNameChars();
            if (Array.IndexOf(invalidChars, e.KeyChar) != -1)
            {
                // Marking the key as handled drops the character before it reaches the text box.
                e.Handled = true;
            }
        }
        #endregion

        #region PlayMovieExePath
        internal string PlayMovieExePath
        {
            get { return this.playMovieExePath; }
            set
            {
                this.playMovieExePath = value;
                // The full path is stored first. The box then shows whatever
                // TrimFolder.TrimFolderText returns for that path and this box.
                this.playMovieExeTextBox.Text = TrimFolder.TrimFolderText(this.playMovieExePath, playMovieExeTextBox);
            }
        }
        #endregion

        #region BrowseMovieExeButton_Click

        /// <summary>
        /// Raised when the browse movie application button is clicked.
        /// </summary>
        internal event EventHandler BrowseMovieExeButtonClick;

        /// <summary>
        /// Explicitly raises the BrowseMovieExeButtonClick event.
        /// </summary>
        /// <param name="e">EventArgs that contains the event data.</param>
        protected void OnBrowseMovieExeButtonClick(EventArgs e)
        {
            // With no subscribers, clicking the browse button has no effect.
            if (BrowseMovieExeButtonClick != null)
            {
                this.BrowseMovieExeButtonClick(this, e);
            }
        }

        private void browseMovieExeButton_Click(object sender, EventArgs e)
        {
            OnBrowseMovieExeButtonClick(EventArgs.Empty);
        }
        #endregion

        #region PlayMovieExeTextBox_Leave

        private void playMovieExeTextBox_Leave(object sender, EventArgs e)
        {
            // If the box still shows exactly what the setter would display, the user has not
            // edited it, and the stored full path is kept. Otherwise the typed text replaces it.
            if(playMovieExeTextBox.Text != TrimFolder.TrimFolderText(this.playMovieExePath, playMovieExeTextBox))
            {
                this.playMovieExePath = this.playMovieExeTextBox.Text;
            }
        }
        #endregion
    }
}
