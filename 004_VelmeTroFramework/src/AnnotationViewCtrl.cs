/*
 * A user control that lays out six settings panels: calibration, information, scale bar, line,
 * font and actions. InitializeComponent creates every child control, adds each to its panel, then
 * adds the panels to the control, with layout suspended until all are set. Sizes, positions and
 * captions come from the resource file through ApplyResources. The only event wired here is a
 * keystroke filter on the scale bar length box; other behaviour must be hooked up by code that
 * reaches the internal fields.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using Leadtools;
using VelmeTro.GUI;

namespace VelmeTro.Framework
{
	/// <summary>
	/// Hides the control from COM type export, so it can only be used from .NET code.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class AnnotationViewCtrl : System.Windows.Forms.UserControl
	{
		#region Variables

		/// <summary>
		/// Most child controls are internal so other types in the assembly can read and wire them;
		/// the four caption labels stay private because only InitializeComponent touches them.
		/// </summary>
		internal VelmeTro.GUI.RALVONOControlPanel CalibrationPanel;
		private VelmeTro.GUI.RALVONOLabel CalLengthLabel;
		private VelmeTro.GUI.RALVONOLabel CalUnitsLabel;
		internal VelmeTro.GUI.RALVONOTextBox CalLengthTextBox;
		internal VelmeTro.GUI.RALVONOComboBox CalUnitsComboBox;
		internal VelmeTro.GUI.RALVONOButton CalApplyButton;
		internal VelmeTro.GUI.RALVONOCheckBox ImageTimeCheckBox;
		internal VelmeTro.GUI.RALVONOCheckBox ImageDateCheckBox;
		internal VelmeTro.GUI.RALVONOTextBox ImageDescTextBox;
		internal VelmeTro.GUI.RALVONOCheckBox ImageDescCheckBox;
		internal VelmeTro.GUI.RALVONOTextBox ImageNameTextBox;
		internal VelmeTro.GUI.RALVONOCheckBox ImageNameCheckBox;
		internal VelmeTro.GUI.RALVONOCheckBox ScaleBarUserDefLengthCheckBox;
		internal VelmeTro.GUI.RALVONOLabel ScaleBarUnitsLabel;
		internal VelmeTro.GUI.RALVONOTextBox ScaleBarUserDefLengthTextBox;
		internal VelmeTro.GUI.RALVONOComboBox ScaleBarEndStyleComboBox;
		internal VelmeTro.GUI.RALVONOCheckBox ScaleBarShowCheckBox;
		internal VelmeTro.GUI.RALVONOLabel ArrowLineLabelLabel;
		internal VelmeTro.GUI.RALVONOTextBox ArrowLineLabelTextBox;
		internal VelmeTro.GUI.RALVONOLabel LineColourSelectLabel;
		internal VelmeTro.GUI.RALVONONumericUpDown LineWidthNumericUpDown;
		internal VelmeTro.GUI.RALVONOComboBox LineStyleComboBox;
		internal VelmeTro.GUI.RALVONOCheckBox LineShowCheckBox;
		internal VelmeTro.GUI.RALVONOButton FontSelectButton;
		internal VelmeTro.GUI.RALVONOLabel FontTextColourSelectLabel;
		internal VelmeTro.GUI.RALVONOLabel FontBackColourSelectLabel;
		internal VelmeTro.GUI.RALVONOCheckBox FontTransparentCheckBox;
		private VelmeTro.GUI.RALVONOLabel FontTextColourLabel;
		private VelmeTro.GUI.RALVONOLabel FontBackColourLabel;
		internal VelmeTro.GUI.RALVONOButton ActionsBurnButton;
		internal VelmeTro.GUI.RALVONOButton ActionsClearButton;
		internal VelmeTro.GUI.RALVONOCheckBox ActionsHideCheckBox;
		internal VelmeTro.GUI.RALVONOControlPanel InformationPanel;
		internal VelmeTro.GUI.RALVONOControlPanel ScaleBarPanel;
		internal VelmeTro.GUI.RALVONOControlPanel LinePanel;
		internal VelmeTro.GUI.RALVONOControlPanel FontPanel;
		internal VelmeTro.GUI.RALVONOControlPanel ActionsPanel;
		internal VelmeTro.GUI.RALVONOButton _calibrationCancelButton;

		/// <summary>
		/// Stays null unless designer-added components are placed in it; Dispose checks for that
		/// case.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion

		#region Construction

		public AnnotationViewCtrl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Child resources are released only on an explicit Dispose, not from the finalizer;
			// the base call still runs in both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnnotationViewCtrl));
			this.CalibrationPanel = new VelmeTro.GUI.RALVONOControlPanel();
			this.CalLengthLabel = new VelmeTro.GUI.RALVONOLabel();
			this._calibrationCancelButton = new VelmeTro.GUI.RALVONOButton();
			this.CalUnitsComboBox = new VelmeTro.GUI.RALVONOComboBox();
			this.CalLengthTextBox = new VelmeTro.GUI.RALVONOTextBox();
			this.CalUnitsLabel = new VelmeTro.GUI.RALVONOLabel();
			this.CalApplyButton = new VelmeTro.GUI.RALVONOButton();
			this.InformationPanel = new VelmeTro.GUI.RALVONOControlPanel();
			this.ImageTimeCheckBox = new VelmeTro.GUI.RALVONOCheckBox();
			this.ImageDateCheckBox = new VelmeTro.GUI.RALVONOCheckBox();
			this.ImageDescTextBox = new VelmeTro.GUI.RALVONOTextBox();
			this.ImageDescCheckBox = new VelmeTro.GUI.RALVONOCheckBox();
			this.ImageNameTextBox = new VelmeTro.GUI.RALVONOTextBox();
			this.ImageNameCheckBox = new VelmeTro.GUI.RALVONOCheckBox();
			this.ScaleBarPanel = new VelmeTro.GUI.RALVONOControlPanel();
			this.ScaleBarUserDefLengthCheckBox = new VelmeTro.GUI.RALVONOCheckBox();
			this.ScaleBarUnitsLabel = new VelmeTro.GUI.RALVONOLabel();
			this.ScaleBarUserDefLengthTextBox = new VelmeTro.GUI.RALVONOTextBox();
			this.ScaleBarEndStyleComboBox = new VelmeTro.GUI.RALVONOComboBox();
			this.ScaleBarShowCheckBox = new VelmeTro.GUI.RALVONOCheckBox();
			this.LinePanel = new VelmeTro.GUI.RALVONOControlPanel();
			this.ArrowLineLabelLabel = new VelmeTro.GUI.RALVONOLabel();
			this.ArrowLineLabelTextBox = new VelmeTro.GUI.RALVONOTextBox();
			this.LineColourSelectLabel = new VelmeTro.GUI.RALVONOLabel();
			this.LineWidthNumericUpDown = new VelmeTro.GUI.RALVONONumericUpDown();
			this.LineStyleComboBox = new VelmeTro.GUI.RALVONOComboBox();
			this.LineShowCheckBox = new VelmeTro.GUI.RALVONOCheckBox();
			this.FontPanel = new VelmeTro.GUI.RALVONOControlPanel();
			this.FontSelectButton = new VelmeTro.GUI.RALVONOButton();
			this.FontTextColourSelectLabel = new VelmeTro.GUI.RALVONOLabel();
			this.FontBackColourSelectLabel = new VelmeTro.GUI.RALVONOLabel();
			this.FontTransparentCheckBox = new VelmeTro.GUI.RALVONOCheckBox();
			this.FontTextColourLabel = new VelmeTro.GUI.RALVONOLabel();
			this.FontBackColourLabel = new VelmeTro.GUI.RALVONOLabel();
			this.ActionsPanel = new VelmeTro.GUI.RALVONOControlPanel();
			this.ActionsBurnButton = new VelmeTro.GUI.RALVONOButton();
			this.ActionsClearButton = new VelmeTro.GUI.RALVONOButton();
			this.ActionsHideCheckBox = new VelmeTro.GUI.RALVONOCheckBox();
			this.CalibrationPanel.SuspendLayout();
			this.InformationPanel.SuspendLayout();
			this.ScaleBarPanel.SuspendLayout();
			this.LinePanel.SuspendLayout();
			this.FontPanel.SuspendLayout();
			this.ActionsPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// CalibrationPanel
			// 
			this.CalibrationPanel.Animation = true;
			this.CalibrationPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.CalibrationPanel.CaptionAsLink = false;
			this.CalibrationPanel.CaptionLine = true;
			this.CalibrationPanel.Controls.Add(this.CalLengthLabel);
			this.CalibrationPanel.Controls.Add(this._calibrationCancelButton);
			this.CalibrationPanel.Controls.Add(this.CalUnitsComboBox);
			this.CalibrationPanel.Controls.Add(this.CalLengthTextBox);
			this.CalibrationPanel.Controls.Add(this.CalUnitsLabel);
			this.CalibrationPanel.Controls.Add(this.CalApplyButton);
			this.CalibrationPanel.CornerType = VelmeTro.GUI.RoundedCorner.TopLeft | VelmeTro.GUI.RoundedCorner.BottomRight;
			this.CalibrationPanel.ExtendedHeight = 106;
			this.CalibrationPanel.Floating = false;
			this.CalibrationPanel.FloatingState = false;
			resources.ApplyResources(this.CalibrationPanel, "CalibrationPanel");
			this.CalibrationPanel.HelpIcon = false;
			this.CalibrationPanel.RALVONOContextMenu = null;
			this.CalibrationPanel.MdiParent = null;
			this.CalibrationPanel.Name = "CalibrationPanel";
			this.CalibrationPanel.Opacity = 0;
			this.CalibrationPanel.Owner = null;
			this.CalibrationPanel.PanelState = VelmeTro.GUI.ControlPanelState.Init;
			this.CalibrationPanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Alrinor;
			this.CalibrationPanel.ShowInTaskbar = false;
			this.CalibrationPanel.Steps = 3;
			this.CalibrationPanel.TopMost = false;
			this.CalibrationPanel.UseBackColor = false;
			// 
			// CalLengthLabel
			// 
			resources.ApplyResources(this.CalLengthLabel, "CalLengthLabel");
			this.CalLengthLabel.RALVONOContextMenu = null;
			this.CalLengthLabel.Name = "CalLengthLabel";
			// 
			// _calibrationCancelButton
			// 
			resources.ApplyResources(this._calibrationCancelButton, "_calibrationCancelButton");
			this._calibrationCancelButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this._calibrationCancelButton.CornerType = VelmeTro.GUI.RoundedCorner.TopLeft | VelmeTro.GUI.RoundedCorner.BottomRight;
			this._calibrationCancelButton.FixAlignment = true;
			this._calibrationCancelButton.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
			this._calibrationCancelButton.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this._calibrationCancelButton.RALVONOContextMenu = null;
			this._calibrationCancelButton.Name = "_calibrationCancelButton";
			this._calibrationCancelButton.SecondTextLine = "";
			this._calibrationCancelButton.UseVisualStyleBackColor = false;
			this._calibrationCancelButton.Valid = false;
			// 
			// CalUnitsComboBox
			// 
			resources.ApplyResources(this.CalUnitsComboBox, "CalUnitsComboBox");
			this.CalUnitsComboBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.CalUnitsComboBox.DataSource = null;
			this.CalUnitsComboBox.ForeColor = System.Drawing.Color.White;
			this.CalUnitsComboBox.ItemHeight = 13;
			this.CalUnitsComboBox.RALVONOContextMenu = null;
			this.CalUnitsComboBox.MaxDropDownItem = 6;
			this.CalUnitsComboBox.Name = "CalUnitsComboBox";
			this.CalUnitsComboBox.ReadOnly = true;
			this.CalUnitsComboBox.SelectedIndex = -1;
			this.CalUnitsComboBox.SelectedIndexWithoutEvent = -1;
			this.CalUnitsComboBox.SelectedItem = null;
			// 
			// CalLengthTextBox
			// 
			this.CalLengthTextBox.AutoSubmit = true;
			this.CalLengthTextBox.BackColor = System.Drawing.Color.White;
			this.CalLengthTextBox.Border = true;
			this.CalLengthTextBox.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.CalLengthTextBox.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			resources.ApplyResources(this.CalLengthTextBox, "CalLengthTextBox");
			this.CalLengthTextBox.ForeColor = System.Drawing.Color.Black;
			this.CalLengthTextBox.RALVONOContextMenu = null;
			this.CalLengthTextBox.Name = "CalLengthTextBox";
			this.CalLengthTextBox.SubmitInterval = 2000;
			// 
			// CalUnitsLabel
			// 
			resources.ApplyResources(this.CalUnitsLabel, "CalUnitsLabel");
			this.CalUnitsLabel.RALVONOContextMenu = null;
			this.CalUnitsLabel.Name = "CalUnitsLabel";
			// 
			// CalApplyButton
			// 
			resources.ApplyResources(this.CalApplyButton, "CalApplyButton");
			this.CalApplyButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.CalApplyButton.CornerType = VelmeTro.GUI.RoundedCorner.TopLeft | VelmeTro.GUI.RoundedCorner.BottomRight;
			this.CalApplyButton.FixAlignment = true;
			this.CalApplyButton.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
			this.CalApplyButton.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.CalApplyButton.RALVONOContextMenu = null;
			this.CalApplyButton.Name = "CalApplyButton";
			this.CalApplyButton.SecondTextLine = "";
			this.CalApplyButton.UseVisualStyleBackColor = false;
			this.CalApplyButton.Valid = false;
			// 
			// InformationPanel
			// 
			this.InformationPanel.Animation = true;
			this.InformationPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.InformationPanel.CaptionAsLink = false;
			this.InformationPanel.CaptionLine = true;
			this.InformationPanel.Controls.Add(this.ImageTimeCheckBox);
			this.InformationPanel.Controls.Add(this.ImageDateCheckBox);
			this.InformationPanel.Controls.Add(this.ImageDescTextBox);
			this.InformationPanel.Controls.Add(this.ImageDescCheckBox);
			this.InformationPanel.Controls.Add(this.ImageNameTextBox);
			this.InformationPanel.Controls.Add(this.ImageNameCheckBox);
			this.InformationPanel.CornerType = VelmeTro.GUI.RoundedCorner.TopLeft | VelmeTro.GUI.RoundedCorner.BottomRight;
			this.InformationPanel.ExtendedHeight = 160;
			this.InformationPanel.Floating = false;
			this.InformationPanel.FloatingState = false;
			resources.ApplyResources(this.InformationPanel, "InformationPanel");
			this.InformationPanel.HelpIcon = false;
			this.InformationPanel.RALVONOContextMenu = null;
			this.InformationPanel.MdiParent = null;
			this.InformationPanel.Name = "InformationPanel";
			this.InformationPanel.Opacity = 0;
			this.InformationPanel.Owner = null;
			this.InformationPanel.PanelState = VelmeTro.GUI.ControlPanelState.Init;
			this.InformationPanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Alrinor;
			this.InformationPanel.ShowInTaskbar = false;
			this.InformationPanel.Steps = 3;
			this.InformationPanel.TopMost = false;
			this.InformationPanel.UseBackColor = false;
			// 
			// ImageTimeCheckBox
			// 
			resources.ApplyResources(this.ImageTimeCheckBox, "ImageTimeCheckBox");
			this.ImageTimeCheckBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ImageTimeCheckBox.ForeColor = System.Drawing.Color.Black;
			this.ImageTimeCheckBox.RALVONOContextMenu = null;
			this.ImageTimeCheckBox.Name = "ImageTimeCheckBox";
			this.ImageTimeCheckBox.UseVisualStyleBackColor = false;
			// 
			// ImageDateCheckBox
			// 
			this.ImageDateCheckBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			resources.ApplyResources(this.ImageDateCheckBox, "ImageDateCheckBox");
			this.ImageDateCheckBox.ForeColor = System.Drawing.Color.Black;
			this.ImageDateCheckBox.RALVONOContextMenu = null;
			this.ImageDateCheckBox.Name = "ImageDateCheckBox";
			this.ImageDateCheckBox.UseVisualStyleBackColor = false;
			// 
			// ImageDescTextBox
			// 
			resources.ApplyResources(this.ImageDescTextBox, "ImageDescTextBox");
			this.ImageDescTextBox.AutoSubmit = true;
			this.ImageDescTextBox.BackColor = System.Drawing.Color.White;
			this.ImageDescTextBox.Border = true;
			this.ImageDescTextBox.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.ImageDescTextBox.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.ImageDescTextBox.ForeColor = System.Drawing.Color.Black;
			this.ImageDescTextBox.RALVONOContextMenu = null;
			this.ImageDescTextBox.Name = "ImageDescTextBox";
			this.ImageDescTextBox.SubmitInterval = 2000;
			// 
			// ImageDescCheckBox
			// 
			resources.ApplyResources(this.ImageDescCheckBox, "ImageDescCheckBox");
			this.ImageDescCheckBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ImageDescCheckBox.ForeColor = System.Drawing.Color.Black;
			this.ImageDescCheckBox.RALVONOContextMenu = null;
			this.ImageDescCheckBox.Name = "ImageDescCheckBox";
			this.ImageDescCheckBox.UseVisualStyleBackColor = false;
			// 
			// ImageNameTextBox
			// 
			resources.ApplyResources(this.ImageNameTextBox, "ImageNameTextBox");
			this.ImageNameTextBox.AutoSubmit = true;
			this.ImageNameTextBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(223)), ((System.Byte)(218)));
			this.ImageNameTextBox.Border = true;
			this.ImageNameTextBox.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.ImageNameTextBox.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.ImageNameTextBox.ForeColor = System.Drawing.Color.Black;
			this.ImageNameTextBox.RALVONOContextMenu = null;
			this.ImageNameTextBox.Name = "ImageNameTextBox";
			this.ImageNameTextBox.ReadOnly = true;
			this.ImageNameTextBox.SubmitInterval = 2000;
			// 
			// ImageNameCheckBox
			// 
			resources.ApplyResources(this.ImageNameCheckBox, "ImageNameCheckBox");
			this.ImageNameCheckBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ImageNameCheckBox.ForeColor = System.Drawing.Color.Black;
			this.ImageNameCheckBox.RALVONOContextMenu = null;
			this.ImageNameCheckBox.Name = "ImageNameCheckBox";
			this.ImageNameCheckBox.UseVisualStyleBackColor = false;
			// 
			// ScaleBarPanel
			// 
			this.ScaleBarPanel.Animation = true;
			this.ScaleBarPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ScaleBarPanel.CaptionAsLink = false;
			this.ScaleBarPanel.CaptionLine = true;
			this.ScaleBarPanel.Controls.Add(this.ScaleBarUserDefLengthCheckBox);
			this.ScaleBarPanel.Controls.Add(this.ScaleBarUnitsLabel);
			this.ScaleBarPanel.Controls.Add(this.ScaleBarUserDefLengthTextBox);
			this.ScaleBarPanel.Controls.Add(this.ScaleBarEndStyleComboBox);
			this.ScaleBarPanel.Controls.Add(this.ScaleBarShowCheckBox);
			this.ScaleBarPanel.CornerType = VelmeTro.GUI.RoundedCorner.TopLeft | VelmeTro.GUI.RoundedCorner.BottomRight;
			this.ScaleBarPanel.ExtendedHeight = 104;
			this.ScaleBarPanel.Floating = false;
			this.ScaleBarPanel.FloatingState = false;
			resources.ApplyResources(this.ScaleBarPanel, "ScaleBarPanel");
			this.ScaleBarPanel.HelpIcon = false;
			this.ScaleBarPanel.RALVONOContextMenu = null;
			this.ScaleBarPanel.MdiParent = null;
			this.ScaleBarPanel.Name = "ScaleBarPanel";
			this.ScaleBarPanel.Opacity = 0;
			this.ScaleBarPanel.Owner = null;
			this.ScaleBarPanel.PanelState = VelmeTro.GUI.ControlPanelState.Init;
			this.ScaleBarPanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Alrinor;
			this.ScaleBarPanel.ShowInTaskbar = false;
			this.ScaleBarPanel.Steps = 3;
			this.ScaleBarPanel.TopMost = false;
			this.ScaleBarPanel.UseBackColor = false;
			// 
			// ScaleBarUserDefLengthCheckBox
			// 
			resources.ApplyResources(this.ScaleBarUserDefLengthCheckBox, "ScaleBarUserDefLengthCheckBox");
			this.ScaleBarUserDefLengthCheckBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ScaleBarUserDefLengthCheckBox.ForeColor = System.Drawing.Color.Black;
			this.ScaleBarUserDefLengthCheckBox.RALVONOContextMenu = null;
			this.ScaleBarUserDefLengthCheckBox.Name = "ScaleBarUserDefLengthCheckBox";
			this.ScaleBarUserDefLengthCheckBox.UseVisualStyleBackColor = false;
			// 
			// ScaleBarUnitsLabel
			// 
			resources.ApplyResources(this.ScaleBarUnitsLabel, "ScaleBarUnitsLabel");
			this.ScaleBarUnitsLabel.RALVONOContextMenu = null;
			this.ScaleBarUnitsLabel.Name = "ScaleBarUnitsLabel";
			// 
			// ScaleBarUserDefLengthTextBox
			// 
			resources.ApplyResources(this.ScaleBarUserDefLengthTextBox, "ScaleBarUserDefLengthTextBox");
			this.ScaleBarUserDefLengthTextBox.AutoSubmit = true;
			this.ScaleBarUserDefLengthTextBox.BackColor = System.Drawing.Color.White;
			this.ScaleBarUserDefLengthTextBox.Border = true;
			this.ScaleBarUserDefLengthTextBox.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.ScaleBarUserDefLengthTextBox.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.ScaleBarUserDefLengthTextBox.ForeColor = System.Drawing.Color.Black;
			this.ScaleBarUserDefLengthTextBox.RALVONOContextMenu = null;
			this.ScaleBarUserDefLengthTextBox.Name = "ScaleBarUserDefLengthTextBox";
			this.ScaleBarUserDefLengthTextBox.SubmitInterval = 2000;
			this.ScaleBarUserDefLengthTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ScaleBarUserDefLengthTextBox_KeyPress);
			// 
			// ScaleBarEndStyleComboBox
			// 
			resources.ApplyResources(this.ScaleBarEndStyleComboBox, "ScaleBarEndStyleComboBox");
			this.ScaleBarEndStyleComboBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ScaleBarEndStyleComboBox.DataSource = null;
			this.ScaleBarEndStyleComboBox.ForeColor = System.Drawing.Color.White;
			this.ScaleBarEndStyleComboBox.ItemHeight = 13;
			this.ScaleBarEndStyleComboBox.RALVONOContextMenu = null;
			this.ScaleBarEndStyleComboBox.MaxDropDownItem = 6;
			this.ScaleBarEndStyleComboBox.Name = "ScaleBarEndStyleComboBox";
			this.ScaleBarEndStyleComboBox.ReadOnly = true;
			this.ScaleBarEndStyleComboBox.SelectedIndex = -1;
			this.ScaleBarEndStyleComboBox.SelectedIndexWithoutEvent = -1;
			this.ScaleBarEndStyleComboBox.SelectedItem = null;
			// 
			// ScaleBarShowCheckBox
			// 
			this.ScaleBarShowCheckBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			resources.ApplyResources(this.ScaleBarShowCheckBox, "ScaleBarShowCheckBox");
			this.ScaleBarShowCheckBox.ForeColor = System.Drawing.Color.Black;
			this.ScaleBarShowCheckBox.RALVONOContextMenu = null;
			this.ScaleBarShowCheckBox.Name = "ScaleBarShowCheckBox";
			this.ScaleBarShowCheckBox.UseVisualStyleBackColor = false;
			// 
			// LinePanel
			// 
			this.LinePanel.Animation = true;
			this.LinePanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.LinePanel.CaptionAsLink = false;
			this.LinePanel.CaptionLine = true;
			this.LinePanel.Controls.Add(this.ArrowLineLabelLabel);
			this.LinePanel.Controls.Add(this.ArrowLineLabelTextBox);
			this.LinePanel.Controls.Add(this.LineColourSelectLabel);
			this.LinePanel.Controls.Add(this.LineWidthNumericUpDown);
			this.LinePanel.Controls.Add(this.LineStyleComboBox);
			this.LinePanel.Controls.Add(this.LineShowCheckBox);
			this.LinePanel.CornerType = VelmeTro.GUI.RoundedCorner.TopLeft | VelmeTro.GUI.RoundedCorner.BottomRight;
			this.LinePanel.ExtendedHeight = 144;
			this.LinePanel.Floating = false;
			this.LinePanel.FloatingState = false;
			resources.ApplyResources(this.LinePanel, "LinePanel");
			this.LinePanel.HelpIcon = false;
			this.LinePanel.RALVONOContextMenu = null;
			this.LinePanel.MdiParent = null;
			this.LinePanel.Name = "LinePanel";
			this.LinePanel.Opacity = 0;
			this.LinePanel.Owner = null;
			this.LinePanel.PanelState = VelmeTro.GUI.ControlPanelState.Init;
			this.LinePanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Alrinor;
			this.LinePanel.ShowInTaskbar = false;
			this.LinePanel.Steps = 3;
			this.LinePanel.TopMost = false;
			this.LinePanel.UseBackColor = false;
			// 
			// ArrowLineLabelLabel
			// 
			resources.ApplyResources(this.ArrowLineLabelLabel, "ArrowLineLabelLabel");
			this.ArrowLineLabelLabel.RALVONOContextMenu = null;
			this.ArrowLineLabelLabel.Name = "ArrowLineLabelLabel";
			// 
			// ArrowLineLabelTextBox
			// 
			resources.ApplyResources(this.ArrowLineLabelTextBox, "ArrowLineLabelTextBox");
			this.ArrowLineLabelTextBox.AutoSubmit = true;
			this.ArrowLineLabelTextBox.BackColor = System.Drawing.Color.White;
			this.ArrowLineLabelTextBox.Border = true;
			this.ArrowLineLabelTextBox.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.ArrowLineLabelTextBox.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.ArrowLineLabelTextBox.ForeColor = System.Drawing.Color.Black;
			this.ArrowLineLabelTextBox.RALVONOContextMenu = null;
			this.ArrowLineLabelTextBox.Name = "ArrowLineLabelTextBox";
			this.ArrowLineLabelTextBox.SubmitInterval = 2000;
			// 
			// LineColourSelectLabel
			// 
			resources.ApplyResources(this.LineColourSelectLabel, "LineColourSelectLabel");
			this.LineColourSelectLabel.BackColor = System.Drawing.Color.Red;
			this.LineColourSelectLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.LineColourSelectLabel.RALVONOContextMenu = null;
			this.LineColourSelectLabel.Name = "LineColourSelectLabel";
			// 
			// LineWidthNumericUpDown
			// 
			resources.ApplyResources(this.LineWidthNumericUpDown, "LineWidthNumericUpDown");
			this.LineWidthNumericUpDown.DecimalPlaces = 0;
			this.LineWidthNumericUpDown.Hexadecimal = false;
			this.LineWidthNumericUpDown.Increment = new System.Decimal(new int[] {
            1,
            0,
            0,
            0});
			this.LineWidthNumericUpDown.InterceptArrowKeys = false;
			this.LineWidthNumericUpDown.RALVONOContextMenu = null;
			this.LineWidthNumericUpDown.Maximum = new System.Decimal(new int[] {
            100,
            0,
            0,
            0});
			this.LineWidthNumericUpDown.Minimum = new System.Decimal(new int[] {
            0,
            0,
            0,
            0});
			this.LineWidthNumericUpDown.Name = "LineWidthNumericUpDown";
			this.LineWidthNumericUpDown.ReadOnly = false;
			this.LineWidthNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.LineWidthNumericUpDown.ThousandsSeparator = false;
			this.LineWidthNumericUpDown.Value = new System.Decimal(new int[] {
            2,
            0,
            0,
            0});
			this.LineWidthNumericUpDown.ValueWithoutEvent = new System.Decimal(new int[] {
            2,
            0,
            0,
            0});
			// 
			// LineStyleComboBox
			// 
			resources.ApplyResources(this.LineStyleComboBox, "LineStyleComboBox");
			this.LineStyleComboBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.LineStyleComboBox.DataSource = null;
			this.LineStyleComboBox.ForeColor = System.Drawing.Color.White;
			this.LineStyleComboBox.ItemHeight = 13;
			this.LineStyleComboBox.RALVONOContextMenu = null;
			this.LineStyleComboBox.MaxDropDownItem = 6;
			this.LineStyleComboBox.Name = "LineStyleComboBox";
			this.LineStyleComboBox.ReadOnly = true;
			this.LineStyleComboBox.SelectedIndex = -1;
			this.LineStyleComboBox.SelectedIndexWithoutEvent = -1;
			this.LineStyleComboBox.SelectedItem = null;
			// 
			// LineShowCheckBox
			// 
			this.LineShowCheckBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			resources.ApplyResources(this.LineShowCheckBox, "LineShowCheckBox");
			this.LineShowCheckBox.ForeColor = System.Drawing.Color.Black;
			this.LineShowCheckBox.RALVONOContextMenu = null;
			this.LineShowCheckBox.Name = "LineShowCheckBox";
			this.LineShowCheckBox.UseVisualStyleBackColor = false;
			// 
			// FontPanel
			// 
			this.FontPanel.Animation = true;
			this.FontPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.FontPanel.CaptionAsLink = false;
			this.FontPanel.CaptionLine = true;
			this.FontPanel.Controls.Add(this.FontSelectButton);
			this.FontPanel.Controls.Add(this.FontTextColourSelectLabel);
			this.FontPanel.Controls.Add(this.FontBackColourSelectLabel);
			this.FontPanel.Controls.Add(this.FontTransparentCheckBox);
			this.FontPanel.Controls.Add(this.FontTextColourLabel);
			this.FontPanel.Controls.Add(this.FontBackColourLabel);
			this.FontPanel.CornerType = VelmeTro.GUI.RoundedCorner.TopLeft | VelmeTro.GUI.RoundedCorner.BottomRight;
			this.FontPanel.ExtendedHeight = 112;
			this.FontPanel.Floating = false;
			this.FontPanel.FloatingState = false;
			resources.ApplyResources(this.FontPanel, "FontPanel");
			this.FontPanel.HelpIcon = false;
			this.FontPanel.RALVONOContextMenu = null;
			this.FontPanel.MdiParent = null;
			this.FontPanel.Name = "FontPanel";
			this.FontPanel.Opacity = 0;
			this.FontPanel.Owner = null;
			this.FontPanel.PanelState = VelmeTro.GUI.ControlPanelState.Init;
			this.FontPanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Alrinor;
			this.FontPanel.ShowInTaskbar = false;
			this.FontPanel.Steps = 3;
			this.FontPanel.TopMost = false;
			this.FontPanel.UseBackColor = false;
			// 
			// FontSelectButton
			// 
			resources.ApplyResources(this.FontSelectButton, "FontSelectButton");
			this.FontSelectButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.FontSelectButton.CornerType = VelmeTro.GUI.RoundedCorner.TopLeft | VelmeTro.GUI.RoundedCorner.BottomRight;
			this.FontSelectButton.FixAlignment = true;
			this.FontSelectButton.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
			this.FontSelectButton.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.FontSelectButton.RALVONOContextMenu = null;
			this.FontSelectButton.Name = "FontSelectButton";
			this.FontSelectButton.SecondTextLine = "";
			this.FontSelectButton.UseVisualStyleBackColor = false;
			this.FontSelectButton.Valid = false;
			// 
			// FontTextColourSelectLabel
			// 
			resources.ApplyResources(this.FontTextColourSelectLabel, "FontTextColourSelectLabel");
			this.FontTextColourSelectLabel.BackColor = System.Drawing.Color.White;
			this.FontTextColourSelectLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.FontTextColourSelectLabel.RALVONOContextMenu = null;
			this.FontTextColourSelectLabel.Name = "FontTextColourSelectLabel";
			// 
			// FontBackColourSelectLabel
			// 
			resources.ApplyResources(this.FontBackColourSelectLabel, "FontBackColourSelectLabel");
			this.FontBackColourSelectLabel.BackColor = System.Drawing.Color.Black;
			this.FontBackColourSelectLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.FontBackColourSelectLabel.RALVONOContextMenu = null;
			this.FontBackColourSelectLabel.Name = "FontBackColourSelectLabel";
			// 
			// FontTransparentCheckBox
			// 
			this.FontTransparentCheckBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			resources.ApplyResources(this.FontTransparentCheckBox, "FontTransparentCheckBox");
			this.FontTransparentCheckBox.ForeColor = System.Drawing.Color.Black;
			this.FontTransparentCheckBox.RALVONOContextMenu = null;
			this.FontTransparentCheckBox.Name = "FontTransparentCheckBox";
			this.FontTransparentCheckBox.UseVisualStyleBackColor = false;
			// 
			// FontTextColourLabel
			// 
			resources.ApplyResources(this.FontTextColourLabel, "FontTextColourLabel");
			this.FontTextColourLabel.RALVONOContextMenu = null;
			this.FontTextColourLabel.Name = "FontTextColourLabel";
			// 
			// FontBackColourLabel
			// 
			resources.ApplyResources(this.FontBackColourLabel, "FontBackColourLabel");
			this.FontBackColourLabel.RALVONOContextMenu = null;
			this.FontBackColourLabel.Name = "FontBackColourLabel";
			// 
			// ActionsPanel
			// 
			this.ActionsPanel.Animation = true;
			this.ActionsPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ActionsPanel.CaptionAsLink = false;
			this.ActionsPanel.CaptionLine = true;
			this.ActionsPanel.Controls.Add(this.ActionsBurnButton);
			this.ActionsPanel.Controls.Add(this.ActionsClearButton);
			this.ActionsPanel.Controls.Add(this.ActionsHideCheckBox);
			this.ActionsPanel.CornerType = VelmeTro.GUI.RoundedCorner.TopLeft | VelmeTro.GUI.RoundedCorner.BottomRight;
			this.ActionsPanel.ExtendedHeight = 112;
			this.ActionsPanel.Floating = false;
			this.ActionsPanel.FloatingState = false;
			resources.ApplyResources(this.ActionsPanel, "ActionsPanel");
			this.ActionsPanel.HelpIcon = false;
			this.ActionsPanel.RALVONOContextMenu = null;
			this.ActionsPanel.MdiParent = null;
			this.ActionsPanel.Name = "ActionsPanel";
			this.ActionsPanel.Opacity = 0;
			this.ActionsPanel.Owner = null;
			this.ActionsPanel.PanelState = VelmeTro.GUI.ControlPanelState.Init;
			this.ActionsPanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Alrinor;
			this.ActionsPanel.ShowInTaskbar = false;
			this.ActionsPanel.Steps = 3;
			this.ActionsPanel.TopMost = false;
			this.ActionsPanel.UseBackColor = false;
			// 
			// ActionsBurnButton
			// 
			resources.ApplyResources(this.ActionsBurnButton, "ActionsBurnButton");
			this.ActionsBurnButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ActionsBurnButton.CornerType = VelmeTro.GUI.RoundedCorner.TopLeft | VelmeTro.GUI.RoundedCorner.BottomRight;
			this.ActionsBurnButton.FixAlignment = true;
			this.ActionsBurnButton.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
			this.ActionsBurnButton.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.ActionsBurnButton.RALVONOContextMenu = null;
			this.ActionsBurnButton.Name = "ActionsBurnButton";
			this.ActionsBurnButton.SecondTextLine = "";
			this.ActionsBurnButton.UseVisualStyleBackColor = false;
			this.ActionsBurnButton.Valid = false;
			// 
			// ActionsClearButton
			// 
			resources.ApplyResources(this.ActionsClearButton, "ActionsClearButton");
			this.ActionsClearButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ActionsClearButton.CornerType = VelmeTro.GUI.RoundedCorner.TopLeft | VelmeTro.GUI.RoundedCorner.BottomRight;
			this.ActionsClearButton.FixAlignment = true;
			this.ActionsClearButton.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
			this.ActionsClearButton.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.ActionsClearButton.RALVONOContextMenu = null;
			this.ActionsClearButton.Name = "ActionsClearButton";
			this.ActionsClearButton.SecondTextLine = "";
			this.ActionsClearButton.UseVisualStyleBackColor = false;
			this.ActionsClearButton.Valid = false;
			// 
			// ActionsHideCheckBox
			// 
			this.ActionsHideCheckBox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			resources.ApplyResources(this.ActionsHideCheckBox, "ActionsHideCheckBox");
			this.ActionsHideCheckBox.ForeColor = System.Drawing.Color.Black;
			this.ActionsHideCheckBox.RALVONOContextMenu = null;
			this.ActionsHideCheckBox.Name = "ActionsHideCheckBox";
			this.ActionsHideCheckBox.UseVisualStyleBackColor = false;
			// 
			// AnnotationViewCtrl
			// 
			this.Controls.Add(this.ActionsPanel);
			this.Controls.Add(this.FontPanel);
			this.Controls.Add(this.LinePanel);
			this.Controls.Add(this.ScaleBarPanel);
			this.Controls.Add(this.InformationPanel);
			this.Controls.Add(this.CalibrationPanel);
			this.Name = "AnnotationViewCtrl";
			resources.ApplyResources(this, "$this");
			this.CalibrationPanel.ResumeLayout(false);
			this.CalibrationPanel.PerformLayout();
			this.InformationPanel.ResumeLayout(false);
			this.InformationPanel.PerformLayout();
			this.ScaleBarPanel.ResumeLayout(false);
			this.ScaleBarPanel.PerformLayout();
			this.LinePanel.ResumeLayout(false);
			this.LinePanel.PerformLayout();
			this.FontPanel.ResumeLayout(false);
			this.FontPanel.PerformLayout();
			this.ActionsPanel.ResumeLayout(false);
			this.ActionsPanel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
        #region Event Handler
        /// <summary>
        /// Allow only digits, the current decimal separator and backspace
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void ScaleBarUserDefLengthTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
            // The separator is read from the current culture on every keystroke. Under a comma
            // culture such as de-DE the separator is ",", so a typed "." is rejected.
            string decPoint = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            // A key passes if it is numeric, equals the separator, or is character 8 (backspace),
            // which is kept so the user can delete.
            if (!(Char.IsNumber(e.KeyChar)) && (e.KeyChar.ToString(System.Globalization.CultureInfo.InvariantCulture) != decPoint) && (e.KeyChar != (char)8))
            {
                // Marking the key handled stops the character from reaching the text box.
                e.Handled = true;
            }
		}
		#endregion
    }
}
