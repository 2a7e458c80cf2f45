/*
 * Hosts an image viewer that switches between two display surfaces: a LEADTOOLS ActiveX raster
 * view for still images, and a live-image viewer for live, paused and movie playback. A thumbnail
 * gallery sits beneath a collapsible splitter, and a small vertical toolbar is overlaid on the
 * image panel. The State property drives everything: SetState swaps the visible viewer through
 * SetViewerControl, reapplies calibration, shows or hides the gallery, splitter, toolbar and movie
 * controls, and raises the state events. Still-image features such as zoom, scrolling, saving,
 * clipboard, printing, magnifier and rubber band act only in the Still state. Images pass between
 * the LEADTOOLS .NET and ActiveX APIs as DIBs and native bitmap handles, and a 50 ms timer keeps
 * the movie slider and time stamp in step with playback.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AxLTRASTERVIEWLib;
using VelmeTro.Framework.Diagnostics;
using VelmeTro.Framework.DisplayEngine;
using VelmeTro.Framework.ExtensionMethods.Leadtools;
using VelmeTro.Framework.ImageViewer;
using VelmeTro.Framework.LiveImageViewer;
using VelmeTro.Framework.Resources;
using VelmeTro.General;
using VelmeTro.GUI;
using VelmeTro.Imaging;
using VelmeTro.Legacy.GUI;
using VelmeTro.SubControls;
using Leadtools;
using Leadtools.Compatibility;
using Leadtools.Codecs;
using LTRASTERLib;
using LTRASTERVIEWLib;

namespace VelmeTro.Framework
{
    public class LASImageViewerControl : RALVONOPanel, IImageViewer
    {
        #region Member Fields

        /// <summary>
        /// Passed as the first argument to IxleNor.Trace in the error paths of SetViewerControl and
        /// UnlockRasterSupport, whereas LogError passes true.
        /// </summary>
        private const bool ShowTrace = false;
        /// <summary>
        /// ClickToZoom compares the doubled or halved factor with these bounds only to compute its
        /// return value; the new factor is applied either way. MinZoomFactor is also reused as the
        /// 10-unit edge margin and scroll step in ScrollViewerDuringRubberband.
        /// </summary>
        private const int MaxZoomFactor = 1600;
        private const int MinZoomFactor = 10;

        /// <summary>
        /// Kept separately from DisplayText so the image-size text can be restored when the
        /// refresh-rate display is switched off or ShowImageSize is called.
        /// </summary>
        private string _imageSizeDisplayText = "";
        private WorkflowTopic _afterCapture = WorkflowTopic.Browse;
        /// <summary>
        /// Ticks every 200 ms once ShowRefreshRate(true) attaches its handler; not readonly because
        /// Dispose sets it to null.
        /// </summary>
        private Timer _refreshRateTimer;
        /// <summary>
        /// Last value passed to ShowPanWindow while Still; SetState reads it to hide the pan window
        /// outside Still and show it again on return to Still.
        /// </summary>
        private bool _isPanWindowVisible;
        private bool _displayImageOnThumbnailChange = true;
        /// <summary>
        /// Re-entrancy guard for ralvonoToolBar_BackColorChanged, which itself assigns BackColor
        /// and would otherwise recurse.
        /// </summary>
        private bool reactToBackColourChanged = true;
        /// <summary>
        /// When false, mouse events from either viewer are not forwarded through OnMouseDown and
        /// OnMouseUp, but crop tracking and rubber-band handling still run.
        /// </summary>
        private bool _mouseEventsEnabled = true;
        private bool _showGallery = true;
        /// <summary>
        /// User choice only; the toolbar is shown just when this is true, the state is Still and at
        /// least one button exists.
        /// </summary>
        private bool _showToolbar = true;

        /// <summary>
        /// Starts as Hidden, so setting State to Hidden before any other state returns early in
        /// SetState and changes nothing.
        /// </summary>
        private ImageViewerState _viewerState = ImageViewerState.Hidden;
        /// <summary>
        /// Last value accepted by the Zoom setter; it is not updated by ScaleMode changes or by
        /// auto-pan.
        /// </summary>
        private int _zoomFactor = 100;
        private ICalibrationModel _calibrationModel;
        private IPreview _preview;
        private bool _displayAnnotation;
        /// <summary>
        /// Y coordinate of the mouse-down in the LEAD view while cropping;
        /// leadViewer_MouseMoveEvent compares the current y with it to set _negativeHeight.
        /// </summary>
        private float _cropStartY;
        /// <summary>
        /// Backing field of EnableRubberBand; also stops SetAutoPanProperty from turning AutoPan
        /// back on during a crop.
        /// </summary>
        private bool _cropping;
        /// <summary>
        /// True when the drag went upwards, so leadViewer_RubberBand moves the rectangle's top up
        /// by its height instead of relying on the sign of RubberBandHeight.
        /// </summary>
        private bool _negativeHeight;

        #endregion

        #region Event Declarations

        public delegate void RubberBandChangedEventHandler(object sender, RubberBandChangedEventArgs e);
        public event RubberBandChangedEventHandler RubberBandChanged;
        public event CancelEventHandler GrabbingImage;
        public event ImageGrabbedEventHandler GrabbedImage;
        public event GrabbedImageSavedEventHandler GrabbedImageSaved;
        public event ImageViewerStateChangedEventHandler ImageViewerStateChanged;
        public event EventHandler LoadingStillImage;
        public event EventHandler LoadedStillImage;
        public event EventHandler CopyingImageToClipboard;
        public event EventHandler CopiedImageToClipboard;
        /// <summary>
        /// Raised by CaptureImage after the LEADTOOLS support features have been unlocked.
        /// </summary>
        internal event EventHandler OnCaptureImage;
        public event ImageSavedEventHandler ImageSaved;
        public event SavingImageEventHandler SavingImage;
        public event SavingImageEventHandler SavingGrabbedImage;
        public event EventHandler StateChanged;
        public event EventHandler MouseEventsEnabledChanged;
        public event EventHandler DisplayAnnotationChanged;

        #endregion

        #region Private Child Controls

        /// <summary>
        /// Display surface for the Live, Paused and VideoPlayback states; it also owns the
        /// MoviePlayer used for clip playback.
        /// </summary>
        private readonly LiveImageViewer.LiveImageViewer _dxViewer;
        private readonly ImageGalleryControl _imageGalleryControl;
        private readonly IFrameworkServices _theFramework;

        /// <summary>
        /// Container whose Viewer property is switched between _dxViewer and _leadViewer by
        /// SetViewerControl.
        /// </summary>
        private readonly LASImageDisplayControl _imageDisplay;
        /// <summary>
        /// Not readonly because PrintCurrentImage passes it by ref to ImagePrinterPresenter.
        /// </summary>
        private AxLEADRasterView _leadViewer;
        private RALVONOCollapsibleSplitter _ralvonoCollapsibleSplitterGallery;
        private RALVONOToolBar _ralvonoToolBar;
        /// <summary>
        /// Set by CreateMagnifier and cleared by DestroyMagnifier, so only one magnifier exists at
        /// a time.
        /// </summary>
        private bool _magnifierCreated;
        private RALVONOPanel _panelImageDisplay;
        private ScaleMode _scaleMode;
        private LASMoviePlayControl _moviePlayerControl;
        /// <summary>
        /// Ticks every 50 ms while a clip plays, driving UpdateMoviePlaybackPosition about 20 times
        /// a second.
        /// </summary>
        private readonly Timer _moviePlaytimer;
      
        #endregion

        #region Public interface

        public void AddToolBarButton(ToolBarBtn button)
        {
            // Exceptions from the toolbar are written to the trace and swallowed, so a failed add
            // leaves the toolbar as it was.
            try
            {
                _ralvonoToolBar.Buttons.Add(button);
                // Height grows by 32 per button beyond the first, starting at 37: with three
                // buttons the toolbar becomes 40 by 37 + 2 * 32 = 101.
                _ralvonoToolBar.Size = new Size(40, 37 + (_ralvonoToolBar.Buttons.Count - 1) * 32);

                ShowToolBarIfSuitable();
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message);
            }
        }

        public void RemoveButton(ToolBarBtn button)
        {
            try
            {
                // Instead of recomputing Size as AddToolBarButton does, the row count is set to
                // the remaining number of buttons; ShowToolBarIfSuitable then hides the toolbar
                // when it is empty.
                _ralvonoToolBar.Buttons.Remove(button);
                _ralvonoToolBar.Rows = _ralvonoToolBar.Buttons.Count;
                ShowToolBarIfSuitable();
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message);
            }
        }

        public void ClearToolbarButtons()
        {
            try
            {
				// Returns quietly when the toolbar has not been created yet.
				if (_ralvonoToolBar == null)
				{
					return;
				}

                // The toolbar is hidden and the control repainted before the buttons are cleared,
                // so no half-emptied toolbar is drawn.
                _ralvonoToolBar.Visible = false;
                Refresh();
                _ralvonoToolBar.Buttons.Clear();
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.Message);
            }
        }

        private void ShowToolBarIfSuitable()
        {
           // Called after every change to the state, the button list or _showToolbar, so the
           // toolbar only appears over a still image that has buttons.
           if (State == ImageViewerState.Still && _ralvonoToolBar.Buttons.Count > 0)
            {
                _ralvonoToolBar.Visible = _showToolbar;
            }
            else
            {
                _ralvonoToolBar.Visible = false;
            }
        }

        /// <summary>
        /// The image zoom factor represented as a percentage. A value of 100 represents
        /// the original image size.
        /// </summary>
        /// <remarks>This property returns the last zoom factor set using the property if the setting was not ignored.
        /// The actual zoom factor may deviate from the value returned by this property due to auto-pan mode.</remarks>
        public int Zoom
        {
            get
            {
                return _zoomFactor;
            }
            set
            {
                // Outside Still the value is ignored, and the getter keeps returning the previous
                // factor.
                if (State != ImageViewerState.Still)
                {
                    return;
                }

                _zoomFactor = value;

                // Set the rubber band to keep it the same.
                RectangleF rubberBand = RubberBandSize;
                // Switching to scale-factor painting overrides any FitToWindow or OriginalSize
                // mode, although the ScaleMode getter still reports the earlier value.
                _leadViewer.PaintSizeMode = PaintSizeModeConstants.sizeScaleFactor;
                _leadViewer.PaintZoomFactor = (float)value;
                // Zooming can make the scroll bars appear or vanish, so AutoPan is recomputed from
                // them unless a crop is in progress.
                SetAutoPanProperty();

                RubberBandSize = rubberBand;
            }
        }

        private double LiveRefreshRate
        {
            get
            {
                // The frame rate is rounded to a whole number before formatting, so a rate of 24.6
                // is shown as 25 with two zero decimals in the current culture.
                return Math.Round(_dxViewer.FrameRate);
            }
        }

        public string ImageSizeDisplayText
        {
            get
            {
                return _imageSizeDisplayText;
            }
            set
            {
                // The text is pushed to the display at once, even while the refresh-rate timer is
                // running; the next tick then overwrites it.
                _imageSizeDisplayText = value;
                DisplayText = value;
            }
        }

        /// <summary>
        /// Determines how the image is scaled when displayed.
        /// </summary> 
        public ScaleMode ScaleMode
        {
            set
            {
                // Like Zoom, the setting is ignored outside Still and _scaleMode keeps its old
                // value.
                if (State != ImageViewerState.Still)
                {
                    return;
                }

                _scaleMode = value;
                switch (value)
                {
                        // Fit the image to the control.
                    case ScaleMode.FitToWindow:
                        // Best fit never needs scrolling, so AutoPan is simply switched off.
                        _leadViewer.AutoPan = false;
                        _leadViewer.PaintSizeMode = PaintSizeModeConstants.sizeBestFit;
                        break;
                        // Set the original size of the image.
                    case ScaleMode.OriginalSize:
                        // AutoPan is derived from the scroll bars visible at the moment of the
                        // call, before sizeActual is applied.
                        SetAutoPanProperty();
                        _leadViewer.PaintSizeMode = PaintSizeModeConstants.sizeActual;
                        break;
                    // Other ScaleMode values are only stored, without changing the viewer.
                    default:
                        break;
                }
            }

            get
            {
                return _scaleMode;
            }
        }

        /// <summary>
        /// Doubles or halves the current zoom factor.
        /// </summary>
        /// <returns><b>true</b> if the zoom can be changed further in the same direction; <b>false</b> otherwise.</returns>
        public bool ClickToZoom(Direction dir)
        {
            // Returns false and leaves the zoom unchanged when not Still or when dir is neither In
            // nor Out.
            bool canZoomFurther = false;
            if (State == ImageViewerState.Still)
            {
                switch (dir)
                {
                    case Direction.In:
                        // Doubling starts from the viewer's actual PaintZoomFactor, not from
                        // _zoomFactor: 400 gives 800 and true, while 800 gives 1600 and false, but
                        // 1600 is still applied.
                        float zoomIn = _leadViewer.PaintZoomFactor * 2f;
                        if (zoomIn < MaxZoomFactor)
                        {
                            canZoomFurther = true;
                        }
                        // The cast truncates, so halving a factor of 15 gives 7.5 and sets Zoom to
                        // 7.
                        Zoom = (int)zoomIn;
                        break;
                    case Direction.Out:
                        // Halving 20 gives 10, which is not above MinZoomFactor, so false is
                        // returned while the zoom of 10 is still applied.
                        float zoomOut = _leadViewer.PaintZoomFactor / 2f;
                        if (zoomOut > MinZoomFactor)
                        {
                            canZoomFurther = true;
                        }
                        Zoom = (int)zoomOut;
                        break;
                    default:
                        break;
                }
            }

            return canZoomFurther;
        }

        public void ShowPanWindow(bool show)
        {
            // Outside Still neither the pan window nor _isPanWindowVisible changes.
            if (State != ImageViewerState.Still)
            {
                return;
            }

            _leadViewer.ShowPanWin(show);
            _isPanWindowVisible = show;
        }

        public void SaveCurrentImage()
        {
            // An image with no filename, such as a pasted one, goes through Save As; otherwise the
            // displayed file is overwritten in place.
            if (String.IsNullOrEmpty(DisplayedImageFilename))
            {
                SaveCurrentImageAs();
            }
            else
            {
                SaveImage(DisplayedImageFilename, null);
            }
        }

        /// <summary>
        /// Saves the image currently displayed by the viewer to a user specificed filename.
        /// </summary>
        /// <returns><b>true</b> if the image is successfully saved; <b>false</b> otherwise.</returns>
        public bool SaveCurrentImageAs()
        {
            // Returns false when ImageIO.GetSaveAsPath yields a null or empty path.
            bool saved = false;
            string originalFileName = DisplayedImageFilename;
            string newFileName = ImageIO.GetSaveAsPath(originalFileName);
			if (!string.IsNullOrEmpty(newFileName))
			{
                // Metadata files are copied from the original only when there was an original
                // filename; a pasted image gets no callback.
                Action copyMetadataAction = () => ImageIO.CopyImageMetadataFiles(originalFileName, newFileName);
                saved = SaveImage(newFileName, string.IsNullOrEmpty(originalFileName) ? null : copyMetadataAction);
				if (saved)
				{
					// Only a successful save adds the new file to the gallery.
					ImageGallery.Add(newFileName);
				}
			}

			return saved;
        }

        /// <summary>
        /// Takes the current still image, raises SavingImage, writes it in the format chosen by the
        /// file extension at the image's own bit depth, then runs the callback and raises
        /// ImageSaved. When nothing is saved, a message box appears only if ImageIO has an error
        /// message.
        /// </summary>
        private bool SaveImage(string filename, Action onSavedCallback)
        {
            bool saved = false;
            if (filename.Length > 0)
            {
                ImageIO imageIO = new ImageIO();
                // Checked before writing: a thumbnail is refreshed only when an existing file was
                // overwritten, since new files are added to the gallery by SaveCurrentImageAs.
                bool fileExisted = File.Exists(filename);
                // GetCurrentStillImage returns a new RasterImage or null, so the using block
                // disposes the copy; outside Still or with an empty viewer nothing is saved.
                using (RasterImage image = GetCurrentStillImage())
                {
                    if (image != null)
                    {
                        OnSavingImage(new SavingImageEventArgs(filename, image));
                        ImageIO.SupportedImageFormat format = imageIO.GetSupportedFormat(Path.GetExtension(filename));
                        // With throwing disabled, failures are reported through the return value
                        // and ErrorMessage instead of exceptions.
                        imageIO.ThrowOnError = false;
                        saved = imageIO.Save(image, filename, format, image.BitsPerPixel);
                    }
                }

                if (saved)
                {
                    if (onSavedCallback != null)
                    {
                        onSavedCallback();
                    }

                    if (fileExisted)
                    {
                        ImageGallery.RefreshThumbnail(filename);
                    }

                    OnImageSaved(new ImageSavedEventArgs(filename));
                }
                else if (!string.IsNullOrEmpty(imageIO.ErrorMessage))
                {
                    RALVONOMessageBox.Show(imageIO.ErrorMessage, LasImageViewerControlStrings.FileIOErrorCaption);
                }
            }

            return saved;
        }

        public void ScrollLeft(out int scrollAmount)
        {
            // Scrolls half a page to the left and reports the signed distance moved; it is 0 when
            // not Still, when there is no horizontal scroll bar or when already at Min.
            scrollAmount = 0;
            if (State != ImageViewerState.Still || !_leadViewer.HScrollInfo.Visible)
            {
				return;
            }

            int step = _leadViewer.HScrollInfo.Page / 2;
            // With Page 200, Pos 50 and Min 0, the step is 100 and the target is -50, which is
            // clamped to 0, so scrollAmount becomes -50.
            int scrollPos = _leadViewer.HScrollInfo.Pos - step;

            if(scrollPos < _leadViewer.HScrollInfo.Min)
            {
                scrollPos = _leadViewer.HScrollInfo.Min;
            }
            
            if (scrollPos == _leadViewer.HScrollInfo.Pos)
            {
                return;
            }
            
            scrollAmount = scrollPos - _leadViewer.HScrollInfo.Pos;
            _leadViewer.HScrollInfo.Pos = scrollPos;
        }

        public void ScrollUp(out int scrollAmount)
        {
            // Vertical counterpart of ScrollLeft: half a page up, clamped to Min, with a negative
            // scrollAmount.
            scrollAmount = 0;
            if (State != ImageViewerState.Still || !_leadViewer.VScrollInfo.Visible)
            {
                return;
            }

            int step = _leadViewer.VScrollInfo.Page / 2;
            int scrollPos = _leadViewer.VScrollInfo.Pos - step;

            if (scrollPos < _leadViewer.VScrollInfo.Min)
            {
                scrollPos = _leadViewer.VScrollInfo.Min;
            }

            if (scrollPos == _leadViewer.VScrollInfo.Pos)
            {
                return;
            }

            scrollAmount = scrollPos - _leadViewer.VScrollInfo.Pos;

            // Store the current horizontal position so that it's not reset
            // if the PanWin is being used.
            int hScrollPos = _leadViewer.HScrollInfo.Pos;

            // Setting the vertical position alone can reset the horizontal one when the pan window
            // is in use, so the saved horizontal position is written back.
            _leadViewer.VScrollInfo.Pos = scrollPos;
            _leadViewer.HScrollInfo.Pos = hScrollPos;
        }

        public void ScrollRight(out int scrollAmount)
        {
            // Half a page to the right, clamped to Max, so scrollAmount is positive or 0.
            scrollAmount = 0;
            if (State != ImageViewerState.Still || !_leadViewer.HScrollInfo.Visible)
			{
				return;
			}

			int step = _leadViewer.HScrollInfo.Page / 2;
            // With Page 200, Pos 900 and Max 950, the target 1000 is clamped to 950 and
            // scrollAmount is 50.
            int scrollPos = _leadViewer.HScrollInfo.Pos + step;

            if (scrollPos > _leadViewer.HScrollInfo.Max)
            {
                scrollPos = _leadViewer.HScrollInfo.Max;
            }
            
            if (scrollPos == _leadViewer.HScrollInfo.Pos)
            {
                return;
            }

			scrollAmount = scrollPos - _leadViewer.HScrollInfo.Pos;
            _leadViewer.HScrollInfo.Pos = scrollPos;
        }

        public void ScrollDown(out int scrollAmount)
        {
            // Half a page down, clamped to Max; the horizontal position is restored as in
            // ScrollUp.
            scrollAmount = 0;
            if (State != ImageViewerState.Still || !_leadViewer.VScrollInfo.Visible)
			{
				return;
			}

			int step = _leadViewer.VScrollInfo.Page / 2;
            int scrollPos = _leadViewer.VScrollInfo.Pos + step;

            if (scrollPos > _leadViewer.VScrollInfo.Max)
            {
                scrollPos = _leadViewer.VScrollInfo.Max;
            }
            
            if (scrollPos == _leadViewer.VScrollInfo.Pos)
            {
                return;
            }
            
            scrollAmount = scrollPos - _leadViewer.VScrollInfo.Pos;

            // Store the current horizontal position so that it's not reset
            // if the PanWin is being used.
            int hScrollPos = _leadViewer.HScrollInfo.Pos;

            _leadViewer.VScrollInfo.Pos = scrollPos;
            _leadViewer.HScrollInfo.Pos = hScrollPos;
        }

        public void ShowImage(string fileName, UserErrorMessageOption option)
        {
            // Never forces a reload and always allows the state to change to Still.
            ShowImage(fileName, false, true, option);
        }

        public void ShowImage(string fileName, bool canChangeState)
        {
            // Error messages are shown through the four-argument overload with
            // UserErrorMessageOption.Show.
            ShowImage(fileName, false, canChangeState);
        }

        public void ShowImage(RasterImage image, string associatedFileName)
        {
            // The null check runs before the state check, so a null image throws even when the
            // viewer is not Still.
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }

            // Outside Still nothing is loaded and no loading events are raised.
            if (_viewerState != ImageViewerState.Still)
            {
                return;
            }

            OnLoadingStillImage(EventArgs.Empty);
            // The pixels are copied into the LEAD control as a DIB, so the caller still owns and
            // must dispose the image.
            LoadRasterImageToLEADControl(image);

            GC.Collect();

            // associatedFileName may be null, which later sends SaveCurrentImage to Save As.
            DisplayedImageFilename = associatedFileName;
            OnLoadedStillImage(EventArgs.Empty);
        }

        public void PasteFromClipboard()
        {
            if (State != ImageViewerState.Still)
            {
                return;
            }

            // Only when the first Paste call, made with PasteIsExcludeMask, returns non-zero is
            // the normal paste performed between the loading events.
            if (_leadViewer.Raster.Paste(RasterPasteConstants.PasteIsExcludeMask) != 0)
            {
                OnLoadingStillImage(EventArgs.Empty);

                _leadViewer.Raster.Paste(RasterPasteConstants.PasteIsNormal);
                // A pasted image has no file and no gallery thumbnail, so both are cleared.
                DisplayedImageFilename = null;
                _imageGalleryControl.ActiveThumbnail = null;

                OnLoadedStillImage(EventArgs.Empty);
            }
        }

        public void PrintCurrentImage()
        {
            if (State != ImageViewerState.Still)
            {
                return;
            }

            // The printer dialog is modal and owned by the main form; the presenter is disposed
            // only after the dialog closes.
            ImagePrinterView printerView = new ImagePrinterView();
            ImagePrinterModel printerModel = new ImagePrinterModel(_theFramework.UserManager);
            using (ImagePrinterPresenter printerPresenter = new ImagePrinterPresenter(printerView, printerModel, ref _leadViewer, _theFramework))
            {
                printerPresenter.ImageFilename = DisplayedImageFilename;
                printerView.ShowDialog(_theFramework.GUIManager.GetMainForm());
            }
        }

        public void CopyStillImageToClipboard()
        {
            if (State != ImageViewerState.Still)
            {
                // Unlike most still-only operations, this one throws outside Still instead of
                // returning silently.
                throw new InvalidOperationException("Viewer must be in the Still state to copy an image to the clipboard. [Current state = " + State + "].");
            }

            // A copy of the displayed bitmap is taken first and reloaded into the viewer in the
            // finally block, after the clipboard copy and any region freeing.
            RasterImage raster = GetCurrentStillImage();
            if (raster == null)
            {
                return;
            }

            // Free the region because otherwise the full image won't be copied.
            if (_leadViewer.Raster.HasRgn)
            {
                _leadViewer.Raster.FreeRgn();
            }

            try
            {
                OnCopyingImageToClipboard(EventArgs.Empty);
                // A non-zero result throws, but the finally block still reloads the image,
                // disposes the copy and raises CopiedImageToClipboard.
                short result = _leadViewer.Raster.Copy(RasterCopyConstants.CopyFlatten);
                if (result != 0)
                {
                    throw new Exception("Error copying image data to clipboard [Error code: " + result + "].");
                }
            }
            finally
            {
                LoadRasterImageToLEADControl(raster);
                raster.Dispose();
                OnCopiedImageToClipboard(EventArgs.Empty);
            }
        }

        protected virtual void OnCopyingImageToClipboard(EventArgs e)
        {
            if (CopyingImageToClipboard != null)
            {
                CopyingImageToClipboard(this, e);
            }
        }

        protected virtual void OnCopiedImageToClipboard(EventArgs e)
        {
            if (CopiedImageToClipboard != null)
            {
                CopiedImageToClipboard(this, e);
            }
        }

        /// <summary>
        /// Public so that other classes can raise GrabbedImage through this control.
        /// </summary>
        public void OnGrabbedImage(ImageGrabbedEventArgs e)
        {
            if (GrabbedImage != null)
            {
                GrabbedImage(this, e);
            }
        }

        public void OnGrabbedImageSaved(GrabbedImageSavedEventArgs e)
        {
            if (GrabbedImageSaved != null)
            {
                GrabbedImageSaved(this, e);
            }
        }

        public bool IsShowRefreshRate
        {
            get
            {
                // Reflects the timer rather than a separate flag, so it turns true only through
                // ShowRefreshRate.
                return _refreshRateTimer.Enabled;
            }
        }

        public void ShowRefreshRate(bool show)
        {
            // The early return on an unchanged value keeps the Tick handler from being attached
            // twice.
            if (show == _refreshRateTimer.Enabled)
            {
                return;
            }

            if (show)
            {
                _refreshRateTimer.Tick += _refreshRateTimer_Tick;
                _refreshRateTimer.Enabled = true;
            }
            else
            {
                _refreshRateTimer.Enabled = false;
                _refreshRateTimer.Tick -= _refreshRateTimer_Tick;
                // On switching off, the stored image-size text replaces the last refresh-rate
                // reading.
                DisplayText = _imageSizeDisplayText;
            }
        }

        public void ShowImageSize(bool show)
        {
            // Restores the stored image-size text unless the refresh-rate display currently owns
            // DisplayText.
            if (!_refreshRateTimer.Enabled)
            {
                DisplayText = _imageSizeDisplayText;
            }
        }

        private void _refreshRateTimer_Tick(object sender, EventArgs e)
        {
            // Outside Live the text is cleared on each tick, so in Still nothing is shown until
            // the refresh rate is switched off.
            if (State == ImageViewerState.Live && _refreshRateTimer.Enabled)
            {
                DisplayText = string.Format(LasImageViewerControlStrings.RefreshRate, LiveRefreshRate.ToString("f2", NumberFormatInfo.CurrentInfo));
            }
            else
            {
                DisplayText = string.Empty;
            }
        }

        public bool ShowGallery
        {
            get
            {
                return _showGallery;
            }
            set
            {
                // The value is always remembered but applied only in Still or VideoPlayback;
                // SetState reapplies it when entering either state.
                _showGallery = value;
                if (State != ImageViewerState.Still && State != ImageViewerState.VideoPlayback)
                {
                    return;
                }

                RALVONOGallery gallery = _imageGalleryControl;
                gallery.Visible = _showGallery;
                _ralvonoCollapsibleSplitterGallery.Visible = _showGallery;
            }
        }

        public ImageViewerState State
        {
            get
            {
                return _viewerState;
            }
            set
            {
                SetState(value);
            }
        }

        /// <summary>
        /// Does nothing when the state is unchanged. Otherwise it snapshots the live frame on
        /// entering Still, resets calibration, swaps the viewer, restores the splitter, sets
        /// visibility per state, updates pan window and toolbar, and raises both state events. The
        /// live image is cleared last, after all handlers have run.
        /// </summary>
        private void SetState(ImageViewerState state)
        {
            if (_viewerState == state)
            {
                return;
            }

            _viewerState = state;

            if (state == ImageViewerState.Still)
            {
                _dxViewer.CopySnapshotToBackground();
            }

            // A null filename makes a Still state use the model's current calibration, not one
            // loaded from a file.
            SetImageCalibration(null);
            SetViewerControl();

            RALVONOGallery gallery = _imageGalleryControl;
            // The saved splitter position, stored by
            // ralvonoCollapsibleSplitterGallery_SplitterMoved, is restored on every state change.
            _ralvonoCollapsibleSplitterGallery.SplitPosition = (int)_theFramework.UserManager.GetUserPreference("GallerySpliterPosition", _ralvonoCollapsibleSplitterGallery.SplitPosition, null);

            switch (state)
            {
                case ImageViewerState.Live:
                    // Live drops the background so the live stream is not drawn over a stale still
                    // frame; Paused keeps it.
                    _dxViewer.BackgroundImage = null;
                    ImageDisplay.LiveDescriptionText = LasImageViewerControlStrings.LiveStatusDescription;
                    ImageDisplay.Visible = true;
                    gallery.Visible = false;
                    _ralvonoCollapsibleSplitterGallery.Visible = false;
                    ImageDisplay.LiveModeOn = true;
                    DisplayedImageFilename = null;
                    // Only Live and Hidden hide the movie control; Still keeps it visible so a
                    // selected movie file can be started from it.
                    _moviePlayerControl.MovieControl.Visible = false;
                    break;
                case ImageViewerState.Paused:
                    ImageDisplay.LiveDescriptionText = LasImageViewerControlStrings.PausedStatusDescription;
                    ImageDisplay.Visible = true;
                    gallery.Visible = false;
                    _ralvonoCollapsibleSplitterGallery.Visible = false;
                    ImageDisplay.LiveModeOn = false;
                    DisplayedImageFilename = null;
                    break;
                case ImageViewerState.Still:
                    ImageDisplay.LiveDescriptionText = string.Empty;
                    ImageDisplay.Visible = true;
                    gallery.Visible = _showGallery;
                    _ralvonoCollapsibleSplitterGallery.Visible = _showGallery;
                    ImageDisplay.LiveModeOn = false;
                    DisplayedImageFilename = null;
                    break;
                case ImageViewerState.VideoPlayback:
                    _dxViewer.BackgroundImage = null;
                    ImageDisplay.LiveDescriptionText = string.Empty;
                    ImageDisplay.Visible = true;
                    gallery.Visible = _showGallery;
                    _ralvonoCollapsibleSplitterGallery.Visible = _showGallery;
                    ImageDisplay.LiveModeOn = false;
                    DisplayedImageFilename = null;
                    break;
                case ImageViewerState.Hidden:
                    if (ImageDisplay.LiveModeOn)
                    {
                        ImageDisplay.LiveModeOn = false;
                    }
                    ImageDisplay.Visible = false;
                    gallery.Visible = false;
                    _moviePlayerControl.MovieControl.Visible = false;
                    _ralvonoCollapsibleSplitterGallery.Visible = false;
                    break;
            }

            // Runs only when a pan window was requested; it is shown in Still and hidden in every
            // other state, while _isPanWindowVisible keeps its value.
            if (IsPanWindowVisible)
            {
                _leadViewer.ShowPanWin(State == ImageViewerState.Still && IsPanWindowVisible);
            }

            ShowToolBarIfSuitable();
            Refresh();

            // ImageViewerStateChanged carries the new state and is raised before the plain
            // StateChanged event.
            OnStateChanged(new ImageViewerStateChangedEventArgs(state));
            if (StateChanged != null)
            {
                StateChanged(this, new EventArgs());
            }

            if (state == ImageViewerState.Still)
            {
                _dxViewer.ClearLiveImage();
            }
        }

        public bool OverlaysDisabled
        {
            get
            {
                return _dxViewer.OverlaysDisabled;
            }
            set
            {
                _dxViewer.OverlaysDisabled = value;
            }
        }

        public int GalleryHeight
        {
            get
            {
                // Reads and writes the splitter's Top coordinate rather than a height of the
                // gallery itself.
                return _ralvonoCollapsibleSplitterGallery.Top;
            }
            set
            {
                _ralvonoCollapsibleSplitterGallery.Top = value;
            }
        }

        public IImageGallery ImageGallery
        {
            get
            {
                return _imageGalleryControl;
            }
        }

        public LASImageDisplayControl ImageDisplay
        {
            get
            {
                return _imageDisplay;
            }
        }

        public int ImageViewerBorderStartPosition
        {
            set
            {
                _imageDisplay.BorderStartPosition = value;
            }
        }

        public string DisplayText
        {
            set
            {
                _imageDisplay.ImageDescriptionText = value;
            }
        }

        public string StateDescription
        {
            get
            {
                return _imageDisplay.LiveDescriptionText;
            }
            set
            {
                _imageDisplay.LiveDescriptionText = value ?? string.Empty;
            }
        }

        public IImageStream ImageStream
        {
            set
            {
                _dxViewer.SetLiveSource(value);
            }
        }

        public IPreview Preview
        {
            get
            {
                // Created on first access and then reused.
                return _preview ?? (_preview = PreviewLibrary.GetPreviewInstance());
            }
        }

        public bool DisplayImageOnThumbnailChange
        {
            get
            {
                return _displayImageOnThumbnailChange;
            }
            set
            {
                _displayImageOnThumbnailChange = value;
            }
        }

        public void PlayMovie()
        {
            // Outside VideoPlayback this does nothing.
            if (_viewerState != ImageViewerState.VideoPlayback)
            {
                return;
            }

            // Playback is stopped before PlayMovie(true), so the clip is started again through
            // StartPlayback rather than resumed.
            _dxViewer.MoviePlayer.StopPlayback();

            OnLoadingStillImage(EventArgs.Empty);

            PlayMovie(true);

            OnLoadedStillImage(EventArgs.Empty);
            GC.Collect();

            // The clip filename becomes the displayed filename only after the loaded event has
            // been raised.
            DisplayedImageFilename = _dxViewer.MoviePlayer.MovieClipFilename;
        }

        private void PlayMovie(bool start)
        {
            if (start)
            {
                try
                {
                    // Any exception from starting playback is treated as an unsupported file: a
                    // message box is shown and the movie control is hidden.
                    _dxViewer.MoviePlayer.StartPlayback();
                    _moviePlayerControl.IsPlaying = true;
                    _moviePlaytimer.Start();
                }
                catch (Exception)
                {
                    RALVONOMessageBox.Show(BasicProcessingStrings.FileNotSupportedString, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    _moviePlayerControl.MovieControl.Visible = false;
                }
            }
            else
            {
                // Pausing happens only while actually playing in VideoPlayback, but the play
                // button and timer are reset in every case.
                if (State == ImageViewerState.VideoPlayback && _dxViewer.MoviePlayer.PlayerState == MoviePlayerState.Playing)
                {
                    _dxViewer.MoviePlayer.PausePlayback();
                }

                _moviePlayerControl.IsPlaying = false;
                _moviePlaytimer.Stop();
            }
        }

        public bool IsStillImageDisplayed
        {
            // A zero native bitmap handle means the LEAD view is empty.
            get { return (_viewerState == ImageViewerState.Still) && (LeadViewer.Raster.Bitmap != 0); }
        }

        /// <summary>
        /// Returns a new RasterImage for the caller to dispose, or null when not Still or when the
        /// view is empty.
        /// </summary>
        public RasterImage GetCurrentStillImage()
        {
            if (_viewerState != ImageViewerState.Still)
            {
                return null;
            }

            return GetRasterImageFromLeadControl();
        }

		public Size GetCurrentStillImageSize()
		{
			// Stays Size.Empty when no still image is displayed.
			Size size = Size.Empty;
			if (_viewerState == ImageViewerState.Still && IsStillImageDisplayed)
			{
				size.Width = (int)_leadViewer.Raster.BitmapWidth;
				size.Height = (int)_leadViewer.Raster.BitmapHeight;
			}

			return size;
		}

        public bool MouseEventsEnabled
        {
            get
            {
                return _mouseEventsEnabled;
            }
            set
            {
                // MouseEventsEnabledChanged is raised only on a real change.
                if (_mouseEventsEnabled == value)
                {
                    return;
                }

                _mouseEventsEnabled = value;

                if (MouseEventsEnabledChanged != null)
                {
                    MouseEventsEnabledChanged(this, EventArgs.Empty);
                }
            }
        }

        public bool DisplayAnnotation
        {
            get
            {
                return _displayAnnotation;
            }
            set
            {
                // The value is stored in any state, but OnDisplayAnnotationChanged raises its
                // event only in Still.
                if (_displayAnnotation != value)
                {
                    _displayAnnotation = value;
                    OnDisplayAnnotationChanged();
                }
            }
        }

        public void SetLiveImageStretchMode(StretchImageMode mode)
        {
            _dxViewer.SetLiveImageStretchMode(mode);
        }

        #endregion

        #region Calibration

        /// <summary>
        /// A null model is allowed; SetImageCalibration then falls back to a pixel size of 1 for
        /// both images. CalibrationChanged is invoked once straight after subscribing.
        /// </summary>
        private void InitialiseCalibration(ICalibrationModel model)
        {
            _calibrationModel = model;
            if (_calibrationModel == null)
            {
                return;
            }

            _calibrationModel.CalibrationChanged += CalibrationChanged;
            CalibrationChanged(null, new EventArgs());
            _calibrationModel.LiveCalibrationChanged += CalibrationModelLiveCalibrationChanged;
        }

        private void CalibrationChanged(object sender, EventArgs e)
        {
        }

        private void CalibrationModelLiveCalibrationChanged(object sender, LiveCalibrationEventArgs e)
        {
            try
            {
                // Live calibration changes are applied only while Live; Paused keeps its size
                // until the next state change recalculates it.
                if (_viewerState != ImageViewerState.Live)
                {
                    return;
                }

                double pixelSize = CalibrationToMM(_calibrationModel.LiveCalibration);
                _dxViewer.LiveImageSettings.SetPixelSize(pixelSize, pixelSize);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// With a model, Still uses the calibration stored with the file, or the current one when
        /// imageFilename is null, and switches the overlay to background coordinates. Live and
        /// Paused use the live calibration on the live image. Other states return without changes.
        /// </summary>
        private void SetImageCalibration(string imageFilename)
        {
            if (_calibrationModel != null)
            {
                switch (_viewerState)
                {
                    case ImageViewerState.Still:
                        Calibration stillCalibration = imageFilename != null
                            ? CalibrationIO.LoadCalibration(imageFilename)
                            : _calibrationModel.CurrentCalibration;
                        double stillPixelSize = CalibrationToMM(stillCalibration);
                        _dxViewer.BackgroundImageSettings.SetPixelSize(stillPixelSize, stillPixelSize);
                        _dxViewer.UseBackgroundCoordinates = true;
                        return;
                    case ImageViewerState.Live:
                    case ImageViewerState.Paused:
                        Calibration liveCalibration = _calibrationModel.LiveCalibration;
                        double livePixelSize = CalibrationToMM(liveCalibration);
                        _dxViewer.LiveImageSettings.SetPixelSize(livePixelSize, livePixelSize);
                        _dxViewer.UseBackgroundCoordinates = false;
                        return;
                    default:
                        return;
                }
            }

            // Reached only when there is no calibration model; both images then measure in
            // unscaled units of 1.
            _dxViewer.LiveImageSettings.SetPixelSize(1d, 1d);
            _dxViewer.BackgroundImageSettings.SetPixelSize(1d, 1d);
        }

        /// <summary>
        /// Converts a calibration value to millimetres per pixel: 2.5 Centimeters gives 25, 2
        /// Meters gives 2000, and 3 Microns gives 0.003.
        /// </summary>
        private double CalibrationToMM(Calibration calib)
        {
            double value = 1d;
            if (!string.IsNullOrEmpty(calib.Units))
            {
                try
                {
                    // The case-insensitive parse throws for unknown unit names; the error is
                    // traced and value stays 1 because it is assigned only after a successful
                    // parse.
                    UnitStrings units = (UnitStrings)Enum.Parse(typeof(UnitStrings), calib.Units, true);
                    value = calib.CalibrationValue;
                    // A parsed unit without a case here keeps the raw calibration value unchanged.
                    switch (units)
                    {
                        case UnitStrings.Centimeters:
                            value *= 10d;
                            break;
                        case UnitStrings.Meters:
                            value *= 1000d;
                            break;
                        case UnitStrings.Microns:
                            value *= 0.001;
                            break;
                        case UnitStrings.Nanometers:
                            value *= 1e-06;
                            break;
                    }
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e.Message);
                }
            }

            return value;
        }

        #endregion

        #region IImageStateProvider Members

        /// <summary>
        /// Lets other classes in the assembly raise the cancelable GrabbingImage event; handlers
        /// can set Cancel to stop the grab.
        /// </summary>
        internal void FireGrabbingImage(CancelEventArgs e)
        {
            OnGrabbingImage(e);
        }

        protected void OnGrabbingImage(CancelEventArgs e)
        {
            if (GrabbingImage != null)
            {
                GrabbingImage(this, e);
            }
        }

        private void OnLoadingStillImage(EventArgs e)
        {
            if (LoadingStillImage != null)
            {
                LoadingStillImage(this, e);
            }
        }

        private void OnLoadedStillImage(EventArgs e)
        {
            if (LoadedStillImage != null)
            {
                LoadedStillImage(this, e);
            }
        }

        #endregion

        #region IImageGalleryProvider Members

        /// <summary>
        /// Set the action that should be taken when there is a capture request
        /// </summary>
        public WorkflowTopic AfterCapture
        {
            get
            {
                return _afterCapture;
            }
            set
            {
                _afterCapture = value;
            }
        }

        #endregion

        public void ManualMagnification(double mag, int units)
        {
            // The int is cast directly to UnitStrings before the model recalculates the current
            // calibration.
            _calibrationModel.CurrentTotalMagnification = mag;
            _calibrationModel.DefaultUnits = (UnitStrings)units;
            _calibrationModel.CalculateCurrentCalibration();
        }

        public void DisplayToolbar(bool display)
        {
            _showToolbar = display;
            ShowToolBarIfSuitable();
        }


        public void CaptureImage()
        {
            // Support features are unlocked before OnCaptureImage fires, so capture handlers find
            // them unlocked.
            UnlockRasterSupport();
            if (OnCaptureImage != null)
            {
                OnCaptureImage(this, EventArgs.Empty);
            }
        }


        #region ISaveLoadImageProvider Members

        /// <summary>
        /// Null when no file backs the display: after a state change, a paste, a live session or a
        /// cleared viewer.
        /// </summary>
        public string DisplayedImageFilename
        {
            get;
            private set;
        }

        #endregion

        #region Constructors

        public LASImageViewerControl(ImageGalleryControl imageGalleryControl, ICalibrationModel calibrationModel, IFrameworkServices framework)
        {
            // The gallery must be assigned before InitializeMyComponents, which docks it and makes
            // it the splitter's ControlToHide.
            _theFramework = framework;
            _imageGalleryControl = imageGalleryControl;
            InitializeMyComponents();
            InitialiseGalleryOptions();

            // Listen to the gallery Contents Changed event so that we can close the image when the last image is deleted
            _imageGalleryControl.ContentsChanged += _imageGalleryControl_ContentsChanged;
            _imageGalleryControl.ImageRenamed += new EventHandler<ImageRenamedEventArgs>(_imageGalleryControl_ImageRenamed);

            // _moviePlayerControl was created inside InitializeMyComponents, so its events can
            // only be attached after that call.
            EnableMoviePlayerControlEvent = true;
            
            _moviePlaytimer = new Timer()
            {
                Interval = 50
            };

            _moviePlaytimer.Tick += _moviePlaytimer_Tick;

            _refreshRateTimer = new Timer()
            {
                Interval = 200
            };

            _panelImageDisplay.BackColor = Color.FromArgb(212, 211, 204);

            _imageDisplay = new LASImageDisplayControl();

            // The live viewer must exist before InitialiseCalibration, because calibration writes
            // into its image settings.
            _dxViewer = new LiveImageViewer.LiveImageViewer();
            if (_dxViewer != null)
            {
                _dxViewer.BackColor = Color.FromArgb(127, 128, 128);

                _dxViewer.LiveImageSettings.PreserveAspect = true;
                _dxViewer.LiveImageSettings.CentreImage = true;

                _dxViewer.BackgroundImageSettings.PreserveAspect = true;
                _dxViewer.BackgroundImageSettings.CentreImage = true;

                _dxViewer.UseBackgroundCoordinates = false;
                _dxViewer.MouseDown += liveViewer_MouseDown;
                _dxViewer.MouseUp += liveViewer_MouseUp;
                _dxViewer.MoviePlayer.PlaybackCompleted += MoviePlayer_PlaybackCompleted;
            }

            // Briefly the display hosts the live viewer; InitialiseLeadViewer then replaces it
            // with the LEAD view.
            ImageDisplay.Viewer = _dxViewer;
            InitialiseCalibration(calibrationModel);

            _leadViewer = new AxLEADRasterView();
            if (_leadViewer != null)
            {
                // Licensing and support unlocking run before any other LEAD property is set.
                InitialiseLeadViewer();

                _leadViewer.BackColor = Color.FromArgb(127, 128, 128);
                // Double buffering avoids flicker when the image is scrolled or zoomed.
                _leadViewer.DoubleBuffer = 1;

                _leadViewer.CenterImage = true;
                _leadViewer.EnableScroll = true;
                _leadViewer.Enabled = true;
                _leadViewer.AutoSetRects = true;
                _leadViewer.PanWinSysMenu = false;
                _leadViewer.PanWinWidth = 200f;
                _leadViewer.PanWinHeight = 200f;
                _leadViewer.AutoPan = false;
                // The viewer starts in best fit without auto-pan, matching the FitToWindow branch
                // of ScaleMode.
                _leadViewer.PaintSizeMode = PaintSizeModeConstants.sizeBestFit;

                _leadViewer.MouseDownEvent += leadViewer_MouseDownEvent;
                _leadViewer.MouseUpEvent += leadViewer_MouseUpEvent;
                _leadViewer.MouseMoveEvent += leadViewer_MouseMoveEvent;
                _leadViewer.RubberBand += leadViewer_RubberBand;

                _leadViewer.Appearance = 0;
                _leadViewer.BorderStyle = 0;
                _leadViewer.EnableKeyboard = false;
                _leadViewer.ScaleMode = RasterScaleModeConstants.rsDialogUnitsToPixels;

                // Scrolling closes an open magnifier through leadViewer_Scroll.
                _leadViewer.Scroll += leadViewer_Scroll;
            }

            SuspendLayout();

            // The toolbar and movie control were added to this panel earlier, in
            // InitializeMyComponents.
            _panelImageDisplay.Controls.Add(_imageDisplay);
            _imageDisplay.Dock = DockStyle.Fill;

            ResumeLayout(false);
        }

        internal void _moviePlayerControl_TogglePlayStateRequested(object sender, EventArgs e)
        {   
            // Both movie-control handlers are detached while the request is handled, so position
            // updates made during the switch are not fed back as seeks.
            EnableMoviePlayerControlEvent = false;

            if (State != ImageViewerState.VideoPlayback)
            {
                // Outside VideoPlayback the viewer switches mode and starts the clip; inside it,
                // the press toggles between play and pause.
                State = ImageViewerState.VideoPlayback;
                PlayMovie();
            }
            else if (State == ImageViewerState.VideoPlayback)
            {
                PlayMovie(_dxViewer.MoviePlayer.PlayerState != MoviePlayerState.Playing);
            }

            EnableMoviePlayerControlEvent = true;
        }

        private void _moviePlaytimer_Tick(object sender, EventArgs e)
        {
            // Updates only while the player reports Playing; a paused or stopped clip leaves the
            // slider where it is.
            if (_dxViewer.MoviePlayer.PlayerState == MoviePlayerState.Playing)
            {
                UpdateMoviePlaybackPosition();
            }
        }

        private void UpdateMoviePlaybackPosition()
        {
            // Outside VideoPlayback the slider and time stamp are left alone.
            if (State != ImageViewerState.VideoPlayback)
            {
                return;
            }

            // Detached so that setting the slider below does not raise PlaybackPositionChanged and
            // seek the player.
            EnableMoviePlayerControlEvent = false;

            Action updateUIAction = new Action(() =>
                {                   
                    double millisecond = _dxViewer.MoviePlayer.PlaybackPosition;    
                    // The position is cut to whole seconds for the time stamp: 75.8 becomes a
                    // TimeSpan of 75 seconds, shown as 00:01:15.
                    _moviePlayerControl.DisplayTimeStamp = new TimeSpan(0, 0, 0, (int) millisecond, 0).ToString();                 
                    // The slider runs from 0 to 300: at 30 s of a 120 s clip it is set to 300 * 30
                    // / 120 = 75.
                    _moviePlayerControl.PlaybackPosition = (int) (300 * millisecond / _dxViewer.MoviePlayer.PlaybackDuration.TotalSeconds);
                });
            
            // When called from a thread other than the control's, the update is marshalled with
            // Invoke.
            if (InvokeRequired)
            {
                Invoke(updateUIAction);
            }
            else
            {
                updateUIAction();
            }

            EnableMoviePlayerControlEvent = true;
        }

        /// <summary>
        /// Each true must follow a false; two trues in a row would attach the handlers twice and
        /// run them twice per event.
        /// </summary>
        private bool EnableMoviePlayerControlEvent
        {
            set
            {
                if (value)
                {
                    _moviePlayerControl.PlaybackPositionChanged += _moviePlayerControl_PlaybackPositionChanged;
                    _moviePlayerControl.TogglePlayStateRequested += _moviePlayerControl_TogglePlayStateRequested;
                }
                else
                {
                    _moviePlayerControl.PlaybackPositionChanged -= _moviePlayerControl_PlaybackPositionChanged;
                    _moviePlayerControl.TogglePlayStateRequested -= _moviePlayerControl_TogglePlayStateRequested;
                }
            }
        }

        private void _moviePlayerControl_PlaybackPositionChanged(object sender, EventArgs e)
        {
            // Dragging the slider outside VideoPlayback enters that mode paused, so the clip
            // starts at the chosen point instead of playing from its start.
            if (State != ImageViewerState.VideoPlayback)
            {
                State = ImageViewerState.VideoPlayback;
                // Suspend auto playback as we need to align to where user wants to playback
                PlayMovie(false);
            }

            // Set movie player control and update frame
            _dxViewer.MoviePlayer.PlaybackPosition = _dxViewer.MoviePlayer.PlaybackDuration.TotalSeconds * _moviePlayerControl.PlaybackPosition / 300d;
            UpdateMoviePlaybackPosition();
        }

        private void MoviePlayer_PlaybackCompleted(object sender, EventArgs e)
        {
            // At the end of a clip the player is paused, rewound to 0 and the slider reset, then
            // the viewer returns to Still on the UI thread.
            PlayMovie(false);
            _dxViewer.MoviePlayer.PlaybackPosition = 0;
            UpdateMoviePlaybackPosition();

            Action updateAction = new Action(() =>
            {
                State = ImageViewerState.Still;
            });

            if (InvokeRequired)
            {
                Invoke(updateAction);
            }
            else
            {
                updateAction();
            }
        }

        #endregion

        #region Initialisation methods

        private void InitialiseLeadViewer()
        {
            // BeginInit and EndInit bracket the viewer assignment and the licence file, so the
            // ActiveX control is licensed while it is initialised.
            SuspendLayout();

            ((ISupportInitialize)(_leadViewer)).BeginInit();

            ImageDisplay.Viewer = _leadViewer;

            LeadtoolsActiveXViewerExtensionMethods.ApplyOcxLicenseFile(_leadViewer);

            ((ISupportInitialize)(_leadViewer)).EndInit();

            // Support is unlocked after EndInit, when the control's Raster object is available.
            UnlockRasterSupport();

            ResumeLayout(false);
        }

        private void InitialiseGalleryOptions()
        {
            // One thumbnail at a time can be selected.
            _imageGalleryControl.SelectionMode = EnumGallerySelectionMode.Single;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_refreshRateTimer != null)
                {
                    // The refresh timer is set to null after disposal, while the readonly movie
                    // timer is only disposed.
                    _refreshRateTimer.Dispose();
                    _refreshRateTimer = null;
                }

                _moviePlaytimer.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Event handlers
        #region ImageGalleryControl event handlers

        /// <summary>
        /// This event is fired whenever a thumbnail is added to or removed from the image gallery
        /// We are only interested in checking for the latter - we want to close the image if there
        /// are no more images left in the gallery.
        /// </summary>
        private void _imageGalleryControl_ContentsChanged(object sender, EventArgs e)
        {
            // Only an empty gallery matters here: the still image is cleared and the movie control
            // hidden.
            if (_imageGalleryControl.Thumbnails.Count == 0)
            {
                ClearLeadViewer();
                _moviePlayerControl.MovieControl.Visible = false;
            }
        }

        /// <summary>
        /// This event is fired whenever a file is renamed from with the gallery
        /// </summary>
        private void _imageGalleryControl_ImageRenamed(object sender, ImageRenamedEventArgs e)
        {
            // The renamed thumbnail's filename becomes the displayed filename.
            DisplayedImageFilename = e.Thumbnail.ImageFilename;
        }

        #endregion

        #region Construction support

        /// <summary>
        /// Builds the layout: the gallery is docked at the bottom under a collapsible splitter, and
        /// a filling panel holds the toolbar and movie control.
        /// </summary>
        private void InitializeMyComponents()
        {
            _ralvonoCollapsibleSplitterGallery = new RALVONOCollapsibleSplitter();
            _panelImageDisplay = new RALVONOPanel();
            _ralvonoToolBar = new RALVONOToolBar();
            SuspendLayout();
            _ralvonoToolBar.SuspendLayout();

            _imageGalleryControl.Dock = DockStyle.Bottom;
            _imageGalleryControl.Font = new Font("Microsoft Sans Serif", 8F);
            _imageGalleryControl.Location = new Point(0, 272);
            _imageGalleryControl.Name = "imageGalleryControl";
            _imageGalleryControl.Size = new Size(624, 156);
            _imageGalleryControl.TabIndex = 0;
            _imageGalleryControl.Text = "";

            // Setup the collapsible splitter 
            _ralvonoCollapsibleSplitterGallery.AnimationDelay = 20;
            _ralvonoCollapsibleSplitterGallery.AnimationStep = 20;
            _ralvonoCollapsibleSplitterGallery.BorderStyle3D = Border3DStyle.Flat;
            // Collapsing the splitter hides the gallery.
            _ralvonoCollapsibleSplitterGallery.ControlToHide = _imageGalleryControl;
            _ralvonoCollapsibleSplitterGallery.Cursor = Cursors.Hand;
            _ralvonoCollapsibleSplitterGallery.Dock = DockStyle.Bottom;
            _ralvonoCollapsibleSplitterGallery.ExpandParentForm = false;
            _ralvonoCollapsibleSplitterGallery.RALVONOContextMenu = null;
            _ralvonoCollapsibleSplitterGallery.Location = new Point(0, 265);
            _ralvonoCollapsibleSplitterGallery.Name = "ralvonoCollapsibleSplitterGallery";
            _ralvonoCollapsibleSplitterGallery.Scaling = true;
            _ralvonoCollapsibleSplitterGallery.TabIndex = 1;
            _ralvonoCollapsibleSplitterGallery.TabStop = false;
            _ralvonoCollapsibleSplitterGallery.UseAnimations = false;
            _ralvonoCollapsibleSplitterGallery.VisualStyle = VisualStyles.Encarta;
            // Every splitter move is saved as a user preference, which SetState reads back.
            _ralvonoCollapsibleSplitterGallery.SplitterMoved += ralvonoCollapsibleSplitterGallery_SplitterMoved;
            
            // panelImageDisplay
            _panelImageDisplay.Dock = DockStyle.Fill;
            _panelImageDisplay.Location = new Point(0, 0);
            _panelImageDisplay.Name = "panelImageDisplay";
            _panelImageDisplay.Size = new Size(624, 265);
            _panelImageDisplay.TabIndex = 2;
            _panelImageDisplay.Controls.Add(_ralvonoToolBar);
			
            // movie player control
            _moviePlayerControl = new LASMoviePlayControl();
            var moviePlayControl = _moviePlayerControl.MovieControl;
            _panelImageDisplay.Controls.Add(moviePlayControl);
            // The panel is 624 by 265 at this point, so the movie control sits at y = 265 - 24 =
            // 241 and is 624 - 48 = 576 wide.
            moviePlayControl.Location = new Point(0, _panelImageDisplay.Height - 24);
            moviePlayControl.Size = new Size(_panelImageDisplay.Width - 48, moviePlayControl.Height);
            moviePlayControl.Visible = false;

            // ralvonoToolBar
            _ralvonoToolBar.Columns = 1;
            _ralvonoToolBar.Rows = 1;
            _ralvonoToolBar.ButtonSize = ToolBarBtnSize.Small;
            // The panel's right edge is 624 here, so the toolbar starts at x = 581, 21 pixels
            // down; its anchor keeps it at the top right as the panel resizes.
            _ralvonoToolBar.Location = new Point(_panelImageDisplay.Right - 43, 21);
            _ralvonoToolBar.BackColor = Color.Black;
            _ralvonoToolBar.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            _ralvonoToolBar.ForeColor = Color.Black;
            _ralvonoToolBar.RALVONOContextMenu = null;
            _ralvonoToolBar.Name = "ralvonoToolBar";
            _ralvonoToolBar.Text = "Image Viewer ToolBar";
            // Any later BackColor change is overridden by ralvonoToolBar_BackColorChanged.
            _ralvonoToolBar.BackColorChanged += ralvonoToolBar_BackColorChanged;
            _ralvonoToolBar.Visible = false;
            
            // Setup the LASImageViewerControl
            Controls.Add(_panelImageDisplay);
            Controls.Add(_ralvonoCollapsibleSplitterGallery);
            Controls.Add(_imageGalleryControl);
            Name = "LASImageViewerControl";
            Size = new Size(624, 496);
            
            _ralvonoToolBar.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion

        private void ralvonoCollapsibleSplitterGallery_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // Stored under the same preference key that SetState reads.
            _theFramework.UserManager.SaveUserPreference("GallerySpliterPosition", _ralvonoCollapsibleSplitterGallery.SplitPosition, null);
        }

        private void ralvonoToolBar_BackColorChanged(object sender, EventArgs e)
        {
            if (reactToBackColourChanged)
            {
                // The guard is cleared before the assignment and set again after it, so the
                // BackColorChanged raised by the handler's own write is ignored.
                reactToBackColourChanged = false;
                var color = new RALVONOColor();
                // Whatever colour is assigned, the toolbar ends up with the colour returned by
                // GetBlackBlue.
                _ralvonoToolBar.BackColor = color.GetBlackBlue();
                reactToBackColourChanged = true;
            }
        }
        protected void OnImageSaved(ImageSavedEventArgs e)
        {
            if (ImageSaved != null)
            {
                ImageSaved(this, e);
            }
        }

        protected void OnSavingImage(SavingImageEventArgs e)
        {
            if (SavingImage != null)
            {
                SavingImage(this, e);
            }
        }

        protected void OnSavingGrabbedImage(SavingImageEventArgs e)
        {
            if (SavingGrabbedImage != null)
            {
                SavingGrabbedImage(this, e);
            }
        }

        public void FireSavingGrabbedImage(string filename, IRasterImage image)
        {
            // Public entry point for raising SavingGrabbedImage with a new SavingImageEventArgs.
            OnSavingGrabbedImage(new SavingImageEventArgs(filename, image));
        }

        private void OnStateChanged(ImageViewerStateChangedEventArgs e)
        {
            if (ImageViewerStateChanged != null)
            {
                ImageViewerStateChanged(this, e);
              
            }
        }

        #endregion

        #region Control setup methods

        /// <summary>
        /// Puts the correct viewer control on-screen.
        /// </summary>
        private void SetViewerControl()
        {
            try
            {
                SuspendLayout();

                // Live, Paused and VideoPlayback show the live viewer; Still and Hidden show the
                // LEAD view.
                bool videoMode = _viewerState == ImageViewerState.VideoPlayback;

                if (_viewerState == ImageViewerState.Live || _viewerState == ImageViewerState.Paused || videoMode)
                {
                    _dxViewer.Visible = true;
                    _imageDisplay.Viewer = _dxViewer;
                    _leadViewer.Visible = false;
                }
                else
                {
                    _leadViewer.Visible = true;
                    _imageDisplay.Viewer = _leadViewer;
                    _dxViewer.Visible = false;
                }

                // The live viewer reads from a video file only during playback and from the stream
                // in all other states.
                _dxViewer.InputSource = videoMode ? InputSelector.VideoFile : InputSelector.Stream;

                ShowToolBarIfSuitable();

                ResumeLayout();
            }
            catch (Exception e)
            {
                // Errors are traced with ShowTrace and swallowed, so a failed switch leaves
                // whichever viewer was visible.
                IxleNor.Trace(ShowTrace, "Unable to set the viewer control.\nMessage {0}", e.Message);
            }
        }

        /// <summary>
        /// Converts the coordinates of a MouseEventArgs object from one control to another.
        /// This is necessary because if the mouse event was sent by one of the sub-controls
        /// the coordinates will be relative to that control.
        /// </summary>
        /// <param name="source">The control that sent the mouse event.</param>
        /// <param name="e">The MouseEventsArgs of the sent mouse event.</param>
        /// <returns>A new MouseEventArgs with the setting of <c>e</c>, but with new coordinates
        ///   so that they are relevant to the current <c>LASImageViewerControl</c>.</returns>
        private MouseEventArgs SourceToClient(Control source, MouseEventArgs e)
        {
            // Converts through screen coordinates: a click at (10, 10) in a child placed at (0,
            // 21) becomes (10, 31) in this control.
            Point p = PointToClient(source.PointToScreen(e.Location));
            return new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta);
        }

        #endregion

        #region Event handlers

        private void leadViewer_MouseDownEvent(object sender, _LEADRasterViewEvents_MouseDownEvent e)
        {
            if (_mouseEventsEnabled)
            {
                OnMouseDown(SourceToClient((Control)sender, (MouseEventArgs)e));
            }
            // The crop start is recorded even when mouse events are disabled, so rubber-band
            // direction tracking keeps working.
            if (_cropping)
            {
                _cropStartY = e.y;
            }
        }

        private void liveViewer_MouseDown(object sender, MouseEventArgs e)
        {
            if (_mouseEventsEnabled)
            {
                OnMouseDown(SourceToClient((Control)sender, e));
            }
        }

        #endregion

        #region Helper methods

        private SizeF GetLeadViewerDimensionsInPixels()
        {
            // CreateMagnifier uses these ScaleWidth and ScaleHeight values to size and bound the
            // magnifier.
            return new SizeF(_leadViewer.ScaleWidth, _leadViewer.ScaleHeight);
        }

        #endregion
        public ImageOverlayViewer DxViewer
        {
            get { return _dxViewer; }
        }

        public AxLEADRasterView LeadViewer
        {
            get { return _leadViewer; }
        }

        public void SetMagnificationSettings(MagnificationSetting magnification, bool isMovieActive)
        {
            _calibrationModel.SetMagnificationSettings(magnification, isMovieActive);
        }

        private void ClearLeadViewer()
        {
            OnLoadingStillImage(EventArgs.Empty);
            // A zero bitmap handle empties the LEAD view; the loading events bracket the change as
            // for a normal load.
            _leadViewer.Raster.Bitmap = 0;
            DisplayedImageFilename = null;
            ShowPanWindow(false);
            OnLoadedStillImage(EventArgs.Empty);
        }

        private void leadViewer_MouseUpEvent(object sender, _LEADRasterViewEvents_MouseUpEvent e)
        {
            if (_mouseEventsEnabled)
            {
                OnMouseUp(SourceToClient((Control)sender, (MouseEventArgs)e));
            }

            if (_cropping)
            {
                // Releasing the mouse at the end of a crop drag publishes the final rectangle.
                OnRubberBandChanged();
            }
        }

        private void liveViewer_MouseUp(object sender, MouseEventArgs e)
        {
            if (_mouseEventsEnabled)
            {
                OnMouseUp(SourceToClient((Control) sender, e));
            }

            // When rubber banding is enabled, a mouse-up on the live viewer makes the LEAD rubber
            // band visible again.
            if (EnableRubberBand)
            {
                _leadViewer.RubberBandVisible = true;
            }
        }

        private void ShowImage(string fileName, bool forceReload, bool canChangeState)
        {
            // Errors during loading are shown to the user.
            ShowImage(fileName,forceReload,canChangeState, UserErrorMessageOption.Show);

        }

        private void ShowImage(string fileName, bool forceReload, bool canChangeState, UserErrorMessageOption userErrorMessageOption)
        {
            // Throws for a null or empty name; a missing file is ignored without any message.
            if (String.IsNullOrEmpty(fileName))
            {
                throw new ArgumentException("Image file name cannot be null or an empty string.", "fileName");
            }

            // The comparison ignores case, so reselecting the same file does nothing unless
            // forceReload is set.
            if ((!forceReload && String.Equals(fileName, DisplayedImageFilename, StringComparison.InvariantCultureIgnoreCase))
                || (!File.Exists(fileName)))
            {
                // Nothing needs to be done - we already have the requested file open
                return;
            }

            if (canChangeState)
            {
                // Any running clip is paused first, then the movie control is shown only for a
                // playable movie file.
                PlayMovie(false);

                bool isMovieFile = MovieIO.IsPlayableMovieFile(fileName);
                _moviePlayerControl.MovieControl.Visible = isMovieFile;

                if (isMovieFile)
                {
                    // A paused earlier clip is stopped and rewound before the new clip is
                    // assigned.
                    if (_dxViewer.MoviePlayer.PlayerState == MoviePlayerState.Paused)
                    {
                        _dxViewer.MoviePlayer.StopPlayback();
                        _dxViewer.MoviePlayer.PlaybackPosition = 0;
                    }

                    _dxViewer.MoviePlayer.MovieClipFilename = fileName;
                    // The slider is reset with its handlers detached, so the reset does not seek
                    // the player.
                    EnableMoviePlayerControlEvent = false;
                    _moviePlayerControl.PlaybackPosition = 0;
                    EnableMoviePlayerControlEvent = true;
                }

                State = ImageViewerState.Still;
            }

            // Without canChangeState, nothing is loaded unless the viewer is already Still.
            if (State != ImageViewerState.Still)
            {
                return;
            }

            ImageIO imageIO = new ImageIO();
            bool showMessage = userErrorMessageOption == UserErrorMessageOption.Show;
            // The loaded image is disposed after ShowImage has copied it into the LEAD view; a
            // null result from ImageIO shows nothing.
            using (RasterImage img = imageIO.Load(fileName, showMessage) as RasterImage)
            {
                if (img != null)
                {
                    ShowImage(img, fileName);
                }
            }


        }  


        private void LogError(string context, Exception error)
        {
            // Always traces, unlike the ShowTrace-controlled calls, and dumps the exception as
            // well.
            IxleNor.Trace(true, "ERROR(LASImageViewerControl): " + context);
            IxleNor.DumpException(true, error);
        }

        /// <summary>
        /// Returns the raster image being displayed in the on-screen LEAD control.
        /// Returns <c>null</c> if the LEAD control does not contain an image.
        /// </summary>
        private RasterImage GetRasterImageFromLeadControl()
        {
            RasterImage image = null;
            try
            {
                // Wraps the native handle in a new RasterImage, passing the kernel library name;
                // failures are logged and null is returned.
                int bitmap = _leadViewer.Raster.Bitmap;
                if (bitmap != 0)
                {
                    image = RasterImageConverter.FromLeadBitmap(new IntPtr(bitmap), "LTR14N.DLL") as RasterImage;
                }
            }
            catch (Exception e)
            {
                LogError("An error occurred while retrieving the current image from the LEAD viewer.", e);
            }
            return image;
        }

        private void LoadRasterImageToLEADControl(RasterImage raster)
        {
            try
            {
              
                // ToDib allocates unmanaged memory that SetDIB copies from, so the block is freed
                // with FreeHGlobal right after the copy.
                IntPtr dib = raster.ToDib(RasterConvertToDibType.BitmapInfoHeader);
                // The rubber band's left edge is saved and restored around SetDIB, so loading a
                // new bitmap keeps the band's horizontal position.
                float left = _leadViewer.RubberBandLeft;
                _leadViewer.Raster.SetDIB(dib.ToInt32());
                _leadViewer.RubberBandLeft = left;
                Marshal.FreeHGlobal(dib);
            }
            catch (Exception e)
            {
                // A failed load is logged and the viewer keeps its previous bitmap.
                LogError("Error while loading bitmap to Leadtools viewer.", e);
            }
        }

        /// <summary>
        /// Unlocks the Medical, TIFF LZW and GIF LZW features in the ActiveX raster object, the
        /// .NET RasterSupport class and the native kernel, each only while still locked. The two
        /// try blocks are separate, so a failure in the first does not skip the kernel calls. It
        /// runs at initialisation and before each capture.
        /// </summary>
        private void UnlockRasterSupport()
        {
            try
            {
                if (_leadViewer.Raster.IsSupportLocked(RasterSupportLockConstants.Medical))
                {
                    _leadViewer.Raster.UnlockSupport(RasterSupportLockConstants.Medical, "MEDICAL_UNLOCK_KEY");
                }

                if (_leadViewer.Raster.IsSupportLocked(RasterSupportLockConstants.TIFLZW))
                {
                    _leadViewer.Raster.UnlockSupport(RasterSupportLockConstants.TIFLZW, "TIFLZW_UNLOCK_KEY");
                }

                if (_leadViewer.Raster.IsSupportLocked(RasterSupportLockConstants.GIFLZW))
                {
                    _leadViewer.Raster.UnlockSupport(RasterSupportLockConstants.GIFLZW, "GIFLZW_UNLOCK_KEY");
                }

                if (RasterSupport.IsLocked(RasterSupportType.Medical))
                {
                    RasterSupport.Unlock(RasterSupportType.Medical, "MEDICAL_UNLOCK_KEY");
                }

                if (RasterSupport.IsLocked(RasterSupportType.TIFLZW))
                {
                    RasterSupport.Unlock(RasterSupportType.TIFLZW, "TIFLZW_UNLOCK_KEY");
                }

                if (RasterSupport.IsLocked(RasterSupportType.GIFLZW))
                {
                    RasterSupport.Unlock(RasterSupportType.GIFLZW, "GIFLZW_UNLOCK_KEY");
                }
            }
            catch (Exception e)
            {
                IxleNor.Trace(ShowTrace, 
                    "Error while unlocking LEADTools support. \nMessage: {0}, \nSource: {1}, \nStack Trace: {2}", 
                    e.Message, 
                    e.Source, 
                    e.StackTrace);                
            }

            try
            {
                if (LeadToolsKernalMethods.L_IsSupportLocked(LeadToolsKernalMethods.L_SUPPORT_MEDICAL))
                {
                    LeadToolsKernalMethods.L_UnlockSupport(LeadToolsKernalMethods.L_SUPPORT_MEDICAL, "MEDICAL_UNLOCK_KEY");
                }

                if (LeadToolsKernalMethods.L_IsSupportLocked(LeadToolsKernalMethods.L_SUPPORT_GIFLZW))
                {
                    LeadToolsKernalMethods.L_UnlockSupport(LeadToolsKernalMethods.L_SUPPORT_GIFLZW, "GIFLZW_UNLOCK_KEY");
                }

                if (LeadToolsKernalMethods.L_IsSupportLocked(LeadToolsKernalMethods.L_SUPPORT_TIFLZW))
                {
                    LeadToolsKernalMethods.L_UnlockSupport(LeadToolsKernalMethods.L_SUPPORT_TIFLZW, "TIFLZW_UNLOCK_KEY");
                }
            }
            catch (Exception e)
            {
                IxleNor.Trace(ShowTrace, 
                    "Error while unlocking LEADTools LEADLib support. \nMessage: {0}, \nSource: {1}, \nStack Trace: {2}",
                    e.Message,
                    e.Source,
                    e.StackTrace);
            }
        }

        /// <summary>
        /// Constants passed to the kernel's support-lock functions; only the MEDICAL, GIFLZW and
        /// TIFLZW values are used in this file.
        /// </summary>
        internal class LeadToolsKernalMethods
        {
            public const int L_SUPPORT_DOCUMENT = 0;
            public const int L_SUPPORT_GIFLZW = 1;
            public const int L_SUPPORT_TIFLZW = 2;
            public const int L_SUPPORT_OCR = 3;
            public const int L_SUPPORT_MEDICAL = 4;
            public const int L_SUPPORT_VECTOR = 5;
            public const int L_SUPPORT_MEDICAL_NET = 6;
            public const int L_SUPPORT_BARCODES_1D = 7;
            public const int L_SUPPORT_BARCODES_2D_READ = 8;
            public const int L_SUPPORT_BARCODES_2D_WRITE = 9;
            public const int L_SUPPORT_BARCODES_PDF_READ = 10;
            public const int L_SUPPORT_BARCODES_PDF_WRITE = 11;
            public const int L_SUPPORT_PDF = 12;
            public const int L_SUPPORT_J2K = 13;
            public const int L_SUPPORT_CMW = 14;
            public const int L_SUPPORT_DICOM = 15;
            public const int L_SUPPORT_EXTGRAY = 16;
            public const int L_SUPPORT_BITONAL = 17;
            public const int L_SUPPORT_PDF_SAVE = 18;
            public const int L_SUPPORT_OCR_PDF_OUTPUT = 19;
            public const int L_SUPPORT_BARCODES_DATAMATRIX_READ = 20;
            public const int L_SUPPORT_BARCODES_DATAMATRIX_WRITE = 21;
            public const int L_SUPPORT_LTPRO = 22;
            public const int L_SUPPORT_OCR_ASIAN = 23;
            public const int L_SUPPORT_ICR = 24;
            public const int L_SUPPORT_OMR = 25;
            public const int L_SUPPORT_MAX = 25;

            /// <summary>
            /// Imported from LTKRN14N.dll and called by UnlockRasterSupport.
            /// </summary>
            [DllImport("LTKRN14N.dll", EntryPoint = "L_IsSupportLocked")]
            public static extern bool L_IsSupportLocked(int supportLockConstants);

            [DllImport("LTKRN14N.dll", EntryPoint="L_UnlockSupport")]
            public static extern void L_UnlockSupport(int supportLockConstants, string key);
        }

        #region IImageViewer Members

        private void OnDisplayAnnotationChanged()
        {
            // Raised only in Still, although DisplayAnnotation stores the new value in any state.
            if (DisplayAnnotationChanged != null && State == ImageViewerState.Still)
            {
                DisplayAnnotationChanged(this, EventArgs.Empty);
            }
        }

        public bool IsPanWindowVisible
        {
            get
            {
                return _isPanWindowVisible;
            }
        }

        internal bool IsMagnifierVisible
        {
            get
            {
                // Reports whether the LEAD view currently holds a magnifier glass.
                return _leadViewer.HasMagGlass;
            }
        }

        /// <summary>
        /// Creates a magnifier only in Still, with an image shown, when none exists and when the
        /// cursor is inside the LEAD view; otherwise it returns false. Zoom is limited to 1 to 16,
        /// size factor to 1 to the smaller view dimension, and border size to 0 to 20.
        /// </summary>
        internal bool CreateMagnifier(float magnifierXPos, float magnifierYPos, uint zoomFactor, float sizeFactor, float borderSize)
        {
            bool success = false;

            if ((State == ImageViewerState.Still) && IsStillImageDisplayed &&
                (_magnifierCreated == false))
            {
                // Be only allow to create a magnifier if the mouse pointer is in the client rectangle
                // (and only then the MouseMove event will be sent and the leadViewer_MouseMoveEvent
                // function is being called)
                bool isInClientRectangle = _leadViewer.ClientRectangle.Contains(_leadViewer.PointToClient(Cursor.Position));

                if (isInClientRectangle)
                {
                    // set properties of magnifier glass
                    this._leadViewer.EnableMagGlassEvent = false;
                    this._leadViewer.MagGlassFlags = 2;

                    // limit zoom
                    if (zoomFactor > 16)
                    {
                        zoomFactor = 16;
                    }
                    if (zoomFactor < 1)
                    {
                        zoomFactor = 1;
                    }
                    // The zoom is passed to LEAD as a percentage, so a factor of 4 becomes 400 and
                    // the maximum of 16 becomes 1600.
                    short zoomFactorInt16 = Convert.ToInt16(zoomFactor * 100);

                    // limit size
                    SizeF dimensions = GetLeadViewerDimensionsInPixels();
                    float totalDimension = Math.Min(dimensions.Width, dimensions.Height);
                    if (sizeFactor > totalDimension)
                    {
                        sizeFactor = totalDimension;
                    }
                    if (sizeFactor < 1f)
                    {
                        sizeFactor = 1f;
                    }
                    // The glass is the view size divided by the size factor: an 800 by 600 view
                    // with factor 4 gives a 200 by 150 glass.
                    float magGlassWidth = dimensions.Width / sizeFactor;
                    float magGlassHeight = dimensions.Height / sizeFactor;

                    // limit bordersize
                    if (borderSize > 20f)
                    {
                        borderSize = 20f;
                    }
                    if (borderSize < 0f)
                    {
                        borderSize = 0f;
                    }

                    // start magnifier and set pos
                    this._leadViewer.StartMagGlass(magGlassWidth, magGlassHeight, zoomFactorInt16, 255, 255, false, borderSize,
                        true, LTRASTERVIEWLib.CrosshairConstants.sNoCrosshair, true, true);
                    _leadViewer.SetMagGlassPos(magnifierXPos, magnifierYPos);

                    // make magnifier visible
                    _leadViewer.ShowMagGlass(true);

                    _magnifierCreated = true;
                    success = true;
                }
            }

            return success;
        }

        internal bool MoveMagnifier(float magnifierXPos, float magnifierYPos)
        {
            bool success = false;
            // Moves the glass only while it exists both here and in the LEAD view; otherwise
            // returns false.
            if ((State == ImageViewerState.Still) && (_magnifierCreated == true) &&
                _leadViewer.HasMagGlass == true)
            {
                _leadViewer.SetMagGlassPos(magnifierXPos, magnifierYPos);
                success = true;
            }

            return success;
        }

        internal bool DestroyMagnifier()
        {
            bool success = false;
            if ((State == ImageViewerState.Still) && (_magnifierCreated == true))
            {
                // The flag is cleared even when LEAD no longer reports a glass, so a new magnifier
                // can be created afterwards.
                if (_leadViewer.HasMagGlass)
                {
                    _leadViewer.ShowMagGlass(false);
                    _leadViewer.StopMagGlass();
                }
                    
                _magnifierCreated = false;
                success = true;
            }

            return success;
        }

        #endregion

        #region Rubber Banding stuff

        #region Event handling

        private void leadViewer_MouseMoveEvent(object sender, _LEADRasterViewEvents_MouseMoveEvent e)
        {
            // Tracks only left-button drags during a crop; the direction flag must be set before
            // the rubber band is next normalised.
            if (_cropping && e.button == 1)
            {
                float x;
                float y = e.y;
                _negativeHeight = y < _cropStartY;
                ScrollViewerDuringRubberband(e, out x, out y);
                OnRubberBandChanged();
            }
        }

        /// <summary>
        /// When the pointer is within 10 units of an edge and the scroll bar can still move,
        /// scrolls by 10 toward that edge and shifts the out coordinate by 10. Example: with Bottom
        /// 400, e.y 395 exceeds 390, so Pos grows by 10 and y becomes 405.
        /// </summary>
        private void ScrollViewerDuringRubberband(_LEADRasterViewEvents_MouseMoveEvent e, out float x, out float y)
        {
            x = e.x;
            y = e.y;

            if (_leadViewer.VScrollInfo.Visible)
            {
                if (e.y < (_leadViewer.ClientRectangle.Top + MinZoomFactor) &&
                    _leadViewer.VScrollInfo.Pos > _leadViewer.VScrollInfo.Min)
                {
                    _leadViewer.VScrollInfo.Pos = _leadViewer.VScrollInfo.Pos - MinZoomFactor;
                    y = y - 10;
                }
                else if (e.y > (_leadViewer.ClientRectangle.Bottom - MinZoomFactor) &&
                    _leadViewer.VScrollInfo.Pos < _leadViewer.VScrollInfo.Max)
                {
                    _leadViewer.VScrollInfo.Pos = _leadViewer.VScrollInfo.Pos + MinZoomFactor;
                    y = y + 10;
                }
            }

            if (_leadViewer.HScrollInfo.Visible)
            {
                if (e.x < (_leadViewer.ClientRectangle.Left + MinZoomFactor) &&
                    _leadViewer.HScrollInfo.Pos > _leadViewer.HScrollInfo.Min)
                {
                    _leadViewer.HScrollInfo.Pos = _leadViewer.HScrollInfo.Pos - MinZoomFactor;
                    x = x - 10;
                }
                else if (e.x > (_leadViewer.ClientRectangle.Right - MinZoomFactor) &&
                    _leadViewer.HScrollInfo.Pos < _leadViewer.HScrollInfo.Max)
                {
                    _leadViewer.HScrollInfo.Pos = _leadViewer.HScrollInfo.Pos + MinZoomFactor;
                    x = x + 10;
                }
            }
        }

        /// <summary>
        /// Event handler that can suppress the lead rubber band being drawn if <see cref="EnableRubberBand"/> is <c>false</c>.
        /// </summary>
        /// <remarks>Leadtools has no provision for disabling rubber banding, so we have to do it ourselves.</remarks>
        private void leadViewer_RubberBand(object sender, EventArgs e)
        {
            // Normalises the LEAD rectangle to a top-left origin with positive size: left 300 and
            // width -100 become left 200 and width 100.
            if (EnableRubberBand)
            {
                // If the width is negative, the raster control has set it's origin to the right of the rectangle, rather
                // than in the corner. We therefore need to offset the rect back by the width if this is the case
                float width = Math.Abs(_leadViewer.RubberBandWidth);
                float height = Math.Abs(_leadViewer.RubberBandHeight);

                float left = _leadViewer.RubberBandLeft;
                if (_leadViewer.RubberBandWidth < 0)
                {
                    left -= width;
                }

                float top = _leadViewer.RubberBandTop;
                // The vertical flip comes from _negativeHeight, set during the drag, rather than
                // from the sign of RubberBandHeight.
                if (_negativeHeight)
                {
                    top -= height;
                }

                // Writing back through RubberBandSize stores the normalised rectangle and raises
                // RubberBandChanged.
                RubberBandSize = new RectangleF(left, top, width, height);

                _leadViewer.RubberBandVisible = true;
            }
        }

        protected void OnRubberBandChanged()
        {
            if (RubberBandChanged != null)
            {
                // Handlers receive the raw RubberBandSize in display coordinates, not the
                // bitmap-scaled rectangle.
                RubberBandChanged(this, new RubberBandChangedEventArgs(RubberBandSize));
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Enables or disables rubber banding; disabling hides the rubber band.
        /// </summary>
        public bool EnableRubberBand
        {
            get
            {
                return _cropping;
            }
            set
            {
                // Turning rubber banding on disables AutoPan for the whole crop; turning it off
                // recomputes AutoPan from the scroll bars.
                _cropping = value;

                _leadViewer.AutoRubberBand = value;
                _leadViewer.RubberBandVisible = value;

                // If we are going to crop the image, then we do not want to autopan the image because
                // it causes the cropping to be inaccurate.
                if (value)
                {
                    _leadViewer.AutoPan = false;
                }
                else
                {
                    SetAutoPanProperty();
                }
				
                ((Control)_leadViewer).Invalidate();
            }
        }

        /// <summary>
        /// Gets the scaled <see cref="RubberBandSize"/>, where the scale is a measure of the
        /// difference between what's visible on screen and the full size of the underlying image.
        /// </summary>
        /// <returns>The scaled size of the rubber band.</returns>
        public Rectangle ScaledRubberBandSize
        {
            get
            {
                // Empty when rubber banding is disabled.
                Rectangle scaledSize = new Rectangle(0, 0, 0, 0);

                if (EnableRubberBand)
                {
                    // Get a scale factor, because we need the image coordinates (not the displayed ones), which also vary with the zoom factor
                    float scaleX = (_leadViewer.Raster.BitmapWidth / _leadViewer.DstWidth);
                    float scaleY = (_leadViewer.Raster.BitmapHeight / _leadViewer.DstHeight);

                    // It is somewhat contradictory that the bitmap (image coordinate) uses pixels
                    float top = (RubberBandSize.Top - _leadViewer.DstTop) * scaleY;
                    float left = (RubberBandSize.Left - _leadViewer.DstLeft) * scaleX;
                    float width = RubberBandSize.Width * scaleX;
                    float height = RubberBandSize.Height * scaleY;

                    // The casts truncate, so fractional bitmap coordinates are rounded toward
                    // zero.
                    scaledSize = new Rectangle((int)left, (int)top, (int)width, (int)height);
                }

                return scaledSize;
            }
        }

        /// <summary>
        /// Gets or sets the size of the image section within the rubber band.
        /// The size is a rectangle starting in the top left corner.
        /// </summary>
        public RectangleF RubberBandSize
        {
            get
            {
                RectangleF rectangle = new RectangleF(0, 0, 0, 0);

                if (EnableRubberBand)
                {
                    // Returns LEAD's raw values, which may hold a negative width before
                    // leadViewer_RubberBand normalises them.
                    rectangle = new RectangleF(_leadViewer.RubberBandLeft, _leadViewer.RubberBandTop, _leadViewer.RubberBandWidth, _leadViewer.RubberBandHeight);
                }

                return rectangle;
            }
            set
            {
                // Ignored while rubber banding is disabled, so Zoom's restore of the band is a
                // no-op outside a crop.
                if (EnableRubberBand)
                {
                    _leadViewer.SetRubberBandRect(value.Left, value.Top, value.Width, value.Height);
                    OnRubberBandChanged();
                }
            }
        }
        #endregion
        #endregion

        #region scrolling

        /// <summary>
        /// Activates or passivates AutoPan property, depending on state of scroll bars
        /// </summary>
        /// <remarks>Necessary, because AutoPan mode interferés with rubberbanding and magnifier</remarks>
        private void SetAutoPanProperty()
        {
            if (!_cropping)
            {
                // AutoPan is on only when a scroll bar is visible and no crop is active.
                _leadViewer.AutoPan = _leadViewer.VScrollInfo.Visible
                                      || _leadViewer.HScrollInfo.Visible;
            }
        }

        private void leadViewer_Scroll(object sender, EventArgs e)
        {
            // In best fit there is nothing to scroll, so the magnifier is left alone.
            if (_leadViewer.PaintSizeMode == PaintSizeModeConstants.sizeBestFit)
            {
                return;
            }

            if (IsMagnifierVisible == false)
            {
                return;
            }

            // A visible magnifier is closed on scroll and the view repainted at once, so no stale
            // glass remains on screen.
            DestroyMagnifier();
            _leadViewer.Update();
        }

        #endregion
    }

}
