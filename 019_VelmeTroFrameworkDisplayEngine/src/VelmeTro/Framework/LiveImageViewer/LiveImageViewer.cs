/*
 * A WinForms viewer control shows a live image stream or a video file through one of two
 * renderers. One is a stream renderer drawn inside the overlay display engine; the other is a
 * DirectShow renderer that either draws straight into the window or feeds frames to the stream
 * renderer. Changing the input source, the live stream, the overlay flag or the recording flag
 * pauses the stream and re-runs SetupRendering to pick a renderer combination. ActiveLiveRenderer
 * holds the chosen renderer and rebuilds LiveImageSettings on each switch. While the DirectShow
 * renderer is active, display engine creation and scene rendering are cancelled and painting is
 * handed to it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.Imaging;
using VelmeTro.Framework.DisplayEngine;
using VelmeTro.HardwareModel;
using VelmeTro.HardwareModel.ImageSource;

namespace VelmeTro.Framework.LiveImageViewer
{
    /// <summary>
    /// Extends ImageOverlayViewer, whose display engine hosts the stream renderer and overlays, and
    /// reuses its background image for zoom-focus snapshots.
    /// </summary>
    public class LiveImageViewer : VelmeTro.Framework.DisplayEngine.ImageOverlayViewer
    {
        /// <summary>
        /// Which renderer or both to be used
        /// </summary>
        private enum RendererOption
        {
            UseStreamRenderer,
            UseDirectShowRenderer,
            /// <summary>
            /// The DirectShow renderer runs renderless and passes each frame to the stream renderer
            /// through ImageReceiver, so overlays can be drawn over DirectShow frames.
            /// </summary>
            UseBoth
        }

        /// <summary>
        /// Applied to each stream passed to SetLiveSource and re-applied on every resize.
        /// </summary>
        private bool liveDisplayOptimisationsEnabled = true;
        private InputSelector inputSource;
        private IImageStream liveSource;
        /// <summary>
        /// Only ever set to theStreamRenderer or theDSRenderer within this class.
        /// </summary>
        private IImageStreamRenderer theActiveLiveRenderer;
        private ImageStreamRenderer theStreamRenderer;
        private DirectShowStreamRenderer theDSRenderer;
        private bool useBackgroundCoordinates;
        private bool overlaysDisabled;
        /// <summary>
        /// Replaced each time ActiveLiveRenderer changes, so a reference obtained earlier describes
        /// the previous renderer.
        /// </summary>
        private ImageDisplaySettings theLiveSettings;
        private System.ComponentModel.Container components;

        public LiveImageViewer()
            : base()
        {
            InitializeComponent();
            theStreamRenderer = new ImageStreamRenderer();
            theDSRenderer = new DirectShowStreamRenderer();
            // The DirectShow renderer paints its own background; OnBackColorChanged keeps this
            // colour in step.
            theDSRenderer.BackgroundColour = this.BackColor;
            // Configure the renderers to render
            // images with correct aspect ratio
            theStreamRenderer.StretchMode = StretchImageMode.Fit;
            theDSRenderer.StretchMode = StretchImageMode.Fit;
            // With no previous renderer nothing is carried over; this creates theLiveSettings, and
            // no display engine is created because the DirectShow renderer is active.
            ActiveLiveRenderer = theDSRenderer;
        }

        #region Public properties & methods

        public InputSelector InputSource
        {
            get { return inputSource; }
            set
            {
                // Assigning the current value returns early and skips the pause and restart.
                if (inputSource == value)
                {
                    return;
                }

                // Returns true only if a live stream was running in Stream mode; video playback is
                // stopped and not restarted.
                bool restartStream = StartRenderingModeChange();
                inputSource = value;
                SetupRendering();
                EndRenderingModeChange(restartStream);
            }
        }

        public void SetLiveSource(IImageStream stream)
        {
            // The old stream is stopped and its optimisation flag cleared; it is not restarted,
            // and the new stream is not started here either.
            if (liveSource != null)
            {
                if (liveSource.IsStreamRunning())
                {
                    liveSource.StopStream();
                }

                // Clear properties set by EnableDisplayOptimisations.
                EnableDisplayOptimisations(liveSource, false);
            }

            // Null is accepted and detaches the stream. An unsupported type throws after the old
            // stream has already been stopped, leaving liveSource unchanged.
            if (!(stream is BasicImageStream) && !(stream is DirectShowImageStream) && stream != null)
            {
                throw new ArgumentException(string.Format(
                    "Unsupported input stream type [{0}]", stream.GetType().ToString()), "LiveSource");
            }

            liveSource = stream;
            EnableDisplayOptimisations(liveSource, liveDisplayOptimisationsEnabled);

            // In VideoFile mode the stream is only stored; it is wired to a renderer when
            // InputSource is set back to Stream.
            if (InputSource == InputSelector.Stream)
            {
                SetupRendering();
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ImageDisplaySettings LiveImageSettings
        {
            get { return theLiveSettings; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public double FrameRate
        {
            // Reports the rate of whichever renderer is active at the moment.
            get { return ActiveLiveRenderer.FrameRate; }
        }

        public void CopySnapshotToBackground()
        {
            BackgroundImage = ActiveLiveRenderer.GetCurrentImage();
        }

        public bool UseBackgroundCoordinates
        {
            get { return useBackgroundCoordinates; }
            set
            {
                // The coordinate provider follows the frozen background during zoom focus and the
                // stream renderer otherwise.
                useBackgroundCoordinates = value;

                if (useBackgroundCoordinates)
                {
                    SetCoordinateInfoProvider(BackgroundRenderer);
                }
                else
                {
                    SetCoordinateInfoProvider(theStreamRenderer);
                }
            }
        }

        public bool LiveImageRefreshEnabled
        {
            // The ActiveLiveRenderer setter copies this flag to the new renderer, so the setting
            // survives a renderer switch.
            get { return ActiveLiveRenderer.RenderingEnabled; }
            set { ActiveLiveRenderer.RenderingEnabled = value; }
        }

        public override double ZoomFactor
        {
            get
            {
                // Always the stream renderer's zoom, even while the DirectShow renderer is active.
                return theStreamRenderer.ZoomFactor;
            }
        }

        public bool LiveDisplayOptimisationsEnabled
        {
            get { return liveDisplayOptimisationsEnabled; }

            set
            {
                // The new value is also sent to the current stream's properties at once.
                if (value == liveDisplayOptimisationsEnabled)
                {
                    return;
                }

                liveDisplayOptimisationsEnabled = value;
                EnableDisplayOptimisations(liveSource, liveDisplayOptimisationsEnabled);
            }
        }

        public bool OverlaysDisabled
        {
            get { return overlaysDisabled; }

            set
            {
                if (overlaysDisabled == value)
                {
                    return;
                }

                // Same pause, rebuild and restart pattern as InputSource.
                bool restartStream = StartRenderingModeChange();
                overlaysDisabled = value;
                SetupRendering();
                EndRenderingModeChange(restartStream);
            }
        }

        public void ClearLiveImage()
        {
            // Only the stream renderer keeps a last image; with the DirectShow renderer active
            // this does nothing.
            if (ActiveLiveRenderer == theStreamRenderer)
            {
                theStreamRenderer.ClearLastImage();
            }
        }

        public void StartZoomFocus(RectangleF focusRoi)
        {
            // Freezes the current frame as the background and matches its display settings to the
            // live image, so overlay coordinates refer to the frozen frame.
            CopySnapshotToBackground();
            BackgroundImageSettings.CopySettingsFrom(theLiveSettings);
            UseBackgroundCoordinates = true;
            // focusRoi is converted in place from model to display coordinates, then used as the
            // destination into which the live image is drawn with source rectangle (0,0,1,1).
            OverlayUtils.TransformRect(this.DisplayEngine, ref focusRoi,
                CoordinateSystems.Model, CoordinateSystems.Display);
            LiveImageSettings.DestinationRect = focusRoi;
            LiveImageSettings.SourceRect = new RectangleF(0, 0, 1, 1);
        }

        public void EndZoomFocus()
        {
            Image bmp = BackgroundImage;

            // The frozen snapshot becomes the stream renderer's displayed image before the
            // background is cleared.
            if (bmp != null && ActiveLiveRenderer == theStreamRenderer)
            {
                theStreamRenderer.SetDisplayImage(bmp);
            }

            UseBackgroundCoordinates = false;
            // Destination is reset to (0,0,1,1) and the coordinate provider returns to the stream
            // renderer.
            LiveImageSettings.DestinationRect = new RectangleF(0, 0, 1, 1);
            BackgroundImage = null;
        }

        public void SetLiveImageStretchMode(StretchImageMode mode)
        {
            // Both renderers are set, so the mode holds whichever one becomes active.
            theStreamRenderer.StretchMode = mode;
            theDSRenderer.StretchMode = mode;
        }

        public bool RecordingEnabled
        {
            get { return theDSRenderer.RecordingEnabled; }
            set
            {
                if (RecordingEnabled == value)
                {
                    return;
                }

                // The return value is discarded and false is passed at the end, so a stream
                // running before the change stays stopped after recording is toggled.
                StartRenderingModeChange();
                theDSRenderer.RecordingEnabled = value;
                SetupRendering();
                EndRenderingModeChange(false);
            }
        }

        public IMovieRecorder MovieRecorder
        {
            // The same DirectShow renderer object serves as both recorder and player.
            get { return theDSRenderer; }
        }

        public IMoviePlayer MoviePlayer
        {
            get { return theDSRenderer; }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Both renderers and the container are disposed only on explicit disposal, not on
            // finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (theDSRenderer != null)
                {
                    theDSRenderer.Dispose();
                }
                if (theStreamRenderer != null)
                {
                    theStreamRenderer.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        protected override void OnError(string methodName, System.Exception error)
        {
            ReportError("VelmeTro.ImageViewer.LiveImageViewer", methodName, error);
        }

        protected override void OnDisplayEngineCreated(DisplayEngineCreatedEventArgs e)
        {
            base.OnDisplayEngineCreated(e);
            // The stream renderer goes at the head of the display list, and engine coordinates
            // come from it until UseBackgroundCoordinates changes that.
            e.DisplayEngine.DisplayList.Insert(0, theStreamRenderer);
            SetCoordinateInfoProvider(theStreamRenderer);
            // Lets this control cancel engine rendering whenever the DirectShow renderer is
            // active.
            e.DisplayEngine.BeginRenderScene += DisplayEngine_BeginRenderScene;
        }

        protected override void OnCreateDisplayEngine(CancelEventArgs e)
        {
            // Creation is deferred; the ActiveLiveRenderer setter calls CreateDisplayEngine once
            // the stream renderer becomes active.
            e.Cancel = (ActiveLiveRenderer == theDSRenderer);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // With the DirectShow renderer active, base painting is skipped: it either redraws the
            // frame or, if rendering is disabled, clears to BackColor.
            if (ActiveLiveRenderer == theDSRenderer)
            {
                if (ActiveLiveRenderer.RenderingEnabled)
                {
                    theDSRenderer.Redraw(e);
                }
                else
                {
                    e.Graphics.Clear(BackColor);
                }
                return;
            }
            base.OnPaint(e);
        }

        protected override void OnBackgroundImageChanged(EventArgs e)
        {
            // These conditions match the null-stream branch of SetupLiveDisplay, where a
            // background image with overlays enabled selects the stream renderer and so creates
            // the display engine.
            if (BackgroundImage != null
                && liveSource == null
                && InputSource == InputSelector.Stream
                && !OverlaysDisabled)
            {
                // This is needed in case the DisplayEngine is created after the DirectShow
                // renderer in which case the background image doesn't get moved to the
                // stream renderer
                SetupRendering();
            }

            base.OnBackgroundImageChanged(e);
        }

        protected IImageStreamRenderer ActiveLiveRenderer
        {
            get
            {
                return theActiveLiveRenderer;
            }
            set
            {
                bool redrawView = false;

                if (theActiveLiveRenderer != value)
                {
                    // Carries RenderingEnabled and pixel size over to the new renderer.
                    // LiveImageSettings still describes the old renderer here, so it must be read
                    // before theLiveSettings is rebuilt below.
                    if (theActiveLiveRenderer != null && value != null)
                    {
                        value.RenderingEnabled = theActiveLiveRenderer.RenderingEnabled;

                        IImageDisplayCalibration calib = value as IImageDisplayCalibration;

                        if (calib != null)
                        {
                            double sizeX, sizeY;
                            LiveImageSettings.GetPixelSize(out sizeX, out sizeY);
                            calib.SetPixelSize(sizeX, sizeY);
                        }
                    }

                    theActiveLiveRenderer = value;
                    theLiveSettings = new ImageDisplaySettings(theActiveLiveRenderer);
                    redrawView = true;
                }

                try
                {
                    // Runs even when the renderer is unchanged, so reassigning the stream renderer
                    // retries engine creation; the finally block invalidates even if creation
                    // throws.
                    if (theActiveLiveRenderer == theStreamRenderer && this.DisplayEngine == null)
                    {
                        CreateDisplayEngine();
                    }
                }
                finally
                {
                    if (redrawView)
                    {
                        Invalidate();
                    }
                }
            }
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);

            // theDSRenderer is still null if this runs during base construction, before the
            // constructor body assigns it.
            if (theDSRenderer != null)
            {
                theDSRenderer.BackgroundColour = BackColor;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Set display optimisation width/height properties to correct values
            EnableDisplayOptimisations(liveSource, liveDisplayOptimisationsEnabled);
        }

        #endregion

        private void DisplayEngine_BeginRenderScene(object sender, CancelEventArgs e)
        {
            // Stops the engine drawing over the window while DirectShow draws into it directly.
            if (ActiveLiveRenderer == theDSRenderer)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Optionally pause image stream and return a value that tells if the stream must be restarted
        /// </summary>
        /// <returns></returns>
        private bool StartRenderingModeChange()
        {
            bool restart = false;

            // Input sources other than Stream and VideoFile change nothing and return false.
            switch (InputSource)
            {
                case InputSelector.Stream:
                    if (liveSource != null && liveSource.IsStreamRunning())
                    {
                        liveSource.StopStream();
                        restart = true;
                    }
                    break;

                case InputSelector.VideoFile:
                    theDSRenderer.StopPlayback();
                    break;
            }

            return restart;
        }

        private void EndRenderingModeChange(bool restart)
        {
            if (!restart)
            {
                return;
            }

            // Only Stream mode restarts; video playback stopped earlier stays stopped.
            switch (InputSource)
            {
                case InputSelector.Stream:
                    if (liveSource != null)
                    {
                        liveSource.StartStream();
                    }
                    break;
            }
        }

        private bool IsDisplayRunning
        {
            get
            {
                bool isRunning = false;

                // VideoFile mode always reports false.
                switch (InputSource)
                {
                    case InputSelector.Stream:
                        if (liveSource != null)
                        {
                            isRunning = liveSource.IsStreamRunning();
                        }
                        break;

                    case InputSelector.VideoFile:
                        break;
                }

                return isRunning;
            }
        }

        private void SetupRendering()
        {
            // Values other than Stream and VideoFile leave the renderers untouched.
            switch (inputSource)
            {
                case InputSelector.Stream:
                    SetupLiveDisplay();
                    break;

                case InputSelector.VideoFile:
                    SetupVideoPlayback();
                    break;
            }
        }

        private void SetupLiveDisplay()
        {
            theDSRenderer.InputSource = InputSelector.Stream;
            RendererOption whichOne;

            // With no stream both inputs are detached. The choice then depends on the background:
            // an image with overlays enabled selects the stream renderer, otherwise the DirectShow
            // renderer stays.
            if (liveSource == null)
            {
                whichOne = (OverlaysDisabled || BackgroundImage == null)
                    ? RendererOption.UseDirectShowRenderer
                    : RendererOption.UseStreamRenderer;

                ActiveLiveRenderer = theDSRenderer;
                theStreamRenderer.SetInputStream(null);
                theDSRenderer.SetInputStream(null);
            }
            else if (liveSource is BasicImageStream)
            {
                // Example: a BasicImageStream with recording on and overlays enabled gives
                // UseBoth; with recording off the stream renderer reads the stream directly.
                whichOne = RecordingEnabled
                    ? (OverlaysDisabled ? RendererOption.UseDirectShowRenderer : RendererOption.UseBoth)
                    : RendererOption.UseStreamRenderer;
            }
            else
            {
                // DirectShowImageStreams don't work with StreamRenderers
                whichOne = OverlaysDisabled ? RendererOption.UseDirectShowRenderer : RendererOption.UseBoth;
            }

            switch (whichOne)
            {
                // The stream renderer pulls from the stream itself; the DirectShow renderer is
                // detached and no longer forwards frames.
                case RendererOption.UseStreamRenderer:
                    theDSRenderer.SetInputStream(null);
                    theDSRenderer.ImageReceiver = null;
                    theStreamRenderer.SetInputStream(liveSource);
                    ActiveLiveRenderer = theStreamRenderer;
                    break;

                case RendererOption.UseDirectShowRenderer:
                    theStreamRenderer.SetInputStream(null);
                    theStreamRenderer.ClearLastImage();
                    theDSRenderer.ImageReceiver = null;
                    // Windowless mode with this control as DisplayWindow makes DirectShow draw
                    // straight into the control, which OnPaint relies on.
                    theDSRenderer.DisplayMode = ImageStreamDisplayMode.Windowless;
                    theDSRenderer.DisplayWindow = this;
                    ActiveLiveRenderer = theDSRenderer;
                    theDSRenderer.SetInputStream(liveSource);
                    break;

                default:
                    theStreamRenderer.SetInputStream(null);
                    theStreamRenderer.ClearLastImage();
                    // Renderless mode sends frames only to ImageReceiver, so the stream renderer
                    // gets them without an input stream of its own and the engine draws overlays
                    // over them.
                    theDSRenderer.DisplayMode = ImageStreamDisplayMode.Renderless;
                    theDSRenderer.ImageReceiver = theStreamRenderer;
                    theDSRenderer.DisplayWindow = null;
                    ActiveLiveRenderer = theStreamRenderer;
                    theDSRenderer.SetInputStream(liveSource);
                    break;
            }
        }

        private void SetupVideoPlayback()
        {
            theDSRenderer.InputSource = InputSelector.VideoFile;
            // In VideoFile mode no image stream is attached; frames come from the DirectShow
            // renderer's playback, reached through MoviePlayer.
            theDSRenderer.SetInputStream(null);

            RendererOption whichOne = OverlaysDisabled
                ? RendererOption.UseDirectShowRenderer : RendererOption.UseBoth;

            switch (whichOne)
            {
                case RendererOption.UseDirectShowRenderer:
                    theStreamRenderer.SetInputStream(null);
                    theStreamRenderer.ClearLastImage();
                    theDSRenderer.ImageReceiver = null;
                    theDSRenderer.DisplayMode = ImageStreamDisplayMode.Windowless;
                    theDSRenderer.DisplayWindow = this;
                    ActiveLiveRenderer = theDSRenderer;
                    break;

                default:
                    theStreamRenderer.SetInputStream(null);
                    theStreamRenderer.ClearLastImage();
                    theDSRenderer.DisplayMode = ImageStreamDisplayMode.Renderless;
                    theDSRenderer.ImageReceiver = theStreamRenderer;
                    theDSRenderer.DisplayWindow = null;
                    ActiveLiveRenderer = theStreamRenderer;
                    break;
            }
        }

        /// <summary>
        /// If the imageStream is supports the display optimisation properties, <paramref name="enable"/>
        /// display optimisation.
        /// </summary>
        /// <param name="imageStream"></param>
        /// <param name="enable"></param>
        private void EnableDisplayOptimisations(IImageStream imageStream, bool enable)
        {
            // Returns early when the stream has no properties or the limits flag is missing or not
            // read-write; disabling only clears that flag.
            Properties properties = ImageStreamRenderer.GetStreamProperties(imageStream);

            if (properties == null)
            {
                return;
            }

            Property prop = properties.FindProperty((int)SPID.PID_RESOLUTION_LIMITS_ENABLED);

            if (prop == null || prop.GetInfo().GetAccessRights() < (int)Property.EAccessRights.ReadWrite)
            {
                return;
            }

            PropertyValueBool boolProp = prop.GetValue() as PropertyValueBool;

            // If the value is not a boolean the flag is left as is, but the size limits below are
            // still written when enabling.
            if (boolProp != null)
            {
                boolProp.SetValue(enable);
            }

            if (!enable)
            {
                return;
            }

            // Example: a 640 by 480 control writes 640 as the maximum X resolution and 480 as the
            // maximum Y; each axis is checked for read-write access separately.
            prop = properties.FindProperty((int)SPID.PID_MAX_XRESOLUTION);

            if (prop != null && prop.GetInfo().GetAccessRights() >= (int)Property.EAccessRights.ReadWrite)
            {
                PropertyValueInt intProp = prop.GetValue() as PropertyValueInt;
                intProp.SetValue(Size.Width);
            }

            prop = properties.FindProperty((int)SPID.PID_MAX_YRESOLUTION);

            if (prop == null || prop.GetInfo().GetAccessRights() < (int)Property.EAccessRights.ReadWrite)
            {
                return;
            }

            PropertyValueInt intProp2 = prop.GetValue() as PropertyValueInt;
            intProp2.SetValue(Size.Height);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Left empty; components stays null, so Dispose skips it.
        /// </summary>
        private void InitializeComponent()
        {
        }

        #endregion
    }
}
