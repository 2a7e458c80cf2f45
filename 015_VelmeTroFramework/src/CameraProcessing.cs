using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;

namespace VelmeTro.Framework
{
	/// <summary>
	/// UserControl class to be used in a tab page for setup the camera's capturing parameters
	/// </summary>
	public class CameraProcessing : UserControl
	{
		/// <summary>
		/// Distance between individual controls
		/// </summary>
		protected const int PADDING = 4;

		#region Fields

		/// <summary>
		/// Painted control panel
		/// </summary>
		private RALVONOControlPanel _processingPanel;
		
		/// <summary>
		/// Flip horizontal checkbox
		/// </summary>
		private RALVONOCheckBox _flipHorizontal;

		/// <summary>
		/// Flip vertical checkbox
		/// </summary>
		private RALVONOCheckBox _flipVertical;

		/// <summary>
		/// Camera model reference
		/// </summary>
		private CameraHWModel _camera;

		/// <summary>
		/// Framework interface
		/// </summary>
		private IFrameworkServices _framework;

		/// <summary>
		/// Shading correction control
		/// </summary>
		private ShadingCorrectionCtrl _shadingCorrectionCtrl;

		/// <summary>
		/// Sharpening control
		/// </summary>
		private SharpeningCtrl _sharpeningCtrl;

		/// <summary>
		/// Required designer variable
		/// </summary>
		private readonly System.ComponentModel.Container _components;

		/// <summary>
		/// Topic for Framework
		/// </summary>
		private WorkflowTopic _topic;

		/// <summary>
		/// TabPage name for Framework
		/// </summary>
		private string _page;

