/*
 * Runs the calibration panel and the scale-bar panel for the live image viewer. Stored
 * calibrations are kept in two collections, one for Manual and one for Calculated mode. Each
 * collection is written to an XML file in the common application-data folder whenever it changes,
 * and is read back when the hardware is set up. Combo-box handlers push the chosen calibration
 * into CalibrationModel. Camera, model and viewer events keep the overlay's pixel and physical
 * lengths and the image-size text in step with that model. Many settings are saved as user
 * preferences under "SetupView". Activate must run before the scale bar exists, and Destroy saves
 * the collections and unsubscribes from the GUI manager.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using System.Globalization;
using System.Resources;
using System.Diagnostics;

using VelmeTro.GUI;
using VelmeTro.Framework;
using VelmeTro.Framework.DisplayEngine;
using VelmeTro.Framework.LiveImageViewer;
using VelmeTro.Framework.Diagnostics;

namespace VelmeTro.Framework
{
	/// <summary>
	/// User control whose two panels, CalibrationPanel and ScaleBarPanel, are exposed to the host.
	/// The control itself only carries the designer layout.
	/// </summary>
	public class CalibrationControl : UserControl
	{
		#region Zoom Calibration

		/// <summary>
		/// Holds the camera settings that were in force before a new calibration started. The
		/// fields are static, so the state is shared by every CalibrationControl.
		/// PrepareCameraForNewCalibration must run before ResetCameraToPreviousState, or the reset
		/// writes back default values.
		/// </summary>
		class CameraStateBeforeCalibration
		{
			/// <summary>
			/// Capture format saved by PrepareCameraForNewCalibration and restored by
			/// ResetCameraToPreviousState.
			/// </summary>
			static int captureFormat;
			static int bitDepth;
			static bool colour;

			/// <summary>
			/// Saves capture format, bit depth and colour, then picks the first capture format that
			/// matches the current live format. If nothing matches, the saved capture format is
			/// kept.
			/// </summary>
			public static void PrepareCameraForNewCalibration(CameraHWModel camera)
			{
				// When starting a new calibration, set the camera to use the same
				// capture format as the current live format. Save the current camera
				// state, so that it can be reset afterwards.
				captureFormat = camera.CapturedFormat;
				// Bit depth and colour are not changed here, but they are saved so the reset can
				// restore them after the camera is reconfigured.
				bitDepth = camera.PixelBitDepthByIndex;
				colour = camera.ColourPixels;

				int liveFormat = camera.LiveFormat;
				// The match is made on the description text, because live and capture formats are
				// different lists with their own IDs.
				string liveDesc = camera.LiveFormatOptions[liveFormat].Description;
				List<ImageFormatInfo> captureFormats = camera.CapturedFormatOptions;
				// Fallback when no description matches: the capture format stays as it was.
				int format = captureFormat;
				// With all format options shown, the live description is expected to appear in
				// full at the start of a capture description.
				if (camera.ShowAllFormatOptions)
				{
					foreach (ImageFormatInfo cf in captureFormats)
					{
						// Only the first matching entry is used; later matches are ignored.
						if (cf.Description.StartsWith(liveDesc))
						{
							format = cf.ID;
							break;
						}
					}
				}
				else if (char.IsDigit(liveDesc[0]))
				{
					// A description that starts with a digit is matched on its first three
					// characters, e.g. "640 x 480" gives "640". A description shorter than three
					// characters makes Substring throw.
					string key = liveDesc.Substring(0, 3);
					foreach (ImageFormatInfo cf in captureFormats)
					{
						if (cf.Description.StartsWith(key))
						{
							format = cf.ID;
							break;
						}
					}
				}
				else
				{
					// Otherwise the last five characters are searched anywhere in the capture
					// descriptions. An empty description already fails at liveDesc[0], and one
					// shorter than five fails here.
					string key = liveDesc.Substring(liveDesc.Length - 5);
					foreach (ImageFormatInfo cf in captureFormats)
					{
						if (cf.Description.Contains(key))
						{
							format = cf.ID;
							break;
						}
					}
				}

				// Setting the capture format can raise CaptureFormatChanged, which is why
				// newConfiguration_Click unhooks that handler first.
				camera.CapturedFormat = format;
			}

			/// <summary>
			/// Writes back the three values saved by the last PrepareCameraForNewCalibration call.
			/// </summary>
			public static void ResetCameraToPreviousState(CameraHWModel camera)
			{
				camera.CapturedFormat = captureFormat;
				camera.PixelBitDepthByIndex = bitDepth;
				camera.ColourPixels = colour;
			}
		}
		#endregion

		/// <summary>
		/// Margin in viewer pixels that ChangePixelLengthOfScaleBar and scaleBar_BoundingBoxChanged
		/// keep between the scale bar and the left and right edges of the viewer.
		/// </summary>
		const int minBounds = 30;
		/// <summary>
		/// Set by KeyDown when Backspace is pressed, so that the very next KeyPress is let through
		/// the digit filter.
		/// </summary>
		bool allowedKey = false;
		/// <summary>
		/// The overlay shown on the live image. It is created once by CreateScaleBar, and most
		/// scale-bar handlers read it without a null check.
		/// </summary>
		GDIScaleBar scaleBar;
		/// <summary>
		/// Red setup bar that exists only while a new configuration is being defined. Being
		/// non-null is what marks that mode for the units, text and live-format handlers.
		/// </summary>
		GDIScaleBar newConfigurationScaleBar;
		ResourceManager theResourceManager;
		#region Designer Control Definitions
		private VelmeTro.GUI.RALVONOControlPanel calibrationOptionsPanel;
		private VelmeTro.GUI.RALVONOLabel ralvonoLabel12;
		private VelmeTro.GUI.RALVONOButton deleteConfiguration;
		private VelmeTro.GUI.RALVONOButton saveConfiguration;
		private VelmeTro.GUI.RALVONOComboBox units;
		private VelmeTro.GUI.RALVONOTextBox physicalSixeTextbox;
		private VelmeTro.GUI.RALVONOLabel pixelEqualsLabel;
		private VelmeTro.GUI.RALVONOButton newConfiguration;
		private VelmeTro.GUI.RALVONOComboBox calibrationConfigurations;
		private VelmeTro.GUI.RALVONOLabel ralvonoLabel10;
		private VelmeTro.GUI.RALVONOComboBox calibrationType;
		private VelmeTro.GUI.RALVONONumericUpDown scaleBarThickness;
		private VelmeTro.GUI.RALVONOLabel ralvonoLabel9;
		private VelmeTro.GUI.RALVONONumericUpDown physicalLength;
		private VelmeTro.GUI.RALVONOLabel physicalSizeLabel;
		private VelmeTro.GUI.RALVONOComboBox endStyle;
		private VelmeTro.GUI.RALVONONumericUpDown pixelLength;
		private VelmeTro.GUI.RALVONOLabel ralvonoLabel7;
		private VelmeTro.GUI.RALVONOCheckBox showScaleBar;
		#endregion
		private readonly IFrameworkServices theFramework;
		private readonly CalibrationModel calibrationModel;
		private StoredCalibrationCollection manualCalibrations;
		private StoredCalibrationCollection calculatedCalibrations;
		private RALVONOControlPanel scaleBarPanel;
		private RALVONOPanel scaleBarColourPicker;
		private readonly CameraHWModel theCamera;
		/// <summary>
		/// Guards the viewer-state subscription so that repeated Activate calls add the handler
		/// only once.
		/// </summary>
		private bool imageViewerStateChangedSubscribedTo;
		private RALVONOLabel ralvonoLabel1;
		/// <summary>
		/// True while the LiveChanged, LiveFormatChanged and LiveCalibrationChanged handlers are
		/// attached. SetupForConnectedHardware uses it to add or remove them only once when
		/// Calculated support changes.
		/// </summary>
		private bool calibrationChangeEventsSubscribedTo = false;
		/// <summary>
		/// When true, a calibration change keeps the bar's physical length and recomputes its pixel
		/// width. When false, the pixel width from pixelLength is kept instead.
		/// </summary>
		private bool resizeLine = false;

		/// <summary>
		/// Builds the controls and creates empty collections, which LoadSavedInfo later replaces
		/// from disk. It also subscribes the events that do not depend on the hardware.
		/// </summary>
		public CalibrationControl(IFrameworkServices framework, CalibrationModel calibration, CameraHWModel camera, ResourceManager resource)
		{
			theFramework = framework;
			theResourceManager = resource;
			calibrationModel = calibration;
			theCamera = camera;

			// InitializeComponent must run first, because InitializeCombobox and
			// SetPhysicalLengthFormatAndIncrement use the controls it creates.
			InitializeComponent();
			// Replaces the designer's fixed end-style items with resource strings.
			InitializeCombobox();
			// Sets decimals and increment for the initial physical length of 0.
			SetPhysicalLengthFormatAndIncrement();

			// Each collection change writes its XML file through the CollectionChanged handlers
			// below.
			manualCalibrations = new StoredCalibrationCollection();
			calculatedCalibrations = new StoredCalibrationCollection();

			// Event Subscription
			manualCalibrations.CollectionChanged += new EventHandler(manualCalibrations_CollectionChanged);
			calculatedCalibrations.CollectionChanged += new EventHandler(calculatedCalibrations_CollectionChanged);
			theCamera.ActiveCameraChanged += new EventHandler(theCamera_ActiveCameraChanged);
			units.SelectedIndexChanged += new EventHandler(units_SelectedIndexChanged);
			// ActiveWorkflowItemChanged is only subscribed once this fires, in
			// GUIManager_ApplicationStarted.
			theFramework.GUIManager.ApplicationStarted += GUIManager_ApplicationStarted;
		}

		public RALVONOControlPanel CalibrationPanel
		{
			get { return calibrationOptionsPanel; }
		}

		public RALVONOControlPanel ScaleBarPanel
		{
			get { return scaleBarPanel; }
		}

		/// <summary>
		/// Must be called once the image viewer exists. SetupForConnectedHardware creates the scale
		/// bar from the viewer's width and live settings.
		/// </summary>
		public void Activate()
		{
			if (!imageViewerStateChangedSubscribedTo)
			{
				theFramework.GUIManager.ImageViewer.ImageViewerStateChanged += new ImageViewerStateChangedEventHandler(ImageViewer_ImageViewerStateChanged);
				imageViewerStateChangedSubscribedTo = true;
			}

			// Rebuilds the unit and type lists and reloads the saved calibrations and preferences
			// on each call.
			SetupForConnectedHardware();
		}

		/// <summary>
		/// Writes both collections to disk and detaches the GUI-manager handlers. The camera, model
		/// and collection handlers stay attached.
		/// </summary>
		public void Destroy()
		{
			SaveManualCalibrations();
			SaveCalculatedCalibrations();
			// Removing the handler is harmless even if ApplicationStarted never fired and it was
			// never added.
			theFramework.GUIManager.ActiveWorkflowItemChanged -= GUIManager_ActiveWorkflowItemChanged;
			theFramework.GUIManager.ApplicationStarted -= GUIManager_ApplicationStarted;
		}

		/// <summary>
		/// Writes the Calculated collection to "Calculated Calibrations.xml". An empty collection
		/// leaves no file, so the next load keeps an empty collection.
		/// </summary>
		void SaveCalculatedCalibrations()
		{
			XmlSerializer xs = new XmlSerializer(typeof(StoredCalibrationCollection));
			Stream stream;
			string fileName = theFramework.CommonAppDataPath + "\\Calculated Calibrations.xml";
			// File.OpenWrite does not truncate an existing file, so the old file is deleted first
			// to keep a shorter document from leaving stale bytes behind.
			if (File.Exists(fileName))
			{
				File.Delete(fileName);
			}
			if (calculatedCalibrations.Count > 0)
			{
				using (FileStream writer = File.OpenWrite(fileName))
				{
					stream = writer;
					xs.Serialize(stream, calculatedCalibrations);
				}
			}		
		}

		/// <summary>
		/// Same as SaveCalculatedCalibrations, but for the Manual collection and "Manual
		/// Calibrations.xml".
		/// </summary>
		void SaveManualCalibrations()
		{
			XmlSerializer xs = new XmlSerializer(typeof(StoredCalibrationCollection));
			Stream stream;
			string fileName = theFramework.CommonAppDataPath + "\\Manual Calibrations.xml";
			if (File.Exists(fileName))
			{
				File.Delete(fileName);
			}
			if (manualCalibrations.Count > 0)
			{
				using (FileStream writer = File.OpenWrite(fileName))
				{
					stream = writer;
					xs.Serialize(stream, manualCalibrations);
				}
			}
		}

		/// <summary>
		/// Only forwards to the base class; subscribed events are not detached here.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer-style layout: creates every control and applies localized resources. It wires
		/// each control event to its handler, so those handlers can fire as soon as values are set
		/// later on.
		/// </summary>
		void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalibrationControl));
			this.calibrationOptionsPanel = new VelmeTro.GUI.RALVONOControlPanel();
			this.saveConfiguration = new VelmeTro.GUI.RALVONOButton();
			this.ralvonoLabel12 = new VelmeTro.GUI.RALVONOLabel();
			this.deleteConfiguration = new VelmeTro.GUI.RALVONOButton();
			this.units = new VelmeTro.GUI.RALVONOComboBox();
			this.physicalSixeTextbox = new VelmeTro.GUI.RALVONOTextBox();
			this.pixelEqualsLabel = new VelmeTro.GUI.RALVONOLabel();
			this.newConfiguration = new VelmeTro.GUI.RALVONOButton();
			this.calibrationConfigurations = new VelmeTro.GUI.RALVONOComboBox();
			this.ralvonoLabel10 = new VelmeTro.GUI.RALVONOLabel();
			this.calibrationType = new VelmeTro.GUI.RALVONOComboBox();
			this.scaleBarThickness = new VelmeTro.GUI.RALVONONumericUpDown();
			this.ralvonoLabel9 = new VelmeTro.GUI.RALVONOLabel();
			this.physicalLength = new VelmeTro.GUI.RALVONONumericUpDown();
			this.physicalSizeLabel = new VelmeTro.GUI.RALVONOLabel();
			this.endStyle = new VelmeTro.GUI.RALVONOComboBox();
			this.pixelLength = new VelmeTro.GUI.RALVONONumericUpDown();
			this.ralvonoLabel7 = new VelmeTro.GUI.RALVONOLabel();
			this.showScaleBar = new VelmeTro.GUI.RALVONOCheckBox();
			this.scaleBarPanel = new VelmeTro.GUI.RALVONOControlPanel();
			this.scaleBarColourPicker = new VelmeTro.GUI.RALVONOPanel();
			this.ralvonoLabel1 = new VelmeTro.GUI.RALVONOLabel();
			this.calibrationOptionsPanel.SuspendLayout();
			this.scaleBarPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// calibrationOptionsPanel
			// 
			resources.ApplyResources(this.calibrationOptionsPanel, "calibrationOptionsPanel");
			this.calibrationOptionsPanel.Animation = true;
			this.calibrationOptionsPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.calibrationOptionsPanel.CaptionAsLink = false;
			this.calibrationOptionsPanel.CaptionLine = true;
			this.calibrationOptionsPanel.Controls.Add(this.saveConfiguration);
			this.calibrationOptionsPanel.Controls.Add(this.ralvonoLabel12);
			this.calibrationOptionsPanel.Controls.Add(this.deleteConfiguration);
			this.calibrationOptionsPanel.Controls.Add(this.units);
			this.calibrationOptionsPanel.Controls.Add(this.physicalSixeTextbox);
			this.calibrationOptionsPanel.Controls.Add(this.pixelEqualsLabel);
			this.calibrationOptionsPanel.Controls.Add(this.newConfiguration);
			this.calibrationOptionsPanel.Controls.Add(this.calibrationConfigurations);
			this.calibrationOptionsPanel.Controls.Add(this.ralvonoLabel10);
			this.calibrationOptionsPanel.Controls.Add(this.calibrationType);
			this.calibrationOptionsPanel.CornerType = VelmeTro.GUI.RoundedCorner.Top;
			this.calibrationOptionsPanel.ExtendedHeight = 192;
			this.calibrationOptionsPanel.Floating = true;
			this.calibrationOptionsPanel.FloatingState = false;
			this.calibrationOptionsPanel.HelpIcon = false;
			this.calibrationOptionsPanel.RALVONOContextMenu = null;
			this.calibrationOptionsPanel.MdiParent = null;
			this.calibrationOptionsPanel.Name = "calibrationOptionsPanel";
			this.calibrationOptionsPanel.Opacity = 0;
			this.calibrationOptionsPanel.Owner = null;
			this.calibrationOptionsPanel.PanelState = VelmeTro.GUI.ControlPanelState.Maximized;
			this.calibrationOptionsPanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.RALVONOControlStyle;
			this.calibrationOptionsPanel.ShowInTaskbar = false;
			this.calibrationOptionsPanel.Steps = 3;
			this.calibrationOptionsPanel.TopMost = true;
			// 
			// saveConfiguration
			// 
			resources.ApplyResources(this.saveConfiguration, "saveConfiguration");
			this.saveConfiguration.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.saveConfiguration.CornerType = VelmeTro.GUI.RoundedCorner.Top;
			this.saveConfiguration.FixAlignment = true;
			this.saveConfiguration.FixButtonSize = VelmeTro.GUI.ButtonSize.Standard;
			this.saveConfiguration.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.saveConfiguration.RALVONOContextMenu = null;
			this.saveConfiguration.Name = "saveConfiguration";
			this.saveConfiguration.SecondTextLine = "";
			this.saveConfiguration.Valid = false;
			this.saveConfiguration.Click += new System.EventHandler(this.saveConfiguration_Click);
			// 
			// ralvonoLabel12
			// 
			resources.ApplyResources(this.ralvonoLabel12, "ralvonoLabel12");
			this.ralvonoLabel12.RALVONOContextMenu = null;
			this.ralvonoLabel12.Name = "ralvonoLabel12";
			// 
			// deleteConfiguration
			// 
			resources.ApplyResources(this.deleteConfiguration, "deleteConfiguration");
			this.deleteConfiguration.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.deleteConfiguration.CornerType = VelmeTro.GUI.RoundedCorner.Top;
			this.deleteConfiguration.FixAlignment = true;
			this.deleteConfiguration.FixButtonSize = VelmeTro.GUI.ButtonSize.Standard;
			this.deleteConfiguration.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.deleteConfiguration.RALVONOContextMenu = null;
			this.deleteConfiguration.Name = "deleteConfiguration";
			this.deleteConfiguration.SecondTextLine = "";
			this.deleteConfiguration.Valid = false;
			this.deleteConfiguration.Click += new System.EventHandler(this.deleteConfiguration_Click);
			// 
			// units
			// 
			resources.ApplyResources(this.units, "units");
			this.units.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.units.DataSource = null;
			this.units.Cursor = System.Windows.Forms.Cursors.Default;
			this.units.ForeColor = System.Drawing.Color.White;
			this.units.ItemHeight = 13;
			this.units.RALVONOContextMenu = null;
			this.units.MaxDropDownItem = 7;
			this.units.Name = "units";
			this.units.ReadOnly = true;
			this.units.SelectedIndex = -1;
			this.units.SelectedIndexWithoutEvent = -1;
			this.units.SelectedItem = null;
			// 
			// physicalSixeTextbox
			// 
			resources.ApplyResources(this.physicalSixeTextbox, "physicalSixeTextbox");
			this.physicalSixeTextbox.AutoSubmit = true;
			this.physicalSixeTextbox.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(223)), ((System.Byte)(218)));
			this.physicalSixeTextbox.Border = true;
			this.physicalSixeTextbox.BorderColorBottom = System.Drawing.Color.FromArgb(((System.Byte)(127)), ((System.Byte)(128)), ((System.Byte)(128)));
			this.physicalSixeTextbox.BorderColorTop = System.Drawing.Color.FromArgb(((System.Byte)(35)), ((System.Byte)(39)), ((System.Byte)(46)));
			this.physicalSixeTextbox.ForeColor = System.Drawing.Color.Black;
			this.physicalSixeTextbox.RALVONOContextMenu = null;
			this.physicalSixeTextbox.Name = "physicalSixeTextbox";
			this.physicalSixeTextbox.ReadOnly = true;
			this.physicalSixeTextbox.SubmitInterval = 2000;
            this.physicalSixeTextbox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.physicalSixeTextbox_KeyDown);
            this.physicalSixeTextbox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.physicalSixeTextbox_KeyPress);
			this.physicalSixeTextbox.TextChanged += new System.EventHandler(this.physicalSixeTextbox_TextChanged);
			// 
			// pixelEqualsLabel
			// 
			resources.ApplyResources(this.pixelEqualsLabel, "pixelEqualsLabel");
			this.pixelEqualsLabel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.pixelEqualsLabel.RALVONOContextMenu = null;
			this.pixelEqualsLabel.Name = "pixelEqualsLabel";
			// 
			// newConfiguration
			// 
			resources.ApplyResources(this.newConfiguration, "newConfiguration");
			this.newConfiguration.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.newConfiguration.CornerType = VelmeTro.GUI.RoundedCorner.Top;
			this.newConfiguration.FixAlignment = true;
			this.newConfiguration.FixButtonSize = VelmeTro.GUI.ButtonSize.Standard;
			this.newConfiguration.ForeColor = System.Drawing.Color.FromArgb(255, 255, 255);
			this.newConfiguration.RALVONOContextMenu = null;
			this.newConfiguration.Name = "newConfiguration";
			this.newConfiguration.SecondTextLine = "";
			this.newConfiguration.Valid = false;
			this.newConfiguration.Click += new System.EventHandler(this.newConfiguration_Click);
			// 
			// calibrationConfigurations
			// 
			resources.ApplyResources(this.calibrationConfigurations, "calibrationConfigurations");
			this.calibrationConfigurations.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.calibrationConfigurations.DataSource = null;
			this.calibrationConfigurations.Cursor = System.Windows.Forms.Cursors.Default;
			this.calibrationConfigurations.ForeColor = System.Drawing.Color.White;
			this.calibrationConfigurations.ItemHeight = 13;
			this.calibrationConfigurations.RALVONOContextMenu = null;
			this.calibrationConfigurations.MaxDropDownItem = 8;
			this.calibrationConfigurations.Name = "calibrationConfigurations";
			this.calibrationConfigurations.ReadOnly = true;
			this.calibrationConfigurations.SelectedIndex = -1;
			this.calibrationConfigurations.SelectedIndexWithoutEvent = -1;
			this.calibrationConfigurations.SelectedItem = null;
			this.calibrationConfigurations.EnabledChanged += new System.EventHandler(this.calibrationConfigurations_EnabledChanged);
			this.calibrationConfigurations.SelectedIndexChanged += new System.EventHandler(this.calibrationConfigurations_SelectedIndexChanged);
			// 
			// ralvonoLabel10
			// 
			resources.ApplyResources(this.ralvonoLabel10, "ralvonoLabel10");
			this.ralvonoLabel10.RALVONOContextMenu = null;
			this.ralvonoLabel10.Name = "ralvonoLabel10";
			// 
			// calibrationType
			// 
			resources.ApplyResources(this.calibrationType, "calibrationType");
			this.calibrationType.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.calibrationType.DataSource = null;
			this.calibrationType.Cursor = System.Windows.Forms.Cursors.Default;
			this.calibrationType.ForeColor = System.Drawing.Color.White;
			this.calibrationType.ItemHeight = 13;
			this.calibrationType.RALVONOContextMenu = null;
			this.calibrationType.MaxDropDownItem = 6;
			this.calibrationType.Name = "calibrationType";
			this.calibrationType.ReadOnly = true;
			this.calibrationType.SelectedIndex = -1;
			this.calibrationType.SelectedIndexWithoutEvent = -1;
			this.calibrationType.SelectedItem = null;
			this.calibrationType.SelectedIndexChanged += new System.EventHandler(this.calibrationType_SelectedIndexChanged);
			// 
			// scaleBarThickness
			// 
			resources.ApplyResources(this.scaleBarThickness, "scaleBarThickness");
			this.scaleBarThickness.DecimalPlaces = 0;
			this.scaleBarThickness.Hexadecimal = false;
			this.scaleBarThickness.Increment = new decimal(new System.Int32[] {
            1,
            0,
            0,
            0});
			this.scaleBarThickness.InterceptArrowKeys = false;
			this.scaleBarThickness.RALVONOContextMenu = null;
			this.scaleBarThickness.Maximum = new decimal(new System.Int32[] {
            20,
            0,
            0,
            0});
			this.scaleBarThickness.Minimum = new decimal(new System.Int32[] {
            1,
            0,
            0,
            0});
			this.scaleBarThickness.Name = "scaleBarThickness";
			this.scaleBarThickness.ReadOnly = false;
			this.scaleBarThickness.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.scaleBarThickness.ThousandsSeparator = false;
			this.scaleBarThickness.Value = new decimal(new System.Int32[] {
            1,
            0,
            0,
            0});
			this.scaleBarThickness.ValueWithoutEvent = new decimal(new System.Int32[] {
            1,
            0,
            0,
            0});
			this.scaleBarThickness.ValueChanged += new System.EventHandler(this.scaleBarThickness_ValueChanged);
			// 
			// ralvonoLabel9
			// 
			resources.ApplyResources(this.ralvonoLabel9, "ralvonoLabel9");
			this.ralvonoLabel9.RALVONOContextMenu = null;
			this.ralvonoLabel9.Name = "ralvonoLabel9";
			// 
			// physicalLength
			// 
			resources.ApplyResources(this.physicalLength, "physicalLength");
			this.physicalLength.DecimalPlaces = 3;
			this.physicalLength.Hexadecimal = false;
			this.physicalLength.Increment = new decimal(new System.Int32[] {
            1,
            0,
            0,
            131072});
			this.physicalLength.InterceptArrowKeys = false;
			this.physicalLength.RALVONOContextMenu = null;
			this.physicalLength.Maximum = new decimal(new System.Int32[] {
            10000000,
            0,
            0,
            0});
			this.physicalLength.Minimum = new decimal(new System.Int32[] {
            0,
            0,
            0,
            0});
			this.physicalLength.Name = "physicalLength";
			this.physicalLength.ReadOnly = false;
			this.physicalLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.physicalLength.ThousandsSeparator = false;
			this.physicalLength.Value = new decimal(new System.Int32[] {
            0,
            0,
            0,
            0});
			this.physicalLength.ValueWithoutEvent = new decimal(new System.Int32[] {
            0,
            0,
            0,
            0});
			this.physicalLength.ValueChanged += new System.EventHandler(this.physicalLength_ValueChanged);
			// 
			// physicalSizeLabel
			// 
			resources.ApplyResources(this.physicalSizeLabel, "physicalSizeLabel");
			this.physicalSizeLabel.RALVONOContextMenu = null;
			this.physicalSizeLabel.Name = "physicalSizeLabel";
			// 
			// endStyle
			// 
			resources.ApplyResources(this.endStyle, "endStyle");
			this.endStyle.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.endStyle.DataSource = null;
			this.endStyle.Cursor = System.Windows.Forms.Cursors.Default;
			this.endStyle.ForeColor = System.Drawing.Color.White;
			this.endStyle.ItemHeight = 13;
			this.endStyle.Items.AddRange(new object[] {
            "No end",
            "Small end",
            "Medium end",
            "Large end"});
			this.endStyle.RALVONOContextMenu = null;
			this.endStyle.MaxDropDownItem = 4;
			this.endStyle.Name = "endStyle";
			this.endStyle.ReadOnly = true;
			this.endStyle.SelectedIndex = -1;
			this.endStyle.SelectedIndexWithoutEvent = -1;
			this.endStyle.SelectedItem = null;
			this.endStyle.SelectedIndexChanged += new System.EventHandler(this.endStyle_SelectedIndexChanged);
			// 
			// pixelLength
			// 
			resources.ApplyResources(this.pixelLength, "pixelLength");
			this.pixelLength.DecimalPlaces = 0;
			this.pixelLength.Hexadecimal = false;
			this.pixelLength.Increment = new decimal(new System.Int32[] {
            1,
            0,
            0,
            0});
			this.pixelLength.InterceptArrowKeys = false;
			this.pixelLength.RALVONOContextMenu = null;
			this.pixelLength.Maximum = new decimal(new System.Int32[] {
            10000000,
            0,
            0,
            0});
			this.pixelLength.Minimum = new decimal(new System.Int32[] {
            1,
            0,
            0,
            0});
			this.pixelLength.Name = "pixelLength";
			this.pixelLength.ReadOnly = false;
			this.pixelLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			this.pixelLength.ThousandsSeparator = false;
			this.pixelLength.Value = new decimal(new System.Int32[] {
            50,
            0,
            0,
            0});
			this.pixelLength.ValueWithoutEvent = new decimal(new System.Int32[] {
            50,
            0,
            0,
            0});
			this.pixelLength.ValueChanged += new System.EventHandler(this.pixelLength_ValueChanged);
			// 
			// ralvonoLabel7
			// 
			resources.ApplyResources(this.ralvonoLabel7, "ralvonoLabel7");
			this.ralvonoLabel7.RALVONOContextMenu = null;
			this.ralvonoLabel7.Name = "ralvonoLabel7";
			// 
			// showScaleBar
			// 
			resources.ApplyResources(this.showScaleBar, "showScaleBar");
			this.showScaleBar.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.showScaleBar.ForeColor = System.Drawing.Color.Black;
			this.showScaleBar.RALVONOContextMenu = null;
			this.showScaleBar.Name = "showScaleBar";
			this.showScaleBar.EnabledChanged += new System.EventHandler(this.showScaleBar_EnabledChanged);
			this.showScaleBar.CheckedChanged += new System.EventHandler(this.ShowMicronMarker);
			// 
			// scaleBarPanel
			// 
			resources.ApplyResources(this.scaleBarPanel, "scaleBarPanel");
			this.scaleBarPanel.Animation = true;
			this.scaleBarPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.scaleBarPanel.CaptionAsLink = false;
			this.scaleBarPanel.CaptionLine = true;
			this.scaleBarPanel.Controls.Add(this.scaleBarColourPicker);
			this.scaleBarPanel.Controls.Add(this.ralvonoLabel1);
			this.scaleBarPanel.Controls.Add(this.ralvonoLabel7);
			this.scaleBarPanel.Controls.Add(this.showScaleBar);
			this.scaleBarPanel.Controls.Add(this.pixelLength);
			this.scaleBarPanel.Controls.Add(this.endStyle);
			this.scaleBarPanel.Controls.Add(this.physicalLength);
			this.scaleBarPanel.Controls.Add(this.ralvonoLabel9);
			this.scaleBarPanel.Controls.Add(this.physicalSizeLabel);
			this.scaleBarPanel.Controls.Add(this.scaleBarThickness);
			this.scaleBarPanel.CornerType = VelmeTro.GUI.RoundedCorner.Top;
			this.scaleBarPanel.ExtendedHeight = 155;
			this.scaleBarPanel.Floating = false;
			this.scaleBarPanel.FloatingState = false;
			this.scaleBarPanel.HelpIcon = false;
			this.scaleBarPanel.RALVONOContextMenu = null;
			this.scaleBarPanel.MdiParent = null;
			this.scaleBarPanel.Name = "scaleBarPanel";
			this.scaleBarPanel.Opacity = 0;
			this.scaleBarPanel.Owner = null;
			this.scaleBarPanel.PanelState = VelmeTro.GUI.ControlPanelState.Maximized;
			this.scaleBarPanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.RALVONOControlStyle;
			this.scaleBarPanel.ShowInTaskbar = false;
			this.scaleBarPanel.Steps = 3;
			this.scaleBarPanel.TopMost = false;
			// 
			// scaleBarColourPicker
			// 
			resources.ApplyResources(this.scaleBarColourPicker, "scaleBarColourPicker");
			this.scaleBarColourPicker.ControlAlignment = VelmeTro.Drawing.EnumControlAlignment.CenterCenter;
			this.scaleBarColourPicker.BackColor = System.Drawing.Color.Yellow;
			this.scaleBarColourPicker.CornerStyle = VelmeTro.GUI.RALVONOPanel.CornerStyles.RectangularCorners;
			this.scaleBarColourPicker.RALVONOContextMenu = null;
			this.scaleBarColourPicker.Name = "scaleBarColourPicker";
			this.scaleBarColourPicker.XYOffset = new System.Drawing.Point(0, 0);
			this.scaleBarColourPicker.Click += new System.EventHandler(this.scaleBarColourPicker_Click);
			// 
			// ralvonoLabel1
			// 
			resources.ApplyResources(this.ralvonoLabel1, "ralvonoLabel1");
			this.ralvonoLabel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
			this.ralvonoLabel1.RALVONOContextMenu = null;
			this.ralvonoLabel1.Name = "ralvonoLabel1";
			// 
			// CalibrationControl
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.scaleBarPanel);
			this.Controls.Add(this.calibrationOptionsPanel);
			this.Name = "CalibrationControl";
			this.calibrationOptionsPanel.ResumeLayout(false);
			this.scaleBarPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Fills endStyle in EndStyle order, because endStyle_SelectedIndexChanged casts the
		/// selected index straight to EndStyle.
		/// </summary>
		void InitializeCombobox()
		{
			endStyle.Items.Clear();
			endStyle.Items.AddRange(new object[] { theResourceManager.GetString("noEnd"), theResourceManager.GetString("smallEnd"), theResourceManager.GetString("mediumEnd"), theResourceManager.GetString("largeEnd") });
		}

		/// <summary>
		/// Rebuilds the choices that depend on the connected hardware, then creates the scale bar
		/// and loads saved data. The type list always has None at index 0, followed by Calculated
		/// when the model supports it, otherwise Manual.
		/// </summary>
		void SetupForConnectedHardware()
		{
			units.Items.Clear();
			units.Items.AddRange(Enum.GetNames(typeof(UnitStrings)));
			// None and the names after it (not units) are left out of the choices.
			while (units.Items.Count > (int)UnitStrings.None)
				units.Items.RemoveAt(units.Items.Count - 1);
			units.SelectedIndex = (int)calibrationModel.DefaultUnits;

			calibrationType.Items.Clear();
			calibrationType.Items.Add(Enum.GetName(typeof(CalibrationType), CalibrationType.None));
			// Calculated mode needs live-change events to follow the changing calibration. Manual
			// mode needs capture-format changes instead.
			if (calibrationModel.IsCalculatedCalibrationSupported)
			{
				calibrationType.Items.Add(Enum.GetName(typeof(CalibrationType), CalibrationType.Calculated));

				// The flag stops repeated calls from adding the same handlers again.
				if (!calibrationChangeEventsSubscribedTo)
				{
					// Event Subscription
					theCamera.LiveChanged += theCamera_LiveChanged;
					theCamera.LiveFormatChanged += new EventHandler(theCamera_LiveFormatChanged);
					calibrationModel.LiveCalibrationChanged += new LiveCalibrationChangedEventHandler(calibration_LiveCalibrationChanged);
					calibrationChangeEventsSubscribedTo = true;
				}
			}
			else
			{
				calibrationType.Items.Add(Enum.GetName(typeof(CalibrationType), CalibrationType.Manual));
				theCamera.CaptureFormatChanged += theCamera_CaptureFormatChanged;

				if (calibrationChangeEventsSubscribedTo)
				{
					theCamera.LiveChanged -= theCamera_LiveChanged;
					theCamera.LiveFormatChanged -= theCamera_LiveFormatChanged;
					calibrationModel.LiveCalibrationChanged -= calibration_LiveCalibrationChanged;
					calibrationChangeEventsSubscribedTo = false;
				}
			}
			// CreateScaleBar must come before LoadSavedInfo. Setting the combo boxes there fires
			// handlers that use scaleBar.
			CreateScaleBar();
			LoadSavedInfo();
		}

		/// <summary>
		/// When IsDC500 is true and the capture format changes away from the selected
		/// configuration's format, tries to switch to a stored configuration made with the new
		/// format. If none exists, the type falls back to None.
		/// </summary>
		void theCamera_CaptureFormatChanged(object sender, EventArgs e)
		{
			StoredCalibration currentCalibration = GetCurrentConfiguration();
			// GetCurrentConfiguration returns null when nothing is selected, so the search is
			// skipped in that case.
			if (IsDC500 && (currentCalibration != null) && (currentCalibration.CaptureFormat != theCamera.CapturedFormat))
			{
				StoredCalibrationCollection calibrations = GetCurrentCollection();
				bool foundIt = false;
				foreach (StoredCalibration calib in calibrations)
				{
					// The first stored calibration with the new capture format wins. Its name is
					// then looked up in the combo box to select it.
					if (calib.CaptureFormat == theCamera.CapturedFormat)
					{
						for (int ii = 0; ii < calibrationConfigurations.Items.Count; ii++)
						{
							// Setting SelectedIndex fires
							// calibrationConfigurations_SelectedIndexChanged, which applies that
							// calibration.
							if ((string)calibrationConfigurations.Items[ii] == calib.ConfigurationName)
							{
								calibrationConfigurations.SelectedIndex = ii;
								foundIt = true;
								break;
							}
						}
					}
					if (foundIt)
					{
						break;
					}
				}
				if (!foundIt)
				{
					// Index 0 is always the None entry, so this switches calibration off.
					calibrationType.SelectedIndex = 0;
				}
			}
		}

		/// <summary>
		/// Overlay viewer inside the GUI manager's image viewer; its Width drives all scale-bar
		/// geometry here.
		/// </summary>
		DisplayEngine.ImageOverlayViewer ImageViewer
		{
			get
			{ return theFramework.GUIManager.ImageViewer.DxViewer; }
		}

		/// <summary>
		/// The same viewer cast to LiveImageViewer, giving null when it is another type.
		/// </summary>
		LiveImageViewer.LiveImageViewer LiveViewer
		{
			get
			{ return ImageViewer as LiveImageViewer.LiveImageViewer; }
		}

		/// <summary>
		/// Replaces the two collections with the XML files when they exist, then restores the user
		/// preferences. Each assignment to a combo box or control fires its handler, in the order
		/// written.
		/// </summary>
		void LoadSavedInfo()
		{
			string manualFileName = theFramework.CommonAppDataPath + "\\Manual Calibrations.xml";
			string calculatedFileName = theFramework.CommonAppDataPath + "\\Calculated Calibrations.xml";
			XmlSerializer xs = new XmlSerializer(typeof(StoredCalibrationCollection));
			Stream stream;
			if (File.Exists(manualFileName))
			{
				using (FileStream reader = File.OpenRead(manualFileName))
				{
					stream = reader;
					// The deserialized collection replaces the object built in the constructor.
					manualCalibrations = xs.Deserialize(stream) as StoredCalibrationCollection;
				}
			}

			if (File.Exists(calculatedFileName))
			{
				using (FileStream reader = File.OpenRead(calculatedFileName))
				{
					stream = reader;
					calculatedCalibrations = xs.Deserialize(stream) as StoredCalibrationCollection;
				}
			}

			// load user prefs
			bool b = calibrationModel.IsCalculatedCalibrationSupported;
			// Without Calculated support the bar is unchecked regardless of the saved preference.
			showScaleBar.Checked = b ? (bool)theFramework.UserManager.GetUserPreference("ShowScaleBar", true, "SetupView") : false;
			endStyle.SelectedIndex = (int)theFramework.UserManager.GetUserPreference("EndStyle", 0, "SetupView");
			scaleBarThickness.Value = (decimal)theFramework.UserManager.GetUserPreference("ScaleThickness", scaleBarThickness.Value, "SetupView");
			// Index 1 is Calculated when supported, so that is the default. Otherwise index 0,
			// None, is the default.
			int ct = b ? 1 : 0;
			// This fires calibrationType_SelectedIndexChanged, which fills the configuration list
			// that the next line selects from.
			calibrationType.SelectedIndex = (int)theFramework.UserManager.GetUserPreference("CalibType", ct, "SetupView");
			// CalibConfig is the same preference that calibrationType_SelectedIndexChanged reads
			// and bounds.
			calibrationConfigurations.SelectedIndex = (int)theFramework.UserManager.GetUserPreference("CalibConfig", 0, "SetupView");
		}

        // Setup a flag when a backspace key is pressed
        // to allow the backspace key to work in the
        // positive only text fields
        private void physicalSixeTextbox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Back:
                    allowedKey = true;
                    break;
            }
        }

        /// <summary>
        /// Lets through only digits and at most one decimal separator of the current culture.
        /// Backspace passes because the KeyDown handler above sets the flag.
        /// </summary>
        private void physicalSixeTextbox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Allow the backspace key as exception to the following logic.
            if (allowedKey)
            {
                allowedKey = false;
            }
            else
            {
                // Only the first character of the culture's separator is compared, e.g. ',' or
                // '.'.
                char numberDecimalSeparator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator.ToCharArray()[0];

                // Don't allow the user to enter a decimal place
                // if the text already contains a decimal point.
                if (e.KeyChar == numberDecimalSeparator && physicalSixeTextbox.Text.IndexOf(numberDecimalSeparator) != -1)
                {
                    // A second separator is rejected, so "1.5." cannot be typed.
                    e.Handled = true;
                    return;
                }
                // Check if the key is a number or decimal point.
                if (!Char.IsDigit(e.KeyChar) && e.KeyChar != numberDecimalSeparator)
                {
                    // Any other character, including control keys apart from the flagged
                    // Backspace, is swallowed.
                    e.Handled = true;
                }
            }
        }

		/// <summary>
		/// Applies a calibration to the scale bar, updates the size label, and then resizes the bar
		/// through ChangePixelLengthOfScaleBar.
		/// </summary>
		void SetScaleBarCalibration(Calibration calib)
		{
			float width = (float)pixelLength.Value;
			// Keeps the same physical length on screen. The width becomes the old ActualLineLength
			// times the box width, divided by the new value; ImageDisplayScaling cancels out. E.g.
			// 0.5 × 200 / 1.0 gives 100 pixels.
			if (resizeLine)
			{
				double calWidthOnOverlay = (scaleBar.ActualLineLength * scaleBar.NormalisedBoundingBox.Width) * scaleBar.ImageDisplayScaling;
				double newCalWidthOnOverlay = calib.CalibrationValue * scaleBar.ImageDisplayScaling;
				if (newCalWidthOnOverlay != 0)
				{
					// A zero new value skips this branch and keeps the pixelLength width.
					width = Convert.ToSingle(calWidthOnOverlay / newCalWidthOnOverlay);
				}
			}
			// ActualLineLength must be read above before it is overwritten here.
			scaleBar.ActualLineLength = calib.CalibrationValue;
			scaleBar.Units = calib.Units;
			this.physicalSizeLabel.Text = String.Format (CultureInfo.CurrentCulture, theResourceManager.GetString("size"), calib.Units);
			ChangePixelLengthOfScaleBar(width);
		}

		/// <summary>
		/// Builds the scale bar only the first time. Its box comes from saved preferences, with
		/// each coordinate and size floored at 50.
		/// </summary>
		void CreateScaleBar()
		{
			if (scaleBar == null)
			{
				// pixelLength cannot exceed the viewer width.
				pixelLength.Maximum = (decimal)ImageViewer.Width;

				PointF location = LiveViewer.LiveImageSettings.DestinationRect.Location;
				float top = (float)theFramework.UserManager.GetUserPreference("ScaleBarTop", location.X + 50.0f, "SetupView");
				top = (top < 50f) ? 50f : top;
				float left = (float)theFramework.UserManager.GetUserPreference("ScaleBarLeft", location.Y + 50.0f, "SetupView");
				left = (left < 50f) ? 50f : left;
				float width = (float)theFramework.UserManager.GetUserPreference("ScaleBarWidth", 50.0f, "SetupView");
				width = (width < 50f) ? 50f : width;
				float height = (float)theFramework.UserManager.GetUserPreference("ScaleBarHeight", 50.0f, "SetupView");
				height = (height < 50f) ? 50f : height;
				scaleBar = new GDIScaleBar(new RectangleF(left, top, width, height));
				// Ratio of the live X resolution to the viewer width, used to turn viewer pixels
				// into image pixels.
				scaleBar.ImageDisplayScaling = (double)CameraLiveXResolution / (double)ImageViewer.Width;
				if (calibrationModel != null)
				{
					scaleBar.CalModel = calibrationModel;

					// With resizeLine false the bar keeps the pixelLength width, because the old
					// line length has no meaning yet. It is set back to true afterwards so later
					// changes preserve the physical length.
					resizeLine = false;
					SetScaleBarCalibration(calibrationModel.LiveCalibration);
					resizeLine = true;
				}

				byte r = (byte)theFramework.UserManager.GetUserPreference("ScaleBarColourRed", Color.Yellow.R, "SetupView");
				byte g = (byte)theFramework.UserManager.GetUserPreference("ScaleBarColourGreen", Color.Yellow.G, "SetupView");
				byte b = (byte)theFramework.UserManager.GetUserPreference("ScaleBarColourBlue", Color.Yellow.B, "SetupView");
				scaleBar.OutlineColour = Color.FromArgb(r, g, b);
				scaleBarColourPicker.BackColor = scaleBar.OutlineColour;

				// Setting pixelLength fires pixelLength_ValueChanged, which places the box through
				// ChangePixelLengthOfScaleBar.
				pixelLength.Value = (decimal)width;
				// Subscribed last, so building the bar does not save its box back to the
				// preferences.
				scaleBar.BoundingBoxChanged += new EventHandler(scaleBar_BoundingBoxChanged);
			}
		}

		/// <summary>
		/// CheckedChanged handler for showScaleBar. It adds the bar to the overlays in PictureLive
		/// or OverlaysCalibration state when checked, and removes it otherwise.
		/// </summary>
		void ShowMicronMarker(object sender, EventArgs e)
		{
			CreateScaleBar();
			// Without a camera nothing is shown, removed or saved.
			if (theCamera.HasCamera)
			{
				ImageViewerState state = theFramework.GUIManager.ImageViewer.State;
				if ((state == ImageViewerState.PictureLive || state == ImageViewerState.OverlaysCalibration) &&
					showScaleBar.Checked)
				{
					ImageViewer.Overlays.Add(scaleBar);
				}
				else
				{
					// Only the first overlay that is the scale bar is removed. The loop stops
					// right after Remove, so the enumeration does not continue over a changed
					// collection.
					foreach (IOverlayItem item in ImageViewer.Overlays)
					{
						if (item == scaleBar)
						{
							ImageViewer.Overlays.Remove(item);
							break;
						}
					}
				}
				theFramework.UserManager.SaveUserPreference("ShowScaleBar", this.showScaleBar.Checked, "SetupView");
			}
		}

		/// <summary>
		/// The index maps straight onto EndStyle because InitializeCombobox adds the items in that
		/// order.
		/// </summary>
		void endStyle_SelectedIndexChanged(object sender, EventArgs e)
		{
			scaleBar.EndStyle = (EndStyle)endStyle.SelectedIndex;
			theFramework.UserManager.SaveUserPreference("EndStyle", endStyle.SelectedIndex, "SetupView");
		}

		/// <summary>
		/// Thickness is limited by the designer to between 1 and 20 pixels.
		/// </summary>
		void scaleBarThickness_ValueChanged(object sender, EventArgs e)
		{
			scaleBar.LineThickness = Convert.ToInt32(scaleBarThickness.Value);
			theFramework.UserManager.SaveUserPreference("ScaleThickness", scaleBarThickness.Value, "SetupView");
		}

		/// <summary>
		/// Sets the bar's box to the given width while keeping it inside the viewer margins. It
		/// then updates physicalLength and the text box to match.
		/// </summary>
		void ChangePixelLengthOfScaleBar(float width)
		{
			if (scaleBar != null)
			{
				PointF boxLocation = scaleBar.NormalisedBoundingBox.Location;
				// The left edge is kept at least minBounds from the viewer edge, and the top at 0
				// or below it.
				if (boxLocation.X < minBounds)
				{
					boxLocation = new PointF(minBounds, boxLocation.Y);
				}
				if (boxLocation.Y < 0)
				{
					boxLocation = new PointF(boxLocation.X, 0);
				}

				// Space left to the right margin. E.g. viewer 640, left 500, width 200 gives 640 −
				// 730 = −90, so the box moves left to 410 and keeps its width.
				float firstMicrometerMarkerOffsetX = ImageViewer.Width - (scaleBar.NormalisedBoundingBox.Left + width + minBounds);

				// When the box already touches the left margin and still overflows, the width is
				// reduced by the overflow instead.
				if (boxLocation.X == minBounds && firstMicrometerMarkerOffsetX < 0)
				{
					width += firstMicrometerMarkerOffsetX;
				}
				// A positive value means the box fits, so it is not moved.
				if (firstMicrometerMarkerOffsetX > 0)
				{
					firstMicrometerMarkerOffsetX = 0;
				}

				// The height is always reset to 50.
				scaleBar.BoundingBox = new RectangleF(boxLocation.X + firstMicrometerMarkerOffsetX, boxLocation.Y, width, 50.0f);
			}
			// The handler is detached so that setting the value cannot loop back through
			// physicalLength_ValueChanged into pixelLength. It is reattached at the end.
			physicalLength.ValueChanged -= physicalLength_ValueChanged;
			// Physical length equals ScaledLineLength times the live calibration value.
			this.physicalLength.Value = (decimal)(scaleBar.ScaledLineLength * calibrationModel.LiveCalibration.CalibrationValue);
			SetPhysicalLengthFormatAndIncrement();
			this.physicalSixeTextbox.Text = this.physicalLength.Value.ToString("f3", NumberFormatInfo.CurrentInfo);
			physicalLength.ValueChanged += physicalLength_ValueChanged;
		}

		void pixelLength_ValueChanged(object sender, EventArgs e)
		{
			float width = (float)pixelLength.Value;
			ChangePixelLengthOfScaleBar(width);
		}

		/// <summary>
		/// Chooses the decimals and spin increment that suit the current physical length. E.g. 2
		/// decimal places give an increment of 0.01, and 0 decimal places give 1.
		/// </summary>
		void SetPhysicalLengthFormatAndIncrement()
		{
			double lVal = Convert.ToDouble(physicalLength.Value);
			// determine the best number of decimal places for display
			uint dp = GDIScaleBar.NumberOfDecimalPlaces(lVal);
			physicalLength.DecimalPlaces = Convert.ToInt32(dp);
			double inc = (dp > 0) ? Math.Pow(10.0, -(Convert.ToDouble(dp))) : 1.0;
			physicalLength.Increment = Convert.ToDecimal(inc);
		}

		/// <summary>
		/// Turns a typed physical length back into a pixel width. E.g. 100 / (0.5 × 2 scaling)
		/// gives 100 pixels.
		/// </summary>
		void physicalLength_ValueChanged(object sender, EventArgs e)
		{
			Calibration calibration = calibrationModel.LiveCalibration;
			// A zero calibration value would divide by zero, so the value is then left alone.
			if (calibration.CalibrationValue != 0) 
			{
				float width = (float)((float)physicalLength.Value / (calibration.CalibrationValue * scaleBar.ImageDisplayScaling));
				// This fires pixelLength_ValueChanged, which moves the bar and rewrites
				// physicalLength with its own handler detached.
				pixelLength.Value = (decimal)width;
				SetPhysicalLengthFormatAndIncrement();
			}
		}

		/// <summary>
		/// Refills the configuration list for the chosen type and enables the controls that type
		/// allows. It then pushes the type to the model and saves it as CalibType.
		/// </summary>
		void calibrationType_SelectedIndexChanged(object sender, EventArgs e)
		{
			CalibrationType currentCalibrationType = CurrentCalibrationType;
			bool enableAutoUpdate = false;
			// The list is cleared first; each case below adds its own entries.
			calibrationConfigurations.Items.Clear();
			calibrationConfigurations.Text = "";
			int lastIndex = 0;
			switch (currentCalibrationType)
			{
				// None disables everything, clears the overlay text and the size text, and makes
				// the model drop its calibration.
				case CalibrationType.None:
					showScaleBar.Enabled = false;
					showScaleBar.Checked = false;
					calibrationConfigurations.Enabled = false;
					newConfiguration.Enabled = false;
					deleteConfiguration.Enabled = false;
					units.Enabled = false;
					theFramework.GUIManager.ImageViewer.DisplayText = "";
					calibrationModel.SetToNoCalibration();
					physicalSixeTextbox.Text = "";
					calibrationModel.ForceCalibrationUpdate();
					break;
				case CalibrationType.Manual:
					newConfiguration.Enabled = true;
					StoredCalibrationCollection calibs1 = GetCurrentCollection();
					// With no stored manual calibrations, only New stays enabled.
					if (calibs1.Count > 0)
					{
						showScaleBar.Enabled = true;
						calibrationConfigurations.Enabled = true;
						deleteConfiguration.Enabled = true;
						units.Enabled = true;
						foreach (StoredCalibration calibrationItem in calibs1)
						{
							calibrationConfigurations.Items.Add(calibrationItem.ConfigurationName);
						}
						lastIndex = (int)theFramework.UserManager.GetUserPreference("CalibConfig", 0, "SetupView");
						// A saved index past the end falls back to the first configuration.
						if (lastIndex >= calibs1.Count)
						{
							lastIndex = 0;
						}
						calibrationConfigurations.SelectedIndex = lastIndex;
						// Selecting an entry above fires
						// calibrationConfigurations_SelectedIndexChanged, which applies that
						// calibration.
						showScaleBar.Checked = true;

					}
					else 
					{
						showScaleBar.Enabled = false;
						calibrationConfigurations.Enabled = false;
						deleteConfiguration.Enabled = false;
						units.Enabled = false;
					}
					break;

				case CalibrationType.Calculated:
					// Calculated mode always has a "default" entry at index 0, so stored entries
					// start at index 1.
					calibrationConfigurations.Items.Add(theResourceManager.GetString("default"));
					StoredCalibrationCollection calibs = GetCurrentCollection();
					foreach (StoredCalibration calibrationItem in calibs)
					{
						calibrationConfigurations.Items.Add(calibrationItem.ConfigurationName);
					}
					lastIndex = (int)theFramework.UserManager.GetUserPreference("CalibConfig", 0, "SetupView");
					// The default entry shifts the indexes up by one, so an index equal to Count
					// is still valid. E.g. two stored entries give valid indexes 0 to 2.
					if (lastIndex > calibs.Count)
					{
						lastIndex = 0;
					}
					newConfiguration.Enabled = true;
					showScaleBar.Enabled = true;
					calibrationConfigurations.Enabled = true;
					// The default entry cannot be deleted.
					deleteConfiguration.Enabled = (lastIndex == 0) ? false : true;
					units.Enabled = true;
					calibrationConfigurations.SelectedIndex = lastIndex;
					// Only Calculated mode lets the model update the calibration on its own.
					enableAutoUpdate = true;
					break;
				default:
					throw new NotImplementedException(Enum.GetName(currentCalibrationType.GetType(), currentCalibrationType) + " Not suported.");
			}

			// The model is updated after the switch, so the configuration handlers above have
			// already run against the previous model type.
			calibrationModel.EnableAutoUpdate(enableAutoUpdate);
			calibrationModel.CalibrationType = currentCalibrationType;
			scaleBar.ActualLineLength = calibrationModel.LiveCalibration.CalibrationValue;
			scaleBar.Units = calibrationModel.LiveCalibration.Units;
			theFramework.UserManager.SaveUserPreference("CalibType", calibrationType.SelectedIndex, "SetupView");
		}

		/// <summary>
		/// Model change handler. It refits the bar to the new calibration while keeping its pixel
		/// width, then restores resizeLine.
		/// </summary>
		void calibration_LiveCalibrationChanged(object sender, LiveCalibrationEventArgs e)
		{
			resizeLine = false;
			LiveCalibrationOrCameraChange();
			resizeLine = true;
		}

		/// <summary>
		/// Raised when the user moves or resizes the bar. It syncs pixelLength and saves the box as
		/// the preferences read by CreateScaleBar.
		/// </summary>
		void scaleBar_BoundingBoxChanged(object sender, EventArgs e)
		{			
			float width = scaleBar.NormalisedBoundingBox.Width;
			// A new width goes through pixelLength, whose handler also re-clamps the box.
			if ((decimal)width != pixelLength.Value)
			{
				pixelLength.Value = (decimal)width;
			}
			else if ((scaleBar.NormalisedBoundingBox.Left < minBounds ||
				scaleBar.NormalisedBoundingBox.Right > ImageViewer.Width - minBounds))
			{
				// When only the position changed and the box crossed a margin, it is clamped again
				// at the same width.
				ChangePixelLengthOfScaleBar(width);
			}
			if (scaleBar != null)
			{
				theFramework.UserManager.SaveUserPreference("ScaleBarTop", scaleBar.NormalisedBoundingBox.Top, "SetupView");
				theFramework.UserManager.SaveUserPreference("ScaleBarLeft", scaleBar.NormalisedBoundingBox.Left, "SetupView");
				theFramework.UserManager.SaveUserPreference("ScaleBarWidth", scaleBar.NormalisedBoundingBox.Width, "SetupView");
				theFramework.UserManager.SaveUserPreference("ScaleBarHeight", scaleBar.NormalisedBoundingBox.Height, "SetupView");
			}
		}

		/// <summary>
		/// The scale-bar settings follow the show check box's enabled state.
		/// </summary>
		void showScaleBar_EnabledChanged(object sender, EventArgs e)
		{
			pixelLength.Enabled = showScaleBar.Enabled;
			physicalLength.Enabled = showScaleBar.Enabled;
			scaleBarThickness.Enabled = showScaleBar.Enabled;
			endStyle.Enabled = showScaleBar.Enabled;
			scaleBarColourPicker.Enabled = showScaleBar.Enabled;
		}

		/// <summary>
		/// Shows the image-size text when configurations become available and clears it when they
		/// are disabled.
		/// </summary>
		void calibrationConfigurations_EnabledChanged(object sender, EventArgs e)
		{			
			if (calibrationConfigurations.Enabled)
			{
				DisplayImageSize(calibrationModel.LiveCalibration);
			}
			else
			{
				theFramework.GUIManager.ImageViewer.DisplayText = "";
			}
		}

		/// <summary>
		/// True enters the new-configuration mode: editing the size text box and Save are allowed,
		/// while the type, the list, New and showScaleBar are locked. False reverses this.
		/// </summary>
		private void SetupControlsForNewConfiguration(bool enableNew)
		{
			newConfiguration.Enabled = !enableNew;
			showScaleBar.Enabled = !enableNew;

			this.physicalSixeTextbox.ReadOnly = !enableNew;
			this.saveConfiguration.Enabled = enableNew;
			this.calibrationConfigurations.Enabled = !enableNew;
			this.calibrationType.Enabled = !enableNew;
		}

		/// <summary>
		/// Starts defining a new configuration. It asks for a name, switches the camera to a
		/// matching capture format, and shows a red setup bar that the user stretches over a known
		/// length.
		/// </summary>
		void newConfiguration_Click(object sender, EventArgs e)
		{
			StoredCalibrationCollection collection = GetCurrentCollection();
			CalibrationConfigurationName dlgName = new CalibrationConfigurationName(collection);
			// The suggested name is MicroscopeName plus the collection count, e.g. two stored
			// entries give "<name> 2".
			dlgName.ConfigurationName = calibrationModel.MicroscopeName;
			string nextSnapIndex = collection.Count.ToString(NumberFormatInfo.CurrentInfo);
			dlgName.ConfigurationName = dlgName.ConfigurationName + " " + nextSnapIndex;
			DialogResult result = dlgName.ShowDialog(theFramework.GUIManager.GetMainForm());
			if (result == DialogResult.OK)
			{
				// Detached while the camera is reconfigured, so the format switch below cannot
				// change the selection. saveConfiguration_Click attaches it again.
				theCamera.CaptureFormatChanged -= new EventHandler(theCamera_CaptureFormatChanged);
				CameraStateBeforeCalibration.PrepareCameraForNewCalibration(theCamera);

				// The workflow bar is disabled until Save or Cancel.
				theFramework.GUIManager.WorkflowBarEnabled = false;
				theFramework.GUIManager.AlrinorActionButtonVisible = false;
				calibrationConfigurations.Text = dlgName.ConfigurationName;
				deleteConfiguration.Text = theResourceManager.GetString("cancel");
				deleteConfiguration.Enabled = true;
				units.Enabled = true;
				SetupControlsForNewConfiguration(true);
				// The setup bar covers three quarters of the viewer width and is centred, 50
				// pixels high. E.g. 800×600 gives width 600, left 100, top 275.
				float width = ImageViewer.Width * 3 / 4;
				float left = (ImageViewer.Width - width) / 2;
				RectangleF boundary = new RectangleF(left, ImageViewer.Height / 2 - 25.0f, width, 50.0f);
				newConfigurationScaleBar = new GDIScaleBar(boundary);
				newConfigurationScaleBar.OutlineColour = Color.Red;
				// CalibrationSetup marks this bar as the one being measured.
				newConfigurationScaleBar.CalibrationSetup = true;
				newConfigurationScaleBar.EndStyle = EndStyle.Large;
				newConfigurationScaleBar.ImageDisplayScaling = (double)CameraLiveXResolution / (double)ImageViewer.Width;
				newConfigurationScaleBar.CalModel = calibrationModel;
				double lineLength;
				// The text box keeps the last physical length. If it does not parse, the bar's own
				// default is written back into it.
				bool tryParseResult = double.TryParse(physicalSixeTextbox.Text, NumberStyles.Number, NumberFormatInfo.CurrentInfo, out lineLength);
				if (tryParseResult)
				{
					newConfigurationScaleBar.ActualLineLength = lineLength;
				}
				else
				{
					physicalSixeTextbox.Text = newConfigurationScaleBar.ActualLineLength.ToString("f3", NumberFormatInfo.CurrentInfo);
				}

				// Units start from the model default; units_SelectedIndexChanged changes them
				// while this bar exists.
				newConfigurationScaleBar.Units = Enum.GetName(typeof(UnitStrings), calibrationModel.DefaultUnits);
				ImageViewer.Overlays.Add(newConfigurationScaleBar);
			}
		}

		/// <summary>
		/// Ends the new-configuration mode. It turns the setup bar's measured length into a stored
		/// calibration, replacing any entry with the same name, selects it, and restores the
		/// camera.
		/// </summary>
		void saveConfiguration_Click(object sender, EventArgs e)
		{
			theFramework.GUIManager.WorkflowBarEnabled = true;
			theFramework.GUIManager.AlrinorActionButtonVisible = true;
			StoredCalibrationCollection collection = GetCurrentCollection();
			// Saving under an existing name first removes the old entry from both the collection
			// and the list.
			StoredCalibration lastCal = collection.GetStoredCalibrationWithConfigName(calibrationConfigurations.Text);
			if (lastCal != null)
			{
				collection.Remove(lastCal);
				calibrationConfigurations.Items.Remove(calibrationConfigurations.Text);
			}
			StoredCalibration config = new StoredCalibration();
			config.ConfigurationName = calibrationConfigurations.Text;
			config.CameraName = calibrationModel.CameraName;
			config.CameraPixelSize = calibrationModel.CameraPixelSize;
			config.MicroscopeName = calibrationModel.MicroscopeName;
			config.TotalMicroscopeMagnificationUsed = calibrationModel.CurrentTotalMagnification;
			// Enum.Parse throws if the bar's unit string is not a UnitStrings name.
			config.Units = (UnitStrings)System.Enum.Parse(typeof(UnitStrings), newConfigurationScaleBar.Units);
			config.CaptureFormat = theCamera.CapturedFormat;
			calibrationModel.DefaultUnits = config.Units;
			// The model correction factor is reset before the new value is applied on selection.
			calibrationModel.CorrectionFactor = 1.0;

			// Value per pixel is the physical length over ScaledLineLength. E.g. 100 over 400
			// gives 0.25. A zero or negative ScaledLineLength leaves the length undivided.
			double calsize = newConfigurationScaleBar.ActualLineLength;
			if (newConfigurationScaleBar.ScaledLineLength > 0)
			{
				calsize /= newConfigurationScaleBar.ScaledLineLength;
			}
			// For these cameras the value is also divided by the capture-to-live X resolution
			// ratio. E.g. 2000/1000 gives 2, so 0.25 becomes 0.125.
			if (theCamera.CameraName.Contains("DC500"))
			{
				double captureFormatScalingFactor = (double)theCamera.CaptureXResolution / CameraLiveXResolution;
				calsize /= captureFormatScalingFactor;
			}
			CalibrationType calType = CurrentCalibrationType;
			// In Calculated mode the model value is stored, and the difference is kept as a
			// correction factor. E.g. live 0.2 and measured 0.25 give 1.25.
			if (calType == CalibrationType.Calculated && calsize != calibrationModel.LiveCalibration.CalibrationValue) //cal is zoom calibration
			{
				config.CalibrationValue = calibrationModel.LiveCalibration.CalibrationValue;
				config.CorrectionFactor = calsize / config.CalibrationValue;
			}
			else
			{
				config.CalibrationValue = calsize;
				calibrationConfigurations.Enabled = true;
			}

			deleteConfiguration.Text = theResourceManager.GetString("delete");
			units.Enabled = true;
			SetupControlsForNewConfiguration(false);
			ImageViewer.Overlays.Remove(newConfigurationScaleBar);
			newConfigurationScaleBar = null;
			// Adding fires CollectionChanged, which writes the XML file at once.
			collection.Add(config);
			int newIndex = calibrationConfigurations.Items.Add(config.ConfigurationName);
			calibrationConfigurations.SelectedIndex = newIndex;
			// The camera is restored after the value is computed, because CaptureXResolution above
			// must still reflect the calibration format.
			CameraStateBeforeCalibration.ResetCameraToPreviousState(theCamera);
			// This reattaches the handler detached in newConfiguration_Click.
			theCamera.CaptureFormatChanged += new EventHandler(theCamera_CaptureFormatChanged);
		}

		/// <summary>
		/// Finds the stored calibration named by the selected list entry. It returns null when
		/// nothing is selected or the name is not stored, as with the "default" entry.
		/// </summary>
		StoredCalibration GetCurrentConfiguration()
		{
			StoredCalibration currentCal = null;
			int selectedIndex = calibrationConfigurations.SelectedIndex;
			if (selectedIndex != -1)
			{
				string selectedString = calibrationConfigurations.Items[selectedIndex] as string;
				foreach (StoredCalibration calibration in GetCurrentCollection())
				{
					if (calibration.ConfigurationName == selectedString)
					{
						currentCal = calibration;
						break;
					}
				}
			}
			return currentCal;
		}

		/// <summary>
		/// Applies the selected configuration to the model and the scale bar, then forces a model
		/// update and saves the index as CalibConfig.
		/// </summary>
		void calibrationConfigurations_SelectedIndexChanged(object sender, EventArgs e)
		{
			int selectedIndex = calibrationConfigurations.SelectedIndex;
			string selectedString = calibrationConfigurations.Items[selectedIndex] as string;
			calibrationConfigurations.Text = selectedString;
			// The default entry uses the model's own live calibration with no correction.
			if (selectedString == theResourceManager.GetString("default"))
			{
				try
				{
					this.calibrationModel.CorrectionFactor = 1.0;
					this.calibrationModel.DefaultUnits = (UnitStrings)this.units.SelectedIndex;
					Calibration calibration = this.calibrationModel.LiveCalibration;
					// The text box shows the bar's current physical length with 3 decimals.
					double calValue = scaleBar.ScaledLineLength * calibration.CalibrationValue;
					this.physicalSixeTextbox.Text = String.Format(NumberFormatInfo.CurrentInfo, "{0:f3}", calValue);
					// Setting units here fires units_SelectedIndexChanged.
					this.units.SelectedIndex = (int)Enum.Parse(typeof(UnitStrings), calibration.Units);
					this.scaleBar.ActualLineLength = calibration.CalibrationValue;
					this.scaleBar.Units = calibration.Units;
					deleteConfiguration.Enabled = false;
				}
				catch (Exception except)
				{
					IxleNor.Trace(true, "Exception in SetupView/CalibrationControl.calibrationConfigurations_SelectedIndexChanged : " + except.Message);
				}
				// The index is saved in both branches, so on this path it is saved twice.
				theFramework.UserManager.SaveUserPreference("CalibConfig", this.calibrationConfigurations.SelectedIndex, "SetupView");
			}
			else
			{
				CalibrationType calType = CurrentCalibrationType;
				StoredCalibration savedCal = null;
				savedCal = GetCurrentCollection().GetStoredCalibrationWithConfigName(selectedString);
				if (savedCal != null)
				{
					// Calculated entries take the current live value, so only their stored
					// correction factor carries over to the present zoom.
					if (calType == CalibrationType.Calculated)
					{
						calibrationModel.CorrectionFactor = 1.0;
						calibrationModel.DefaultUnits = savedCal.Units;
						// This overwrites the value held in the stored entry itself.
						savedCal.CalibrationValue = calibrationModel.LiveCalibration.CalibrationValue;
					}
					units.SelectedIndex = (int)savedCal.Units;

					// E.g. ScaledLineLength 200, value 0.25 and factor 1.2 give 60.000 in the text
					// box.
					double calSize = scaleBar.ScaledLineLength * savedCal.CalibrationValue * savedCal.CorrectionFactor;
					IFormatProvider nfi = NumberFormatInfo.CurrentInfo;
					this.physicalSixeTextbox.Text = String.Format(nfi, "{0:f3}", calSize);
					string unit = Enum.GetName(typeof(UnitStrings), savedCal.Units);
					// The model receives the already corrected value, together with the factor
					// itself.
					Calibration calibration = new Calibration(savedCal.CalibrationValue * savedCal.CorrectionFactor, unit);
					calibrationModel.CorrectionFactor = savedCal.CorrectionFactor;
					calibrationModel.CurrentCalibration = calibration;
					scaleBar.ActualLineLength = calibrationModel.LiveCalibration.CalibrationValue;
					scaleBar.Units = calibration.Units;
					deleteConfiguration.Enabled = true;
					float width = (float)pixelLength.Value;

					// Rebuilds the box and physicalLength at the current pixel width.
					ChangePixelLengthOfScaleBar(width);
				}
			}
			calibrationModel.ForceCalibrationUpdate();
			theFramework.UserManager.SaveUserPreference("CalibConfig", this.calibrationConfigurations.SelectedIndex, "SetupView");
		}

		/// <summary>
		/// Maps the selected type string to the enum by comparing it with the enum names. Nothing
		/// selected, or any other string, counts as Calculated.
		/// </summary>
		CalibrationType CurrentCalibrationType
		{
			get
			{
				CalibrationType calibrationType = CalibrationType.Calculated;
				if (this.calibrationType.SelectedIndex >= 0)
				{
					string calibType = this.calibrationType.Items[this.calibrationType.SelectedIndex] as string;
					if (calibType == Enum.GetName(typeof(CalibrationType), CalibrationType.None))
					{
						calibrationType = CalibrationType.None;
					}
					else if (calibType == Enum.GetName(typeof(CalibrationType), CalibrationType.Manual))
					{
						calibrationType = CalibrationType.Manual;
					}
				}
				return calibrationType;
			}
		}

		/// <summary>
		/// Returns the Manual or the Calculated collection for the current type. For None it
		/// throws, so callers must not reach it in that mode.
		/// </summary>
		StoredCalibrationCollection GetCurrentCollection()
		{
			CalibrationType currentCalibrationType = CurrentCalibrationType;
			StoredCalibrationCollection storedCalibrationCollection = null;
			switch (currentCalibrationType)
			{
				case CalibrationType.Manual:
					storedCalibrationCollection = manualCalibrations;
					break;

				case CalibrationType.Calculated:
					storedCalibrationCollection = calculatedCalibrations;
					break;
				default:
					throw new NotImplementedException(Enum.GetName(currentCalibrationType.GetType(), currentCalibrationType) + " Not suported.");
			}
			return storedCalibrationCollection;
		}

		/// <summary>
		/// Lets the user pick the outline colour and saves its three channels as preferences for
		/// CreateScaleBar.
		/// </summary>
		void scaleBarColourPicker_Click(object sender, EventArgs e)
		{
			RALVONOColorDialog dlg = new RALVONOColorDialog();
			if (dlg.ShowDialog(this.CalibrationPanel.FindForm()) == DialogResult.OK)
			{
				scaleBar.OutlineColour = dlg.Color;
				scaleBarColourPicker.BackColor = dlg.Color;
				scaleBarColourPicker.Invalidate();
				theFramework.UserManager.SaveUserPreference("ScaleBarColourRed", scaleBar.OutlineColour.R, "SetupView");
				theFramework.UserManager.SaveUserPreference("ScaleBarColourGreen", scaleBar.OutlineColour.G, "SetupView");
				theFramework.UserManager.SaveUserPreference("ScaleBarColourBlue", scaleBar.OutlineColour.B, "SetupView");
			}
		}

		/// <summary>
		/// The same button deletes a configuration normally and cancels a new one while Save is
		/// enabled. Afterwards the controls are reset for the current type.
		/// </summary>
		void deleteConfiguration_Click(object sender, EventArgs e)
		{
			theFramework.GUIManager.WorkflowBarEnabled = true;
			theFramework.GUIManager.AlrinorActionButtonVisible = true;
			calibrationConfigurations.Enabled = true;
			calibrationType.Enabled = true;
			// saveConfiguration is only enabled in the new-configuration mode, so it tells the two
			// cases apart.
			if (saveConfiguration.Enabled)
			{
				CancelNewConfiguration();
			}
			else
			{
				DeleteConfiguration();
			}
			// In Manual mode the controls follow whether any configuration is left.
			CalibrationType calType = CurrentCalibrationType;
			switch (calType)
			{
				case CalibrationType.Manual:
					saveConfiguration.Enabled = false;
					physicalSixeTextbox.ReadOnly = true;
					newConfiguration.Enabled = true;
					if (calibrationConfigurations.Items.Count == 0)
					{
						showScaleBar.Checked = false;
						showScaleBar.Enabled = false;
						calibrationConfigurations.Enabled = false;
						calibrationConfigurations.Text = "";
						units.Enabled = false;
						deleteConfiguration.Enabled = false;
					}
					else
					{
						deleteConfiguration.Enabled = true;
						showScaleBar.Checked = true;
						showScaleBar.Enabled = true;
						calibrationConfigurations.Enabled = true;
						units.Enabled=true;
					}
					break;

				case CalibrationType.Calculated:
					// Index 0 in Calculated mode is the default entry, which cannot be deleted.
					if (calibrationConfigurations.SelectedIndex == 0)
					{
						deleteConfiguration.Enabled = false;
					}
					showScaleBar.Checked = true;
					showScaleBar.Enabled = true;
					calibrationConfigurations.Enabled = true;
					units.Enabled=true;
					saveConfiguration.Enabled = false;
					this.physicalSixeTextbox.ReadOnly = true;
					newConfiguration.Enabled = true;
					break;

				case CalibrationType.None:
					break;

				default:
					throw new NotImplementedException(Enum.GetName(calType.GetType(), calType) + " Not suported.");
			}
		}

		/// <summary>
		/// Removes the selected stored calibration from its collection, which saves the file, and
		/// from the list. It then selects the previous entry, or the first one when the removed
		/// entry was at index 0.
		/// </summary>
		void DeleteConfiguration()
		{
			this.deleteConfiguration.Text = theResourceManager.GetString("delete");
			StoredCalibrationCollection collection = GetCurrentCollection();
			if (calibrationConfigurations.Items.Count > 0)
			{
				int selectedIndex = calibrationConfigurations.SelectedIndex;
				if (selectedIndex >= 0)
				{
					string currentString = calibrationConfigurations.Items[selectedIndex] as string;
					// The "default" entry has no stored match, so selecting it deletes nothing.
					StoredCalibration currentCalibration = collection.GetStoredCalibrationWithConfigName(currentString);
					if (currentCalibration != null)
					{
						collection.Remove(currentCalibration);
						calibrationConfigurations.Items.RemoveAt(selectedIndex);
						// Each selection fires calibrationConfigurations_SelectedIndexChanged and
						// applies that entry.
						if (selectedIndex != 0)
						{
							calibrationConfigurations.SelectedIndex = selectedIndex - 1;
						}
						else if (calibrationConfigurations.Items.Count > 0)
						{
							calibrationConfigurations.SelectedIndex = 0;
						}
					}
				}
			}
			else
			{
				calibrationConfigurations.Enabled = false;
			}
		}

		/// <summary>
		/// Leaves the new-configuration mode without storing anything: selects the first entry,
		/// drops the setup bar and restores the camera.
		/// </summary>
		void CancelNewConfiguration()
		{
			deleteConfiguration.Text = theResourceManager.GetString("delete");
			if (calibrationConfigurations.Items.Count > 0)
			{
				calibrationConfigurations.SelectedIndex = 0;
			}
			ImageViewer.Overlays.Remove(newConfigurationScaleBar);
			newConfigurationScaleBar = null;
			CameraStateBeforeCalibration.ResetCameraToPreviousState(theCamera);
		}

		/// <summary>
		/// While a new configuration is open, only the setup bar's units change. Otherwise the
		/// model's default units change and the current calibration follows them.
		/// </summary>
		void units_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (units.SelectedIndex >= 0)
			{
				if (newConfigurationScaleBar != null)
				{
					newConfigurationScaleBar.Units = units.Items[units.SelectedIndex] as string;
				}
				else
				{
					this.calibrationModel.DefaultUnits = (UnitStrings)Enum.Parse(typeof(UnitStrings), units.Items[units.SelectedIndex] as string);
					CalibrationType calibType = CurrentCalibrationType;
					// With resizeLine false the bar keeps its pixel width, and its physical length
					// is recalculated in the new unit.
					resizeLine = false;
					switch (calibType)
					{
						case CalibrationType.Manual:
							StoredCalibration currentConfig = GetCurrentConfiguration();
							if (currentConfig != null)
							{
								Calibration localCalibration = new Calibration(currentConfig.CalibrationValue, Enum.GetName(currentConfig.Units.GetType(), currentConfig.Units));
								// The stored value is converted into the chosen unit, e.g. from
								// one length unit to another. The stored entry itself is not
								// changed.
								localCalibration = localCalibration.ConvertTo((UnitStrings)Enum.Parse(typeof(UnitStrings), units.Items[units.SelectedIndex] as string));
								calibrationModel.CurrentCalibration = localCalibration;
								LiveCalibrationOrCameraChange(calibrationModel.LiveCalibration);
							}
							break;
						case CalibrationType.Calculated:
							calibrationModel.ForceCalibrationUpdate();
							break;
						default:
							throw new NotImplementedException(Enum.GetName(calibType.GetType(), calibType) + " Not suported.");
					}
					resizeLine = true;
				}
			}
		}

		/// <summary>
		/// Typing a length while a new configuration is open updates the setup bar. Text that does
		/// not parse is ignored.
		/// </summary>
		void physicalSixeTextbox_TextChanged(object sender, EventArgs e)
		{
			if (newConfigurationScaleBar != null)
			{
				double lineLength;
				bool valid = double.TryParse(this.physicalSixeTextbox.Text, NumberStyles.Number, NumberFormatInfo.CurrentInfo, out lineLength);
				if (valid)
				{
					newConfigurationScaleBar.ActualLineLength = lineLength;
				}
			}
		}

		/// <summary>
		/// Builds the image-size text, live resolution times the calibration value per axis. It is
		/// shown only in a LASImageViewerControl.
		/// </summary>
		void DisplayImageSize(Calibration calibration)
		{
			string s = "";
			CalibrationType type = CurrentCalibrationType;
			// The text stays empty for None, for no configurations, or when the camera is not
			// live. The empty string still replaces any older text.
			if (type != CalibrationType.None && calibrationConfigurations.Items.Count > 0 && theCamera.IsLive)
			{
				// E.g. 1000 pixels × 0.5 gives 500, and the decimals come from
				// NumberOfDecimalPlaces.
				double calX = CameraLiveXResolution * calibration.CalibrationValue;
				double calY = CameraLiveYResolution * calibration.CalibrationValue;
				string formatStringX = String.Format("F{0}", GDIScaleBar.NumberOfDecimalPlaces(calX));
				string formatStringY = String.Format("F{0}", GDIScaleBar.NumberOfDecimalPlaces(calY));
				string stringX = calX.ToString(formatStringX, NumberFormatInfo.CurrentInfo);
				string stringY = calY.ToString(formatStringY, NumberFormatInfo.CurrentInfo);
				string resourceString = calibrationModel.GetUnitsAbbreviation(calibration.Units);
				s = String.Format(this.theResourceManager.GetString("imageSize"), stringX, stringY, resourceString);
			}
			LASImageViewerControl lasViewer = theFramework.GUIManager.ImageViewer as LASImageViewerControl;
			if (lasViewer != null)
			{
				lasViewer.ImageSizeDisplayText = s;
				lasViewer.ShowImageSize(true);
			}
		}

		/// <summary>
		/// Refreshes the size text when live state toggles, which DisplayImageSize checks.
		/// </summary>
		void theCamera_LiveChanged(object sender, EventArgs e)
		{
			DisplayImageSize(calibrationModel.LiveCalibration);
		}

		/// <summary>
		/// Keeps the setup bar's scaling in step with a new live resolution.
		/// </summary>
		void theCamera_LiveFormatChanged(object sender, EventArgs e)
		{
			if (newConfigurationScaleBar != null)
			{
				newConfigurationScaleBar.ImageDisplayScaling = (double)CameraLiveXResolution / (double)ImageViewer.Width;
			}
		}

		/// <summary>
		/// The camera event may come from another thread, so the work is marshalled to the main
		/// form's thread before controls are touched.
		/// </summary>
		private void theCamera_ActiveCameraChanged(object sender, System.EventArgs e)
		{
			if (this.theFramework.GUIManager.GetMainForm().InvokeRequired)
				this.theFramework.GUIManager.GetMainForm().Invoke(new MethodInvoker(CameraChanged));
			else
				this.CameraChanged();
		}

		/// <summary>
		/// Rebuilds the hardware-dependent choices, then refits the bar.
		/// </summary>
		private void CameraChanged()
		{
			// Without a camera the refit keeps the pixel width rather than the physical length.
			resizeLine = theCamera.HasCamera;
			this.SetupForConnectedHardware();
			this.LiveCalibrationOrCameraChange();
		}

		/// <summary>
		/// Refits the bar to the model's live calibration on the UI thread, invoking itself on the
		/// main form when called from another thread.
		/// </summary>
		private void LiveCalibrationOrCameraChange()
		{
			if (this.theFramework.GUIManager.GetMainForm().InvokeRequired)
				this.theFramework.GUIManager.GetMainForm().Invoke(new MethodInvoker(LiveCalibrationOrCameraChange));
			else
			{
				VelmeTro.Framework.Calibration calib = this.calibrationModel.LiveCalibration;
				LiveCalibrationOrCameraChange(calib);
			}
		}

		/// <summary>
		/// Recomputes the scaling for the current resolution, then applies the calibration and
		/// refreshes the size text. It does nothing until CreateScaleBar has run.
		/// </summary>
		private void LiveCalibrationOrCameraChange(VelmeTro.Framework.Calibration calib)
		{
			if (this.scaleBar != null)
			{
				this.scaleBar.ImageDisplayScaling = (double)this.CameraLiveXResolution / (double)this.ImageViewer.Width;
				SetScaleBarCalibration(calib);
				DisplayImageSize(calib);
			}
		}

		/// <summary>
		/// Shows the bar and the size text in PictureLive and OverlaysCalibration states, and
		/// removes the bar in any other state.
		/// </summary>
		void ImageViewer_ImageViewerStateChanged(object sender, ImageViewerStateChangedEventArgs e)
		{
			if (e.State == ImageViewerState.PictureLive || e.State == ImageViewerState.OverlaysCalibration)
			{
				DisplayImageSize(calibrationModel.LiveCalibration);

				if (scaleBar != null && showScaleBar.Checked)
				{
					ImageViewer.Overlays.Add(scaleBar);
				}
			}
			else if (scaleBar != null)
			{
				RemoveOverlay(scaleBar);
			}
		}

		/// <summary>
		/// Removes only the first overlay that is this bar, stopping before the enumeration
		/// continues over a changed collection.
		/// </summary>
		void RemoveOverlay(GDIScaleBar gdiScaleBar)
		{
			foreach (IOverlayItem item in ImageViewer.Overlays)
			{
				if (item == gdiScaleBar)
				{
					ImageViewer.Overlays.Remove(item);
					break;
				}
			}
		}

		/// <summary>
		/// Any change to the Manual collection rewrites its file.
		/// </summary>
		void manualCalibrations_CollectionChanged(object sender, EventArgs e)
		{
			SaveManualCalibrations();
		}

		void calculatedCalibrations_CollectionChanged(object sender, EventArgs e)
		{
			SaveCalculatedCalibrations();
		}

		/// <summary>
		/// Live X resolution, or 0 without a camera. When IsDC500 is true it becomes the integer
		/// quotient of a fixed constant by the live X resolution.
		/// </summary>
		int CameraLiveXResolution
		{
			get
			{
				int resolution = 0;
				if (theCamera != null)
				{
					resolution = theCamera.LiveXResolution;
					// The zero check stops a division by zero.
					if (IsDC500 && resolution != 0)
					{
						resolution = 865 / theCamera.LiveXResolution;
					}
				}
				return resolution;
			}
		}

		/// <summary>
		/// Live Y resolution, with the same special case as CameraLiveXResolution.
		/// </summary>
		int CameraLiveYResolution
		{
			get
			{
				int resolution = 0;
				if (theCamera != null)
				{
					resolution = theCamera.LiveYResolution;
					if (IsDC500 && theCamera.LiveXResolution != 0)
					{
						resolution = 685 / theCamera.LiveXResolution;
					}
				}
				return resolution;
			}
		}

		/// <summary>
		/// Matches the camera name ignoring spaces and letter case, once Name is set.
		/// </summary>
		bool IsDC500
		{
			get
			{
				if (theCamera.Name != null)
				{
					string camera = theCamera.CameraName.Replace(" ", "").ToUpper();
					if (camera.IndexOf("DC500") >= 0)
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// On the Setup workflow page the live calibration can differ, so the bar is refitted.
		/// </summary>
		void GUIManager_ActiveWorkflowItemChanged(object sender, EventArgs e)
		{
			//calibration can change on setup calibration page because the image
			//is processed differently than the image on the acquire page
			if (theFramework.GUIManager.ActiveWorkflowItem == WorkflowTopic.Setup)
			{
				LiveCalibrationOrCameraChange();
			}
		}

		/// <summary>
		/// Subscribes the workflow handler only once the application has started; Destroy removes
		/// it.
		/// </summary>
		void GUIManager_ApplicationStarted(object sender, EventArgs e)
		{
			theFramework.GUIManager.ActiveWorkflowItemChanged += GUIManager_ActiveWorkflowItemChanged;
		}
	}
}
