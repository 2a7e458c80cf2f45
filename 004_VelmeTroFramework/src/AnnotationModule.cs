/*
 * Manages the annotation overlay drawn on the still-image viewer and keeps it in step with the
 * annotation view's controls, per-user preferences and per-image files. Initialise creates the two
 * view plug-ins. Activate builds a fresh LeadAnnotationManager and calibration controller, wires
 * view, viewer, gallery and key events, and recalls the user's font, colour, line, option and
 * scale-bar preferences; Deactivate unwires them, saves those preferences and disposes the
 * controller. Each time a still image loads, its calibration, annotation file, image info and
 * per-image settings are read and the controls are synced from the objects found. Before another
 * image loads, or when the tab is left, the annotations are written back beside the image.
 * CurrentImageFilename, ProcessView and _annotationManager are the shared state, and many handlers
 * act only while IsAnnotationViewActive is true.
 */
using VelmeTro.Framework.Diagnostics;
using VelmeTro.Framework.Resources;
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using AxLTRASTERVIEWLib;
using LTANNLib;
using VelmeTro.GUI;
using VelmeTro.Framework.ExtensionMethods.Leadtools;
using VelmeTro.Framework.LiveAnnotation;
using VelmeTro.Framework.LeadtoolsAnnotation;
using VelmeTro.Framework.Utilities;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Implementing IImageMetadataFileHandler lets ImageIO ask, through GetMetadataFilePath, which
    /// annotation file belongs to an image; Initialise adds this instance to
    /// ImageIO.MetadataFileHandlers and Destroy removes it again.
    /// </summary>
    public class AnnotationModule : BaseModule, IImageMetadataFileHandler, IAnnotationModule
    {
        #region Resources

        /// <summary>
        /// Built once from the current culture's LCID with user overrides honoured, and shared by
        /// every number, colour and message formatted here, so a width written by
        /// GetLineWidthAsString is parsed back by ParseLineWidth with the same decimal separator.
        /// Because the field is static readonly, a culture change after type initialisation is not
        /// picked up.
        /// </summary>
        private static readonly IFormatProvider _formatter
            = new CultureInfo(CultureInfo.CurrentCulture.LCID, true);

        #endregion

        /// <summary>
        /// Limit on user line annotations: once the line count reaches this value and a drawing
        /// mode is active, UpdateMouseEventInterception turns on the interceptor so a click shows a
        /// limit message instead of drawing, and HandlePasteIntoViewer trims pasted lines down to
        /// it.
        /// </summary>
        private const int MaxLineAnnotationCount = 5;

        /// <summary>
        /// User-defined scale bar length put into the view by RestoreAllSettingsFromImageInfo when
        /// an image has no stored settings.
        /// </summary>
        private const double DefaultScaleBarLength = 2;

        /// <summary>
        /// Created in Initialise and set to null in Destroy; most members use it without a null
        /// check, so they must only run between those two calls.
        /// </summary>
        internal AnnotationView ProcessView {get; private set;}

        private string _currentImageFilename = string.Empty;
        /// <summary>
        /// Setting the name also pushes it to the view and gates calibration mode selection, so
        /// every change of image goes through this setter rather than the field.
        /// </summary>
        public string CurrentImageFilename
        {
            get
            {
                return _currentImageFilename;
            }
            set
            {
                // Null is stored as empty, so the field is never null and the rest of the class
                // only has to test for empty.
                _currentImageFilename = value ?? string.Empty;

                // Only the last path segment is shown, e.g. "C:\img\a.tif" gives "a.tif".
                ProcessView.ImageName = Path.GetFileName(_currentImageFilename);

                // With no image there is nothing to calibrate, so selection is disabled and the
                // mode is forced to Stored without reloading anything (the false argument).
                if (string.IsNullOrEmpty(_currentImageFilename))
                {
                    ProcessView.EnableCalibrationModeSelection(false);
                    EnterStoredCalibrationMode(false);
                }
                else
                {
                    ProcessView.EnableCalibrationModeSelection(true);
                }
            }
        }

        /// <summary>
        /// True on any of the view's tab pages, the annotation one included; most handlers use this
        /// as their guard.
        /// </summary>
        public bool IsAnnotationViewActive
        {
            get
            {
                return ProcessView.ActiveTabPage != AnnotationView.AnnotationTabPage.None;
            }
        }

        /// <summary>
        /// Narrower than IsAnnotationViewActive: true only on the annotation tab page, which is
        /// where design mode, mouse interception and unconditional saves apply.
        /// </summary>
        public bool IsAnnotationTabActive
        {
            get
            {
                return ProcessView.ActiveTabPage == AnnotationView.AnnotationTabPage.Annotation;
            }
        }

        /// <summary>
        /// Created lazily by EnableViewerMouseEventInterception the first time interception is
        /// switched either way.
        /// </summary>
        private MouseEventInterceptor _mouseEventInterceptor;
        private IBaseView _liveAnnotationView;

        /// <summary>
        /// Tracks only whether LeadViewer_MouseMoveEvent is subscribed, so ConnectAnnotationEvents
        /// never adds the handler twice; the manager's own connection is forwarded on every call.
        /// </summary>
        private bool _annotationEventsConnected = false;
        /// <summary>
        /// Replaced with a new instance on each Activate and null before the first one, which is
        /// why Destroy checks it before disconnecting.
        /// </summary>
        private LeadAnnotationManager _annotationManager;
        /// <summary>
        /// Date and time text filled by LoadImageInfo and read by UpdateImageDateTimeAnnotation, so
        /// LoadImageInfo must run first after an image change.
        /// </summary>
        private string _currentImageDate;
        private string _currentImageTime;
        /// <summary>
        /// Goes through the manager, so it is only valid after Activate has created
        /// _annotationManager.
        /// </summary>
        private LEADRasterAnnotationClass AnnotationContainer
        {
            get
            {
                return _annotationManager.AnnotationContainer;
            }
        }

        /// <summary>
        /// The manager wraps the viewer's default annotation container, so the objects it handles
        /// are the ones drawn over the current image.
        /// </summary>
        private LeadAnnotationManager CreateAnnotationManager()
        {
            return new LeadAnnotationManager(this, ImageViewer.LeadViewer.GetDefaultAnnotationContainer());
        }

        /// <summary>
        /// Created on the first Ctrl press and then reused; Create and Destroy on it toggle the
        /// glass while the object itself stays.
        /// </summary>
        private Magnifier _magnifier;
        /// <summary>
        /// Last mouse position in viewer coordinates, updated even while no glass is shown so a
        /// later Ctrl press can open it right under the pointer.
        /// </summary>
        private Point _magnifierPosition;

        /// <summary>
        /// Snapshot of the annotations taken by ImageViewer_CopyingImageToClipboard and restored
        /// then cleared by ImageViewer_CopiedImageToClipboard.
        /// </summary>
        private LeadAnnotationMemoryFile _tempAnnotationData;

        // Diagnostic Trace
        private static TraceContext Log { get { return AnnotationModuleDiagnostics.Log; } }

        /// <summary>
        /// Only the module name is set here; plug-ins come from Initialise and the annotation
        /// manager from Activate.
        /// </summary>
        public AnnotationModule()
            : base()
        {
            this.csName = "AnnotationModule";
        }

        /// <summary>
        /// Undoes Initialise after the base class has torn down: unregisters the metadata handler
        /// and the access-denied callback, disconnects annotation events if Activate ever ran, and
        /// destroys both plug-ins.
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();

            ImageIO.MetadataFileHandlers.Remove(this);
            AnnotationMetadata.UnauthorizedAccessExceptionHandler = null;

            // _annotationManager is null if Activate never ran, and ConnectAnnotationEvents
            // dereferences it.
            if (_annotationManager != null)
            {
                ConnectAnnotationEvents(false);
            }

            if (ProcessView != null)
            {
                theFramework.PluginManager.DestroyPlugin(ProcessView);
                ProcessView = null;
            }

            if (_liveAnnotationView != null)
            {
                theFramework.PluginManager.DestroyPlugin(_liveAnnotationView);
                _liveAnnotationView = null;
            }
        }

        /// <summary>
        /// Registers this module with ImageIO and AnnotationMetadata and creates the two view
        /// plug-ins; Activate later relies on both plug-ins existing.
        /// </summary>
        public override void Initialise()
        {
            base.Initialise();

            ImageIO.MetadataFileHandlers.Add(this);
            AnnotationMetadata.UnauthorizedAccessExceptionHandler = ShowUnauthorizedImageInfoFileAccessMessageBox;

            // The as cast yields null if the created plug-in is not an AnnotationView, and later
            // members would then fail on ProcessView.
            ProcessView = theFramework.PluginManager.CreatePlugin("AnnotationView", ownerApp) as AnnotationView;
            _liveAnnotationView = theFramework.PluginManager.CreatePlugin(typeof(LiveAnnotationViewPlugIn).Name, OwnerApp) as IBaseView;
        }

        /// <summary>
        /// Reads the icon from an embedded manifest resource; if the resource is missing the stream
        /// is null, an error is traced and null is returned.
        /// </summary>
        public override Icon GetIcon()
        {
            Icon icon = null;
            using (Stream stream = GetType().Assembly.GetManifestResourceStream("VelmeTro.Framework.AnnotationModule.ico"))
            {
                if (stream != null)
                {
                    icon = new Icon(stream);
                }
            }

            if (icon == null)
            {
                Log.TraceError("AnnotationModule.GetIcon() Error Icon load failed!");
            }
            return icon;
        }

        public override string GetIconName()
        {
            return "AnnotationModule";
        }

        /// <summary>
        /// Traces the raw exception message and shows the user a localised message that names the
        /// current image file rather than the exception text.
        /// </summary>
        private void ShowFileIOError(string message)
        {
            IxleNor.Trace(
                true,
                "Error loading annotation: {0}",
                message);
            RALVONOMessageBox.Show(
                string.Format(_formatter, AnnotationModuleStrings.FileIOError_Message, CurrentImageFilename),
                AnnotationModuleStrings.FileIOError_Caption );
        }

        /// <summary>
        /// Stores the six fields of the manager's font info as user preferences under this module's
        /// name; RecallAnnotationFontSettings reads the same keys back.
        /// </summary>
        private void SaveAnnotationFontSettings()
        {
            var userManager = theFramework.UserManager;
            userManager.SaveUserPreference("ImageViewerAnnotationFontBold", _annotationManager.AnnFontInfo.bBold, this.Name);
            userManager.SaveUserPreference("ImageViewerAnnotationFontItalic", _annotationManager.AnnFontInfo.bItalic, this.Name);
            userManager.SaveUserPreference("ImageViewerAnnotationFontName", _annotationManager.AnnFontInfo.sName, this.Name);
            userManager.SaveUserPreference("ImageViewerAnnotationFontSize", _annotationManager.AnnFontInfo.fSize, this.Name);
            userManager.SaveUserPreference("ImageViewerAnnotationFontStrikeThru", _annotationManager.AnnFontInfo.bStrikeThru, this.Name);
            userManager.SaveUserPreference("ImageViewerAnnotationFontUnderline", _annotationManager.AnnFontInfo.bUnderline, this.Name);
        }

        private void RecallAnnotationFontSettings()
        {
            //keep this consistent with LeadAnnotationManager.Initialise
            _annotationManager.AnnFontInfo.bBold = Convert.ToBoolean(theFramework.UserManager.GetUserPreference("ImageViewerAnnotationFontBold", _annotationManager.AnnFontInfo.bBold, this.Name));
            // Each lookup passes the current field as its default, so a key that was never saved
            // leaves that field as it was.
            _annotationManager.AnnFontInfo.bItalic = Convert.ToBoolean(theFramework.UserManager.GetUserPreference("ImageViewerAnnotationFontItalic", _annotationManager.AnnFontInfo.bItalic, this.Name));
            _annotationManager.AnnFontInfo.sName = theFramework.UserManager.GetUserPreference("ImageViewerAnnotationFontName", _annotationManager.AnnFontInfo.sName, this.Name).ToString();
            _annotationManager.AnnFontInfo.fSize = Convert.ToSingle(theFramework.UserManager.GetUserPreference("ImageViewerAnnotationFontSize", _annotationManager.AnnFontInfo.fSize, this.Name));
            _annotationManager.AnnFontInfo.bStrikeThru = Convert.ToBoolean(theFramework.UserManager.GetUserPreference("ImageViewerAnnotationFontStrikeThru", _annotationManager.AnnFontInfo.bStrikeThru, this.Name));
            _annotationManager.AnnFontInfo.bUnderline = Convert.ToBoolean(theFramework.UserManager.GetUserPreference("ImageViewerAnnotationFontUnderline", _annotationManager.AnnFontInfo.bUnderline, this.Name));
        }

        /// <summary>
        /// Converts a colour to its OLE value in hex, e.g. Color.Red has OLE value 0x0000FF and is
        /// stored as "FF"; StringToColorStruct reverses this.
        /// </summary>
        private static string ColorStructToString(Color colorValue)
        {
            return ((uint)ColorTranslator.ToOle(colorValue)).ToString("X", _formatter);
        }

        /// <summary>
        /// Parses the hex text written by ColorStructToString back into a colour, e.g. "FF" gives
        /// 255 and so red.
        /// </summary>
        private static Color StringToColorStruct(string colorString)
        {
            int aOleColorValue = Convert.ToInt32(colorString, 16);
            return ColorTranslator.FromOle(aOleColorValue);
        }

        /// <summary>
        /// Saves the three colour choices as hex text; skipped when the view has already been
        /// destroyed.
        /// </summary>
        private void SaveAnnotationColourSettings()
        {
            if (this.ProcessView != null)
            {
                var userManager = theFramework.UserManager;
                userManager.SaveUserPreference("ImageViewerAnnotationLineColour", ColorStructToString(ProcessView.LineColor), this.Name);
                userManager.SaveUserPreference("ImageViewerAnnotationTextColour", ColorStructToString(ProcessView.TextColor), this.Name);
                userManager.SaveUserPreference("ImageViewerAnnotationTextBackColour", ColorStructToString(ProcessView.TextBackColor), this.Name);
            }
        }

        /// <summary>
        /// The default for each key is the current colour turned into hex, so a missing key
        /// round-trips to the colour already shown.
        /// </summary>
        private void RecallAnnotationColourSettings()
        {
            if (this.ProcessView != null)
            {
                ProcessView.LineColor = StringToColorStruct(theFramework.UserManager.GetUserPreference("ImageViewerAnnotationLineColour", ColorStructToString(ProcessView.LineColor), this.Name).ToString());
                ProcessView.TextColor = StringToColorStruct(theFramework.UserManager.GetUserPreference("ImageViewerAnnotationTextColour", ColorStructToString(ProcessView.TextColor), this.Name).ToString());
                ProcessView.TextBackColor = StringToColorStruct(theFramework.UserManager.GetUserPreference("ImageViewerAnnotationTextBackColour", ColorStructToString(ProcessView.TextBackColor), this.Name).ToString());
            }
        }

        /// <summary>
        /// Stores the line width as culture-formatted text and the draw mode by its enum name.
        /// </summary>
        private void SaveAnnotationLineSettings()
        {
            theFramework.UserManager.SaveUserPreference(
                "ImageViewerAnnotationLineWidth",
                GetLineWidthAsString(),
                this.Name);
            theFramework.UserManager.SaveUserPreference(
                "ImageViewerAnnotationLineSelection",
                ProcessView.LineDrawMode.ToString(),
                this.Name);
        }

        /// <summary>
        /// Restores width and draw mode; an unparseable width falls back to 2 in ParseLineWidth and
        /// an unparseable mode to Edit.
        /// </summary>
        private void RecallAnnotationLineSettings()
        {
            ProcessView.LineWidth = ParseLineWidth(theFramework.UserManager.GetUserPreference("ImageViewerAnnotationLineWidth", GetLineWidthAsString(), this.Name).ToString());
            ProcessView.LineDrawMode = LineDrawModeParser.Parse(theFramework.UserManager.GetUserPreference("ImageViewerAnnotationLineSelection", ProcessView.LineDrawMode.ToString(), this.Name).ToString(), LineDrawMode.Edit);
        }

        /// <summary>
        /// Formatted with _formatter so that ParseLineWidth, which uses the same provider, reads
        /// the separator it was written with.
        /// </summary>
        private string GetLineWidthAsString()
        {
            return ProcessView.LineWidth.ToString(_formatter);
        }

        /// <summary>
        /// Converts stored text to a decimal width, returning 2 when conversion throws; e.g. "abc"
        /// raises FormatException and a 30-digit number raises OverflowException, both giving 2.
        /// </summary>
        private decimal ParseLineWidth(string str)
        {
            decimal result = 2;
            try
            {
                result = Convert.ToDecimal(str, _formatter);
            }
            catch (ArgumentException) { }
            catch (FormatException) { }
            catch (OverflowException) { }
            return result;
        }

        /// <summary>
        /// The transparent-text option is stored as "yes" or "no".
        /// </summary>
        private void SaveAnnotationOptionSettings()
        {
            string transparent = ProcessView.FontTransparent ? "yes" : "no";
            theFramework.UserManager.SaveUserPreference(
                "ImageViewerAnnotationTransparentText",
                transparent,
                this.Name);
        }

        private void RecallAnnotationOptionSettings()
        {
            string recall = theFramework.UserManager.GetUserPreference("ImageViewerAnnotationTransparentText", "no", this.Name).ToString();
            // Any stored value other than exactly "yes" turns transparency off, and "no" is also
            // the default when no key exists.
            ProcessView.FontTransparent = (recall == "yes");
        }

        /// <summary>
        /// Restores length mode, user-defined length and end style; the length falls back to the
        /// text "50" rather than the current value, unlike the other two keys.
        /// </summary>
        private void RecallScaleBarSettings()
        {
            ProcessView.SetScaleBarLengthModeFromString(
                theFramework.UserManager.GetUserPreference(
                "ImageViewerScaleBarLengthMode",
                ProcessView.ScaleBarLengthModeToString(),
                this.Name).ToString());
            ProcessView.SetScaleBarUserDefLengthFromString(
                theFramework.UserManager.GetUserPreference(
                "ImageViewerUserDefinedScaleBarLength",
                "50",
                this.Name).ToString());
            ProcessView.SetScaleBarEndStyleFromString(
                theFramework.UserManager.GetUserPreference(
                "ImageViewerScaleBarEndStyle",
                ProcessView.ScaleBarEndStyleToString(),
                this.Name).ToString());
        }

        /// <summary>
        /// Writes the same three keys that RecallScaleBarSettings reads, each as the view's string
        /// form.
        /// </summary>
        private void SaveScaleBarSettings()
        {
            theFramework.UserManager.SaveUserPreference(
                "ImageViewerScaleBarLengthMode",
                ProcessView.ScaleBarLengthModeToString(),
                this.Name);
            theFramework.UserManager.SaveUserPreference(
                "ImageViewerUserDefinedScaleBarLength",
                ProcessView.ScaleBarUserDefLengthToString(),
                this.Name);
            theFramework.UserManager.SaveUserPreference(
                "ImageViewerScaleBarEndStyle",
                ProcessView.ScaleBarEndStyleToString(),
                this.Name);
        }

        /// <summary>
        /// Empty input yields empty output without consulting AnnotationDataFile.
        /// </summary>
        private static string GetOldAnnotationFilename(string strImageFilename)
        {
            var sAnnotationFilename = string.Empty;
            if (strImageFilename.Length > 0)
                sAnnotationFilename = AnnotationDataFile.GetOldAnnotationFileName(strImageFilename);
            return sAnnotationFilename;
        }

        /// <summary>
        /// True selects the naming that includes the image's extension, which is the one this
        /// module writes; false selects the old naming, which is still read.
        /// </summary>
        private static string GetAnnotationFilename(string strImageFilename, bool includeImageFileExtension)
        {
            if (includeImageFileExtension)
                return AnnotationDataFile.GetAnnotationFileName(strImageFilename);
            else
                return GetOldAnnotationFilename(strImageFilename);
        }

        /// <summary>
        /// Removes every object from the container; a handle of 0 means there is no container and
        /// nothing is done.
        /// </summary>
        private void ClearAllAnnotations()
        {
            int hAnnContainer = AnnotationContainer.AnnContainer;
            if (hAnnContainer != 0)
            {
                // Events are disconnected around the destroy and reconnected afterwards, so after
                // this call they are connected whatever their state was before.
                ConnectAnnotationEvents(false);
                AnnotationContainer.AnnDestroy(hAnnContainer, 10);
                ConnectAnnotationEvents(true);
            }
        }

        /// <summary>
        /// Returns the power of ten of a positive value by repeated division or multiplication: 350
        /// → 35 → 3.5 gives 2, and 0.05 → 0.5 → 5 gives -2. Values from just over 1 up to 10,
        /// exactly 1, zero and negatives all give 0.
        /// </summary>
        private static int GetExponent(double dValue)
        {
            // Work out how many powers of 10 the number is equal to
            int nExponent = 0;
            if (dValue > 0)
            {
                if (dValue > 1)     // Number is larger then 1
                {
                    while (dValue > 10)
                    {
                        dValue = dValue / 10;
                        nExponent++;
                    }
                }
                else            // number is less than 1
                {
                    while (dValue < 1)
                    {
                        dValue = dValue * 10;
                        nExponent--;
                    }
                }
            }
            return nExponent;
        }

        /// <summary>
        /// Rounds a length down or up to 1, 2 or 5 times a power of ten: 350 has exponent 2, so 3.5
        /// becomes 2 and the result is 200; 45 gives 4.5 → 5 → 50. An input of 0 reduces to 0,
        /// which falls to the last branch and returns 1.
        /// </summary>
        private static float NearestAcceptableMicronMarkerLengthValue(float fCurrentMicronMarkerLengthValue)
        {
            // Compute a more aesthetically pleasing size for the micron marker length.

            // Work out the order of magnitude of the required length
            double exponent = GetExponent(fCurrentMicronMarkerLengthValue);

            // Relate the computed length to a power of ten
            float tenToPower = (float)Math.Pow(10.0, exponent);

            // Scale the computed length by the power of ten
            float reducedRulerLength = fCurrentMicronMarkerLengthValue / tenToPower;

            // Scale the reduced length to a multiplier which is one of [1,2,5]
            if (reducedRulerLength > 4.0f)
                reducedRulerLength = 5.0f;
            else if (reducedRulerLength > 1.7f)
                reducedRulerLength = 2.0f;
            else
                reducedRulerLength = 1.0f;

            // Undo the order of magnitude scaling
            return (reducedRulerLength * tenToPower);
        }

        /// <summary>
        /// Turns a proposed length in pixels into a rounded calibrated length (the out value) and
        /// its size in pixels. With 0.5 units per pixel, 300 px is 150 units, rounded to 100 units,
        /// so it returns 200 px and outputs 100. Without a valid calibration both results are the
        /// rounded pixel value itself.
        /// </summary>
        private float NearestAcceptableMicronMarkerLengthInPixels(float fProposedMicronMarkerLengthInPixels, out float fCalibratedMicronMarkerLength)
        {
            float fPixels;

            if (_annotationManager.IsCalibrationValid)
            {
                // Calibration is valid, so proposed length (i.e. in pixels) 
                // must be converted to calibrated units (e.g. microns or mm)
                // and then reduced heuristically.

                // Get the number of microns (or other calibrated unit) per pixel
                float fMillimetersPerPixel = (float)_annotationManager.CalibrationValue;
                // Compute the calibrated proposed length
                float fMenuMicrons = fProposedMicronMarkerLengthInPixels * fMillimetersPerPixel;

                fCalibratedMicronMarkerLength = NearestAcceptableMicronMarkerLengthValue(fMenuMicrons);

                // Return the length back in pixels!
                fPixels = fCalibratedMicronMarkerLength / fMillimetersPerPixel;
            }
            else
            {
                // Calibration is not valid,
                // so compute heuristic length directly.
                fCalibratedMicronMarkerLength = NearestAcceptableMicronMarkerLengthValue(fProposedMicronMarkerLengthInPixels);
                fPixels = fCalibratedMicronMarkerLength;
            }
            return fPixels;
        }

        private Size GetImageSize()
        {
            return ImageViewer.GetCurrentStillImageSize();
        }

        /// <summary>
        /// Largest scale bar that fits, in calibrated units, keeping a 150 px margin: a 1000 × 800
        /// image at 0.5 units per pixel gives 425 × 325. Unless both dimensions exceed 150 px, the
        /// result is empty (0 × 0).
        /// </summary>
        private SizeF GetMaxScaleBarSize()
        {
            //get the image size
            SizeF maxSize = SizeF.Empty;
            Size imageSize = ImageViewer.GetCurrentStillImageSize();

            //figure out the max size of the user defined length area.
            if ((imageSize.Width > 150) && (imageSize.Height > 150))
            {
                // CalibrationValue is units per pixel, so pixel sizes are multiplied to get
                // calibrated sizes.
                double calVal = _annotationManager.CalibrationValue;
                maxSize.Height = (float)((imageSize.Height - 150) * (calVal));
                maxSize.Width = (float)((imageSize.Width - 150) * (calVal));
            }
            return maxSize;
        }

        /// <summary>
        /// Gauge sizes for the scale bar ends, mapped from ScaleBarEndStyleOption by
        /// RulerGaugeLengthFromScaleBarEndStyleOption; gaugeNone gives a gauge length of 0.
        /// </summary>
        enum RulerGaugeLength
        {
            gaugeNone   = 0,
            gaugeShort  = 1,
            gaugeMedium = 2,
            gaugeLong   = 3
        };

        /// <summary>
        /// Used as the base for gauge lengths so that they scale with the smaller side of the
        /// image.
        /// </summary>
        private float GetMinimumImageDimension()
        {
            //get the image size
            Size imageSize;
            imageSize = GetImageSize();

            //figure out which is the lesser dimension.
            return (Math.Min(imageSize.Width, imageSize.Height));
        }

        /// <summary>
        /// Gauge length in pixels as a fraction of the smaller image side: for a 660 px side short
        /// is 660/66 = 10, medium 660/33 = 20 and long 660/22 = 30; gaugeNone stays 0.
        /// </summary>
        private float GetActualGaugeLength(RulerGaugeLength rgl)
        {
            //determine what the minimum length of this side is.
            float gaugeLength = 0;
            switch (rgl)
            {
                case RulerGaugeLength.gaugeShort:
                    gaugeLength = GetMinimumImageDimension() / 66;
                break;
                case RulerGaugeLength.gaugeMedium:
                    gaugeLength = GetMinimumImageDimension() / 33;
                break;
                case RulerGaugeLength.gaugeLong:
                    gaugeLength = GetMinimumImageDimension() / 22;
                break;
            }
            return gaugeLength;
        }

        /// <summary>
        /// Applies the gauge for the chosen size to a ruler object;
        /// UpdateScaleBarStyleFromMicronMarker reads it back with the same thresholds.
        /// </summary>
        private void SetRulerObjectGaugeLength(int hRulerObject, RulerGaugeLength rgl)
        {
            float fGaugeLength = GetActualGaugeLength(rgl);
            _annotationManager.DoSetGaugeLength(hRulerObject, fGaugeLength, false);
        }

        /// <summary>
        /// Proposes a fifth of the image width and rounds it; e.g. a 1000 px wide uncalibrated
        /// image gives 200 px, whose exponent is 2 and multiplier 2, so 200. Only the calibrated
        /// length is passed out.
        /// </summary>
        private void DefaultMicronMarkerLengthInPixels(out float fCalibratedMicronMarkerLength)
        {
            float fImageWidthFifth = GetImageSize().Width / 5f;
            NearestAcceptableMicronMarkerLengthInPixels(fImageWidthFifth, out fCalibratedMicronMarkerLength);
        }

        /// <summary>
        /// Creates the scale bar only when none exists, so repeated checks of the option do not
        /// stack markers.
        /// </summary>
        private void DisplayMicronMarker()
        {
            //if this annotation object has not already been created, create it.
            if (!_annotationManager.AnnotationObjectWithTagExists(AnnotationTagManager.MicronMarkerTag))
            {
                _annotationManager.CreateMicronMarker();
            }
        }

        /// <summary>
        /// The label is a separate object with its own tag, so both must be destroyed.
        /// </summary>
        private void RemoveMicronMarker()
        {
            //if the annotation object has been created, then remove it
            _annotationManager.DestroyAnnObjectWithTag(AnnotationTagManager.MicronMarkerTag);
            _annotationManager.DestroyAnnObjectWithTag(AnnotationTagManager.MicronMarkerLabelTag);
        }

        /// <summary>
        /// Pushes settings read from the image info into the view. The length mode is always set
        /// and any text other than "user defined" means Default; null texts and widths of 0 or less
        /// are skipped, and the three flags decide whether hidden state, line colour and line
        /// display are applied.
        /// </summary>
        private void SetControlValues(AnnotationSettings settings, bool bHideChanged, bool bLineColorChanged, bool bLineDisplayChanged)
        {
            // ScaleBar
            ProcessView.ScaleBarLengthMode = (settings.LengthMode == "user defined")
                ? AnnotationView.ScaleBarLengthModeOption.UserDefined
                : AnnotationView.ScaleBarLengthModeOption.Default;

            if (settings.ScaleBarUserLength != null)
            {
                ProcessView.SetScaleBarUserDefLengthFromString(settings.ScaleBarUserLength);
            }

            // Hide Annotation
            if (bHideChanged)
            {
                ProcessView.AnnotationHidden = settings.HiddenMode;
            }

            // Arrows
            if (settings.LineDrawMode != null)
            {
                ProcessView.LineDrawMode = LineDrawModeParser.Parse(settings.LineDrawMode, LineDrawMode.Edit);
            }
            if (settings.ArrowLabel != null)
            {
                ProcessView.ArrowLabelText = settings.ArrowLabel;
            }

            // Lines
            if (settings.LineWidth > 0)
            {
                ProcessView.LineWidth = settings.LineWidth;
            }
            if (bLineColorChanged)
            {
                ProcessView.LineColor = settings.LineColorProperty;
            }

            if (bLineDisplayChanged)
            {
                ProcessView.LineDisplaySelected = settings.LineDisplayMode;
            }
        }

        /// <summary>
        /// Writes the per-image settings read back by RestoreAllSettingsFromImageInfo; the length
        /// mode is stored as "user defined" or "default", the same text SetControlValues compares
        /// against. Nothing is written when there is no image name.
        /// </summary>
        private void SaveAllSettingsInImageInfo()
        {
            if (!string.IsNullOrEmpty(CurrentImageFilename))
            {
                // ScaleBar
                AnnotationMetadata.SaveSettingToImageInfo("ScaleBarLengthMode", (ProcessView.ScaleBarLengthMode == AnnotationView.ScaleBarLengthModeOption.UserDefined) ? "user defined" : "default", CurrentImageFilename);
                AnnotationMetadata.SaveSettingToImageInfo("ScaleBarUserDefLength", ProcessView.ScaleBarUserDefLengthToString(), CurrentImageFilename);
                // Hide Annotation
                AnnotationMetadata.SaveSettingToImageInfo("AnnotationHidden", ProcessView.AnnotationHidden ? "yes" : "no", CurrentImageFilename);
                // Lines
                AnnotationMetadata.SaveSettingToImageInfo("LineDrawMode", ProcessView.LineDrawMode.ToString(), CurrentImageFilename);
                AnnotationMetadata.SaveSettingToImageInfo("ArrowLabelText", ProcessView.ArrowLabelText, CurrentImageFilename);
                AnnotationMetadata.SaveSettingToImageInfo("LineWidth", ProcessView.LineWidth, CurrentImageFilename);
                AnnotationMetadata.SaveSettingToImageInfo("LineColour", ProcessView.LineColor, CurrentImageFilename);
                AnnotationMetadata.SaveSettingToImageInfo("ShowLine", ProcessView.LineDisplaySelected.ToString(), CurrentImageFilename);
            }
        }

        /// <summary>
        /// With an image whose info yields settings, they go to the view; otherwise, including when
        /// there is no image, only the user-defined scale bar length is reset to its default.
        /// </summary>
        private void RestoreAllSettingsFromImageInfo()
        {
            AnnotationSettings settings = new AnnotationSettings();
            bool done              = false;
            bool bHideChanged      = false;
            bool bLineColorChanged = false;
            bool bDisplayChanged   = false;

            if (!string.IsNullOrEmpty(CurrentImageFilename))
            {
                done = AnnotationMetadata.UpdateSettingsFromImageInfo(CurrentImageFilename, ref settings, out bHideChanged, out bLineColorChanged, out bDisplayChanged);
            }
            if (done)
            {
                SetControlValues(settings, bHideChanged, bLineColorChanged, bDisplayChanged);
            }
            else     // no xml file, use defaults 
            {
                ProcessView.ScaleBarUserDefLength = DefaultScaleBarLength;
            }
        }

        /// <summary>
        /// Fills the date, time and description for the current image from its image info, falling
        /// back to the file's creation time when a date or time is missing; with no image all three
        /// are cleared.
        /// </summary>
        private void LoadImageInfo()
        {
            string timeOriginal = null, Description = null;

            if (!string.IsNullOrEmpty(CurrentImageFilename))
            {
                ImageInfoFile.ReadImageInfo(CurrentImageFilename, out _currentImageTime, out _currentImageDate, out Description, out timeOriginal);

                ProcessView.ImageDescription = (Description != null) ? Description : string.Empty;

                if (_currentImageDate == null)
                {
                    _currentImageDate = File.GetCreationTime(CurrentImageFilename).ToShortDateString();
                }

                if (_currentImageTime == null)
                {
                    // The fallback time is cut to at most eight characters by
                    // StripFractionalSecondsFromTimeString.
                    _currentImageTime = StripFractionalSecondsFromTimeString(File.GetCreationTime(CurrentImageFilename).ToShortTimeString());
                }
            }
            else
            {
                _currentImageDate = string.Empty;
                _currentImageTime = string.Empty;
                ProcessView.ImageDescription = string.Empty;
            }
        }

        /// <summary>
        /// Keeps the image name text object (bottom left) in step with its check box: updated when
        /// checked, destroyed when not.
        /// </summary>
        private void UpdateImageNameAnnotation()
        {
            if (ProcessView.ImageNameSelected)
            {
                _annotationManager.UpdateImageInformationObject(
                    AnnotationTagManager.ImageNameTag,
                    ProcessView.ImageName,
                    LeadAnnotationManager.AnnTextObjectPos.BottomLeft);
            }
            else
            {
                _annotationManager.DestroyAnnObjectWithTag(AnnotationTagManager.ImageNameTag);
            }
        }

        /// <summary>
        /// Same pattern as the image name, for the description in the bottom-right corner.
        /// </summary>
        private void UpdateImageDescriptionAnnotation()
        {
            if (ProcessView.ImageDescriptionSelected)
            {
                _annotationManager.UpdateImageInformationObject(
                    AnnotationTagManager.ImageDescriptionTag,
                    ProcessView.ImageDescription,
                    LeadAnnotationManager.AnnTextObjectPos.BottomRight);
            }
            else
            {
                _annotationManager.DestroyAnnObjectWithTag(AnnotationTagManager.ImageDescriptionTag);
            }
        }

        /// <summary>
        /// Builds one top-right text from the date and time check boxes: with date D and time T
        /// selected it reads "D, T", with one selected just that part, and with both unchecked the
        /// object is destroyed.
        /// </summary>
        private void UpdateImageDateTimeAnnotation()
        {
            if (ProcessView.ImageDateSelected || ProcessView.ImageTimeSelected)
            {
                var sTxt = string.Empty;

                if (ProcessView.ImageDateSelected)
                {
                    sTxt = _currentImageDate;
                    // The separator is only added when a date exists and a time will follow, so an
                    // empty date does not leave ", " at the start.
                    if (ProcessView.ImageTimeSelected && !string.IsNullOrEmpty(sTxt))// concatenate ", " as separator
                        sTxt = sTxt + ", ";
                }
                if (ProcessView.ImageTimeSelected)
                {
                    sTxt = sTxt + _currentImageTime;
                }

                _annotationManager.UpdateImageInformationObject(
                    AnnotationTagManager.ImageDateTimeTag,
                    sTxt,
                    LeadAnnotationManager.AnnTextObjectPos.TopRight);
            }
            else
            {
                _annotationManager.DestroyAnnObjectWithTag(AnnotationTagManager.ImageDateTimeTag);
            }
        }

        /// <summary>
        /// Copies font info from the tagged object into the manager's shared font struct unless an
        /// earlier call already did so. It returns true once any tagged object has been found, so a
        /// chain of calls takes the font from the first existing object in call order.
        /// </summary>
        private bool UpdateFontInfoFromAnnObjectWithTag(int nAnnObjectTag, bool alreadyUpdated)
        {
            if (!alreadyUpdated)
            {
                var hAnnObjectToQuery = _annotationManager.GetAnnotationFromTag(nAnnObjectTag);
                if (hAnnObjectToQuery != 0)
                {
                    _annotationManager.GetAnnObjectFontInfoToStruct(hAnnObjectToQuery, ref _annotationManager.AnnFontInfo);
                }
                alreadyUpdated = (hAnnObjectToQuery != 0);
            }
            return alreadyUpdated;
        }

        /// <summary>
        /// Same first-found pattern as the font copy, for the text transparency check box.
        /// </summary>
        private bool UpdateFontTransparentStateFromAnnObjectWithTag(int tag, bool alreadyUpdated)
        {
            if (!alreadyUpdated)
            {
                var hAnnObject = _annotationManager.GetAnnotationFromTag(tag);
                if (hAnnObject != 0)
                {
                    ProcessView.FontTransparent = _annotationManager.AnnObjectIsTransparent(hAnnObject);
                }
                alreadyUpdated = (hAnnObject != 0);
            }
            return alreadyUpdated;
        }

        /// <summary>
        /// Applies the view's draw mode only while lines are displayed; when they are hidden the
        /// mode set by SetLineDisplayState stays.
        /// </summary>
        private void ApplyLineDrawMode()
        {
            if (ProcessView.LineDisplaySelected)
                ApplyLineDrawMode(ProcessView.LineDrawMode);
        }

        /// <summary>
        /// The manager is switched first so that the user interaction mode and interception are
        /// worked out against the new mode; arrow label controls are only enabled for
        /// LineWithArrow.
        /// </summary>
        private void ApplyLineDrawMode(LineDrawMode mode)
        {
            _annotationManager.SetLineDrawMode(mode);
            
            UpdateUserInteractionMode();
            ProcessView.EnableArrowLineLabelControls(mode == LineDrawMode.LineWithArrow);
            UpdateMouseEventInterception();
        }

        /// <summary>
        /// Shows or hides every line object and enables the line controls to match; while hidden
        /// the manager is put in Edit mode but the view's chosen draw mode is left as is.
        /// </summary>
        private void SetLineDisplayState(bool bDisplayLines)
        {
            UpdateMouseEventInterception();
            _annotationManager.DoAnnEnumerateAction(bDisplayLines ? LeadAnnotationManager.AnnEnumerateActions.actShowAllLineObjects : LeadAnnotationManager.AnnEnumerateActions.actHideAllLineObjects);
            ProcessView.EnableLineControls(bDisplayLines);

            ApplyLineDrawMode(bDisplayLines ? ProcessView.LineDrawMode : LineDrawMode.Edit);
        }

        /// <summary>
        /// Keeps only the first eight characters ("hh:mm:ss".Length), e.g. "12:34:56 PM" (11
        /// characters) becomes "12:34:56"; a short time such as "12:34" is returned unchanged.
        /// </summary>
        static string StripFractionalSecondsFromTimeString(string timeString)
        {
            string sReturnTime = timeString;
            int fullLength = timeString.Length;
            int reqLength = "hh:mm:ss".Length;
            if (fullLength > reqLength)
            {
                sReturnTime = timeString.Remove(reqLength, fullLength - reqLength);
            }
            return sReturnTime;
        }

        /// <summary>
        /// True when the tagged object exists and its text contains any one of the given
        /// characters; a missing object gives false.
        /// </summary>
        private bool AnnObjectTextContains(int nObjectTag, string sCharsRequired)
        {
            var contains = false;
            var hAnnObjectToTest = _annotationManager.GetAnnotationFromTag(nObjectTag);

            if (hAnnObjectToTest != 0)
            {
                var sText = _annotationManager.DoAnnGetText(hAnnObjectToTest);
                contains = sText.IndexOfAny(sCharsRequired.ToCharArray()) >= 0;
            }
            return contains;
        }

        /// <summary>
        /// Infers whether the date/time object shows a date by looking for '/', '.', '-' or the
        /// current culture's date separator in its text.
        /// </summary>
        private bool AnnotationContainsImageDate()
        {
            var sDateSeparatorsToLookFor = string.Format("/.-{0}", DateTimeFormatInfo.CurrentInfo.DateSeparator);
            return AnnObjectTextContains(AnnotationTagManager.ImageDateTimeTag, sDateSeparatorsToLookFor);
        }

        /// <summary>
        /// Infers whether the time is shown by looking for ':' or the current culture's time
        /// separator.
        /// </summary>
        private bool AnnotationContainsImageTime()
        {
            var sTimeSeparatorsToLookFor = string.Format(":{0}", DateTimeFormatInfo.CurrentInfo.TimeSeparator);
            return AnnObjectTextContains(AnnotationTagManager.ImageDateTimeTag, sTimeSeparatorsToLookFor);
        }

        /// <summary>
        /// Same first-found pattern as the font copy, for the text fore and back colours.
        /// </summary>
        private bool UpdateTextColoursFromAnnObjectWithTag(int nAnnObjectTagValue, bool alreadyUpdated)
        {
            if (!alreadyUpdated)
            {
                var hAnnObjectToQuery = _annotationManager.GetAnnotationFromTag(nAnnObjectTagValue);
                if (hAnnObjectToQuery != 0)
                {
                    ProcessView.TextColor = _annotationManager.GetForeColor(hAnnObjectToQuery);
                    ProcessView.TextBackColor = _annotationManager.GetBackColor(hAnnObjectToQuery);
                }
                alreadyUpdated = (hAnnObjectToQuery != 0);
            }
            return alreadyUpdated;
        }

        /// <summary>
        /// Derives the end-style option from the scale bar's gauge, comparing rounded values to the
        /// same thresholds GetActualGaugeLength gives. For a 660 px side: gauge 0 → None, 10 →
        /// Short, 15 → Medium, 25 → Long; anything above the medium threshold counts as Long.
        /// </summary>
        private void UpdateScaleBarStyleFromMicronMarker()
        {
            var micronMarkerHandle = _annotationManager.GetAnnotationFromTag(AnnotationTagManager.MicronMarkerTag);
            if (micronMarkerHandle != 0)
            {
                float fGaugeLength = _annotationManager.DoGetGaugeLength(micronMarkerHandle);

                if (fGaugeLength == 0)
                {
                    ProcessView.ScaleBarEndStyle = ScaleBarEndStyleOption.None;
                }
                else if (Math.Round((decimal)fGaugeLength) <= Math.Round((decimal)GetActualGaugeLength(RulerGaugeLength.gaugeShort)))
                {
                    ProcessView.ScaleBarEndStyle = ScaleBarEndStyleOption.Short;
                }
                else if (Math.Round((decimal)fGaugeLength) <= Math.Round((decimal)GetActualGaugeLength(RulerGaugeLength.gaugeMedium)))
                {
                    ProcessView.ScaleBarEndStyle = ScaleBarEndStyleOption.Medium;
                }
                else
                {
                    ProcessView.ScaleBarEndStyle = ScaleBarEndStyleOption.Long;
                }
            }
        }

        /// <summary>
        /// Clear and merge are enabled only while annotations are shown and at least one object is
        /// visible.
        /// </summary>
        private void UpdateActionButtonsState()
        {
            var hideAnnotation = ProcessView.AnnotationHidden;
            var visible = _annotationManager.GetTotalVisibleAnnotationObjectCount();            
            EnableActionsButtons(!hideAnnotation && visible > 0);
        }

        private void EnableActionsButtons(bool enableActionsButtons)
        {
            ProcessView.ClearActionEnabled = enableActionsButtons;
            // Merging is also refused for movie files.
            ProcessView.MergeActionEnabled = enableActionsButtons && !IsMovie();
        }

        private bool IsMovie()
        {
            return (!string.IsNullOrEmpty(CurrentImageFilename) && MovieIO.IsMovieFile(CurrentImageFilename));
        }

        /// <summary>
        /// Rebuilds the check boxes from the objects in the container and takes text colours, font
        /// and transparency from the first text object found in this order: scale bar label, image
        /// name, description, date/time, then the labels of pointer and ruler lines. An empty
        /// container unchecks everything, and the action buttons are refreshed at the end.
        /// </summary>
        private void UpdateAnnotationControlsFromCurrentAnnotation()
        {
            // First, update the controls to show what the first annotation of each object type is using.
            if (_annotationManager.GetTotalAnnotationObjectCount() > 0)
            {
                var bTextColoursUpdated = false;
                var bFontInfoUpdated = false;
                var bFontTransparentStateUpdated = false;

                // Micron Marker.
                if (_annotationManager.AnnotationObjectWithTagExists(AnnotationTagManager.MicronMarkerTag))
                {
                    ProcessView.ScaleBarSelected = true;
                    bTextColoursUpdated = UpdateTextColoursFromAnnObjectWithTag(AnnotationTagManager.MicronMarkerLabelTag, bTextColoursUpdated);
                    bFontInfoUpdated = UpdateFontInfoFromAnnObjectWithTag(AnnotationTagManager.MicronMarkerLabelTag, bFontInfoUpdated);
                    bFontTransparentStateUpdated = UpdateFontTransparentStateFromAnnObjectWithTag(AnnotationTagManager.MicronMarkerLabelTag, bFontTransparentStateUpdated);
                    UpdateScaleBarStyleFromMicronMarker();
                }
                else
                {
                    ProcessView.ScaleBarSelected = false;
                }

                // Image Name.
                if (_annotationManager.AnnotationObjectWithTagExists(AnnotationTagManager.ImageNameTag))
                {
                    ProcessView.ImageNameSelected = true;
                    bTextColoursUpdated = UpdateTextColoursFromAnnObjectWithTag(AnnotationTagManager.ImageNameTag, bTextColoursUpdated);
                    bFontInfoUpdated = UpdateFontInfoFromAnnObjectWithTag(AnnotationTagManager.ImageNameTag, bFontInfoUpdated);
                    bFontTransparentStateUpdated = UpdateFontTransparentStateFromAnnObjectWithTag(AnnotationTagManager.ImageNameTag, bFontTransparentStateUpdated);
                }
                else
                {
                    ProcessView.ImageNameSelected = false;
                }

                // Image Description.
                if (_annotationManager.AnnotationObjectWithTagExists(AnnotationTagManager.ImageDescriptionTag))
                {
                    ProcessView.ImageDescriptionSelected = true;
                    bTextColoursUpdated = UpdateTextColoursFromAnnObjectWithTag(AnnotationTagManager.ImageDescriptionTag, bTextColoursUpdated);
                    bFontInfoUpdated = UpdateFontInfoFromAnnObjectWithTag(AnnotationTagManager.ImageDescriptionTag, bFontInfoUpdated);
                    bFontTransparentStateUpdated = UpdateFontTransparentStateFromAnnObjectWithTag(AnnotationTagManager.ImageDescriptionTag, bFontTransparentStateUpdated);
                }
                else
                {
                    ProcessView.ImageDescriptionSelected = false;
                }

                // Image Date and Time.
                if (_annotationManager.AnnotationObjectWithTagExists(AnnotationTagManager.ImageDateTimeTag))
                {
                    // The date and time boxes are set from the object's text, since one object
                    // carries both.
                    ProcessView.ImageDateSelected = AnnotationContainsImageDate();
                    ProcessView.ImageTimeSelected = AnnotationContainsImageTime();
                    bTextColoursUpdated = UpdateTextColoursFromAnnObjectWithTag(AnnotationTagManager.ImageDateTimeTag, bTextColoursUpdated);
                    bFontInfoUpdated = UpdateFontInfoFromAnnObjectWithTag(AnnotationTagManager.ImageDateTimeTag, bFontInfoUpdated);
                    bFontTransparentStateUpdated = UpdateFontTransparentStateFromAnnObjectWithTag(AnnotationTagManager.ImageDateTimeTag, bFontTransparentStateUpdated);
                }
                else
                {
                    ProcessView.ImageDateSelected = false;
                    ProcessView.ImageTimeSelected = false;
                }

                // Loop through all the View::Line and View::Text objects, and extract what we need to
                // update the controls...
                if (!bFontInfoUpdated || !bTextColoursUpdated || !bFontTransparentStateUpdated)
                {
                    // Only runs when one of the three styles was not found on the fixed objects;
                    // it stops at the first line label that completes all three.
                    var lineHandles = _annotationManager.GetAllUserLines(false);
                    foreach (var lineHandle in lineHandles)
                    {
                        var lineType = _annotationManager.DoAnnGetType(lineHandle);
                        if (lineType == AnnObjectType.ANN_OBJECT_POINTER || lineType == AnnObjectType.ANN_OBJECT_RULER)
                        {
                            // The label's tag, not a handle, is passed because the Update helpers
                            // look objects up by tag.
                            var arrowLabel = _annotationManager.GetLabelObjectTag(lineHandle);
                            bTextColoursUpdated = UpdateTextColoursFromAnnObjectWithTag(arrowLabel, bTextColoursUpdated);
                            bFontInfoUpdated = UpdateFontInfoFromAnnObjectWithTag(arrowLabel, bFontInfoUpdated);
                            bFontTransparentStateUpdated = UpdateFontTransparentStateFromAnnObjectWithTag(arrowLabel, bFontTransparentStateUpdated);

                            if (bFontInfoUpdated && bTextColoursUpdated && bFontTransparentStateUpdated)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                ProcessView.ScaleBarSelected = false;
                ProcessView.ImageNameSelected = false;
                ProcessView.ImageDescriptionSelected = false;
                ProcessView.ImageDateSelected = false;
                ProcessView.ImageTimeSelected = false;
            }

            UpdateActionButtonsState();
        }

        /// <summary>
        /// Builds the calibration ruler's label with the current text colours, fill mode and font,
        /// shows the ruler's pixel count in it and places it beside the ruler; nothing happens if
        /// the label cannot be created.
        /// </summary>
        private void CreateCalibrationRulerLabel(int hCalibrationRuler)
        {

            var hCalibrationRulerLabel = _annotationManager.CreateLabelWithTag(AnnotationTagManager.CalibrationRulerLabelTag);
            if (hCalibrationRulerLabel != 0)
            {
                _annotationManager.DoAnnLock(hCalibrationRulerLabel, @"DoNotTouch", false);
                _annotationManager.DoAnnSetFillMode(hCalibrationRulerLabel, _annotationManager.GetCurrentAnnFillMode(), false);
                _annotationManager.SetForeColor(hCalibrationRulerLabel, ProcessView.TextColor, false);
                _annotationManager.SetBackColor(hCalibrationRulerLabel, ProcessView.TextBackColor, false);
                _annotationManager.SetAnnObjectFontInfo(hCalibrationRulerLabel);
                _annotationManager.DisplayCalibrationRulerPixelCount(hCalibrationRuler, hCalibrationRulerLabel);
                _annotationManager.PositionRulerLabelObject(hCalibrationRuler, hCalibrationRulerLabel);
            }
        }

        /// <summary>
        /// Reuses an existing calibration ruler or creates one, and adds its label only when none
        /// exists, so it is safe to call again.
        /// </summary>
        private void DisplayCalibrationRuler()
        {
            var hRuler = _annotationManager.GetAnnotationFromTag(AnnotationTagManager.CalibrationRulerTag);
            
            if (hRuler == 0)
                hRuler = _annotationManager.CreateCalibrationRuler();

            if (hRuler != 0 && !_annotationManager.AnnotationObjectWithTagExists(AnnotationTagManager.CalibrationRulerLabelTag))
                CreateCalibrationRulerLabel(hRuler);
        }

        /// <summary>
        /// Sets Stored mode and, when asked, reloads everything for the current image: calibration
        /// first, then the annotation file, then recalculates every ruler length against the new
        /// calibration and resets the interaction mode.
        /// </summary>
        private void EnterStoredCalibrationMode(bool bUpdateImage)
        {
            ProcessView.CalibrationMode = CalibrationModeOption.Stored;
            if (bUpdateImage)
            {
                LoadImageCalibration();
                LoadAnnotationFile();
                _annotationManager.DoAnnEnumerateAction(LeadAnnotationManager.AnnEnumerateActions.actRecalibrateAllRulerLengths);                
                UpdateUserInteractionMode();            
            }
        }

        private void StartManualCalibrationMode()
        {
            //set the length of the calibration point, this controls the amount of control arrows we display
            ProcessView.CalibrationRulerLength = 1;
            DisplayCalibrationRuler(); //display it    
            // Must follow the ruler display because the mode depends on CalibrationMode, which the
            // caller has already set to Manual.
            UpdateUserInteractionMode();
            //allow creation of new lines etc
            AnnotationContainer.AnnTool = AnnToolConstants.ANN_TOOL_SELECT;
        }

        /// <summary>
        /// Saves the real annotations before clearing the container for the calibration ruler;
        /// EnterStoredCalibrationMode(true) later reloads them from that file.
        /// </summary>
        private void EnterManualCalibrationMode()
        {
            SaveAnnotationData(true);

            ProcessView.CalibrationMode = CalibrationModeOption.Manual;

            ClearAllAnnotations();
            StartManualCalibrationMode();
        }

        /// <summary>
        /// Refreshes the ruler label text and position; does nothing unless both the ruler and its
        /// label exist.
        /// </summary>
        public void UpdateCalibrationRulerLabelText()
        {
            //get the ruler and label 
            var hRuler = _annotationManager.GetAnnotationFromTag(AnnotationTagManager.CalibrationRulerTag);
            var hRulerLabel = _annotationManager.GetAnnotationFromTag(AnnotationTagManager.CalibrationRulerLabelTag);
            if ((hRuler != 0) && (hRulerLabel != 0))
            {
                _annotationManager.DoAnnSetText(hRulerLabel, _annotationManager.CalibrationRulerLabelText(), false);
                _annotationManager.PositionRulerLabelObject(hRuler, hRulerLabel);
            }
        }

        private void LoadImageCalibration()
        {
            // CurrentImageFilename is never null, so comparing with "" is enough; with no image a
            // calibration of 1.0 in pixels is used.
            Calibration calibration = "" != CurrentImageFilename
                ? CalibrationIO.LoadCalibration(CurrentImageFilename) : new Calibration(1.0, LengthUnit.Pixels.Name);
            _annotationManager.Calibration = calibration;
        }

        /// <summary>
        /// Only affects a scale bar that is already shown.
        /// </summary>
        private void ApplyScaleBarLengthModeSelection()
        {
            //if the micron marker is displayed now, update it
            _annotationManager.UpdateMicronMarkerLengthIfDisplayed();
        }

        /// <summary>
        /// Replaces the container's contents with the file for the current image, or clears it when
        /// no file exists, then syncs the controls, refreshes the image name object and resets the
        /// next free user tag so new objects get tags unused by the loaded ones.
        /// </summary>
        private void LoadAnnotationFile()
        {
            // New-style naming is tried first and old-style second; if neither file exists the
            // new-style path comes back and fails the File.Exists test below.
            var sAnnotationFilename = AnnotationFileForImage(CurrentImageFilename, true);

            if (!string.IsNullOrEmpty(sAnnotationFilename) && File.Exists(sAnnotationFilename))
            {
                _annotationManager.LoadAnnotationFile(sAnnotationFilename);
            }
            else
            {
                ClearAllAnnotations();
            }

            UpdateAnnotationControlsFromCurrentAnnotation();
            UpdateImageNameAnnotation();
            _annotationManager.SetNextAvailableUserObjectTagFromCurrentAnnotation();
        }

        /// <summary>
        /// Writes the container to the new-style annotation file and the view settings to the image
        /// info. Unless saveAlways is set it only does so on the annotation tab, and only for an
        /// image that exists on disk.
        /// </summary>
        private void SaveAnnotationData(bool saveAlways)
        {
            if (IsAnnotationTabActive || saveAlways)
            {
                if (!string.IsNullOrEmpty(CurrentImageFilename) && File.Exists(CurrentImageFilename))
                {
                    try
                    {
                        string sAnnPath = GetAnnotationFilename(CurrentImageFilename, true);
                        // The existing file is deleted first so the save starts from a missing
                        // file.
                        FileHelper.ForceFileDelete(sAnnPath);
                        AnnotationDataFile.SaveAnnotations(AnnotationContainer, sAnnPath);
                        SaveAllSettingsInImageInfo();
                    }
                    catch (UnauthorizedAccessException uae)
                    {
                        Log.TraceError(uae, "Error saving annotation data.");
                        // Access-denied errors show a message only once per image name; any other
                        // error shows the generic file error.
                        ShowUnauthorizedAnnotationFileAccessMessageBox(CurrentImageFilename);
                    }
                    catch (Exception exc)
                    {
                        Log.TraceError(exc, "Error saving annotation data.");
                        ShowFileIOError(exc.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Offers Save As for an unnamed image; returns the result of the save, or false when the
        /// user answers No.
        /// </summary>
        private bool PromptUserToSaveImageOrLoseAnnotations()
        {
            var bResult = false;
            if (RALVONOMessageBox.Show(theFramework.GUIManager.GetMainForm(), AnnotationModuleStrings.SaveImageOrLoseAnnotationsQuestion, AnnotationModuleStrings.SaveImageTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                bResult = ImageViewer.SaveCurrentImageAs();
            }
            return bResult;
        }

        /// <summary>
        /// Checks that the annotation file in the requested naming exists; an empty computed name
        /// counts as absent.
        /// </summary>
        private static bool AnnotationFileExistsForImage(string imageFilename, bool includeImageFileExtension)
        {
            bool bResult = false;
            string annotationFilename = GetAnnotationFilename(imageFilename, includeImageFileExtension);
            if (annotationFilename.Length > 0)
            {
                bResult = File.Exists(annotationFilename);
            }
            return bResult;
        }

        /// <summary>
        /// Returns null for a null or empty image name; otherwise the preferred naming when that
        /// file exists, else the other naming when that exists, else the preferred naming even
        /// though no file is there.
        /// </summary>
        private static string AnnotationFileForImage(string imageFilename, bool tryNewStyleFirst)
        {
            string result = null;
            if (!string.IsNullOrEmpty(imageFilename))
            {
                result = GetAnnotationFilename(imageFilename, tryNewStyleFirst);
                if (AnnotationFileExistsForImage(imageFilename, tryNewStyleFirst))
                {
                    result = GetAnnotationFilename(imageFilename, tryNewStyleFirst);
                }
                else if (AnnotationFileExistsForImage(imageFilename, !tryNewStyleFirst))
                {
                    result = GetAnnotationFilename(imageFilename, !tryNewStyleFirst);
                }
            }
            return result;
        }

        /// <summary>
        /// Maps a view end style to a gauge size; None and any other value give gaugeNone.
        /// </summary>
        private static RulerGaugeLength RulerGaugeLengthFromScaleBarEndStyleOption(ScaleBarEndStyleOption sbeOpt)
        {
            var result = RulerGaugeLength.gaugeNone;

            switch (sbeOpt)
            {
                case ScaleBarEndStyleOption.Short:
                    result = RulerGaugeLength.gaugeShort;
                    break;
                case ScaleBarEndStyleOption.Medium:
                    result = RulerGaugeLength.gaugeMedium;
                    break;
                case ScaleBarEndStyleOption.Long:
                    result = RulerGaugeLength.gaugeLong;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Applies the chosen end style to the shown scale bar and moves its label to fit the new
        /// gauge; nothing happens when no scale bar exists.
        /// </summary>
        private void ApplySelectedScaleBarStyle(ScaleBarEndStyleOption sbeOpt)
        {
            // get the handle to the MicronMarker
            var hAnnObject = _annotationManager.GetAnnotationFromTag(AnnotationTagManager.MicronMarkerTag);
            if (hAnnObject != 0)
            {
                SetRulerObjectGaugeLength(hAnnObject, RulerGaugeLengthFromScaleBarEndStyleOption(sbeOpt));
                _annotationManager.PositionRulerLabelObject(
                    hAnnObject,
                    _annotationManager.GetAnnotationFromTag(AnnotationTagManager.MicronMarkerLabelTag));
            }
        }

        /// <summary>
        /// Yes/No confirmation before annotations are drawn permanently into the image.
        /// </summary>
        private bool ConfirmBurnAnnotation()
        {
            string message = AnnotationModuleStrings.ConfirmBurn;
            string caption = Application.ProductName;
            return RALVONOMessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        /// <summary>
        /// Picks the container's user mode: Manual calibration gives design mode; otherwise hidden
        /// annotations give none, the annotation tab gives design, and any other tab gives run.
        /// E.g. a shown overlay on another tab of the view is in run mode.
        /// </summary>
        private void UpdateUserInteractionMode()
        {
            var mode = AnnUserModeConstants.ANN_USERMODE_NONE;
            if (ProcessView.CalibrationMode == CalibrationModeOption.Manual)
            {
                mode = AnnUserModeConstants.ANN_USERMODE_DESIGN;
            }
            else if (!ProcessView.AnnotationHidden)
            {
                mode = AnnUserModeConstants.ANN_USERMODE_RUN;
                if (this.IsAnnotationTabActive)
                {
                    mode = AnnUserModeConstants.ANN_USERMODE_DESIGN;
                }
            }

            AnnotationContainer.AnnUserMode = mode;
        }

        /// <summary>
        /// Empties the container and resets the line controls to hidden with no arrow label. The
        /// draw mode is captured before and written back after so the user's chosen mode survives,
        /// and tag numbering restarts from the now empty container.
        /// </summary>
        private void ClearAnnotationAndUpdateControls()
        {
            var currentLineDrawMode = ProcessView.LineDrawMode;
            ClearAllAnnotations();
            UpdateAnnotationControlsFromCurrentAnnotation();
            ProcessView.ArrowLabelText = string.Empty;
            ProcessView.LineDisplaySelected = false;
            SetLineDisplayState(false);
            ProcessView.LineDrawMode = currentLineDrawMode;

            _annotationManager.SetNextAvailableUserObjectTagFromCurrentAnnotation();
        }

        /// <summary>
        /// False when no magnifier object was ever created.
        /// </summary>
        private bool MagnifierExists
        {
            get
            {
                bool result = false;
                if (_magnifier != null)
                    result = _magnifier.Exists;
                return result;
            }
        }

        /// <summary>
        /// True only when a magnifier exists and is currently hidden, as during arrow-key
        /// scrolling.
        /// </summary>
        private bool MagnifierIsHidden
        {
            get
            {
                bool result = false;
                if ((_magnifier != null) && _magnifier.Exists)
                    result = _magnifier.IsHidden;
                return result;
            }
        }

        /// <summary>
        /// Shows the glass at the given point, creating the Magnifier object on first use against
        /// the viewer cast to LASImageViewerControl.
        /// </summary>
        private void CreateMagnifyingGlass(float xPos, float yPos)
        {
            if (_magnifier == null)
            {
                var viewer = ImageViewer as LASImageViewerControl;
                _magnifier = new Magnifier(viewer);
            }

            _magnifier.Create(
                xPos,
                yPos,
                4u,
                3f,
                2f);
        }

        /// <summary>
        /// Moves the glass only when it is currently shown.
        /// </summary>
        private void MoveMagnifyingGlass(float xPos, float yPos)
        {
            if ((_magnifier != null) && MagnifierExists)
            {
                _magnifier.MoveTo(xPos, yPos);
            }
        }

        /// <summary>
        /// Removes the glass from the screen; the Magnifier object is kept for the next Ctrl press.
        /// </summary>
        private void DestroyMagnifyingGlass()
        {
            if ((_magnifier != null) && MagnifierExists)
            {
                _magnifier.Destroy();
            }
        }

        #region EventHandlers

        /// <summary>
        /// Runs before the object is removed, so the counts still include it.
        /// </summary>
        void _annotationManager_DeletingAnnotation(object sender, AnnotationEventArgs e)
        {
            //if the annotation to be deleted is the last one in the
            //annotations list, we can disable the action buttons now.
            if (_annotationManager.GetTotalAnnotationObjectCount() == 1)
            {
                EnableActionsButtons(false);
            }

            if (_annotationManager.IsUserLine(e.Annotation))
            {
                //need to take away one, we use this to smartly enable mouse interception as soon as we hit the required count of line annotations.
                UpdateMouseEventInterception(_annotationManager.GetLineAnnotationCount() - 1);
                return;
            }

            // Deleting the scale bar also removes its label and unchecks the scale bar option.
            int tag = _annotationManager.SafeAnnGetTag(e.Annotation);
            if (tag == AnnotationTagManager.MicronMarkerTag)
            {
                ProcessView.ScaleBarSelected = false;
                _annotationManager.DestroyAnnObjectWithTag(AnnotationTagManager.MicronMarkerLabelTag);
            }
        }

        /// <summary>
        /// After a new object is drawn the limit check and action buttons are refreshed, so the
        /// fifth line switches interception on at once.
        /// </summary>
        void _annotationManager_AnnotationDrawn(object sender, AnnotationEventArgs e)
        {
            UpdateMouseEventInterception();
            UpdateActionButtonsState();
        }

        /// <summary>
        /// With exactly one user line selected (not the scale bar or calibration ruler), its colour
        /// and width become the current settings and are saved to the image info. A pointer also
        /// puts its label text in the view; any other selection disables the arrow label controls.
        /// </summary>
        void _annotationManager_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bool isLineSelected = false;

            if (e.SelectedItems.Length == 1)
            {
                int selectedTagValue = _annotationManager.SafeAnnGetTag(e.SelectedItems[0]);

                if (_annotationManager.IsLine(e.SelectedItems[0]) && (selectedTagValue != AnnotationTagManager.MicronMarkerTag) && (selectedTagValue != AnnotationTagManager.CalibrationRulerTag))
                {
                    //set the line color property
                    ProcessView.LineColor = _annotationManager.GetForeColor(e.SelectedItems[0]);
                    SaveLineColourToImageInfo();

                    //and the line width property
                    ProcessView.LineWidth = (decimal)_annotationManager.DoAnnGetLineWidth(e.SelectedItems[0]);
                    SaveLineWidthToImageInfo();

                    //if the line is an arrow
                    if (_annotationManager.DoAnnGetType(e.SelectedItems[0]) == AnnObjectType.ANN_OBJECT_POINTER)
                    {
                        isLineSelected = true;
                        //get the text from the label
                        int label_handle = _annotationManager.GetLabelObject(e.SelectedItems[0]);
                        ProcessView.ArrowLabelText = (label_handle != 0) ? _annotationManager.DoAnnGetText(label_handle) : string.Empty;
                    }
                }
            }

            //enable or disable label controls
            ProcessView.EnableArrowLineLabelControls(isLineSelected);
        }

        /// <summary>
        /// Keeps the magnifier following the pointer while interception hides viewer mouse events.
        /// </summary>
        void _mouseEventInterceptor_MouseMove(object sender, MouseEventArgs e)
        {
            UpdateMagnifierPosition(e.Location);
        }

        /// <summary>
        /// While interception is on, a left click shows the line limit message instead of starting
        /// a new line.
        /// </summary>
        void _mouseEventInterceptor_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                RALVONOMessageBox.Show(
                    theFramework.GUIManager.GetMainForm(),
                    string.Format(AnnotationModuleStrings.MaximumProcessAnnotationLimitMessage, Environment.NewLine),
                    AnnotationViewStrings.AnnotationMessageCaption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Uses the current line count; the deleting handler passes its own count instead.
        /// </summary>
        private void UpdateMouseEventInterception()
        {
            UpdateMouseEventInterception(_annotationManager.GetLineAnnotationCount());
        }

        /// <summary>
        /// Interception is on only when all hold: annotation tab active, viewer neither in gallery
        /// nor in live mode, lines displayed, a drawing mode other than Edit, and the count at the
        /// limit. E.g. five arrows in LineWithArrow mode block drawing, while Edit mode still lets
        /// lines be selected and moved.
        /// </summary>
        private void UpdateMouseEventInterception(int effectiveLineCount)
        {
            EnableViewerMouseEventInterception(IsAnnotationTabActive
                && ImageViewer.State != ImageViewerState.ImageGallery
                && ImageViewer.State != ImageViewerState.LiveImage
                && ProcessView.LineDisplaySelected
                && ProcessView.LineDrawMode != LineDrawMode.Edit
                && effectiveLineCount >= MaxLineAnnotationCount);
        }

        /// <summary>
        /// Creates the interceptor on first use with a cross cursor and its two handlers, then
        /// switches it on or off.
        /// </summary>
        private void EnableViewerMouseEventInterception(bool enable)
        {
            if (_mouseEventInterceptor == null)
            {
                _mouseEventInterceptor = new MouseEventInterceptor(ImageViewer.LeadViewer);
                _mouseEventInterceptor.MouseCursor = Cursors.Cross;
                _mouseEventInterceptor.MouseDown += _mouseEventInterceptor_MouseDown;
                _mouseEventInterceptor.MouseMove += _mouseEventInterceptor_MouseMove;                
            }
            _mouseEventInterceptor.Enabled = enable;
        }

        /// <summary>
        /// Saves annotations only if the annotation tab is active, deactivates both views, unhooks
        /// every event that Activate hooked, stores the user preferences and disposes the
        /// calibration controller.
        /// </summary>
        public override  void Deactivate()
        {
            SaveAnnotationData(false);

            ProcessView.Deactivate();
            _liveAnnotationView.Deactivate();

            //disconnect from the gallery events
            ImageViewer.ImageGallery.ImageRenamed -= this.ImageGallery_ImageRenamed;

            ImageViewer.LoadingStillImage -= this.ImageViewer_LoadingStillImage;
            ImageViewer.LoadedStillImage -= this.ImageViewer_LoadedStillImage;
            ImageViewer.ImageSaved -= this.ImageViewer_ImageSaved;
            ImageViewer.CopyingImageToClipboard -= this.ImageViewer_CopyingImageToClipboard;
            ImageViewer.CopiedImageToClipboard -= this.ImageViewer_CopiedImageToClipboard;
            ImageViewer.StateChanged -= this.ImageViewer_StateChanged;

            ImageViewer.LeadViewer.KeyDownEvent -= LeadViewer_KeyDownEvent;
            ImageViewer.LeadViewer.KeyUpEvent -= LeadViewer_KeyUpEvent;

            theFramework.GUIManager.GetMainForm().KeyDown -= MainForm_KeyDown;

            // Preferences are saved here rather than on each change, so they persist only through
            // a normal deactivation.
            SaveAnnotationFontSettings();
            SaveAnnotationColourSettings();
            SaveAnnotationLineSettings();
            SaveAnnotationOptionSettings();
            SaveScaleBarSettings();

            _annotationManager.AnnotationDrawn -= _annotationManager_AnnotationDrawn;
            _annotationManager.DeletingAnnotation -= _annotationManager_DeletingAnnotation;
            _annotationManager.SelectionChanged -= _annotationManager_SelectionChanged;

            ProcessView.OnScaleBarEndStyleSelected -= theAnnotationView_OnScaleBarEndStyleSelected;
            ProcessView.OnSelectFont -= theAnnotationView_OnSelectFont;
            ProcessView.OnSelectLineColor -= theAnnotationView_OnSelectLineColor;
            ProcessView.OnSelectTextBackColor -= theAnnotationView_OnSelectTextBackColor;
            ProcessView.OnSelectTextColor -= theAnnotationView_OnSelectTextColor;
            ProcessView.OnAnnotationClearEventHandler -= theAnnotationView_OnAnnotationClearEventHandler;
            ProcessView.LineDrawModeChanged -= theAnnotationView_LineDrawModeChanged;
            ProcessView.LineDisplaySelectedChanged -= theAnnotationView_LineDisplaySelectedChanged;
            ProcessView.OnAnnotationHiddenChanged -= theAnnotationView_OnAnnotationHiddenChanged;
            ProcessView.OnImageNameSelectedChanged -= theAnnotationView_OnImageNameSelectedChanged;
            ProcessView.OnScaleBarSelectedChanged -= theAnnotationView_OnScaleBarSelectedChanged;
            ProcessView.OnImageDescriptionSelectedChanged -= theAnnotationView_OnImageDescriptionSelectedChanged;
            ProcessView.OnImageDescriptionChanged -= theAnnotationView_OnImageDescriptionChanged;
            ProcessView.OnImageDateSelectedChanged -= theAnnotationView_OnImageDateSelectedChanged;
            ProcessView.OnImageTimeSelectedChanged -= theAnnotationView_OnImageTimeSelectedChanged;
            ProcessView.OnlineWidthChanged -= theAnnotationView_OnlineWidthChanged;
            ProcessView.OnScaleBarLengthModeChanged -= theAnnotationView_OnScaleBarLengthModeChanged;
            ProcessView.OnScaleBarUserDefLengthChanged -= theAnnotationView_OnScaleBarUserDefLengthChanged;
            ProcessView.OnFontTransparentChanged -= theAnnotationView_OnFontTransparentChanged;
            ProcessView.OnBurnAnnotationEventHandler -= theAnnotationView_OnBurnAnnotationEventHandler;
            ProcessView.OnArrowLabelChanged -= theAnnotationView_OnArrowLabelChanged;
            ProcessView.AnnotationTabPageActivated -= theAnnotationView_AnnotationTabPageActivated;
            ProcessView.AnnotationTabPageDeactivated -= theAnnotationView_AnnotationTabPageDeactivated;

            if (_calibrationController != null)
            {
                _calibrationController.Dispose();
            }
        }

        /// <summary>
        /// Each activation builds a new manager and a calibration controller bound to it, then
        /// hooks manager, view, viewer, gallery and main form events; Deactivate must remove
        /// exactly these subscriptions.
        /// </summary>
        public override void Activate()
        {            
            _annotationManager = CreateAnnotationManager();
            _calibrationController = new UpdateCalibrationController(this, ProcessView, this.ImageViewer.ImageGallery, new CalibrationIOProvider(), _annotationManager);

            _annotationManager.AnnotationDrawn += _annotationManager_AnnotationDrawn;
            _annotationManager.DeletingAnnotation += _annotationManager_DeletingAnnotation;
            _annotationManager.SelectionChanged += _annotationManager_SelectionChanged;

            // Sets Stored mode without loading anything; the image load event does the loading.
            EnterStoredCalibrationMode(false);

            ProcessView.OnScaleBarEndStyleSelected += theAnnotationView_OnScaleBarEndStyleSelected;
            ProcessView.OnSelectFont += theAnnotationView_OnSelectFont;
            ProcessView.OnSelectLineColor += theAnnotationView_OnSelectLineColor;
            ProcessView.OnSelectTextBackColor += theAnnotationView_OnSelectTextBackColor;
            ProcessView.OnSelectTextColor += theAnnotationView_OnSelectTextColor;
            ProcessView.OnAnnotationClearEventHandler += theAnnotationView_OnAnnotationClearEventHandler;
            ProcessView.LineDrawModeChanged += theAnnotationView_LineDrawModeChanged;
            ProcessView.LineDisplaySelectedChanged += theAnnotationView_LineDisplaySelectedChanged;
            ProcessView.OnAnnotationHiddenChanged += theAnnotationView_OnAnnotationHiddenChanged;
            ProcessView.OnImageNameSelectedChanged +=theAnnotationView_OnImageNameSelectedChanged; 
            ProcessView.OnScaleBarSelectedChanged += theAnnotationView_OnScaleBarSelectedChanged;
            ProcessView.OnImageDescriptionSelectedChanged += theAnnotationView_OnImageDescriptionSelectedChanged;
            ProcessView.OnImageDescriptionChanged += theAnnotationView_OnImageDescriptionChanged;
            ProcessView.OnImageDateSelectedChanged += theAnnotationView_OnImageDateSelectedChanged;
            ProcessView.OnImageTimeSelectedChanged += theAnnotationView_OnImageTimeSelectedChanged;
            ProcessView.OnlineWidthChanged += theAnnotationView_OnlineWidthChanged;
            ProcessView.OnScaleBarLengthModeChanged += theAnnotationView_OnScaleBarLengthModeChanged;
            ProcessView.OnScaleBarUserDefLengthChanged +=theAnnotationView_OnScaleBarUserDefLengthChanged;
            ProcessView.OnFontTransparentChanged +=theAnnotationView_OnFontTransparentChanged;
            ProcessView.OnBurnAnnotationEventHandler += theAnnotationView_OnBurnAnnotationEventHandler;
            ProcessView.OnArrowLabelChanged += theAnnotationView_OnArrowLabelChanged;
            ProcessView.AnnotationTabPageActivated += theAnnotationView_AnnotationTabPageActivated;
            ProcessView.AnnotationTabPageDeactivated += theAnnotationView_AnnotationTabPageDeactivated;

            // User preferences are recalled after the view events are hooked and before the views
            // are activated.
            RecallAnnotationFontSettings();
            RecallAnnotationColourSettings();
            RecallAnnotationLineSettings();
            RecallAnnotationOptionSettings();
            RecallScaleBarSettings();

            ProcessView.Activate();
            _liveAnnotationView.Activate();

            //connect to the gallery events
            ImageViewer.ImageGallery.ImageRenamed += this.ImageGallery_ImageRenamed;

            ImageViewer.LoadingStillImage += this.ImageViewer_LoadingStillImage;
            ImageViewer.LoadedStillImage += this.ImageViewer_LoadedStillImage;
            ImageViewer.ImageSaved += this.ImageViewer_ImageSaved;
            ImageViewer.CopyingImageToClipboard += this.ImageViewer_CopyingImageToClipboard;
            ImageViewer.CopiedImageToClipboard += this.ImageViewer_CopiedImageToClipboard;
            ImageViewer.StateChanged += this.ImageViewer_StateChanged;

            ImageViewer.LeadViewer.KeyDownEvent += LeadViewer_KeyDownEvent;
            ImageViewer.LeadViewer.KeyUpEvent += LeadViewer_KeyUpEvent;

            theFramework.GUIManager.GetMainForm().KeyDown += MainForm_KeyDown;
        }

        /// <summary>
        /// Gives the manager the current image's pixel size.
        /// </summary>
        private void UpdateImageDimensions()
        {
            var imageSize = GetImageSize();
            _annotationManager.ImageWidth = imageSize.Width;
            _annotationManager.ImageHeight = imageSize.Height;
        }

        /// <summary>
        /// On entering the annotation tab the container goes to design mode, events are connected
        /// and ruler lengths recalculated in case the calibration changed meanwhile.
        /// </summary>
        void theAnnotationView_AnnotationTabPageActivated(object sender, EventArgs e)
        {
            UpdateUserInteractionMode();            
            ConnectAnnotationEvents(true);

            _annotationManager.DoAnnEnumerateAction(LeadAnnotationManager.AnnEnumerateActions.actRecalibrateAllRulerLengths);
            UpdateMouseEventInterception();
        }

        /// <summary>
        /// On leaving the tab: an unnamed image with annotations prompts for Save As and loses them
        /// if that fails; a named image is saved, except in Manual calibration where the container
        /// holds only the ruler. Manual mode is then left by reloading the stored state, and events
        /// and the magnifier are dropped.
        /// </summary>
        void theAnnotationView_AnnotationTabPageDeactivated(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(CurrentImageFilename))
            {
                if (_annotationManager.GetTotalAnnotationObjectCount() > 0)
                {
                    if (!PromptUserToSaveImageOrLoseAnnotations())
                    {
                        ClearAllAnnotations();
                    }
                }
            }
            else
            {
                if (ProcessView.CalibrationMode != CalibrationModeOption.Manual)
                {
                    SaveAnnotationData(true);
                }
            }
            UpdateUserInteractionMode();
            _annotationManager.UnSelectAll();
            if (ProcessView.CalibrationMode == CalibrationModeOption.Manual)
            {
                // Reloads the stored calibration and the annotation file saved on entering Manual
                // mode.
                EnterStoredCalibrationMode(true);
            }
            ConnectAnnotationEvents(false);

            if (MagnifierExists)
            {
                DestroyMagnifyingGlass();
            }

            UpdateMouseEventInterception();
        }

        /// <summary>
        /// Ctrl pressed while a view tab is active opens the glass at the last known pointer
        /// position.
        /// </summary>
        private void HandleLeadViewerControlKeyDown()
        {
            if (IsAnnotationViewActive && !MagnifierExists)
            {
                CreateMagnifyingGlass(_magnifierPosition.X, _magnifierPosition.Y);
            }
        }

        /// <summary>
        /// Releasing Ctrl removes the glass again.
        /// </summary>
        private void HandleLeadViewerControlKeyUp()
        {
            if (IsAnnotationViewActive && MagnifierExists)
            {
                DestroyMagnifyingGlass();
            }
        }

        /// <summary>
        /// Ctrl is caught on the main form as well as the viewer, so the glass can open even when
        /// the viewer lacks focus.
        /// </summary>
        void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.ControlKey:
                case Keys.LControlKey:
                case Keys.RControlKey:
                    HandleLeadViewerControlKeyDown();
                    break;
            }
        }

        void LeadViewer_KeyDownEvent(object sender, _LEADRasterViewEvents_KeyDownEvent e)
        {
            // Moves the event's shift-state bits into the modifier bits of Keys, e.g. a value of 2
            // becomes 0x20000, which is Keys.Control, so args.Control is true for Ctrl+V.
            int nShift = e.shift << 16;
            int keycode = e.keyCode;

            KeyEventArgs args = new KeyEventArgs((Keys)(keycode | nShift));

            switch (args.KeyCode)
            {
                case Keys.V:
                    if (args.Control)
                        HandlePasteIntoViewer();
                    break;
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                    HandleLeadViewerArrowKeyDown(args);
                    break;
            }
        }

        /// <summary>
        /// Same translation as the key down handler; key up closes the magnifier and shows it again
        /// after scrolling.
        /// </summary>
        void LeadViewer_KeyUpEvent(object sender, _LEADRasterViewEvents_KeyUpEvent e)
        {
            int nShift = e.shift << 16;
            int keycode = e.keyCode;

            KeyEventArgs args = new KeyEventArgs((Keys)(keycode | nShift));

            switch (args.KeyCode)
            {
                case Keys.ControlKey:
                case Keys.LControlKey:
                case Keys.RControlKey:
                    HandleLeadViewerControlKeyUp();
                    break;
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                    HandleLeadViewerArrowKeyUp();
                    break;
            }
        }

        /// <summary>
        /// After a paste on a view tab, keeps pasted lines up to the limit, renumbers each kept
        /// line and its label to fresh tags, deletes every other object in the list, then
        /// recalculates rulers and clears the selection. Off the annotation tab nothing is kept, so
        /// all listed objects are deleted.
        /// </summary>
        private void HandlePasteIntoViewer()
        {
            if (AnnotationContainer.AnnPasteReady && IsAnnotationViewActive)
            {
                var handles = _annotationManager.GetAllAnnotations(true);

                Log.TraceInfo("Processing {0} annotations after paste operation...", handles.Length);

                // capture new Lines and Labels...
                var lines = new List<int>();
                var labels = new List<int>();

                if (IsAnnotationTabActive)
                {
                    lines.AddRange(_annotationManager.GetAllUserLines(true));
                    // Drops lines from the end while the total line count exceeds the limit, e.g.
                    // a count of 7 removes two.
                    int nExcessAnnotations;
                    for (nExcessAnnotations = _annotationManager.GetLineAnnotationCount(); nExcessAnnotations > MaxLineAnnotationCount; nExcessAnnotations--)
                    {
                        // remove the last annotation
                        lines.RemoveAt(lines.Count - 1);
                    }

                    // Retag lines
                    foreach (var line in lines)
                    {
                        // The label is looked up by the line's old tag, so this must run before
                        // the line is retagged.
                        int label = FindAssociatedLabel(line, handles);
                        var newTag = _annotationManager.GetNextAvailableUserObjectTag();

                        Log.TraceInfo("Updating line tag [Type: {0}, Original Tag: {1}, New Tag: {2}].", _annotationManager.DoAnnGetType(line), _annotationManager.SafeAnnGetTag(line), newTag);
                        _annotationManager.DoAnnSetTag(line, newTag);

                        if (label != 0)
                        {
                            Log.TraceInfo("Updating line label tag [Type: {0}, Original Tag: {1}, New Tag: {2}].", _annotationManager.DoAnnGetType(label), _annotationManager.SafeAnnGetTag(label), newTag + 1);
                            // Labels sit at their line's tag plus one, the same pairing
                            // FindAssociatedLabel relies on.
                            _annotationManager.DoAnnSetTag(label, newTag + 1);
                            labels.Add(label);
                        }
                    }
                }

                // remove anything we have not confirmed as valid...
                foreach (var annHandle in handles)
                {
                    if (!lines.Contains(annHandle) && !labels.Contains(annHandle))
                    {
                        Log.TraceInfo("Deleting item [Type: {0}, Tag: {1}].", _annotationManager.DoAnnGetType(annHandle), _annotationManager.SafeAnnGetTag(annHandle));
                        _annotationManager.Delete(annHandle);
                    }
                }

                _annotationManager.DoAnnEnumerateAction(LeadAnnotationManager.AnnEnumerateActions.actRecalibrateAllRulerLengths);
                _annotationManager.UnSelectAll();
                UpdateMouseEventInterception();
            }
        }

        private int FindAssociatedLabel(int hLine, IEnumerable<int> items)
        {
            int result = 0;

            if (hLine != 0)
            {
                var lineTag = _annotationManager.SafeAnnGetTag(hLine);

                if (lineTag != 0)
                {
                    foreach (var item in items)
                    {
                        if (_annotationManager.SafeAnnGetTag(item) == lineTag + 1)
                        {
                            result = item;
                            break;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Arrow keys scroll the viewer; if it actually moved, the glass is hidden because it would
        /// no longer sit over the pointer, and the key up handler shows it again.
        /// </summary>
        private void HandleLeadViewerArrowKeyDown(KeyEventArgs e)
        {
            if (IsAnnotationViewActive)
            {
                var viewer = this.ImageViewer as LASImageViewerControl;
                if (viewer == null)
                {
                    return;
                }

                Int32 nDeltaY = 0;
                Int32 nDeltaX = 0;

                switch (e.KeyCode)
                {
                    case Keys.Up:
                        viewer.ScrollUp(out nDeltaY);
                        break;
                    case Keys.Down:
                        viewer.ScrollDown(out nDeltaY);
                        break;
                    case Keys.Left:
                        viewer.ScrollLeft(out nDeltaX);
                        break;
                    case Keys.Right:
                        viewer.ScrollRight(out nDeltaX);
                        break;
                }

                if ((nDeltaY != 0) || (nDeltaX != 0))
                {
                    if (MagnifierExists)
                    {
                        _magnifier.Hide();
                    }
                }
            }
        }

        /// <summary>
        /// Shows a hidden glass again at the last pointer position.
        /// </summary>
        private void HandleLeadViewerArrowKeyUp()
        {
            if (MagnifierIsHidden)
            {
                _magnifier.ShowAt(_magnifierPosition.X, _magnifierPosition.Y);
            }
        }

        /// <summary>
        /// Applies the chosen end style to the shown scale bar.
        /// </summary>
        void theAnnotationView_OnScaleBarEndStyleSelected(object sender, AnnotationView.CustomScaleBarEndStyleOptionEventArgs e)
        {
            if (IsAnnotationViewActive)
            {
                ApplySelectedScaleBarStyle(e.Number);
            }
        }

        /// <summary>
        /// Opens a font dialog seeded from the manager's font info; on OK the new font is stored
        /// and reapplied to every object's font and text colours. An ArgumentException from this is
        /// caught and the font left as the dialog found it.
        /// </summary>
        void theAnnotationView_OnSelectFont(object sender, EventArgs e)
        {
            var fontDialog = new FontDialog();

            fontDialog.Font = _annotationManager.GetFontFromAnnFontInfo();
            fontDialog.FontMustExist = true;
            fontDialog.ScriptsOnly = true;

            try
            {
                if (ProcessView.ShowCommonDialog(fontDialog) == DialogResult.OK)
                {
                    _annotationManager.SetAnnFontInfoFromFont(fontDialog.Font);
                    _annotationManager.DoAnnEnumerateAction(LeadAnnotationManager.AnnEnumerateActions.actUpdateAllObjectFonts);
                    _annotationManager.DoAnnEnumerateAction(LeadAnnotationManager.AnnEnumerateActions.actUpdateAllTextObjectColours);
                }
            }
            catch (ArgumentException) { }
        }

        /// <summary>
        /// A new line colour is applied to the selected lines only and saved as the image's line
        /// colour.
        /// </summary>
        void theAnnotationView_OnSelectLineColor(object sender, EventArgs e)
        {
            if (IsAnnotationViewActive)
            {
                var dialog = new RALVONOColorDialog();
                dialog.Color = ProcessView.LineColor;
                if (dialog.ShowDialog(theFramework.GUIManager.GetMainForm()) == DialogResult.OK)
                {
                    ProcessView.LineColor = dialog.Color;
                    _annotationManager.DoAnnEnumerateAction(LeadAnnotationManager.AnnEnumerateActions.actUpdateSelectedLineObjectColours);
                    SaveLineColourToImageInfo();
                }
            }
        }
            
        /// <summary>
        /// Also called from the selection handler so a selected line's colour becomes the saved
        /// setting.
        /// </summary>
        internal void SaveLineColourToImageInfo()
        {
            if (!string.IsNullOrEmpty(CurrentImageFilename))
            {
                AnnotationMetadata.SaveSettingToImageInfo("LineColour", ProcessView.LineColor, CurrentImageFilename);
            }
        }

        internal void SaveLineWidthToImageInfo()
        {
            if (!string.IsNullOrEmpty(CurrentImageFilename))
            {
                AnnotationMetadata.SaveSettingToImageInfo("LineWidth", ProcessView.LineWidth, CurrentImageFilename);
            }
        }

        /// <summary>
        /// Text colours apply to every text object and are kept as user preferences, not per image.
        /// </summary>
        void theAnnotationView_OnSelectTextBackColor(object sender, EventArgs e)
        {
            if (IsAnnotationViewActive)
            {
                var dialog = new RALVONOColorDialog();
                dialog.Color = ProcessView.TextBackColor;
                if (dialog.ShowDialog(theFramework.GUIManager.GetMainForm()) == DialogResult.OK)
                {
                    ProcessView.TextBackColor = dialog.Color;
                    _annotationManager.DoAnnEnumerateAction(LeadAnnotationManager.AnnEnumerateActions.actUpdateAllTextObjectColours);
                }
            }
        }

        void theAnnotationView_OnSelectTextColor(object sender, EventArgs e)
        {
            if (IsAnnotationViewActive)
            {
                var dialog = new RALVONOColorDialog();
                dialog.Color = ProcessView.TextColor;
                if (dialog.ShowDialog(theFramework.GUIManager.GetMainForm()) == DialogResult.OK)
                {
                    ProcessView.TextColor = dialog.Color;
                    _annotationManager.DoAnnEnumerateAction(LeadAnnotationManager.AnnEnumerateActions.actUpdateAllTextObjectColours);
                }
            }
        }
        
        /// <summary>
        /// Shows or hides all lines and saves the choice per image; unlike the other flags it is
        /// stored as the bool's text, not "yes"/"no".
        /// </summary>
        void theAnnotationView_LineDisplaySelectedChanged(object sender, AnnotationView.CustomBooleanEventArgs e)
        {            
            SetLineDisplayState(ProcessView.LineDisplaySelected);

            if (!string.IsNullOrEmpty(CurrentImageFilename))
            {
                AnnotationMetadata.SaveSettingToImageInfo("ShowLine", ProcessView.LineDisplaySelected.ToString(), CurrentImageFilename);
            }

            UpdateActionButtonsState();
        }

        /// <summary>
        /// Creates or removes the image name object to match the check box.
        /// </summary>
        void theAnnotationView_OnImageNameSelectedChanged(object sender, AnnotationView.CustomBooleanEventArgs ex)
        {
            UpdateImageNameAnnotation();
            UpdateActionButtonsState();
        }

        /// <summary>
        /// Date and time share one object, so either box rebuilds it.
        /// </summary>
        void theAnnotationView_OnImageDateSelectedChanged(object sender, AnnotationView.CustomBooleanEventArgs ex)
        {
            UpdateImageDateTimeAnnotation();
            UpdateActionButtonsState();
        }

        void theAnnotationView_OnImageTimeSelectedChanged(object sender, AnnotationView.CustomBooleanEventArgs e)
        {
            UpdateImageDateTimeAnnotation();
            UpdateActionButtonsState();
        }

        /// <summary>
        /// A new width is applied to the selected lines and saved as the image's width.
        /// </summary>
        void theAnnotationView_OnlineWidthChanged(object sender, AnnotationView.CustomDecimalEventArgs e)
        {
            if (IsAnnotationViewActive)
            {
                _annotationManager.DoAnnEnumerateAction(LeadAnnotationManager.AnnEnumerateActions.actUpdateSelectedLineObjectWidths);
                SaveLineWidthToImageInfo();
            }
        }

        #region IImageMetadataFileHandler Members

        /// <summary>
        /// Always the new-style name, which is the one SaveAnnotationData writes.
        /// </summary>
        string IImageMetadataFileHandler.GetMetadataFilePath(string imageFilePath)
        {
            return GetAnnotationFilename(imageFilePath, true);
        }

        #endregion

        /// <summary>
        /// Call back from the CalibrationController implementing the calibration type updated event.
        /// </summary>
        /// <param name="calibrationMode"></param>
        public void UpdateCalibrationMode(CalibrationModeOption calibrationMode)
        {
            // Update calibration because the calibration mode was toggled by user selecting Recall Stored or Measure in
            // the Annotation ribbon tab, let the call through iff the calibration is for the annotation tab.
            if (!IsAnnotationViewActive)
            {
                // Calls from the calibration controller are ignored unless a view tab is active.
                return;
            }

            // Update the image with the calibrated ruler
            if (calibrationMode == CalibrationModeOption.Manual)
            {
                // Switches to Manual mode (saving then clearing the annotations), applies the
                // manual calibration, shows the scale bar and forces Edit mode so clicks adjust
                // the ruler instead of drawing.
                EnterManualCalibrationMode();
                _calibrationController.ApplyManualCalibration(false);
                ShowScaleBar(true);
                ApplyLineDrawMode(LineDrawMode.Edit);
            }
            else // calibrationMode == CalibrationModeOption.Stored
            {
                // Back to Stored: the scale bar is removed, stored calibration and annotations
                // reloaded and the saved draw mode re-applied.
                ShowScaleBar(false);
                // Go back to using the on screen calibration
                LoadImageCalibration();
                EnterStoredCalibrationMode(true);
                ApplyLineDrawMode();
            }
        }

        /// <summary>
        /// Call back from the CalibrationController implementing the image calibration handling.
        /// </summary>
        /// <param name="applyManualCalibration"></param>
        public void UpdateImageCalibration(bool applyManualCalibration)
        {
            // Only an applied manual calibration triggers the return to Stored mode with a full
            // reload; false does nothing.
            if (applyManualCalibration)
            {
                ShowScaleBar(false);
                EnterStoredCalibrationMode(true);
                ApplyLineDrawMode();
            }
        }

        /// <summary>
        /// Read from the GUI manager on every use, so it follows whichever viewer is current.
        /// </summary>
        public IImageViewer ImageViewer {get { return theFramework.GUIManager.ImageViewer;}}

        /// <summary>
        /// A new user-defined length resizes a shown scale bar and is saved per image, only while
        /// the user-defined mode is active.
        /// </summary>
        void theAnnotationView_OnScaleBarUserDefLengthChanged(object sender, CustomDoubleEventArgs e)
        {
            if (IsAnnotationViewActive && ProcessView.ScaleBarLengthMode == AnnotationView.ScaleBarLengthModeOption.UserDefined)
            {
                _annotationManager.UpdateMicronMarkerLengthIfDisplayed();
                if (!string.IsNullOrEmpty(CurrentImageFilename))
                {
                    AnnotationMetadata.SaveSettingToImageInfo("ScaleBarUserDefLength", ProcessView.ScaleBarUserDefLengthToString(), CurrentImageFilename);
                }
            }
        }

        /// <summary>
        /// Reapplies the fill mode for the current transparency choice to the container handle.
        /// </summary>
        void theAnnotationView_OnFontTransparentChanged(object sender, AnnotationView.CustomBooleanEventArgs e)
        {
            if (IsAnnotationViewActive)
            {
                _annotationManager.DoAnnSetFillMode(AnnotationContainer.AnnContainer, _annotationManager.GetCurrentAnnFillMode(), false);
            }
        }

        /// <summary>
        /// Puts the new text on the selected arrows' labels and saves it per image.
        /// </summary>
        void theAnnotationView_OnArrowLabelChanged(object sender, AnnotationView.CustomStringEventArgs e)
        {
            if (IsAnnotationViewActive)
            {
                _annotationManager.SetSelectedArrowLabels(ProcessView.ArrowLabelText);
                if (!string.IsNullOrEmpty(CurrentImageFilename))
                {
                    AnnotationMetadata.SaveSettingToImageInfo("ArrowLabelText", e.Info, CurrentImageFilename);
                }
            }
        }

        /// <summary>
        /// Clear applies only while a view tab is active.
        /// </summary>
        void theAnnotationView_OnAnnotationClearEventHandler(object sender, EventArgs e)
        {
            if (IsAnnotationViewActive)
            {
                ClearAnnotationAndUpdateControls();
            }
        }

        void theAnnotationView_OnScaleBarLengthModeChanged(object sender, AnnotationView.CustomScaleBarLengthModeOptionEventArgs e)
        {
            if (IsAnnotationViewActive)
            {
                //if changing to use user defined, make sure it fits on the image..
                if ((_annotationManager.GetAnnotationFromTag(AnnotationTagManager.MicronMarkerTag) != 0) && (e.NewScaleBarLengthModeOption == AnnotationView.ScaleBarLengthModeOption.UserDefined))
                {
                    //get the current value
                    var length = ProcessView.ScaleBarUserDefLength;

                    //is the length allowable or not
                    if (!ValidateUserLength(length))
                    {
                        // Too long a length is cut to the largest width that fits; on images of
                        // 150 px or less in either dimension that width is 0.
                        ProcessView.ScaleBarUserDefLength = GetMaxScaleBarSize().Width;
                    }
                }

                //set the user def length to a valid figure if not already done so
                if (ProcessView.ScaleBarUserDefLength == 0)
                {
                    float fCalibratedMicronMarkerLength;
                    // A zero length is replaced by the rounded default, e.g. 1000 px wide at 0.5
                    // units per pixel: 200 px is 100 units, exponent 2, multiplier 1, so "100".
                    DefaultMicronMarkerLengthInPixels(out fCalibratedMicronMarkerLength);
                    var strLength = fCalibratedMicronMarkerLength.ToString(_formatter);
                    ProcessView.SetScaleBarUserDefLengthFromString(strLength);
                }

                //apply it now to the current annotation
                ApplyScaleBarLengthModeSelection();

                // Both mode and length are saved, since either may have changed above.
                if (!string.IsNullOrEmpty(CurrentImageFilename))
                {
                    AnnotationMetadata.SaveSettingToImageInfo("ScaleBarLengthMode", (ProcessView.ScaleBarLengthMode == AnnotationView.ScaleBarLengthModeOption.UserDefined) ? "user defined" : "default", CurrentImageFilename);
                    AnnotationMetadata.SaveSettingToImageInfo("ScaleBarUserDefLength", ProcessView.ScaleBarUserDefLengthToString(), CurrentImageFilename);
                }
            }
        }

        /// <summary>
        /// After confirmation the annotations are drawn into the image pixels, the overlay is
        /// cleared so the objects are not shown again over their own pixels, and the image is
        /// saved.
        /// </summary>
        void theAnnotationView_OnBurnAnnotationEventHandler(object sender, EventArgs e)
        {
            if (IsAnnotationViewActive)
            {
                if (ConfirmBurnAnnotation())
                {
                    //alert Leadtools to burn the annotations
                    AnnotationContainer.AnnRealize(false);
                    ClearAnnotationAndUpdateControls();
                    ImageViewer.SaveCurrentImage();
                }
            }
        }

        /// <summary>
        /// Hiding switches the container out of design or run mode, and the choice is saved per
        /// image as "yes"/"no".
        /// </summary>
        void theAnnotationView_OnAnnotationHiddenChanged(object sender, AnnotationView.CustomBooleanEventArgs e)
        {
            if (IsAnnotationViewActive)
            {
                UpdateUserInteractionMode();

                if (!string.IsNullOrEmpty(CurrentImageFilename))
                {
                    AnnotationMetadata.SaveSettingToImageInfo("AnnotationHidden", ProcessView.AnnotationHidden ? "yes" : "no", CurrentImageFilename);
                }

                UpdateActionButtonsState();
            }
        }

        /// <summary>
        /// Creates or removes the description object to match the check box.
        /// </summary>
        void theAnnotationView_OnImageDescriptionSelectedChanged(object sender, AnnotationView.CustomBooleanEventArgs e)
        {
            UpdateImageDescriptionAnnotation();
            UpdateActionButtonsState();
        }

        /// <summary>
        /// A changed description is written to the image info, passing null for the other fields,
        /// and the object is refreshed even when writing was denied.
        /// </summary>
        void theAnnotationView_OnImageDescriptionChanged(object sender, AnnotationView.CustomStringEventArgs e)
        {
            if (!string.IsNullOrEmpty(CurrentImageFilename))
            {
                try
                {
                    ImageInfoFile.UpdateImageInfo(CurrentImageFilename, null, null, ProcessView.ImageDescription, null);
                }
                catch (UnauthorizedAccessException)
                {
                    ShowUnauthorizedImageInfoFileAccessMessageBox(CurrentImageFilename);
                }
            }

            UpdateImageDescriptionAnnotation();
        }

        /// <summary>
        /// Shows or removes the scale bar with its label to match the check box.
        /// </summary>
        void theAnnotationView_OnScaleBarSelectedChanged(object sender, AnnotationView.CustomBooleanEventArgs e)
        {
            ShowScaleBar(e.Flag);                
            UpdateActionButtonsState();
        }

        private void ShowScaleBar(bool show)
        {
            if (show)
            {
                DisplayMicronMarker();
            }
            else
            {
                RemoveMicronMarker();
            }
        }

        /// <summary>
        /// Applies the new draw mode and saves its name per image.
        /// </summary>
        void theAnnotationView_LineDrawModeChanged(object sender, AnnotationView.CustomLineDrawModeOptionEventArgs e)
        {
            ApplyLineDrawMode(e.Number);
                        
            if (!string.IsNullOrEmpty(CurrentImageFilename))
            {
                AnnotationMetadata.SaveSettingToImageInfo("LineDrawMode", ProcessView.LineDrawMode.ToString(), CurrentImageFilename);
            }
        }

        // connect/disconnect annotation events (on add, cancel/hide, delete or change)
        private void ConnectAnnotationEvents(bool connect)  // e.g. when user enter/exit annotation view
        {
            // Only the viewer's mouse move subscription is guarded; the manager is told on every
            // call.
            if (connect != _annotationEventsConnected)
            {
                AxLEADRasterView viewer = ImageViewer.LeadViewer;
                if (connect)
                {
                    viewer.MouseMoveEvent += LeadViewer_MouseMoveEvent;
                }
                else
                {
                    viewer.MouseMoveEvent -= LeadViewer_MouseMoveEvent;
                }
                _annotationEventsConnected = connect;
            }

            _annotationManager.ConnectAnnotationEvents(connect);
        }

        /// <summary>
        /// Converts the viewer's coordinates to a Point, truncating fractions.
        /// </summary>
        private void LeadViewer_MouseMoveEvent(object sender, _LEADRasterViewEvents_MouseMoveEvent e)
        {
            UpdateMagnifierPosition(new Point((int)e.x, (int)e.y));
        }

        /// <summary>
        /// Stores the position even when no view tab is active, and moves the glass only when it is
        /// shown.
        /// </summary>
        private void UpdateMagnifierPosition(Point location)
        {
            _magnifierPosition = location;

            if (IsAnnotationViewActive)
            {
                if (MagnifierExists)
                {
                    MoveMagnifyingGlass(_magnifierPosition.X, _magnifierPosition.Y);
                }
            }
        }

        #region GUI handler functions

        /// <summary>
        /// Compares only against the largest width; with an empty maximum every positive length
        /// fails.
        /// </summary>
        private bool ValidateUserLength(double length)
        {
            var maxSize = GetMaxScaleBarSize();
            return (length <= maxSize.Width);
        }

        /// <summary>
        /// Last image name reported for an annotation file access error, so repeated failures on
        /// the same image show one message; another image shows it again.
        /// </summary>
        string previousAccessErrorAnnName;

        internal void ShowUnauthorizedAnnotationFileAccessMessageBox(string imageName)
        {
            if (imageName != previousAccessErrorAnnName)
            {
                RALVONOMessageBox.Show(
                    string.Format(_formatter, AnnotationModuleStrings.FileIOError_AnnFileAccessDenied, imageName),
                    AnnotationModuleStrings.FileIOError_Caption);

                this.previousAccessErrorAnnName = imageName;
            }
        }

        /// <summary>
        /// Same once-per-image rule for image info file access errors, which AnnotationMetadata
        /// also reports through the callback set in Initialise.
        /// </summary>
        string previousAccessErrorXMLName;

        internal void ShowUnauthorizedImageInfoFileAccessMessageBox(string imageName)
        {
            if (imageName != previousAccessErrorXMLName)
            {
                RALVONOMessageBox.Show(
                    string.Format(_formatter, AnnotationModuleStrings.FileIOError_XmlFileAccessDenied, imageName),
                    AnnotationModuleStrings.FileIOError_Caption);

                previousAccessErrorXMLName = imageName;
            }
        }

        #endregion

        #region IMS notifications

        /// <summary>
        /// Created in Activate with the current manager and disposed in Deactivate.
        /// </summary>
        UpdateCalibrationController _calibrationController;

        /// <summary>
        /// Before a copy, the annotations are saved to memory, drawn into the image and cleared, so
        /// the clipboard receives the image with its annotations burned in; errors are only logged.
        /// </summary>
        void ImageViewer_CopyingImageToClipboard(object sender, EventArgs e)
        {
            try
            {
                Log.TraceInfo("Processing annotations before copying image to the clipboard...");

                var totalAnnotations = _annotationManager.GetTotalAnnotationObjectCount();
                _tempAnnotationData = LeadAnnotationMemoryFile.SaveAnnotationData(AnnotationContainer);

                Log.TraceInfo("Saved {0} annotation objects to temporary storage.", totalAnnotations);

                AnnotationContainer.AnnRealize(false);

                Log.TraceInfo("Burned annotations into image.");

                ClearAllAnnotations();

                Log.TraceInfo("Cleared annotations.");
            }
            catch (Exception exn)
            {
                Log.TraceError(exn, "Error processing annotation data before copying image to the clipboard.");
            }
        }

        /// <summary>
        /// Loads the snapshot back into the container and disposes it; if no snapshot was taken the
        /// Load call throws and the error is logged. The field is cleared in every case.
        /// </summary>
        void ImageViewer_CopiedImageToClipboard(object sender, EventArgs e)
        {
            try
            {
                Log.TraceInfo("Processing annotations after copying image to the clipboard...");

                using (_tempAnnotationData)
                {
                    _tempAnnotationData.Load(AnnotationContainer);
                }

                Log.TraceInfo("Restored {0} annotation objects from temporary storage.", _annotationManager.GetTotalAnnotationObjectCount());
            }
            catch (Exception exn)
            {
                Log.TraceError(exn, "Error restoring annotation data after copying an image to the clipboard.");
            }
            finally
            {
                _tempAnnotationData = null;
            }            
        }

        /// <summary>
        /// Before another image loads: an unnamed image with annotations prompts for Save As, whose
        /// result is ignored, and a named one is saved if the annotation tab is active. The
        /// container is then cleared in every case.
        /// </summary>
        void ImageViewer_LoadingStillImage(object sender, EventArgs e)
        {            
            if (string.IsNullOrEmpty(CurrentImageFilename))
            {
                if (_annotationManager.GetTotalAnnotationObjectCount() > 0)
                {
                    PromptUserToSaveImageOrLoseAnnotations();
                }
            }
            else
            {
                SaveAnnotationData(false);
            }

            ClearAllAnnotations();
        }

        /// <summary>
        /// After a load, events stay off while state is rebuilt for a still image: calibration,
        /// size, Stored mode, annotation file, image info, per-image settings, controls, text
        /// objects and line display, in that order. Events are reconnected only while a view tab is
        /// active.
        /// </summary>
        void ImageViewer_LoadedStillImage(object sender, EventArgs e)
        {
            ConnectAnnotationEvents(false);
            CurrentImageFilename = ImageViewer.DisplayedImageFilename;
            if (ImageViewer.IsStillImageDisplayed)
            {
                LoadImageCalibration();
                UpdateImageDimensions();
                ProcessView.SetCalibrationMode(CalibrationModeOption.Stored);
                if (ProcessView.CalibrationMode != CalibrationModeOption.Manual)
                {
                    LoadAnnotationFile();
                }
                // Must run before UpdateImageDateTimeAnnotation, which reads the date and time it
                // fills.
                LoadImageInfo();
                RestoreAllSettingsFromImageInfo();
                UpdateAnnotationControlsFromCurrentAnnotation();
                UpdateImageDescriptionAnnotation();
                UpdateImageDateTimeAnnotation();

                // Runs after the per-image settings so it uses the restored line display choice.
                SetLineDisplayState(ProcessView.LineDisplaySelected);

                ConnectAnnotationEvents(IsAnnotationViewActive);
            }

            // Runs for every load, still image or not, so the container's mode matches the new
            // state.
            UpdateUserInteractionMode();
        }

        #endregion

        /// <summary>
        /// On the annotation tab a saved image, possibly under a new name, adopts that name and
        /// gets its annotation file written beside it.
        /// </summary>
        void ImageViewer_ImageSaved(object sender, ImageSavedEventArgs e)
        {
            if (IsAnnotationTabActive)
            {
                CurrentImageFilename = e.ImageFileName;
                SaveAnnotationData(true);
            }
        }

        /// <summary>
        /// Gallery and live states disable interception, so any state change re-checks it.
        /// </summary>
        void ImageViewer_StateChanged(object sender, EventArgs e)
        {
            UpdateMouseEventInterception();
        }

        /// <summary>
        /// A renamed image adopts the new name; outside Manual calibration the name object is
        /// refreshed and annotations saved under the new name.
        /// </summary>
        private void ImageGallery_ImageRenamed(object sender, ImageRenamedEventArgs e)
        {
            CurrentImageFilename = e.Thumbnail.ImageFilename;
            if (ProcessView.CalibrationMode != CalibrationModeOption.Manual)
            {
                // Update file saving for new name (and/or new path)
                UpdateImageNameAnnotation();
                SaveAnnotationData(true);
            }
        }
        #endregion
	}
}
