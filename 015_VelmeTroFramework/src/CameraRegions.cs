/*
 * Manages the rectangular regions drawn over a camera's image viewer: a capture region, a
 * spot-exposure region and a focus region, each kept on the camera in 0–100 units and shown as a
 * normalised 0–1 overlay. A rectangle dragged with the left mouse button becomes the pending
 * currentRoi, and a context menu then lets the user assign it to one of these roles, apply white
 * balance to it, or drop it. Setup must run first, because camera, framework and focusRoi stay
 * null until it assigns them, wires the viewer and camera events, and syncs the panel from the
 * camera. The three focus radio buttons drive SetFocus_Find, SetFocus_Zoom and SetFocus_Off, which
 * set the camera's focus mode, zoom the live view for Zoom, and run a 100 ms timer that polls the
 * camera's focus score into the indicator.
 */
using System.Reflection;
using VelmeTro.DisplayServices.ImageDisplay;
using VelmeTro.Framework.DisplayEngine;
using VelmeTro.Framework.LiveImageViewer;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using VelmeTro.GUI;
using VelmeTro.MotorizedDevices;
using VelmeTro.SubControls;
using VelmeTro.Utilities;

namespace VelmeTro.Framework
{
    /// <summary>
    /// A user control that owns the regions panel and every region overlay for one camera; the
    /// ICameraRegions members are its entry points from the rest of the framework.
    /// </summary>
    public class CameraRegions : UserControl, ICameraRegions
    {
        #region Fields

        /// <summary>
        /// Set once SetupGDICreation has built the rectangle creator and attached GdiRoiCreated, so
        /// repeated calls don't attach the handler twice.
        /// </summary>
        private bool gdiSetup;
        private readonly System.ComponentModel.Container components;
        private readonly ResourceManager rm;
        private CameraHWModel camera;
        private GDIRectangularRoi captureRoi;
        /// <summary>
        /// The rectangle the user has just drawn, still waiting for a menu choice. A handler that
        /// adopts it sets it back to null, and while it is null the display methods load their
        /// bounds from the camera instead.
        /// </summary>
        private GDIRectangularRoi currentRoi;
        private WorkflowTopic displayTabInTopic;
        /// <summary>
        /// Flipped by WireEvents and UnwireEvents, so each subscription exists at most once however
        /// often Setup runs.
        /// </summary>
        private bool eventsWired;
        private FocusIndicator focusIndicator;
        private MenuCommand focusMenuItem;
        private RALVONORadioButton focusModeFind;
        private RALVONORadioButton focusModeOff;
        private RALVONORadioButton focusModeZoom;
        private GDIRectangularRoi focusRoi;
        private IFrameworkServices framework;
        private GDIRoiCreator gdiRoiCreator;
        private RALVONOFrameLabel focusMode;
        private RALVONOCheckBox roiCheckBox;
        private RALVONOContextMenu roiContextMenu;
        private MenuCommand roiMenuItem;
        private RALVONOControlPanel roiPanel;
        private RALVONOCheckBox spotExposureCheckBox;
        private MenuCommand spotExposureMenuItem;
        private GDIRectangularRoi spotExposureRoi;
        private MenuCommand whiteBalanceMenuItem;
        private MenuCommand zoomFocusMenuItem;
        /// <summary>
        /// The outline colours are what tell the user which role each overlay on the viewer plays.
        /// </summary>
        private readonly Color captureRoiColour = Color.LightGreen;
        private readonly System.Windows.Forms.Timer focusIndicatorTimer = new System.Windows.Forms.Timer();
        private readonly Color focusRoiColour = Color.Yellow;
        private readonly Color genericRoiColour = Color.White;
        private readonly Color spotExposureRoiColour = Color.HotPink;
        /// <summary>
        /// Time of the last timer tick that was actually processed; MinValue means no tick has been
        /// processed yet.
        /// </summary>
        private DateTime findFocusTimerChecker = DateTime.MinValue;

        #endregion

        #region Constructors

