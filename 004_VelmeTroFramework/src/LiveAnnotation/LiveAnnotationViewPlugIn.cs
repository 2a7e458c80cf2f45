/*
 * Connects the live image viewer to an annotation presenter, so that users can draw freehand
 * polylines over the live camera view, and also runs magnification calibration inside the
 * preferences dialog. Initialise creates the camera plug-in, the model plug-in and the presenter,
 * and hooks the preferences dialog. Activate adds the panel and subscribes to UI, camera, viewer
 * and workflow events, then requests viewer interaction control; Deactivate undoes most of this.
 * The presenter pushes annotations back through SetAnnotations, which rebuilds the viewer
 * overlays. While the preferences dialog is open, magnification grid events drive a single
 * distance line: its length in pixels and the typed real length give micrometres per pixel, which
 * are stored on the current magnification row and used to recompute the displayed magnification
 * factors.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.Framework;
using VelmeTro.Framework.DisplayEngine;
using VelmeTro.Framework.DisplayEngine.Overlays;
using VelmeTro.Framework.LinqEmulation;
using VelmeTro.Framework.Diagnostics;
using VelmeTro.Framework.Resources;
using VelmeTro.GUI;
using VelmeTro.Framework.LiveAnnotation;

#endregion Using directives

namespace VelmeTro.Framework.LiveAnnotation
{
	/// <summary>
	/// Implements the view side of the live annotation plug-in.
	/// </summary>
	public sealed class LiveAnnotationViewPlugIn : BaseView, ILiveAnnotationView
	{
		#region Private properties

		#region Private Constants

		/// <summary>
		/// Label for the calibration line: the typed length, a space, then the unit abbreviation.
		/// </summary>
		private const string DistanceLineLabel = "{0} {1}";
		/// <summary>
		/// Lower and upper clamp bounds that SetMagnificationValue applies to computed
		/// magnification factors.
		/// </summary>
		private const double MinimumMagnification = 0.001;
		private const double MaxMagnification = 999;

		#endregion Private Constants

		/// <summary>
		/// Captured in GUIManager_ActiveWorkflowItemChanging, because the Changed handler only sees
		/// the new workflow item.
		/// </summary>
		private WorkflowTopic previousWorkflow;

		LiveAnnotationViewPresenter _presenter;
		LiveAnnotationModelPlugIn _modelPlugIn;
		CameraHWModel _camera;

		PolylineCreationController _polylineCreator;
		readonly LiveAnnotationUi _uiControl = new LiveAnnotationUi();
		PreferencesView _preferencesView;

		/// <summary>
		/// Keeps the SelectionChanged handler attached at most once;
		/// ConnectAnnotationSelectedEvents reads and updates it.
		/// </summary>
		bool _annotationSelectedEventsConnected;

		ViewerInteractionSettingsAccessor _viewerInteractionControl;
		/// <summary>
		/// Guards the InteractionControlReleased subscription, so that repeated failed requests do
		/// not attach the handler more than once.
		/// </summary>
		bool _viewerInteractionCoordinatorEventsConnected;

		readonly DistanceLineSelectionController _distanceLineSelectionController;
		readonly PolylineSelectionController _polylineController;

		/// <summary>
		/// Grid row that was last shown or selected; ApplyCalibration, CurrentUnit and the unit
		/// handler index Magnifications with it.
		/// </summary>
		private int _currentMagnificationIndex;
		private double _currentLength;
		/// <summary>
		/// Non-null only while the calibration line is on the viewer; at most one exists, because
		/// MagnificationViewOnShowDistanceLine returns early when it is set.
		/// </summary>
		private IAnnotation _distanceLineAnnotation;
		private CalibrationModel _calibrationModel;
		/// <summary>
		/// Holds the Show Annotations setting while the user is outside the Acquisition workflow,
		/// so that it can be restored on return.
		/// </summary>
		private bool _tempAnnotationDisplayEnable;

		#endregion Private properties

		#region Construction

		/// <summary>
		/// Initializes a new instance of the LiveAnnotationViewPlugIn class.
		/// </summary>
		public LiveAnnotationViewPlugIn()
		{
			csName = GetType().Name;
			Log.TraceInfo(csName + " created.");

			// Both controllers live for the whole plug-in; their Viewer is assigned later, the
			// polyline one in Activate and the distance line one when the line is shown.
			_distanceLineSelectionController = new DistanceLineSelectionController(null);
			_polylineController = new PolylineSelectionController(null);

		}

		#endregion Construction

		#region Private methods

		#region Plugin

		/// <summary>
		/// Initializes the plug-in.
		/// </summary>
		public override void Initialise()
		{
			base.Initialise();

			IPluginManager pluginManager = theFramework.PluginManager;

			// Activate and most handlers use _camera and _presenter, so Initialise must run first;
			// the presenter receives the model's annotation settings.
			_camera = (CameraHWModel)pluginManager.CreatePlugin(typeof(CameraHWModel).Name, OwnerApp);
			_modelPlugIn = (LiveAnnotationModelPlugIn)pluginManager.CreatePlugin(typeof(LiveAnnotationModelPlugIn).Name, OwnerApp);
			_presenter = new LiveAnnotationViewPresenter(this, _modelPlugIn.AnnotationSettings);

			InitialisePreferencesView(pluginManager);

			Log.TraceInfo(csName + " initialised.");
		}

		private void InitialisePreferencesView(IPluginManager pluginManager)
		{
			// The preferences view is obtained with an "as" cast, so it may be null; the dialog
			// handlers are attached only when it exists.
			_preferencesView = pluginManager.CreatePlugin("PreferencesView", ownerApp) as PreferencesView;
			_calibrationModel = pluginManager.CreatePlugin("CalibrationModel", OwnerApp) as CalibrationModel;
			if (_preferencesView != null)
			{
				_preferencesView.PreferencesAboutToBeShown += _preferencesView_PreferencesAboutToBeShown;
				_preferencesView.OKButtonClick += PreferencesViewOnOKButtonClick;
				_preferencesView.CancelButtonClick += PreferencesViewOnCancelButtonClick;
			}
		}


		private void PreferencesViewOnOKButtonClick(object sender, EventArgs eventArgs)
		{
			// OK stores the calibration from the current line, without an error message, before
			// the interaction is torn down; Cancel only tears it down.
			ApplyCalibration(false);
			EndCalibrationInteraction();
		}

		private void EndCalibrationInteraction()
		{
			// Undoes _preferencesView_PreferencesAboutToBeShown step by step: re-enables the
			// panel, removes the line, detaches the grid and line-length handlers, and brings back
			// the annotations that were cleared when the dialog opened.
			_uiControl.SetEnabled(true);
			HideDistanceLine();
			UnSubscribeMagnificationViewEvents();
			_presenter.RestoreAnnotations();
		}

		private void PreferencesViewOnCancelButtonClick(object sender, EventArgs eventArgs)
		{
			EndCalibrationInteraction();
		}

		private void _preferencesView_PreferencesAboutToBeShown(object sender, EventArgs e)
		{
			// Clears the current annotations and disables the panel while calibrating, then
			// recomputes the grid's magnification factors from the calibrations already stored.
			SubscribeMagnificationViewEvents();
			if (_distanceLineSelectionController != null)
			{
				_distanceLineSelectionController.LengthChanged += _distanceLineSelectionController_LengthChanged;
			}
			_presenter.ClearCurrentAnnotations();
			_uiControl.SetEnabled(false);
			CalculateDisplayCalibrationValue();
		}

		private void MagnificationViewOnShowDistanceLine(object sender, RowEventArgs e)
		{
			// The row and length are recorded even if no line is created, so that later label and
			// calibration updates target this row.
			_currentMagnificationIndex = e.Row;
			_currentLength = e.Length;

			// Only one calibration line is allowed; a second ShowDistanceLine event reuses the
			// existing one.
			if (MagnificationView == null || _distanceLineAnnotation != null)
			{
				return;
			}

			_distanceLineSelectionController.Viewer = LiveViewer;
			// Starting position: a horizontal segment from (0.25, 0.5) to (0.75, 0.5), drawn with
			// the panel's current colour and thickness.
			PointF[] p = { new PointF(0.25f, 0.5f), new PointF(0.75f, 0.5f) };

			_distanceLineAnnotation = _presenter.CreateScalebarAnnotation(p, _uiControl.SelectedColour, _uiControl.LineThickness);
			// Looks up the overlay by annotation reference among the viewer's distance line
			// overlays and selects it through the distance line controller.
			_distanceLineSelectionController.SetSelected(DistanceLineOverlay(_distanceLineAnnotation), true);
			SetDistanceLabelText();
		}

		private void MagnificationView_HideDistanceLine(object sender, EventArgs e)
		{
			HideDistanceLine();
		}

		private void MagnificationView_MagnificationTextChanged(object sender, RowEventArgs e)
		{
			// Zeroing both values makes CalculateDisplayCalibrationValue skip this row, because it
			// needs both to be positive; the old line is discarded along with them.
			MagnificationView.Magnifications[e.Row].CalibrationValue = 0;
			MagnificationView.Magnifications[e.Row].PixelSize = 0;
			HideDistanceLine();
			_distanceLineAnnotation = null;
		}

		/// <summary>
		/// For each calibrated row the result is capture/(calibration × capture/pixelSize), which
		/// reduces to pixelSize/calibration; for example, PixelSize 5 and CalibrationValue 0.25
		/// give 20, rounded to 4 decimals and then clamped.
		/// </summary>
		private void CalculateDisplayCalibrationValue()
		{
			double zoomFactorX = _camera.CapturePixelSize.Width;
			if (MagnificationView != null)
			{
				foreach (MagnificationSetting magnification in MagnificationView.Magnifications)
				{
					if (magnification.CalibrationValue > 0 && magnification.PixelSize > 0)
					{
						double objectiveMag = zoomFactorX / magnification.PixelSize;
						double value = magnification.CalibrationValue * objectiveMag;
						var result = Math.Round(zoomFactorX / value, 4);
						SetMagnificationValue(magnification, result);
					}
				}
				MagnificationView.RefreshMagnificationGrid();
			}
		}

		/// <summary>
		/// Clamps to [0.001, 999]; for example, 0.0004 is stored as 0.001 and 1500 as 999.
		/// </summary>
		private static void SetMagnificationValue(MagnificationSetting magnification, double value)
		{
			if (value < MinimumMagnification)
			{
				magnification.MagnificationFactor = MinimumMagnification;
				return;
			}
			if (value > MaxMagnification)
			{
				magnification.MagnificationFactor = MaxMagnification;
				return;
			}
			magnification.MagnificationFactor = value;
		}
		private void MagnificationView_LengthValueChanged(object sender, RowEventArgs e)
		{
			// A newly typed length updates the label, recalibrates the current row and refreshes
			// every displayed factor.
			_currentLength = e.Length;
			SetDistanceLabelText();
			ApplyCalibration(false);
			CalculateDisplayCalibrationValue();
		}

		private void MagnificationView_SelectedUnitChanged(object sender, UnitEventArgs e)
		{
			// The new unit is passed in explicitly, because the row's Unit is only updated on the
			// following line.
			ApplyCalibration(false, e.Unit);
			if (MagnificationView != null)
			{
				MagnificationView.Magnifications[_currentMagnificationIndex].Unit = e.Unit;
			}
			SetDistanceLabelText(e.Unit);
			CalculateDisplayCalibrationValue();
		}

		private void MagnificationView_SelectedMagnificationChanged(object sender, RowEventArgs e)
		{
			// Choosing a different row removes the line, since it was calibrated for the old row;
			// reselecting the same row only refreshes the label.
			if (e.Row != _currentMagnificationIndex)
			{
				SetCurrentMagnificationIndexAndLength(e);
				HideDistanceLine();
				return;
			}
			SetCurrentMagnificationIndexAndLength(e);
			if (_distanceLineAnnotation != null)
			{
				SetDistanceLabelText();
			}
		}

		private void SetCurrentMagnificationIndexAndLength(RowEventArgs e)
		{
			_currentMagnificationIndex = e.Row;
			_currentLength = e.Length;
		}

		private void SetDistanceLabelText()
		{
			SetDistanceLabelText(UnitStrings.UseSystemUnits);
		}

		private void SetDistanceLabelText(UnitStrings unit)
		{
			if (_distanceLineAnnotation != null)
			{
				// UseSystemUnits means "use the current row's unit"; any other value is used by
				// its enum name.
				string currentUnit = unit == UnitStrings.UseSystemUnits ? CurrentUnit : unit.ToString();
				string unitAbbreviation = LengthUnit.FromName(currentUnit).Abbreviation;
				string labelText = string.Format(DistanceLineLabel, _currentLength, unitAbbreviation);
				_distanceLineAnnotation.SetLabelText(labelText);
			}
		}

		private string CurrentUnit
		{
			get
			{
				// Returns an empty string when the grid is missing, the index is past the last
				// row, or the row is null.
				if (MagnificationView != null && MagnificationView.Magnifications.Count > _currentMagnificationIndex)
				{
					MagnificationSetting magnification = MagnificationView.Magnifications[_currentMagnificationIndex];
					if (magnification != null)
					{
						return magnification.Unit.ToString();
					}
				}
				return string.Empty;
			}

		}


		/// <summary>
		/// Unlike the similarly named UnsubscribeMagnificationViewEvents, this also detaches the
		/// line's LengthChanged handler.
		/// </summary>
		private void UnSubscribeMagnificationViewEvents()
		{
			UnsubscribeMagnificationViewEvents();
			if (_distanceLineSelectionController != null)
			{
				_distanceLineSelectionController.LengthChanged -= _distanceLineSelectionController_LengthChanged;
			}
		}

		/// <summary>
		/// Resizing the line on the viewer recalibrates the current row and refreshes every
		/// displayed factor.
		/// </summary>
		private void _distanceLineSelectionController_LengthChanged(object sender, EventArgs e)
		{
			ApplyCalibration(false);
			CalculateDisplayCalibrationValue();
		}

		private void SubscribeMagnificationViewEvents()
		{
			if (MagnificationView != null)
			{
				// These six subscriptions must mirror the six removals in
				// UnsubscribeMagnificationViewEvents.
				MagnificationView.SelectedMagnificationChanged += MagnificationView_SelectedMagnificationChanged;
				MagnificationView.SelectedUnitChanged += MagnificationView_SelectedUnitChanged;
				MagnificationView.LengthValueChanged += MagnificationView_LengthValueChanged;
				MagnificationView.MagnificationTextChanged += MagnificationView_MagnificationTextChanged;
				MagnificationView.ShowDistanceLine += MagnificationViewOnShowDistanceLine;
				MagnificationView.HideDistanceLine += MagnificationView_HideDistanceLine;
			}
		}

		private void UnsubscribeMagnificationViewEvents()
		{
			if (MagnificationView != null)
			{
				MagnificationView.SelectedMagnificationChanged -= MagnificationView_SelectedMagnificationChanged;
				MagnificationView.SelectedUnitChanged -= MagnificationView_SelectedUnitChanged;
				MagnificationView.LengthValueChanged -= MagnificationView_LengthValueChanged;
				MagnificationView.MagnificationTextChanged -= MagnificationView_MagnificationTextChanged;
				MagnificationView.ShowDistanceLine -= MagnificationViewOnShowDistanceLine;
				MagnificationView.HideDistanceLine -= MagnificationView_HideDistanceLine;
			}
		}

		private void HideDistanceLine()
		{
			// Clearing the field lets the next ShowDistanceLine create a fresh line.
			RemoveDistanceLineOverlay();
			_distanceLineAnnotation = null;
		}

		private void ApplyCalibration(bool showErrorMessage)
		{
			ApplyCalibration(showErrorMessage, UnitStrings.UseSystemUnits);
		}

		private void ApplyCalibration(bool showErrorMessage, UnitStrings unit)
		{
			if (CanApplyCalibration())
			{
				// Converts the overlay length to image pixels; for example, a 400-unit line at
				// zoom factor 2 gives 200 pixels.
				var lengthInPixel = _distanceLineAnnotation.Length / LiveViewer.ZoomFactor;
				var magnification = MagnificationView.Magnifications[_currentMagnificationIndex];
				// An explicit unit wins; otherwise the row's unit is used, falling back to Microns
				// when it is null.
				UnitStrings measurementUnit = unit != UnitStrings.UseSystemUnits ? unit : magnification.Unit ?? UnitStrings.Microns; // not change the unit setting of the Calibration
				// The typed length is converted to micrometres, the unit of the camera's pixel size
				// that CalculateDisplayCalibrationValue divides by it, so that all rows store their
				// calibration in the same unit.
				var calibration = new Calibration(_currentLength, measurementUnit.ToString());
				var unitCalibration = calibration.ConvertTo(UnitStrings.Microns);
				// Stores micrometres per pixel. For example, 50 micrometres over 200 pixels
				// gives 0.25 um per pixel.
				double value = unitCalibration.CalibrationValue / lengthInPixel; // calibration value in micrometre per pixel
				magnification.CalibrationValue = value;
				// The live pixel width is stored with the calibration;
				// CalculateDisplayCalibrationValue divides it by the calibration to get the
				// factor.
				magnification.PixelSize = _camera.LivePixelSize.Width;
			}
			else
			{
				// Every call in this class passes false, so calibration attempts that cannot run
				// are silently skipped.
				if (showErrorMessage)
				{
					RALVONOMessageBox.Show(AnnotationViewStrings.DefineCalibrationError, AnnotationViewStrings.LASEzTitle,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
		}

		private bool CanApplyCalibration()
		{
			// Preconditions for ApplyCalibration: a line must exist, the grid must be available,
			// the zoom must be non-zero (it is a divisor), and the row index must be in range.
			return _distanceLineAnnotation != null && MagnificationView != null && (LiveViewer.ZoomFactor != 0) && MagnificationView.Magnifications.Count > _currentMagnificationIndex;
		}

		/// <summary>
		/// Destroys the plug-in.
		/// </summary>
		public override void Destroy()
		{
			// Releases the plug-ins created in Initialise; the preferences handlers are detached
			// before that view is destroyed.
			base.Destroy();

			IPluginManager pluginManager = theFramework.PluginManager;

			if (_modelPlugIn != null)
			{
				pluginManager.DestroyPlugin(_modelPlugIn);
				_modelPlugIn = null;
			}

			if (_preferencesView != null)
			{
				_preferencesView.PreferencesAboutToBeShown -= _preferencesView_PreferencesAboutToBeShown;
				_preferencesView.OKButtonClick -= PreferencesViewOnOKButtonClick;
				_preferencesView.CancelButtonClick -= PreferencesViewOnCancelButtonClick;
				pluginManager.DestroyPlugin(_preferencesView);
				_preferencesView = null;
			}

			if (_calibrationModel != null)
			{
				pluginManager.DestroyPlugin(_calibrationModel);
			}

			if (_camera != null)
			{
				pluginManager.DestroyPlugin(_camera);
				_camera = null;
			}

			Log.TraceInfo(csName + " destroyed.");
		}

		/// <summary>
		/// Activates the plug-in.
		/// </summary>
		public override void Activate()
		{
			base.Activate();

			IGUIManager guiManager = theFramework.GUIManager;

			// The annotation panel is placed on the Acquisition page.
			guiManager.AddCollapsiblePanel(WorkflowTopic.Acquisition, AcquireView.AcquirePageLabel, _uiControl.AnnotationPanel, OrderPanels.LiveAnnotation);

			// The presenter is initialised before the drawing mode and event handlers are set up.
			_presenter.Initialise();

			SetDrawingMode();

			_uiControl.DrawingModeChanged += _uiControl_DrawingModeChanged;
			_uiControl.SelectedColourChanged += _uiControl_SelectedColourChanged;
			_uiControl.LineThicknessChanged += _uiControl_LineThicknessChanged;
			_uiControl.ShowAnnotationsChanged += _uiControl_ShowAnnotationsChanged;

			_camera.ActiveCameraChanged += _camera_ActiveCameraChanged;
			_camera.ActiveCameraChanging += _camera_ActiveCameraChanging;
			LiveViewer.KeyDown += LiveViewer_KeyDown;
			guiManager.ImageViewer.GrabbedImageSaved += ImageViewer_GrabbedImageSaved;
			guiManager.ActiveWorkflowItemChanged += GUIManager_ActiveWorkflowItemChanged;
			guiManager.ActiveWorkflowItemChanging += GUIManager_ActiveWorkflowItemChanging;

			_polylineController.Viewer = LiveViewer;
			// Requesting control may set ViewerInteractionControl, whose setter updates the UI and
			// the polyline creator again.
			RequestViewerInteractionControl();

			Log.TraceInfo(csName + " activated.");
		}

		/// <summary>
		/// Deactivates the plug-in.
		/// </summary>
		public override void Deactivate()
		{
			base.Deactivate();

			// Overlays are cleared and interaction control is released before the UI, camera and
			// viewer handlers are detached.
			SetDrawingMode();
			ClearAllAnnotationOverlays();
			ReleaseViewerInteractionControl();

			_camera.ActiveCameraChanged -= _camera_ActiveCameraChanged;
			LiveViewer.KeyDown -= LiveViewer_KeyDown;

			_uiControl.DrawingModeChanged -= _uiControl_DrawingModeChanged;
			_uiControl.SelectedColourChanged -= _uiControl_SelectedColourChanged;
			_uiControl.LineThicknessChanged -= _uiControl_LineThicknessChanged;
			_uiControl.ShowAnnotationsChanged -= _uiControl_ShowAnnotationsChanged;

			_polylineController.Viewer = null;

			IGUIManager guiManager = theFramework.GUIManager;

			guiManager.ImageViewer.GrabbedImageSaved -= ImageViewer_GrabbedImageSaved;
			guiManager.ActiveWorkflowItemChanged -= GUIManager_ActiveWorkflowItemChanged;
			guiManager.RemoveCollapsiblePanel(WorkflowTopic.Acquisition, AcquireView.AcquirePageLabel, _uiControl.AnnotationPanel);

			Log.TraceInfo(csName + " deactivated.");
		}

		#endregion Plugin

		#region ILiveAnnotationView

		/// <summary>
		/// Gets or sets a flag indicating whether annotation creation is enabled.
		/// </summary>
		public bool IsAnnotationCreationEnabled { get; set; }

		/// <summary>
		/// Gets or sets a flag indicating whether annotation display is enabled.
		/// </summary>
		public bool IsAnnotationDisplayEnabled
		{
			// The display flag has no field of its own; it lives in the UI control's Show
			// Annotations setting.
			get { return _uiControl.ShowAnnotations; }
			set { _uiControl.ShowAnnotations = value; }
		}

		/// <summary>
		/// Sets the current array of annotation.
		/// </summary>
		/// <param name="annotations">The annotations.</param>
		public void SetAnnotations(IAnnotation[] annotations)
		{
			// A null array throws; an empty array just clears the polyline overlays and refreshes
			// the viewer.
			if (annotations == null)
			{
				throw new ArgumentNullException("annotations");
			}

			// Only polyline overlays are removed here; any distance line overlay already on the
			// viewer stays.
			ClearAllAnnotationOverlays();

			foreach (IAnnotation annotation in annotations)
			{
				// Each annotation becomes a polyline or distance line overlay depending on its
				// runtime type; other annotation types are ignored.
				var polylineAnnotation = annotation as PolylineAnnotation;

				if (polylineAnnotation != null)
				{
					var polylineOverlay = new PolylineAnnotationOverlay(polylineAnnotation, _polylineController);
					polylineOverlay.SizeScalingProvider = GetAnnotationLineWidthScaling;
					LiveViewer.Overlays.Add(polylineOverlay);
				}
				else
				{
					var distanceLineAnnotation = annotation as DistanceLineAnnotation;
					if (distanceLineAnnotation != null)
					{
						var distanceLineOverlay = new DistanceLineAnnotationOverlay(distanceLineAnnotation,
																		   _distanceLineSelectionController);
						distanceLineOverlay.SizeScalingProvider = GetAnnotationLineWidthScaling;
						LiveViewer.Overlays.Add(distanceLineOverlay);
					}
				}
			}
			// Overlays are hidden only when display is off and no distance line overlay exists, so
			// a calibration line stays visible.
			if (CanHideAnnotations())
			{
				LiveViewer.Overlays.HideAll();
			}
			LiveViewer.Refresh();
		}

		private bool CanHideAnnotations()
		{
			IOverlayItem item = LiveViewer.Overlays.FirstOrDefault(p => p is DisplayEngine.Overlays.DistanceLineOverlay);
			return (!IsAnnotationDisplayEnabled && item == null);
		}

		/// <summary>
		/// Gets an array of selected annotations.
		/// </summary>
		/// <returns>Any array of selected annotations.</returns>
		public IAnnotation[] GetSelectedAnnotations()
		{
			// The cast below works because the only overlays this class creates with
			// _polylineController are PolylineAnnotationOverlay instances.
			PolylineOverlay[] selectedOverlays = _polylineController.GetSelectedOverlays();
			List<IAnnotation> annotations = new List<IAnnotation>();

			foreach (PolylineOverlay overlay in selectedOverlays)
			{
				var polylineAnnotationOverlay = (PolylineAnnotationOverlay)overlay;
				annotations.Add(polylineAnnotationOverlay.Annotation);
			}

			return annotations.ToArray();
		}

		/// <summary>
		/// Gets or sets the colour of the selected annotation(s).
		/// </summary>
		public Color SelectedColour
		{
			get
			{
				return _uiControl.SelectedColour;
			}
			set
			{
				_uiControl.SelectedColour = value;
			}
		}

		/// <summary>
		/// Gets or sets the thickness of the selected annotation(s).
		/// </summary>
		public int SelectedLineThickness
		{
			get
			{
				return _uiControl.LineThickness;
			}
			set
			{
				_uiControl.LineThickness = value;
			}
		}

		/// <summary>
		/// Gets or sets the minimum available line thickness.
		/// </summary>
		public int MinimumLineThickness
		{
			get
			{
				return _uiControl.MinimumLineThickness;
			}
			set
			{
				_uiControl.MinimumLineThickness = value;
			}
		}

		/// <summary>
		/// Gets or sets the maximum available line thickness.
		/// </summary>
		public int MaximumLineThickness
		{
			get
			{
				return _uiControl.MaximumLineThickness;
			}
			set
			{
				_uiControl.MaximumLineThickness = value;
			}
		}

		#endregion ILiveAnnotationView

		#region Event handling -- application

		void GUIManager_ActiveWorkflowItemChanging(object sender, CancelEventArgs cancelEventArgs)
		{
			// Records the workflow being left, for GUIManager_ActiveWorkflowItemChanged.
			previousWorkflow = theFramework.GUIManager.ActiveWorkflowItem;
		}

		void GUIManager_ActiveWorkflowItemChanged(object sender, EventArgs e)
		{
			var currentWorkflow = theFramework.GUIManager.ActiveWorkflowItem;
			// Switches that neither enter nor leave Acquisition are ignored.
			if (previousWorkflow != WorkflowTopic.Acquisition && currentWorkflow != WorkflowTopic.Acquisition)
			{
				return;
			}

			// Leaving Acquisition saves the display flag and turns display off; returning restores
			// it. For example, leaving with display on saves true and hides the annotations, and
			// coming back shows them again.
			if (currentWorkflow != WorkflowTopic.Acquisition)
			{
				_tempAnnotationDisplayEnable = IsAnnotationDisplayEnabled;
				IsAnnotationDisplayEnabled = false;
			}
			else
			{
				IsAnnotationDisplayEnabled = _tempAnnotationDisplayEnable;
			}
			UnselectAllAnnotations();
		}

		void _uiControl_LineThicknessChanged(object sender, EventArgs e)
		{
			// Besides notifying the presenter, the in-progress creator overlay is restyled so that
			// the stroke being drawn matches the panel.
			_presenter.NotifySelectedLineThicknessChanged();
			// update current active annotation
			if (_polylineCreator != null)
			{
				_polylineCreator.Overlay.Graphic.LineThickness = _uiControl.LineThickness;
				_polylineCreator.Overlay.Refresh();
			}
		}

		void _uiControl_SelectedColourChanged(object sender, EventArgs e)
		{
			_presenter.NotifySelectedColourChanged();
			// update current active annotation
			if (_polylineCreator != null)
			{
				_polylineCreator.Overlay.Graphic.LineColour = _uiControl.SelectedColour;
				_polylineCreator.Overlay.Refresh();
			}
		}

		void _uiControl_DrawingModeChanged(object sender, EventArgs e)
		{
			UpdateAnnotationCreator();
		}

		void _uiControl_ShowAnnotationsChanged(object sender, EventArgs e)
		{
			ShowAnnotationChanged();
		}

		private void ShowAnnotationChanged()
		{
			UpdateUiState();
			UpdateAnnotationCreator();
			UpdateAnnotationVisibility();
		}

		void LiveViewer_KeyDown(object sender, KeyEventArgs e)
		{
			// Keys act only in Acquisition and only when IsAnnotationInteractionAllowed holds.
			if (theFramework.GUIManager.ActiveWorkflowItem != WorkflowTopic.Acquisition ||
				!IsAnnotationInteractionAllowed)
			{
				return;
			}

			// Delete removes the selected polylines through the presenter; Ctrl+A selects every
			// polyline on the viewer.
			if (e.KeyCode == Keys.Delete)
			{
				IAnnotation[] selectedAnnotations = GetSelectedAnnotations();
				_presenter.DeleteAnnotations(selectedAnnotations);
			}
			else if (e.Control && e.KeyCode == Keys.A)
			{
				_polylineController.SelectAll();
			}
		}

		/// <summary>
		/// Runs on DrawingComplete; when creation is disabled, the message is shown and the drawn
		/// path is not turned into an annotation.
		/// </summary>
		void _polylineCreator_InitialisationComplete(object sender, EventArgs e)
		{
			if (!IsAnnotationCreationEnabled)
			{
				RALVONOMessageBox.Show(theFramework.GUIManager.GetMainForm(), string.Format(AnnotationViewStrings.MaximumLiveAnnotationLimitMessage, Environment.NewLine),
					AnnotationViewStrings.AnnotationMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			// The selection step needs an overlay for the new annotation to be on the viewer by
			// the time CreatePolylineAnnotation returns, because FindOverlay searches the viewer's
			// overlays.
			PolylineAnnotation newAnnotation = _presenter.CreatePolylineAnnotation(_uiControl.SelectedColour, _uiControl.LineThickness, _polylineCreator.Overlay.Graphic.GetVertices());
			_polylineController.SetSelected(FindOverlay(newAnnotation), true);
		}

		/// <summary>
		/// Runs on DrawingStarted; setting Cancel stops the stroke before anything is drawn.
		/// </summary>
		void _polylineCreator_InteractionStarted(object sender, CancelEventArgs e)
		{
			if (!IsAnnotationCreationEnabled)
			{
				e.Cancel = true;
				RALVONOMessageBox.Show(theFramework.GUIManager.GetMainForm(), string.Format(AnnotationViewStrings.MaximumLiveAnnotationLimitMessage, Environment.NewLine),
					AnnotationViewStrings.AnnotationMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			UnselectAllAnnotations();
		}

		#endregion Event handling -- application

		#region Event handling -- hardware

		void _camera_ActiveCameraChanged(object sender, EventArgs e)
		{
			// Camera events may arrive on another thread; Invoke re-runs the handler synchronously
			// on the panel's UI thread.
			Control panel = _uiControl.AnnotationPanel;
			if (panel.InvokeRequired)
			{
				panel.Invoke(new EventHandler(_camera_ActiveCameraChanged), sender, e);
				return;
			}

			UpdateUiState();
			UpdateAnnotationCreator();
			UpdateAnnotationVisibility();
		}

		void _camera_ActiveCameraChanging(object sender, EventArgs e)
		{
			Control panel = _uiControl.AnnotationPanel;
			if (panel.InvokeRequired)
			{
				panel.Invoke(new EventHandler(_camera_ActiveCameraChanging), sender, e);
				return;
			}
			// While the camera is changing, it is treated as absent: editing is disabled and
			// overlays are hidden until ActiveCameraChanged re-evaluates HasCamera.
			UpdateUiState(false);
			UpdateAnnotationCreator();
			UpdateAnnotationVisibility(false);
		}

		#endregion Event handling -- hardware

		#region Private code

		/// <summary>
		/// When control is granted, overlay interaction is enabled and revocation is watched; when
		/// refused, the code waits for InteractionControlReleased and then retries.
		/// </summary>
		private void RequestViewerInteractionControl()
		{
			if (ViewerInteractionControl == null)
			{
				ViewerInteractionSettingsAccessor viewerInteractionControl = LiveViewer.InteractionCoordinator.RequestInteractionControl(0);

				if (viewerInteractionControl != null)
				{
					viewerInteractionControl.IsOverlayInteractionEnabled = true;
					viewerInteractionControl.InteractionControlRevoked += ViewerInteractionControl_InteractionControlRevoked;
					ViewerInteractionControl = viewerInteractionControl;
				}
				else
				{
					ConnectToViewerInteractionCoordinatorEvents(true);
				}
			}
		}

		private void ReleaseViewerInteractionControl()
		{
			if (ViewerInteractionControl != null)
			{
				ViewerInteractionControl.InteractionControlRevoked -= ViewerInteractionControl_InteractionControlRevoked;
				ViewerInteractionControl.ReleaseInteractionControl();
				ViewerInteractionControl = null;
			}
			ConnectToViewerInteractionCoordinatorEvents(false);
		}

		/// <summary>
		/// After a revocation, control is requested again at once; if the request fails, the code
		/// falls back to waiting for a release.
		/// </summary>
		void ViewerInteractionControl_InteractionControlRevoked(object sender, EventArgs e)
		{
			ReleaseViewerInteractionControl();
			RequestViewerInteractionControl();
		}

		void ConnectToViewerInteractionCoordinatorEvents(bool connect)
		{
			// Idempotent: asking for the current state does nothing.
			if (connect != _viewerInteractionCoordinatorEventsConnected)
			{
				if (connect)
				{
					LiveViewer.InteractionCoordinator.InteractionControlReleased += InteractionCoordinator_InteractionControlReleased;
				}
				else
				{
					LiveViewer.InteractionCoordinator.InteractionControlReleased -= InteractionCoordinator_InteractionControlReleased;
				}

				_viewerInteractionCoordinatorEventsConnected = connect;
			}
		}

		void InteractionCoordinator_InteractionControlReleased(object sender, EventArgs e)
		{
			// The listener is removed before the retry; RequestViewerInteractionControl
			// re-attaches it if the request fails again.
			ConnectToViewerInteractionCoordinatorEvents(false);
			RequestViewerInteractionControl();
		}

		ViewerInteractionSettingsAccessor ViewerInteractionControl
		{
			get
			{
				return _viewerInteractionControl;
			}
			set
			{
				// UI state, the polyline creator and the selection are refreshed only when the
				// reference actually changes.
				if (value != _viewerInteractionControl)
				{
					_viewerInteractionControl = value;
					UpdateUiState();
					UpdateAnnotationCreator();
					UnselectAllAnnotations();
				}
			}
		}

		IMagnificationPreferencesView MagnificationView
		{
			get { return _preferencesView.MagnificationPreferencesView; }
		}

		void ImageViewer_GrabbedImageSaved(object sender, GrabbedImageSavedEventArgs e)
		{
			_presenter.NotifyImageGrabbed(e.Image, e.Filename);
		}

		/// <summary>
		/// Scales line widths from the camera's native capture size to the viewport; with no
		/// coordinate info, a default context is returned.
		/// </summary>
		CoordinateTransformContext GetAnnotationLineWidthScaling(ICoordinateInfoProvider coordInfo)
		{
			if (coordInfo == null)
			{
				return new CoordinateTransformContext();
			}
			RectangleF viewportRegion = coordInfo.GetMappingRegion(CoordinateSystems.Logical);
			var nativeImageSize = new SizeF((float)_camera.CaptureXResolution, (float)_camera.CaptureYResolution);
			// When either capture resolution is zero, the viewport size is used as the native
			// size, so both sides of the scaling match.
			if (nativeImageSize.Width == 0 || nativeImageSize.Height == 0)
			{
				nativeImageSize = viewportRegion.Size;
			}

			return CoordinateTransformContext.Scaling(false, nativeImageSize, true, viewportRegion.Size);
		}

		void UnselectAllAnnotations()
		{
			_polylineController.UnSelectAll();
		}

		PolylineAnnotationOverlay FindOverlay(IAnnotation annotation)
		{
			// Matches by annotation reference; returns null when no overlay holds this annotation.
			return GetAllAnnotationOverlays().FirstOrDefault(overlay => overlay.Annotation == annotation);
		}

		private DistanceLineAnnotationOverlay DistanceLineOverlay(IAnnotation annotation)
		{
			return GetAllDistanceLineOverlays().FirstOrDefault(overlay => overlay.Annotation == annotation);
		}

		bool IsAnnotationInteractionAllowed
		{
			get
			{
				// Drawing, key commands and selection need all three: a camera, annotation display
				// on, and viewer interaction control held.
				return (_camera.HasCamera && IsAnnotationDisplayEnabled && ViewerInteractionControl != null);
			}
		}

		void SetDrawingMode()
		{
			UpdateUiState();
			UpdateAnnotationCreator();
		}

		void ConnectAnnotationSelectedEvents(bool connect)
		{
			if (connect == _annotationSelectedEventsConnected)
			{
				return;
			}

			// Selection tracking is on only while the freehand creator is active, as decided in
			// UpdateAnnotationCreator.
			if (connect)
			{
				_polylineController.SelectionChanged += _polylineController_SelectionChanged;
			}
			else
			{
				_polylineController.SelectionChanged -= _polylineController_SelectionChanged;
			}

			_annotationSelectedEventsConnected = connect;
		}

		void _polylineController_DrawingStarted(object sender, CancelEventArgs e)
		{
			if (!IsAnnotationCreationEnabled)
			{
				e.Cancel = true;
				RALVONOMessageBox.Show(theFramework.GUIManager.GetMainForm(), string.Format(AnnotationViewStrings.MaximumLiveAnnotationLimitMessage, Environment.NewLine),
					AnnotationViewStrings.AnnotationMessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		void UpdateAnnotationCreator()
		{
			// Currently, all plot types are associated with freehand mode.
			bool connectEvents;

			// The creator exists only in freehand mode while interaction is allowed; it is created
			// lazily once and reused on later calls.
			if (_uiControl.DrawingMode == LineDrawMode.FreehandLine && IsAnnotationInteractionAllowed)
			{
				if (_polylineCreator == null)
				{
					// create it
					_polylineCreator = new PolylineCreationController(LiveViewer, FreehandPolylineDrawingBehaviour.Create);
					_polylineCreator.DrawingComplete += _polylineCreator_InitialisationComplete;
					_polylineCreator.DrawingStarted += _polylineCreator_InteractionStarted;
					_polylineCreator.BeginDrawing();
					_polylineCreator.Overlay.CoordinateSystem = CoordinateSystems.ModelMapped;
					// The new stroke takes the panel's current colour, thickness and line-width
					// scaling.
					_polylineCreator.Overlay.Graphic.LineColour = _uiControl.SelectedColour;
					_polylineCreator.Overlay.Graphic.LineThickness = _uiControl.LineThickness;
					_polylineCreator.Overlay.SizeScalingProvider = GetAnnotationLineWidthScaling;
				}
				connectEvents = true;
				UnselectAllAnnotations();
			}
			else
			{
				if (_polylineCreator != null)
				{
					_polylineCreator.DrawingComplete -= _polylineCreator_InitialisationComplete;
					_polylineCreator.DrawingStarted -= _polylineCreator_InteractionStarted;

					// remove drawing mode overlay
					PolylineOverlay creatorOverlay = _polylineCreator.EndDrawing();
					creatorOverlay.SizeScalingProvider = null;

					_polylineCreator = null;
				}
				connectEvents = false;
			}
			ConnectAnnotationSelectedEvents(connectEvents);
		}

		void UpdateUiState()
		{
			UpdateUiState(_camera != null && _camera.HasCamera);
		}

		void UpdateUiState(bool enabled)
		{
			var interactionAllowed = (ViewerInteractionControl != null);
			// Colour and thickness editing need enabled, display on and interaction control; the
			// Show Annotations checkbox depends on enabled alone.
			_uiControl.ColourSelectionEnabled = enabled && IsAnnotationDisplayEnabled && interactionAllowed;
			_uiControl.LineThicknessEditingEnabled = enabled && IsAnnotationDisplayEnabled && interactionAllowed;
			_uiControl.ShowAnnotationsEditingEnabled = enabled;
		}

		void UpdateAnnotationVisibility()
		{
			UpdateAnnotationVisibility(_camera != null && _camera.HasCamera);
		}

		void UpdateAnnotationVisibility(bool visible)
		{
			// Only polyline overlays are toggled; distance line overlays keep their visibility.
			bool isVisible = visible && IsAnnotationDisplayEnabled;
			foreach (PolylineAnnotationOverlay annotationOverlay in GetAllAnnotationOverlays())
			{
				annotationOverlay.Visible = isVisible;
			}
		}

		ImageOverlayViewer LiveViewer
		{
			get
			{
				return theFramework.GUIManager.ImageViewer.DxViewer;
			}
		}

		private IEnumerable<PolylineAnnotationOverlay> GetAllAnnotationOverlays()
		{
			// Returns a snapshot list, so callers such as ClearAllAnnotationOverlays can remove
			// items from Overlays while iterating.
			List<PolylineAnnotationOverlay> annotationOverlays = new List<PolylineAnnotationOverlay>();

			foreach (var overlay in LiveViewer.Overlays)
			{
				if (overlay is PolylineAnnotationOverlay)
				{
					annotationOverlays.Add(overlay as PolylineAnnotationOverlay);
				}
			}
			return annotationOverlays;
		}

		private IEnumerable<DistanceLineAnnotationOverlay> GetAllDistanceLineOverlays()
		{
			List<DistanceLineAnnotationOverlay> annotationOverlays = new List<DistanceLineAnnotationOverlay>();

			foreach (var overlay in LiveViewer.Overlays)
			{
				if (overlay is DistanceLineAnnotationOverlay)
				{
					annotationOverlays.Add(overlay as DistanceLineAnnotationOverlay);
				}
			}
			return annotationOverlays;
		}

		private void RemoveDistanceLineOverlay()
		{
			// Removes only the first distance line overlay found; the presenter is told before it
			// leaves the viewer.
			var overlay = LiveViewer.Overlays.FirstOrDefault(p => p is DistanceLineAnnotationOverlay);
			if (overlay != null)
			{
				_presenter.RemoveDistanceLineOverlay();
				LiveViewer.Overlays.Remove(overlay);
			}
		}

		void ClearAllAnnotationOverlays()
		{
			IEnumerable<PolylineAnnotationOverlay> annotationOverlays = GetAllAnnotationOverlays();
			// The selection is cleared before the overlays are removed; each removed overlay loses
			// its scaling provider and controller.
			_polylineController.UnSelectAll();

			foreach (PolylineAnnotationOverlay overlay in annotationOverlays)
			{
				LiveViewer.Overlays.Remove(overlay);
				overlay.SizeScalingProvider = null;
				overlay.InteractionController = null;
			}
		}

		void _polylineController_SelectionChanged(object sender, EventArgs e)
		{
			IAnnotation[] annotations = GetSelectedAnnotations();

			// The panel takes on the style of a selection only when exactly one annotation is
			// selected; the thickness is converted to int.
			if (annotations.Length == 1)
			{
				_uiControl.SelectedColour = annotations[0].LineColour;
				_uiControl.LineThickness = (int)annotations[0].LineThickness;
			}
		}

		private static Diagnostics.TraceContext Log
		{
			get
			{
				// Every trace in this class goes through the shared annotation module log.
				return AnnotationModuleDiagnostics.Log;
			}
		}

		#endregion Private code

		#endregion Private methods
	}
}