		/// <summary>
		/// Collapsed height of the panel
		/// </summary>
		private readonly int _collapsedHeight;

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public CameraProcessing()
		{
			InitializeComponent();

			_processingPanel.Collapse();
			// Collapse first so the measured height is the caption-only height that
			// ArrangeControls uses as its starting offset; read while extended, it would be the
			// designer height of 166.
			_collapsedHeight = _processingPanel.Height;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Method to initialize the camera
		/// </summary>
		/// <param name="cameraModel">Camera model reference</param>
		/// <exception cref="ArgumentNullException">If cameraModel is null.</exception>
		public void SetCamera(CameraHWModel cameraModel)
		{
			if (cameraModel == null)
			{
				throw new ArgumentNullException("cameraModel");
			}

			_camera = cameraModel;
			// The sub-controls receive the camera before SetupFromCamera, because SetupFromCamera
			// calls into them.
			_shadingCorrectionCtrl.SetCamera(_camera);
			_sharpeningCtrl.SetCamera(_camera);
			SetupFromCamera();
		}

		/// <summary>
		/// Method to set framework interface
		/// </summary>
		/// <param name="theFramework">Framework interface</param>
		/// <param name="workflow">WorkflowTopic</param>
		/// <param name="tabPageName">Tab page name</param>
		/// <exception cref="ArgumentNullException">If theFramework or tabPageName is null.</exception>
		public void SetFramework(IFrameworkServices theFramework, WorkflowTopic workflow, string tabPageName)
		{
			if (theFramework == null)
			{
				throw new ArgumentNullException("theFramework");
			}
			else if (tabPageName == null)
			{
				throw new ArgumentNullException("tabPageName");
			}

			// Only the shading control receives the framework. The workflow topic is stored even
			// when it is null, since it is only passed on to RefreshTabPageLayout.
			_framework = theFramework;			
			_shadingCorrectionCtrl.SetFramework(_framework);
			_topic = workflow;
			_page = tabPageName;
		}

		/// <summary>
		/// Accessor to processing panel
		/// </summary>
		public RALVONOControlPanel ProcessingPanel
		{
			get { return _processingPanel; }
		}

		/// <summary>
		/// Method to refresh the camera parameters from the camera and display these parameters at the user interface
		/// </summary>
		public void RefreshFromCamera()
		{
			RefreshFromCamera(false);
		}

		/// <summary>
		/// Method to refresh the camera parameters from the camera and display these parameters at the user interface
		/// </summary>
		/// <param name="loadShadingFromCamera">If true load the shading settings from camera.</param>
		public void RefreshFromCamera(bool loadShadingFromCamera)
		{
			// Passing true makes the shading control reload its settings from the camera instead
			// of keeping its current ones.
			SetupFromCamera(loadShadingFromCamera);
		}

		/// <summary>
		/// Set control enabled / disabled (y/n)
		/// </summary>
		/// <param name="enable">true = enabled; false = disabled</param>
		public void SetPanelEnableState(bool enable)
		{
			SetPanelEnableState(enable, false);
		}

		/// <summary>
		/// Set control enabled / disabled (y/n)
		/// </summary>
		/// <param name="enable">true = enabled; false = disabled</param>
		/// <param name="loadShadingFromCamera">If true load the shading settings from camera.</param>
		public void SetPanelEnableState(bool enable, bool loadShadingFromCamera)
		{
			// When enabling, _camera must be non-null. SetupFromCamera guarantees this, but a
			// direct public call without SetCamera does not.
			if (enable)
			{
				// Each sub-control is set up between setting Enabled and Visible. Unsupported
				// features end up hidden as well as disabled.
				_shadingCorrectionCtrl.Enabled = _camera.IsShadingCorrectionSupported;
				_shadingCorrectionCtrl.SetupShadingCorrection(loadShadingFromCamera);
				_shadingCorrectionCtrl.Visible = _camera.IsShadingCorrectionSupported;

				_sharpeningCtrl.Enabled = _camera.IsSharpeningSupported;
				_sharpeningCtrl.SetupSharpening();
				_sharpeningCtrl.Visible = _camera.IsSharpeningSupported;

				_flipHorizontal.Visible = _camera.IsFlipHorizontalSupported;
				// A flip checkbox can be visible because the model supports it, yet still disabled
				// when no camera is attached.
				_flipHorizontal.Enabled = _camera.HasCamera;
				// Setting Checked raises CheckedChanged, which writes the same value back to the
				// camera.
				_flipHorizontal.Checked = _camera.FlipHorizontal;

				_flipVertical.Visible = _camera.IsFlipVerticalSupported;
				_flipVertical.Enabled = _camera.HasCamera;
				_flipVertical.Checked = _camera.FlipVertical;

				ArrangeControls();
			}
			else
			{
				_shadingCorrectionCtrl.Enabled = false;
				_sharpeningCtrl.Enabled = false;
				_flipHorizontal.Enabled = false;
				_flipVertical.Enabled = false;
			}
		}

		#endregion

		#region Protected methods
		/// <summary>
		/// Protected virtual method to initialize the state of the controls from the camera values
		/// </summary>
		protected virtual void SetupFromCamera()
		{
			SetupFromCamera(false);
		}

		/// <summary>
		/// Protected virtual method to initialize the state of the controls from the camera values
		/// </summary>
		/// <param name="loadShadingFromCamera">If true load the shading settings from camera.</param>
		protected virtual void SetupFromCamera(bool loadShadingFromCamera)
		{
			// Without a camera model or an attached camera the controls are only disabled.
			// Visibility and layout keep their last state.
			SetPanelEnableState(_camera != null && _camera.HasCamera, loadShadingFromCamera);
		}

		/// <summary>
		/// Method to arrange the controls orderly
		/// </summary>
		protected virtual void ArrangeControls()
		{
			// Layout starts below the caption area, which is the panel's height measured while
			// collapsed in the constructor; for example, a 24-pixel caption places the first
			// visible control at Top = 24.
			int nextTop = _collapsedHeight;

			if (_camera.IsShadingCorrectionSupported)
			{
				_shadingCorrectionCtrl.Height = _shadingCorrectionCtrl.RecommendedHeight;
				_shadingCorrectionCtrl.Top = nextTop;
				nextTop += _shadingCorrectionCtrl.Height + PADDING;
			}
			if (_camera.IsSharpeningSupported)
			{
				_sharpeningCtrl.Height = _sharpeningCtrl.RecommendedHeight;
				_sharpeningCtrl.Top = nextTop;
				nextTop += _sharpeningCtrl.Height + PADDING;
			}
			if (_camera.IsFlipHorizontalSupported || _camera.IsFlipVerticalSupported)
			{
				_flipHorizontal.Top = nextTop;
				_flipVertical.Top = nextTop;
				// Both checkboxes share one row, so the next offset is taken from the vertical
				// checkbox's bottom rather than by adding a height. This row is reserved if either
				// flip is supported.
				nextTop = _flipVertical.Bottom + PADDING;
			}

			// ExtendedHeight is always updated so a later expand opens to the new size; the live
			// height only changes when the panel is already extended, otherwise collapsing would
			// be undone.
			_processingPanel.ExtendedHeight = nextTop;
			if (_processingPanel.PanelState == ControlPanelState.Extended)
			{
				_processingPanel.Height = nextTop;
				if (_framework != null)
				{
					// The hosting tab page has to re-layout after the panel height changes. This
					// is skipped until SetFramework has been called.
					_framework.GUIManager.RefreshTabPageLayout(_topic, _page);
				}
			}
		}
		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && _components != null)
			{
				_components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CameraProcessing));
			_processingPanel = new RALVONOControlPanel();
			_flipHorizontal = new RALVONOCheckBox();
			_flipVertical = new RALVONOCheckBox();
			_shadingCorrectionCtrl = new ShadingCorrectionCtrl();
			_sharpeningCtrl = new SharpeningCtrl();
			_processingPanel.SuspendLayout();
			SuspendLayout();
			// 
			// _processingPanel
			// 
			_processingPanel.Animation = true;
			_processingPanel.BackColor = Color.FromArgb(212, 211, 204);
			_processingPanel.CaptionAsLink = false;
			_processingPanel.CaptionLine = true;
			_processingPanel.Controls.Add(_flipVertical);
			_processingPanel.Controls.Add(_shadingCorrectionCtrl);
			_processingPanel.Controls.Add(_sharpeningCtrl);
			_processingPanel.Controls.Add(_flipHorizontal);
			_processingPanel.CornerType = RoundedCorner.Right;
			_processingPanel.ExtendedHeight = 166;
			_processingPanel.Floating = true;
			_processingPanel.FloatingState = false;
			resources.ApplyResources(_processingPanel, "_processingPanel");
			_processingPanel.HelpIcon = false;
			_processingPanel.RALVONOContextMenu = null;
			_processingPanel.MdiParent = null;
			_processingPanel.Name = "_processingPanel";
			_processingPanel.Opacity = 0;
			_processingPanel.Owner = null;
			_processingPanel.PanelState = ControlPanelState.Extended;
			_processingPanel.PanelStyle = ControlPanelStyle.Full;
			_processingPanel.ShowInTaskbar = false;
			_processingPanel.Steps = 3;
			_processingPanel.TopMost = true;
			_processingPanel.UseBackColor = false;
			// 
			// _flipHorizontal
			// 
			_flipHorizontal.BackColor = Color.FromArgb(212, 211, 204);
			resources.ApplyResources(_flipHorizontal, "_flipHorizontal");
			_flipHorizontal.ForeColor = Color.Black;
			_flipHorizontal.RALVONOContextMenu = null;
			_flipHorizontal.Name = "_flipHorizontal";
			_flipHorizontal.UseVisualStyleBackColor = false;
			_flipHorizontal.CheckedChanged += new System.EventHandler(flipHorizontal_CheckedChanged);
			// 
			// _flipVertical
			// 
			resources.ApplyResources(_flipVertical, "_flipVertical");
			_flipVertical.BackColor = Color.FromArgb(212, 211, 204);
			_flipVertical.ForeColor = Color.Black;
			_flipVertical.RALVONOContextMenu = null;
			_flipVertical.Name = "_flipVertical";
			_flipVertical.UseVisualStyleBackColor = false;
			_flipVertical.CheckedChanged += new System.EventHandler(flipVertical_CheckedChanged);
			// 
			// _shadingCorrectionCtrl
			// 
			resources.ApplyResources(_shadingCorrectionCtrl, "_shadingCorrectionCtrl");
			_shadingCorrectionCtrl.Name = "_shadingCorrectionCtrl";
			_shadingCorrectionCtrl.SizeChanged += new EventHandler(Subcontrol_Resized);
			// 
			// _sharpeningCtrl
			// 
			resources.ApplyResources(_sharpeningCtrl, "_sharpeningCtrl");
			_sharpeningCtrl.Name = "_sharpeningCtrl";
			_sharpeningCtrl.SizeChanged += new EventHandler(Subcontrol_Resized);
			// 
			// CameraProcessing
			// 
			Controls.Add(_processingPanel);
			Name = "CameraProcessing";
			resources.ApplyResources(this, "$this");
			_processingPanel.ResumeLayout(false);
			_processingPanel.PerformLayout();
			ResumeLayout(false);

		}
		#endregion

		#region Event Handlers

		/// <summary>
		/// Method to handle the Checked State change event of the flipHorizontal checkbox
		/// </summary>
		/// <param name="sender">Sender of the Event</param>
		/// <param name="e">Unreference event parameters</param>
		private void flipHorizontal_CheckedChanged(object sender, EventArgs e)
		{
			// Each toggle is pushed straight to the camera model, including toggles caused by
			// code.
			_camera.FlipHorizontal = _flipHorizontal.Checked;
		}

		/// <summary>
		/// Method to handle the Checked State change event of the flipVertical checkbox
		/// </summary>
		/// <param name="sender">Sender of the Event</param>
		/// <param name="e">Unreference event parameters</param>
		private void flipVertical_CheckedChanged(object sender, EventArgs e)
		{
			_camera.FlipVertical = _flipVertical.Checked;
		}

		/// <summary>
		/// Method to handle the Resize event of the subcontrols
		/// </summary>
		/// <param name="sender">Sender of the Event</param>
		/// <param name="e">Unreference event parameters</param>
		private void Subcontrol_Resized(object sender, EventArgs e)
		{
			// A sub-control that changes its own size shifts everything below it, so the whole
			// stack is laid out again. ArrangeControls reads _camera, so this relies on SetCamera
			// having been called first.
			ArrangeControls();
		}

		#endregion
	}
}