        public CameraRegions()
        {
            InitializeComponent();
            focusIndicatorTimer.Tick += focusIndicatorTimer_Elapsed;
            // Supplies the context-menu captions and the white-balance error texts.
            rm = new ResourceManager("VelmeTro.Framework.Resources.AcquireViewStrings", Assembly.GetExecutingAssembly());
            // InitializeComponent leaves the panel Expanded, so it is collapsed here;
            // RestartFocusTimer only starts the timer while the panel is expanded.
            roiPanel.PanelState = ControlPanelState.Collapsed;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Returns false rather than throwing when Setup has not yet assigned a camera.
        /// </summary>
        protected bool SafeHasCamera
        {
            get
            {
                bool hasCamera = false;
                if (camera != null)
                {
                    hasCamera = camera.HasCamera;
                }
                return hasCamera;
            }
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Builds the panel: a frame holding the three focus radio buttons and the focus indicator,
        /// plus the capture and spot-exposure check boxes. focusModeOff.Checked is set before its
        /// CheckedChanged handler is attached, so this initial check never reaches SetFocus_Off
        /// while focusRoi is still null.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CameraRegions));
            this.roiPanel = new VelmeTro.GUI.RALVONOControlPanel();
            this.focusMode = new VelmeTro.GUI.RALVONOFrameLabel();
            this.focusModeZoom = new VelmeTro.GUI.RALVONORadioButton();
            this.focusModeFind = new VelmeTro.GUI.RALVONORadioButton();
            this.focusModeOff = new VelmeTro.GUI.RALVONORadioButton();
            this.focusIndicator = new VelmeTro.Framework.FocusIndicator();
            this.spotExposureCheckBox = new VelmeTro.GUI.RALVONOCheckBox();
            this.roiCheckBox = new VelmeTro.GUI.RALVONOCheckBox();
            this.roiPanel.SuspendLayout();
            this.focusMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // roiPanel
            // 
            this.roiPanel.Animation = true;
            this.roiPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.roiPanel.CaptionAsLink = false;
            this.roiPanel.CaptionLine = true;
            this.roiPanel.Controls.Add(this.focusMode);
            this.roiPanel.Controls.Add(this.spotExposureCheckBox);
            this.roiPanel.Controls.Add(this.roiCheckBox);
            this.roiPanel.CornerType = VelmeTro.GUI.RoundedCorner.edRoundTopLeft;
            this.roiPanel.ExtendedHeight = 236;
            this.roiPanel.Floating = true;
            this.roiPanel.FloatingState = false;
            resources.ApplyResources(this.roiPanel, "roiPanel");
            this.roiPanel.HelpIcon = false;
            this.roiPanel.RALVONOContextMenu = null;
            this.roiPanel.MdiParent = null;
            this.roiPanel.Name = "roiPanel";
            this.roiPanel.Opacity = 0D;
            this.roiPanel.Owner = null;
            this.roiPanel.PanelState = VelmeTro.GUI.ControlPanelState.Expanded;
            this.roiPanel.PanelStyle = VelmeTro.GUI.ControlPanelStyle.Normal;
            this.roiPanel.ShowInTaskbar = false;
            this.roiPanel.Steps = 3;
            this.roiPanel.TopMost = true;
            this.roiPanel.UseBackColor = false;
            // 
            // focusMode
            // 
            resources.ApplyResources(this.focusMode, "ralvonoFrameLabel1");
            this.focusMode.Controls.Add(this.focusModeZoom);
            this.focusMode.Controls.Add(this.focusModeFind);
            this.focusMode.Controls.Add(this.focusModeOff);
            this.focusMode.Controls.Add(this.focusIndicator);
            this.focusMode.RALVONOContextMenu = null;
            this.focusMode.Name = "ralvonoFrameLabel1";
            // 
            // focusModeZoom
            // 
            this.focusModeZoom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            resources.ApplyResources(this.focusModeZoom, "focusModeZoom");
            this.focusModeZoom.ForeColor = System.Drawing.Color.Black;
            this.focusModeZoom.RALVONOContextMenu = null;
            this.focusModeZoom.Name = "focusModeZoom";
            this.focusModeZoom.UseVisualStyleBackColor = false;
            this.focusModeZoom.CheckedChanged += new System.EventHandler(this.focusModeZoom_CheckChanged);
            // 
            // focusModeFind
            // 
            this.focusModeFind.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            resources.ApplyResources(this.focusModeFind, "focusModeFind");
            this.focusModeFind.ForeColor = System.Drawing.Color.Black;
            this.focusModeFind.RALVONOContextMenu = null;
            this.focusModeFind.Name = "focusModeFind";
            this.focusModeFind.UseVisualStyleBackColor = false;
            this.focusModeFind.CheckedChanged += new System.EventHandler(this.focusModeFind_CheckChanged);
            // 
            // focusModeOff
            // 
            this.focusModeOff.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.focusModeOff.Checked = true;
            resources.ApplyResources(this.focusModeOff, "focusModeOff");
            this.focusModeOff.ForeColor = System.Drawing.Color.Black;
            this.focusModeOff.RALVONOContextMenu = null;
            this.focusModeOff.Name = "focusModeOff";
            this.focusModeOff.TabStop = true;
            this.focusModeOff.UseVisualStyleBackColor = false;
            this.focusModeOff.CheckedChanged += new System.EventHandler(this.focusModeOff_CheckedChanged);
            // 
            // focusIndicator
            // 
            resources.ApplyResources(this.focusIndicator, "focusIndicator");
            this.focusIndicator.CurrentFocusScore = 200F;
            this.focusIndicator.Name = "focusIndicator";
            this.focusIndicator.OrientationLayout = System.Windows.Forms.Orientation.Horizontal;
            // 
            // spotExposureCheckBox
            // 
            resources.ApplyResources(this.spotExposureCheckBox, "spotExposureCheckBox");
            this.spotExposureCheckBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.spotExposureCheckBox.ForeColor = System.Drawing.Color.Black;
            this.spotExposureCheckBox.RALVONOContextMenu = null;
            this.spotExposureCheckBox.Name = "spotExposureCheckBox";
            this.spotExposureCheckBox.UseVisualStyleBackColor = false;
            this.spotExposureCheckBox.CheckedChanged += new System.EventHandler(this.spotExposureCheckBox_CheckedChanged);
            // 
            // roiCheckBox
            // 
            resources.ApplyResources(this.roiCheckBox, "roiCheckBox");
            this.roiCheckBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.roiCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.roiCheckBox.RALVONOContextMenu = null;
            this.roiCheckBox.Name = "roiCheckBox";
            this.roiCheckBox.UseVisualStyleBackColor = false;
            this.roiCheckBox.CheckedChanged += new System.EventHandler(this.roiCheckBox_CheckedChanged);
            // 
            // CameraRegions
            // 
            this.Controls.Add(this.roiPanel);
            this.Name = "CameraRegions";
            resources.ApplyResources(this, "$this");
            this.roiPanel.ResumeLayout(false);
            this.roiPanel.PerformLayout();
            this.focusMode.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Reads through framework, so it can only be used after Setup has assigned it.
        /// </summary>
        private ImageOverlayViewer ImageViewer
        {
            get
            {
                return framework.GUIManager.ImageViewer.DxViewer;
            }
        }

        /// <summary>
        /// An 'as' cast that yields null when the viewer is not a live viewer; the zoom-focus code
        /// uses the result without checking.
        /// </summary>
        private LiveImageViewer.LiveImageViewer LiveViewer
        {
            get
            {
                return ImageViewer as LiveImageViewer.LiveImageViewer;
            }
        }

        /// <summary>
        /// Copies the camera's capabilities and current state into the panel and its overlays;
        /// Setup calls it, and so does every live-format change.
        /// </summary>
        private void ActivateROIUserInterfaces()
        {
            roiCheckBox.Enabled = camera.IsCaptureROISupported;
            roiCheckBox.Checked = camera.CaptureROIEnabled;
            // ignoreLive is true, so the capture overlay is drawn even while the camera is not
            // live.
            DisplayCaptureROI(roiCheckBox.Checked, true);

            bool spotSupport = camera.IsSpotExposureSupported;
            spotExposureCheckBox.Enabled = spotSupport;
            // The spot check box and overlay are only synced when the camera supports spot
            // exposure; otherwise the box is just disabled.
            if (spotSupport)
            {
                spotExposureCheckBox.Checked = camera.SpotExposureEnabled;
                DisplaySpotROI(spotExposureCheckBox.Checked, true);
            }

            focusModeZoom.Enabled = camera.IsZoomFocusROISupported;
            focusModeFind.Enabled = camera.IsROIFocusRegionSupported;

            // Cleared so that the focus setup below reads its region from the camera rather than
            // from a leftover drawn rectangle.
            currentRoi = null;
            switch (camera.FocusMode)
            {
                case CameraFocusMode.Off:
                    focusModeOff.Checked = true;
                    break;
                case CameraFocusMode.Find:
                    if (focusModeFind.Enabled)
                    {
                        // Setting Checked to true on a button that is already checked raises no
                        // CheckedChanged, so SetFocus_Find is called directly in that case;
                        // otherwise the handler it triggers calls it. A mode whose button is
                        // disabled leaves the radios unchanged.
                        if (focusModeFind.Checked)
                            SetFocus_Find();
                        else
                            focusModeFind.Checked = true;
                    }
                    break;
                case CameraFocusMode.Zoom:
                    if (focusModeZoom.Enabled)
                    {
                        if (focusModeZoom.Checked)
                            SetFocus_Zoom();
                        else
                            focusModeZoom.Checked = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Matches by reference. The loop stops right after the removal so that enumeration does
        /// not go on over the modified collection, and when no item matches nothing is removed.
        /// </summary>
        private void RemoveOverlay(GDIRectangularRoi overlay)
        {
            //Remove the current ROI.
            foreach (IOverlayItem item in ImageViewer.Overlays)
            {
                if (item == overlay)
                {
                    ImageViewer.Overlays.Remove(item);
                    break;
                }
            }
        }

        /// <summary>
        /// Turns normalised overlay coordinates into the camera's 0–100 units, e.g. (0.2, 0.3, 0.4,
        /// 0.2) becomes (20, 30, 40, 20); the Get… and Initialise… methods divide by 100 to reverse
        /// it.
        /// </summary>
        private void GdiToHwm(ref RectangleF roi)
        {
            roi.X *= 100.0f;
            roi.Y *= 100.0f;
            roi.Width *= 100.0f;
            roi.Height *= 100.0f;
        }

        // A 'negative' width or height of a rectangle means that the it has been created in an upwards/leftwards
        //	direction, whereas hardware (and Win32 in most cases) requires rectangles to be created downwards/rightwards.
        //	This function checks for a 'negative' width or height, and changes the rectangle coordinates accordingly.
        private void CheckRectOrientation(ref RectangleF roi)
        {
            // Example: X = 0.6 and Width = −0.2 give Right = 0.4, so temp = 0.2, X becomes 0.4 and
            // Width becomes 0.2, which is the same span drawn left to right.
            if (roi.Width < 0)
            {
                float temp = roi.X - roi.Right;
                roi.X = roi.Right;
                roi.Width = temp;
            }
            if (roi.Height < 0)
            {
                float temp = roi.Y - roi.Bottom;
                roi.Y = roi.Bottom;
                roi.Height = temp;
            }
        }

        #region GDI ROI Handlers
        //----------------------------------------------------------------------------------
        // GDI ROI Handlers
        //----------------------------------------------------------------------------------
        private void GdiRoiCreated(object sender, GDIRoiCreator.RoiCreatedEventArgs re)
        {
            // Any exception raised while handling the drawn rectangle is swallowed, so the drag
            // simply has no effect.
            try
            {
                if (re.MouseButton == MouseButtons.Left)
                {
                    // A click with no drag has zero width and height and is ignored; a drag along
                    // only one axis passes here and is rejected by the area check below.
                    if (Math.Abs(re.Roi.BoundingBox.Width) > 0 || Math.Abs(re.Roi.BoundingBox.Height) > 0)
                    {
                        currentRoi = re.Roi;

                        // Despite their names, top receives the box's X and left its Y; they are
                        // used as X and Y from here on.
                        float top = currentRoi.BoundingBox.X;
                        float left = currentRoi.BoundingBox.Y;

                        OverlayUtils.TransformPoint(ImageViewer.DisplayEngine, ref top, ref left, currentRoi.CoordinateSystem, CoordinateSystems.ModelMapped);

                        float right = currentRoi.BoundingBox.Right;
                        float bottom = currentRoi.BoundingBox.Bottom;

                        OverlayUtils.TransformPoint(ImageViewer.DisplayEngine, ref right, ref bottom, currentRoi.CoordinateSystem, CoordinateSystems.ModelMapped);

                        // Check for creating a rectangle with no area to take all floating point rounding to less than what GDI+ can handle.
                        if ((right - top <= 0.001) || (bottom - left <= 0.001))
                        {
                            currentRoi = null;
                            return;
                        }

                        // Rebuilt from the two transformed corners, e.g. (0.2, 0.3) and (0.6, 0.5)
                        // give (0.2, 0.3, 0.4, 0.2) in model-mapped units.
                        currentRoi.BoundingBox = new RectangleF(top, left, right - top, bottom - left);
                        currentRoi.CoordinateSystem = CoordinateSystems.ModelMapped;
                        ImageViewer.Overlays.Add(currentRoi);

                        // The menu is modal, so any chosen item's handler has already run by the
                        // time the check below is reached. A handler that adopted the rectangle
                        // nulls currentRoi, so only an unclaimed rectangle (menu dismissed, or
                        // white balance chosen) is removed.
                        CreateROIContextMenu();
                        if (roiContextMenu != null)
                            roiContextMenu.Show(ImageViewer, ImageViewer.PointToClient(Cursor.Position));

                        if (currentRoi != null)
                        {
                            RemoveOverlay(currentRoi);
                            currentRoi = null;
                        }
                    }
                }
            }
            catch { }
        }
        //----------------------------------------------------------------------------------
        private void CreateROIContextMenu()
        {
            // Make sure that the cursor is normal as this context menu is modal and
            // this would otherwise prevent the mouse leaving the modal dialog.
            // Fix for CAM1-204
            Cursor.Current = Cursors.Default;


            // The menu object is reused, but its items are cleared and rebuilt on every drag, so
            // each entry reflects the camera's capabilities and the panel's state at that moment.
            if (roiContextMenu == null)
                roiContextMenu = new RALVONOContextMenu();
            if (roiContextMenu != null)
            {
                roiContextMenu.MenuCommands.Clear();

                if (camera.ISAutoWhiteBalanceSupported)
                {
                    whiteBalanceMenuItem = new MenuCommand();
                    whiteBalanceMenuItem.Text = rm.GetString("WhiteBalanceROIMenuText");
                    // White balance is offered but greyed out unless the camera reports colour
                    // pixels.
                    whiteBalanceMenuItem.Enabled = camera.ColourPixels;
                    whiteBalanceMenuItem.Click += new EventHandler(whiteBalanceMenuItem_Click);
                    roiContextMenu.MenuCommands.Add(whiteBalanceMenuItem);
                }

                if (camera.IsSpotExposureSupported)
                {
                    spotExposureMenuItem = new MenuCommand();
                    spotExposureMenuItem.Text = rm.GetString("SpotExposureROIMenuText");
                    // Greyed out during zoom focus, matching the disabled spot check box in that
                    // mode.
                    spotExposureMenuItem.Enabled = !focusModeZoom.Checked;
                    spotExposureMenuItem.Click += new EventHandler(spotExposureMenuItem_Click);
                    roiContextMenu.MenuCommands.Add(spotExposureMenuItem);
                }

                if (camera.IsROIFocusRegionSupported)
                {
                    focusMenuItem = new MenuCommand();
                    roiContextMenu.MenuCommands.Add(focusMenuItem);
                    focusMenuItem.Text = rm.GetString("FocusROIMenuText");
                    focusMenuItem.Click += new EventHandler(findFocusMenuItem_Click);
                }

                if (camera.IsZoomFocusROISupported)
                {
                    zoomFocusMenuItem = new MenuCommand();
                    roiContextMenu.MenuCommands.Add(zoomFocusMenuItem);
                    zoomFocusMenuItem.Text = rm.GetString("ZoomFocusROIMenuText");
                    zoomFocusMenuItem.Click += new EventHandler(zoomFocusMenuItem_Click);
                }

                if (camera.IsCaptureROISupported)
                {
                    roiMenuItem = new MenuCommand();
                    roiContextMenu.MenuCommands.Add(roiMenuItem);
                    roiMenuItem.Text = rm.GetString("ROIMenuText");
                    roiMenuItem.Click += new EventHandler(roiMenuItem_Click);
                }
            }
        }
        //----------------------------------------------------------------------------------
        #endregion

        #region Focus
        //----------------------------------------------------------------------------------
        // Focus
        //----------------------------------------------------------------------------------
        private void SetupFocusROI()
        {
            // The default focus region is the centre of the image, covering the middle half on
            // each axis in normalised model coordinates; InitialiseCurrentROIForFocus overwrites
            // it when the camera already holds a region.
            focusRoi = new GDIRectangularRoi(new RectangleF(0.25f, 0.25f, 0.5f, 0.5f));
            focusRoi.CoordinateSystem = CoordinateSystems.ModelMapped;
            focusRoi.BoundingBoxChanged += new EventHandler(focusRoi_BoundingBoxChanged);
            focusRoi.OutlineColour = focusRoiColour;
        }

        /// <summary>
        /// Same pattern as ActivateROIUserInterfaces: call SetFocus_Zoom directly when the button
        /// is already checked, otherwise let the check's event call it.
        /// </summary>
        private void zoomFocusMenuItem_Click(object sender, EventArgs e)
        {
            if (focusModeZoom.Checked)
                SetFocus_Zoom();
            else
                focusModeZoom.Checked = true;
        }

        private void findFocusMenuItem_Click(object sender, EventArgs e)
        {
            if (focusModeFind.Checked)
                SetFocus_Find();
            else
                focusModeFind.Checked = true;
        }

        /// <summary>
        /// Runs when the user moves or resizes the focus overlay. Find pushes the new region and
        /// restarts the best-score tracking; Zoom also moves the live image's destination rectangle
        /// to the new display-mapped bounds; Off does nothing.
        /// </summary>
        private void focusRoi_BoundingBoxChanged(object sender, EventArgs e)
        {
            switch (camera.FocusMode)
            {
                case CameraFocusMode.Find:
                    camera.ROIFocusRegion = focusRoi.CameraBoundingBox;
                    focusIndicator.ResetHighestFocusPosition();
                    break;
                case CameraFocusMode.Zoom:
                    camera.ROIFocusRegion = focusRoi.CameraBoundingBox;
                    RectangleF destination = focusRoi.NormalisedBoundingBox;
                    OverlayUtils.TransformRect(LiveViewer.DisplayEngine, ref destination,
                                               focusRoi.CoordinateSystem, CoordinateSystems.DisplayMapped);
                    LiveViewer.LiveImageSettings.DestinationRect = destination;
                    break;
            }
        }

        /// <summary>
        /// Loads the focus overlay from the camera's region, e.g. camera (25, 25, 50, 50) becomes
        /// (0.25, 0.25, 0.5, 0.5). This is skipped when the camera region is empty, which keeps the
        /// previous bounds, and when a drawn rectangle is pending, which ShowROIInViewer adopts
        /// instead.
        /// </summary>
        private void InitialiseCurrentROIForFocus()
        {
            if (!camera.ROIFocusRegion.IsEmpty)
            {
                if (currentRoi == null)
                {
                    //Initiialize with the current ROI rect.
                    float l = camera.ROIFocusRegion.X / 100.0f;
                    float t = camera.ROIFocusRegion.Y / 100.0f;
                    float r = camera.ROIFocusRegion.Right / 100.0f;
                    float b = camera.ROIFocusRegion.Bottom / 100.0f;

                    RectangleF roiRect = new RectangleF(l, t, r - l, b - t);
                    focusRoi.BoundingBox = roiRect;

                    focusRoi.OutlineColour = focusRoiColour;
                    focusRoi.CoordinateSystem = CoordinateSystems.ModelMapped;
                }
            }
        }

        /// <summary>
        /// Copies a pending drawn rectangle's bounds onto the existing focus overlay with
        /// ChangeBounds instead of replacing the object, so its BoundingBoxChanged subscription
        /// survives. Removing first keeps the overlay from being added twice.
        /// </summary>
        private void ShowROIInViewer(ref GDIRectangularRoi roi, bool show)
        {
            RemoveOverlay(roi);

            if (currentRoi != null)
            {
                roi.ChangeBounds(currentRoi.BoundingBox);

                roi.OutlineColour = focusRoiColour;
                roi.CoordinateSystem = CoordinateSystems.ModelMapped;

                RemoveOverlay(currentRoi);
                currentRoi = null;
            }

            if (show)
                ImageViewer.Overlays.Add(roi);
        }

        /// <summary>
        /// Does nothing, not even touching the camera, unless the camera is live and Setup has
        /// created focusRoi.
        /// </summary>
        private void SetFocusMode(CameraFocusMode mode)
        {
            if (camera.IsLive && (focusRoi != null))
            {
                bool setToOff = (mode == CameraFocusMode.Off);
                ShowROIInViewer(ref focusRoi, !setToOff);

                bool modeChanged = (mode != camera.FocusMode);
                // Compared after ShowROIInViewer, so a drawn rectangle that was just adopted
                // counts as a region change.
                bool roiChanged = (focusRoi.CameraBoundingBox != camera.ROIFocusRegion);

                // Any earlier zoom is always undone first, so Zoom below starts again from the
                // full-frame source.
                EndZoomFocus();

                // The camera is written only when the mode or the region actually differs, or when
                // zoom must be rebuilt, which avoids resetting the indicator on other redundant selections.
                if (modeChanged || roiChanged || mode == CameraFocusMode.Zoom)
                {
                    // enter zoom focus.
                    if (mode == CameraFocusMode.Zoom)
                    {
                        // The live viewer is told the focus region, and then its source rectangle
                        // is computed from the camera's live resolution and the viewer's size.
                        LiveViewer.StartZoomFocus(focusRoi.NormalisedBoundingBox);

                        // calculate the source rectangle corresponding to the defined focus region.
                        RectangleF destination = focusRoi.NormalisedBoundingBox;
                        RectangleF source = CreateSourceRect(destination);

                        ScaleRectToRelativeViewerCoordinates(ref source);
                        LiveViewer.LiveImageSettings.SourceRect = source;

                        // Spot exposure is unavailable while zooming; the other modes restore it
                        // according to camera support.
                        spotExposureCheckBox.Enabled = false;
                    }
                    else
                    {
                        spotExposureCheckBox.Enabled = camera.IsSpotExposureSupported;

                    }

                    if (roiChanged)
                    {
                        // if the ROI has changed as a result of changing Find method for example, then refresh the 
                        // corresponding properties.
                        camera.ROIFocusRegion = focusRoi.CameraBoundingBox;
                    }

                    camera.FocusMode = mode;

                    // Refresh the focus indicator.
                    focusIndicator.ResetHighestFocusPosition();
                    focusIndicator.Refresh();
                }
            }
        }

        /// <summary>
        /// Restores the full-frame source rectangle (0, 0, 1, 1) and aspect preservation, which
        /// CreateSourceRect may have switched off.
        /// </summary>
        private void EndZoomFocus()
        {
            LiveViewer.LiveImageSettings.PreserveAspect = true;
            LiveViewer.LiveImageSettings.SourceRect = new RectangleF(0.0f, 0.0f, 1.0f, 1.0f);
            LiveViewer.EndZoomFocus();
        }

        /// <summary>
        /// For Zoom Focus, the LiveImage.SourceRect needs to be set according to the CoordinateSystem of the focusRoi object,
        /// which, although, is always relative to the viewer, is usually different than the viewer's CoordinateSystem.
        /// 
        /// This method changes the particular coordinate system to the required one.
        /// </summary>
        /// <param name="srcRect"></param>
        private void ScaleRectToRelativeViewerCoordinates(ref RectangleF srcRect)
        {
            // scale the rectangle up by the zoom factor.
            OverlayUtils.TransformRect(LiveViewer.DisplayEngine, ref srcRect, focusRoi.CoordinateSystem,
                                       CoordinateSystems.DisplayMapped);
            // The loop applies the same transform again on each pass until the rectangle fits
            // inside the unit square; when the first transform already fits, the body never runs.
            RectangleF normalisedRect = new RectangleF(0.0f, 0.0f, 1.0f, 1.0f);

            /// A normalised rect with this scales will go out of the bounds of the normalised viewer space.
            /// Scale until it is less than the viewer bounds. This represents the zoom factor required.
            while (!normalisedRect.Contains(srcRect))
                OverlayUtils.TransformRect(LiveViewer.DisplayEngine, ref srcRect, focusRoi.CoordinateSystem,
                                           CoordinateSystems.DisplayMapped);
        }

        /// <summary>
        /// Computes a centred source fraction for each axis. Example: a live width of 1000 and a
        /// destination width of 0.5 give required = 500; a viewer width of 400 gives current = 200.
        /// The first branch then yields xOffset = (300 / 2) / 500 = 0.3 and a width of 200 / 500 =
        /// 0.4, i.e. the middle 0.3–0.7.
        /// </summary>
        private RectangleF CreateSourceRect(RectangleF destRect)
        {
            float xOffset;
            float yOffset;

            // multiply the required with the roi size.
            float requiredWidth = camera.LiveXResolution * destRect.Width;
            float requiredHeight = camera.LiveYResolution * destRect.Height;

            float currentWidth = LiveViewer.Width * destRect.Width;
            float currentHeight = LiveViewer.Height * destRect.Height;

            if (requiredWidth > currentWidth)
            {
                xOffset = ((requiredWidth - currentWidth) / 2.0f) / (requiredWidth);
                requiredWidth = currentWidth / requiredWidth;
            }
            else
            {
                // Example: required = 100 and current = 200 give xOffset = 50 / 200 = 0.25 and
                // width = 0.5. Reaching this branch on either axis switches aspect preservation
                // off.
                xOffset = ((currentWidth - requiredWidth) / 2.0f) / (currentWidth);
                requiredWidth /= currentWidth;

                // ensure the entire source rectangle is shown - preserve aspect off.
                LiveViewer.LiveImageSettings.PreserveAspect = false;
            }

            if (requiredHeight > currentHeight)
            {
                yOffset = ((requiredHeight - currentHeight) / 2.0f) / (requiredHeight);
                requiredHeight = currentHeight / requiredHeight;
            }
            else
            {
                yOffset = ((currentHeight - requiredHeight) / 2.0f) / (currentHeight);
                requiredHeight /= currentHeight;

                // ensure the entire source rectangle is shown - preserve aspect off.
                LiveViewer.LiveImageSettings.PreserveAspect = false;
            }

            return new RectangleF(xOffset, yOffset, requiredWidth, requiredHeight);
        }

        /// <summary>
        /// The handler also fires when the button is unchecked, hence the Checked guard.
        /// BoundingBoxChanged is detached while the overlay is initialised and the mode is applied,
        /// so those bounds changes are not pushed back to the camera half-way; it is reattached at
        /// the end.
        /// </summary>
        private void SetFocus_Find()
        {
            if (focusModeFind.Checked)
            {
                focusRoi.BoundingBoxChanged -= focusRoi_BoundingBoxChanged;

                InitialiseCurrentROIForFocus();
                SetFocusMode(CameraFocusMode.Find);

                // start the focus indicator
                focusIndicatorTimer.Enabled = true;

                focusRoi.BoundingBoxChanged += focusRoi_BoundingBoxChanged;
                // Leaving zoom focus makes spot exposure available again where the camera supports
                // it.
                spotExposureCheckBox.Enabled = camera.IsSpotExposureSupported;
            }
        }

        /// <summary>
        /// Same detach and reattach sequence as SetFocus_Find, but for Zoom it also keeps the spot
        /// check box disabled.
        /// </summary>
        private void SetFocus_Zoom()
        {
            if (focusModeZoom.Checked)
            {
                focusRoi.BoundingBoxChanged -= focusRoi_BoundingBoxChanged;

                InitialiseCurrentROIForFocus();
                SetFocusMode(CameraFocusMode.Zoom);

                // start the focus indicator
                focusIndicatorTimer.Enabled = true;

                spotExposureCheckBox.Enabled = false;

                focusRoi.BoundingBoxChanged += focusRoi_BoundingBoxChanged;
            }
        }

        /// <summary>
        /// SetFocusMode only hides the overlay and ends zoom while the camera is live. Ending zoom
        /// and removing the overlay again here makes both happen even when the camera is not live.
        /// </summary>
        private void SetFocus_Off()
        {
            if (focusModeOff.Checked)
            {
                focusRoi.BoundingBoxChanged -= focusRoi_BoundingBoxChanged;

                SetFocusMode(CameraFocusMode.Off);

                // force zoom focus reset.
                EndZoomFocus();

                // remove the roi.
                ShowROIInViewer(ref focusRoi, false);

                // stop the focus indicator.
                focusIndicatorTimer.Enabled = false;

                focusRoi.BoundingBoxChanged += focusRoi_BoundingBoxChanged;
            }
        }
        //----------------------------------------------------------------------------------
        #endregion

        #region Capture ROI
        //----------------------------------------------------------------------------------
        // Capture ROI
        //----------------------------------------------------------------------------------
        private void roiCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            DisplayCaptureROI(roiCheckBox.Checked);
            camera.CaptureROIEnabled = roiCheckBox.Checked;
        }

        /// <summary>
        /// Without ignoreLive, showing and hiding only happen while the camera is live.
        /// </summary>
        private void DisplayCaptureROI(bool show)
        {
            DisplayCaptureROI(show, false);
        }

        /// <summary>
        /// Shows or hides the capture overlay, reusing the existing object when there is one. Its
        /// bounds come either from the camera or from adopting the pending drawn rectangle, and
        /// BoundingBoxChanged is attached only when a new object was created here.
        /// </summary>
        private void DisplayCaptureROI(bool show, bool ignoreLive)
        {
            if (show)
            {
                if (camera.IsLive || ignoreLive)
                {
                    bool hookUpNeeded = false;
                    //Create if not already displayed.
                    if (captureRoi == null)
                    {
                        //Initialise with the current ROI rect.
                        captureRoi = new GDIRectangularRoi();
                        hookUpNeeded = true;
                    }
                    else
                        RemoveOverlay(captureRoi);

                    if (currentRoi == null)
                    {
                        // The camera's 0–100 region is converted back to the normalised 0–1 range.
                        captureRoi.BoundingBox = GetCameraCaptureROI();
                        captureRoi.OutlineColour = captureRoiColour;
                        captureRoi.CoordinateSystem = CoordinateSystems.ModelMapped;
                    }
                    else
                    {
                        captureRoi = currentRoi;
                        captureRoi.OutlineColour = captureRoiColour;
                        currentRoi = null;
                    }

                    ImageViewer.Overlays.Add(captureRoi);

                    if (hookUpNeeded == true)
                    {
                        captureRoi.BoundingBoxChanged += new EventHandler(captureRoi_BoundingBoxChanged);
                    }
                }
            }
            else
            {
                // Hiding detaches the handler and drops the object, so the next show builds a
                // fresh one from the camera's region.
                if (camera.IsLive || ignoreLive)
                {
                    if (captureRoi != null)
                    {
                        RemoveOverlay(captureRoi);

                        captureRoi.BoundingBoxChanged -= captureRoi_BoundingBoxChanged;
                        captureRoi = null;
                    }
                }
            }
        }

        /// <summary>
        /// Orientation is normalised before scaling, so the camera always receives a positive width
        /// and height in 0–100 units.
        /// </summary>
        private void SetCameraCaptureROI(RectangleF roi)
        {
            CheckRectOrientation(ref roi);
            GdiToHwm(ref roi);

            camera.CaptureROI = roi;
        }

        /// <summary>
        /// Built from the corners divided by 100, e.g. camera (20, 30, 40, 20) gives right 0.6 and
        /// bottom 0.5, hence (0.2, 0.3, 0.4, 0.2).
        /// </summary>
        private RectangleF GetCameraCaptureROI()
        {
            float l = camera.CaptureROI.X / 100.0f;
            float t = camera.CaptureROI.Y / 100.0f;
            float r = camera.CaptureROI.Right / 100.0f;
            float b = camera.CaptureROI.Bottom / 100.0f;

            RectangleF roiRect = new RectangleF(l, t, r - l, b - t);
            return roiRect;
        }

        private void captureRoi_BoundingBoxChanged(object sender, EventArgs e)
        {
            SetCameraCaptureROI(captureRoi.BoundingBox);
        }

        /// <summary>
        /// When capture is already on, the drawn rectangle replaces the old capture overlay and is
        /// pushed to the camera. Otherwise the region is written first, and checking the box then
        /// raises CheckedChanged, which, while live, adopts the still-pending rectangle as the
        /// overlay and enables capture on the camera.
        /// </summary>
        private void roiMenuItem_Click(object sender, EventArgs e)
        {
            if (roiCheckBox.Checked)
            {
                //Remove the current ROI.
                RemoveOverlay(currentRoi);
                if (captureRoi != null)
                {
                    RemoveOverlay(captureRoi);
                    // Removing a newly built delegate still detaches the handler, because
                    // delegates compare equal by target and method.
                    captureRoi.BoundingBoxChanged -= new EventHandler(captureRoi_BoundingBoxChanged);
                }

                captureRoi = currentRoi;
                captureRoi.BoundingBoxChanged += new EventHandler(captureRoi_BoundingBoxChanged);

                captureRoi.OutlineColour = captureRoiColour;

                ImageViewer.Overlays.Add(captureRoi);
                SetCameraCaptureROI(captureRoi.BoundingBox);

                currentRoi = null;
            }
            else
            {
                RemoveOverlay(currentRoi);
                SetCameraCaptureROI(currentRoi.BoundingBox);
                roiCheckBox.Checked = true;
            }
        }
        //----------------------------------------------------------------------------------
        #endregion

        #region Spot Exposure ROI
        //----------------------------------------------------------------------------------
        // Spot Exposure ROI
        //----------------------------------------------------------------------------------
        private void spotExposureCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            DisplaySpotROI(spotExposureCheckBox.Checked);
            camera.SpotExposureEnabled = spotExposureCheckBox.Checked;
        }

        private void DisplaySpotROI(bool show)
        {
            DisplaySpotROI(show, false);
        }

        /// <summary>
        /// Mirrors DisplayCaptureROI for the spot-exposure overlay, except that the handler is
        /// attached before the overlay is added to the viewer.
        /// </summary>
        private void DisplaySpotROI(bool show, bool ignoreLive)
        {
            if (show)
            {
                if (camera.IsLive || ignoreLive)
                {
                    bool hookUpNeeded = false;
                    //Create if not already displayed.
                    if (spotExposureRoi == null)
                    {
                        //Initialise with the current ROI rect.
                        spotExposureRoi = new GDIRectangularRoi();
                        hookUpNeeded = true;
                    }
                    else
                        RemoveOverlay(spotExposureRoi);

                    if (currentRoi == null)
                    {
                        float l = camera.SpotExposure.X / 100.0f;
                        float t = camera.SpotExposure.Y / 100.0f;
                        float r = camera.SpotExposure.Right / 100.0f;
                        float b = camera.SpotExposure.Bottom / 100.0f;

                        RectangleF roiRect = new RectangleF(l, t, r - l, b - t);
                        spotExposureRoi.BoundingBox = roiRect;
                        spotExposureRoi.OutlineColour = spotExposureRoiColour;
                        spotExposureRoi.CoordinateSystem = CoordinateSystems.ModelMapped;
                    }
                    else
                    {
                        spotExposureRoi = currentRoi;
                        spotExposureRoi.OutlineColour = spotExposureRoiColour;
                        currentRoi = null;
                    }

                    if (hookUpNeeded == true)
                    {
                        spotExposureRoi.BoundingBoxChanged += spotExposureRoi_BoundingBoxChanged;
                    }

                    ImageViewer.Overlays.Add(spotExposureRoi);
                }
            }
            else
            {
                if (camera.IsLive || ignoreLive)
                {
                    if (spotExposureRoi != null)
                    {
                        RemoveOverlay(spotExposureRoi);
                        spotExposureRoi.BoundingBoxChanged -= spotExposureRoi_BoundingBoxChanged;
                        spotExposureRoi = null;
                    }
                }
            }
        }

        /// <summary>
        /// Example: a rectangle drawn leftwards, (0.6, 0.1, −0.2, 0.3), becomes (0.4, 0.1, 0.2,
        /// 0.3) and then (40, 10, 20, 30) on the camera.
        /// </summary>
        private void SetCameraSpotExposureROI(RectangleF roi)
        {
            CheckRectOrientation(ref roi);
            GdiToHwm(ref roi);

            camera.SpotExposure = roi;
        }

        private void spotExposureRoi_BoundingBoxChanged(object sender, EventArgs e)
        {
            SetCameraSpotExposureROI(spotExposureRoi.BoundingBox);
        }

        /// <summary>
        /// Same two paths as roiMenuItem_Click: replace the live spot overlay directly, or write
        /// the region and then let checking the box adopt the pending rectangle.
        /// </summary>
        private void spotExposureMenuItem_Click(object sender, EventArgs e)
        {
            if (spotExposureCheckBox.Checked)
            {
                //Remove the current ROI.
                RemoveOverlay(currentRoi);
                if (spotExposureRoi != null)
                {
                    RemoveOverlay(spotExposureRoi);
                    spotExposureRoi.BoundingBoxChanged -= spotExposureRoi_BoundingBoxChanged;
                }

                spotExposureRoi = currentRoi;
                spotExposureRoi.BoundingBoxChanged += spotExposureRoi_BoundingBoxChanged;

                spotExposureRoi.OutlineColour = spotExposureRoiColour;

                ImageViewer.Overlays.Add(spotExposureRoi);

                SetCameraSpotExposureROI(spotExposureRoi.BoundingBox);

                currentRoi = null;
            }
            else
            {
                RemoveOverlay(currentRoi);
                SetCameraSpotExposureROI(currentRoi.BoundingBox);
                spotExposureCheckBox.Checked = true;
            }
        }

        #endregion

        #endregion

        #region Implementation of ICameraRegions

        /// <summary>
        /// The order matters. Unwiring uses the old framework and camera before they are replaced;
        /// rectangle creation needs the framework; focusRoi must exist before
        /// ActivateROIUserInterfaces may call SetFocus_*; events are wired last. The creator is
        /// only built on the first call, so it stays bound to that first viewer.
        /// </summary>
        public void Setup(IFrameworkServices theFramework, CameraHWModel camera, WorkflowTopic displayTopic)
        {
            UnwireEvents();

            this.framework = theFramework;

            this.camera = camera;
            this.displayTabInTopic = displayTopic;

            SetupGDICreation();

            focusIndicatorTimer.Interval = 100;
            SetupFocusROI();
            ActivateROIUserInterfaces();

            WireEvents();
        }

        /// <summary>
        /// Enables or disables the panel controls according to the camera's capabilities.
        /// </summary>
        public void SetPanelEnableState(bool enabled)
        {
            // Makes sure the rectangle creator exists even if Setup has not run yet.
            SetupGDICreation();

            roiCheckBox.Enabled = (camera.IsCaptureROISupported ? enabled : false);
            focusModeZoom.Enabled = (camera.IsZoomFocusROISupported ? enabled : false);
            spotExposureCheckBox.Enabled = (camera.IsSpotExposureSupported ? enabled : false);
            // Find and Off follow only the enabled argument, without a capability check.
            focusModeFind.Enabled = enabled;
            focusModeOff.Enabled = enabled;

            // Always returns to focus Off. Checking the Off button raises its handler, and so runs
            // SetFocus_Off, only when it was not already checked.
            camera.FocusMode = CameraFocusMode.Off;
            focusModeOff.Checked = true;
        }

        public void SetupFromCamera()
        {
            // Enables the controls only when a camera is actually attached.
            SetPanelEnableState(SafeHasCamera);
        }

        /// <summary>
        /// Controls indicating if the panel is expanded or collapsed.
        /// </summary>
        public RALVONOControlPanel RegionsPanel
        {
            get
            {
                return roiPanel;
            }
        }
        #endregion

        #region Public Methods

        //This is called in the event when the Live image viewer is not visible.
        public void Pause()
        {
            StopFocusTimer();
        }

        //This is called in the event when the Live image viewer is visible
        public void Start()
        {
            RestartFocusTimer();
        }
        #endregion

        #region Internal Events

        /// <summary>
        /// Only the designer container is disposed here; the panel's child controls and the timer
        /// are not disposed by this method.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Fires on both check and uncheck; SetFocus_Find returns at once when the button is
        /// unchecked.
        /// </summary>
        private void focusModeFind_CheckChanged(object sender, EventArgs e)
        {
            if (focusModeFind.Checked)
                focusIndicator.Visible = true;
            SetFocus_Find();
        }

        private void focusModeZoom_CheckChanged(object sender, EventArgs e)
        {
            if (focusModeZoom.Checked)
            {
                // Clearing the spot check box raises its handler, which hides the spot overlay and
                // turns spot exposure off on the camera before zoom starts.
                spotExposureCheckBox.Checked = false;
                spotExposureCheckBox.Enabled = false;
                focusIndicator.Visible = true;
            }
            SetFocus_Zoom();
        }

        private void focusModeOff_CheckedChanged(object sender, EventArgs e)
        {
            if (focusModeOff.Checked)
                focusIndicator.Visible = false;
            SetFocus_Off();
        }

        /// <summary>
        /// The pending rectangle's corners are scaled to 0–100 and passed as left, top, right,
        /// bottom. currentRoi is not cleared here, so GdiRoiCreated removes the rectangle once the
        /// menu closes.
        /// </summary>
        private void whiteBalanceMenuItem_Click(object sender, EventArgs e)
        {
            double l = currentRoi.BoundingBox.X * 100.0f;
            double t = currentRoi.BoundingBox.Y * 100.0f;
            double r = currentRoi.BoundingBox.Right * 100.0f;
            double b = currentRoi.BoundingBox.Bottom * 100.0f;

            if (!camera.AutoWhiteBalanceROI(l, t, r, b))
            {
                // The resource string is formatted with a newline as its argument; a false result
                // from the camera is the only failure reported.
                String whiteBalanceError = String.Format(rm.GetString("whiteBalanceError"), Environment.NewLine);
                RALVONOMessageBox.Show(framework.GUIManager.GetMainForm(), whiteBalanceError, rm.GetString("whiteBalanceErrorTitle"));
            }
        }

        /// <summary>
        /// If this is the tab that is being shown then
        /// make sure that all the elements are visible.
        /// Otherwise they need to be removed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GUIManager_ActiveWorkflowItemChanged(object sender, EventArgs e)
        {
            // Entering the display tab re-adds whichever overlays are active and allows drawing;
            // leaving it removes them all and stops drawing. The region objects themselves are
            // kept, so coming back restores them.
            if (gdiRoiCreator != null)
            {
               if (framework.GUIManager != null)
               {
                   // CAM1-350
                   if (framework.GUIManager.ActiveWorkflowItem == displayTabInTopic)
                   {
                       gdiRoiCreator.Enabled = true; // draw ROI on this tab
                       if (roiCheckBox.Checked && captureRoi != null)
                       {
                           ImageViewer.Overlays.Add(captureRoi);
                       }

                       if (focusModeZoom.Checked || focusModeFind.Checked)
                       {
                           if (focusRoi != null)
                           {
                               ImageViewer.Overlays.Add(focusRoi);
                           }
                       }

                       if (spotExposureCheckBox.Checked && spotExposureRoi != null)
                       {
                           ImageViewer.Overlays.Add(spotExposureRoi);
                       }
                   }
                   else
                   {
                       gdiRoiCreator.Enabled = false; // don't draw outside this tab
                       if (captureRoi != null)
                       {
                           RemoveOverlay(captureRoi);
                       }

                       if (focusRoi != null)
                       {
                           RemoveOverlay(focusRoi);
                       }

                       if (spotExposureRoi != null)
                       {
                           RemoveOverlay(spotExposureRoi);
                       }
                   }
               }
            }
        }

        private void focusIndicatorTimer_Elapsed(object sender, EventArgs e)
        {
            // Track the "last update time" so that we can increase
            // the accuracy of the updates based on how fast the control is rendering itself.
            // reference issue: MatroxStrategies1 21
            var timerData = sender as System.Windows.Forms.Timer;
            // Ticks are throttled to the timer interval. With Interval 100, a tick 60 ms after the
            // last processed one returns early, while one at 110 ms is processed. The first tick
            // only records the time.
            if (this.findFocusTimerChecker == DateTime.MinValue)
            {
                this.findFocusTimerChecker = DateTime.Now;
            }
            else
            {
                var difference = (DateTime.Now - this.findFocusTimerChecker).TotalMilliseconds;
                if (difference < timerData.Interval)
                {
                    return;
                }
            }

            try
            {
                // get the focus score if the focus indicator is updating.
                if (camera != null && camera.HasCamera)
                {
                    // The score is only read while a camera is attached; the timestamp is updated
                    // in finally, so it is recorded even when reading the score throws.
                    focusIndicator.CurrentFocusScore = (float)camera.FocusScore;
                }
            }
            finally
            {
                this.findFocusTimerChecker = DateTime.Now;
            }
        }

        private void UnwireEvents()
        {
            if (eventsWired)
            {
                // These are the same handlers WireEvents attaches, removed from the framework and
                // camera currently held, which is why Setup calls this before replacing them.
                framework.GUIManager.ActiveWorkflowItemChanged -= GUIManager_ActiveWorkflowItemChanged;
                framework.GUIManager.ImageViewer.ImageViewerStateChanged -= ImageViewer_ImageViewerStateChanged;
                framework.GUIManager.ImageViewer.MouseEventsEnabledChanged -= ImageViewer_MouseEventsEnabledChanged;

                camera.AboutToShowSettingsUI -= camera_AboutToShowSettingsUI;
                camera.LiveChanged -= camera_LiveChanged;
                camera.LiveFormatChanged -= camera_LiveFormatChanged;

                camera.AutoBrightnessChanged -= camera_AutoBrightnessChanged;

                // Flips the flag back to false so that WireEvents will subscribe again.
                eventsWired = !eventsWired;
            }
        }

        private void WireEvents()
        {
            if (eventsWired == false)
            {
                framework.GUIManager.ActiveWorkflowItemChanged += GUIManager_ActiveWorkflowItemChanged;
                framework.GUIManager.ImageViewer.ImageViewerStateChanged += ImageViewer_ImageViewerStateChanged;
                framework.GUIManager.ImageViewer.MouseEventsEnabledChanged += ImageViewer_MouseEventsEnabledChanged;

                camera.AboutToShowSettingsUI += camera_AboutToShowSettingsUI;
                camera.LiveChanged += camera_LiveChanged;
                camera.LiveFormatChanged += camera_LiveFormatChanged;

                camera.AutoBrightnessChanged += camera_AutoBrightnessChanged;

                eventsWired = !eventsWired;
            }
        }

        private void camera_AboutToShowSettingsUI(object sender, EventArgs e)
        {
            // The focus timer stops before the camera's settings UI appears; nothing in this
            // control restarts it when that UI closes.
            StopFocusTimer();
        }

        private void ImageViewer_ImageViewerStateChanged(object sender, ImageViewerStateChangedEventArgs e)
        {
            // Live restarts polling, subject to RestartFocusTimer's conditions; the other listed
            // states stop it, and any unlisted state leaves the timer as it is.
            switch (e.State)
            {
                case ImageViewerState.Live:
                    RestartFocusTimer();
                    break;
                case ImageViewerState.Off:
                case ImageViewerState.Snap:
                case ImageViewerState.Scanning:
                    StopFocusTimer();
                    break;
            }
        }

        private void StopFocusTimer()
        {
            if (focusIndicatorTimer.Enabled == true)
                focusIndicatorTimer.Enabled = false;
        }

        /// <summary>
        /// The timer only restarts when all three conditions hold: the panel is expanded, Find or
        /// Zoom focus is selected, and the viewer is live.
        /// </summary>
        private void RestartFocusTimer()
        {
            if (this.roiPanel.PanelState == ControlPanelState.Expanded)
            {
                if (this.focusModeFind.Checked || this.focusModeZoom.Checked)
                {
                    if (framework.GUIManager.ImageViewer.State == ImageViewerState.Live)
                    {
                        focusIndicatorTimer.Enabled = true;
                    }
                }
            }
        }
        
        private void camera_LiveChanged(object sender, EventArgs e)
        {
            // still tries to emit changes despite having a camera disactivated.
            // sample case: CAM1-205: Having the camera check and not the live also helps.
            // For example when you have a camera deselected but not active and you hit start 
            // this causes it to become active.            
            if (focusModeZoom.Checked && camera.IsLive)
            {
                // refresh the UI
                focusModeOff.Checked = true;
            }
        }

        private void camera_LiveFormatChanged(object sender, EventArgs e)
        {
            // A new live format can change which regions the camera supports, so the panel is
            // re-synced from the camera.
            ActivateROIUserInterfaces();
        }

        private void ImageViewer_MouseEventsEnabledChanged(object sender, EventArgs e)
        {
            // Drawing new rectangles follows the viewer's mouse-event setting.
            gdiRoiCreator.Enabled = framework.GUIManager.ImageViewer.MouseEventsEnabled;
        }
        private void camera_AutoBrightnessChanged(object sender, AutoChangedEventArgs e)
        {
            if (e.Enabled == false)
            {
                // Unchecking the box raises its handler, which hides the spot overlay and writes
                // SpotExposureEnabled = false to the camera.
                if (spotExposureCheckBox.Checked)
                {
                    spotExposureCheckBox.Checked = e.Enabled;
                }
            }
        }
        private void SetupGDICreation()
        {
            if (gdiSetup == false)
            {
                // The creator is built once against the current viewer and receives the handler
                // together with model-mapped coordinates, so drawn boxes arrive in the same system
                // the overlays use.
                if (gdiRoiCreator == null)
                    gdiRoiCreator = new GDIRoiCreator(ImageViewer);
                if (gdiRoiCreator != null)
                {
                    gdiRoiCreator.RoiCreated += new GDIRoiCreator.RoiCreatedEventHandler(GdiRoiCreated);
                    gdiRoiCreator.RoiCoordinateSystem = CoordinateSystems.ModelMapped;
                    gdiRoiCreator.RoiColour = genericRoiColour;
                    // With no GUI manager, Enabled is left at the creator's own default.
                    if (framework.GUIManager != null)
                    {
                        // enable roi creation only on "this" tab.
                        if (framework.GUIManager.ActiveWorkflowItem == displayTabInTopic && camera.HasCamera)
                        {
                            gdiRoiCreator.Enabled = true;
                        }
                        else
                        {
                            gdiRoiCreator.Enabled = false;
                        }
                    }

                    gdiSetup = true;
                }
            }
        }
        #endregion
    }
}
