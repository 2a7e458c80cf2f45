using System;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Controller class which handles Setting and Updating of the current Calibration Value and Measurement Units
    /// </summary>
    public class UpdateCalibrationController : IDisposable
    {
        #region Fields

        private readonly IAnnotationModule _annotationModule;
        private readonly IAnnotationView _view;
        private readonly IImageGallery _gallery;
        private readonly ICalibrationIO _calibrationIO;
        private readonly ILeadAnnotationManager _annotationManager;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateCalibrationController" /> class.
        /// </summary>
        /// <param name="annotationModule">The annotation module.</param>
        /// <param name="view">The view.</param>
        /// <param name="gallery">The image gallery.</param>
        /// <param name="calibrationIO">The calibration io.</param>
        /// <param name="annotationManager">The annotation manager.</param>
        /// <exception cref="System.ArgumentNullException">
        /// annotationModule
        /// or
        /// view
        /// or
        /// gallery
        /// or
        /// calibrationIO
        /// or
        /// annotationManager
        /// </exception>
        public UpdateCalibrationController(IAnnotationModule annotationModule, IAnnotationView view, IImageGallery gallery, ICalibrationIO calibrationIO, ILeadAnnotationManager annotationManager)
        {
            if (annotationModule == null)
            {
                throw new ArgumentNullException("annotationModule");
            }
            if (view == null)
            {
                throw new ArgumentNullException("view");
            }
            if (gallery == null)
            {
                throw new ArgumentNullException("gallery");
            }
            if (calibrationIO == null)
            {
                throw new ArgumentNullException("calibrationIO");
            }
            if (annotationManager == null)
            {
                throw new ArgumentNullException("annotationManager");
            }
            
            _annotationModule = annotationModule;
            _view = view;
            _gallery = gallery;
            _calibrationIO = calibrationIO;
            _annotationManager = annotationManager;
            // The view and gallery hold references to this controller through these handlers until
            // Dispose detaches them.
            SubscribeEvents();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Applies the manual calibration and saves to images.
        /// </summary>
        /// <returns><c>true</c> if saved, <c>false</c> otherwise.</returns>
        public bool ApplyManualCalibration()
        {
            return ApplyManualCalibration(true);
        }

        /// <summary>
        ///  Applies the manual calibration (optionally saving the new calibration to images).
        /// </summary>
        /// <param name="save">if if <value>true</value>, calibration will be saved to selected images.</param>
        /// <returns><value>true</value> if the input is valid, <value>false</value> otherwise.</returns>        
        public bool ApplyManualCalibration(bool save)
        {
            bool success = false;

            // simple rule of three to calculate manual calibration or image view action              
            int pixels = _view.CalibrationRulerPixelCount;
            // A zero or negative pixel count fails: nothing is saved, the annotation manager is
            // not changed, and division by zero is avoided.
            if (pixels > 0)
            {
                double length = _view.CalibrationRulerLength;
                // Units per pixel, e.g. a ruler length of 50 over 200 pixels gives 0.25.
                double calibration = length / pixels;
                Calibration newCalibration = new Calibration(calibration, _view.CalibrationUnitsName);

                if (save)
                {
                    // save to thumbnails
                    foreach (IImageThumbnail thumb in _gallery.SelectedThumbnails)
                    {
                        // Every selected image gets the same calibration. If a save throws, the
                        // loop stops before the annotation manager is updated.
                        _calibrationIO.SaveCalibration(thumb.ImageFilename, newCalibration);
                    }
                }
                //Apply Manual Calibration
                _annotationManager.Calibration = newCalibration;
                success = true;
            }
            return success;
        }
        #endregion

        #region Event handlers

        #region ViewTriggered            
        private void ViewOnApplyManualCalibration(object sender, EventArgs e)
        {
            // The result tells the annotation module whether the ruler input was valid.
            bool isValid = ApplyManualCalibration();
            
            _annotationModule.UpdateImageCalibration(isValid);
        }

        private void ViewCancelManualCalibration(object sender, EventArgs e)
        {
            // Cancelling returns to the stored calibration unless calibration is turned off.
            if (_view.CalibrationMode != CalibrationModeOption.None)
            {
                _view.SetCalibrationMode(CalibrationModeOption.Stored);
            }
        }

        /// <summary>
        /// handle event of user clicking on Manual Calibration toggle button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        public void ViewOnInitiateManualCalibration(object sender, EventArgs eventArgs)
        {
            if (_view.CalibrationMode != CalibrationModeOption.Manual)
            {
                _view.SetCalibrationMode(CalibrationModeOption.Manual);
            }
        }

        private void ViewOnCalibrationModeChanged(object sender, CustomEventArgs e)
        {
            _annotationModule.UpdateCalibrationMode(e.NewCalibrationModeOption);
        }

        private void ViewOnCalibrationRulerPixelCountChanged(object sender, CustomIntegerEventArgs e)
        {
            // do not apply user rule when image view is not active, compare disabled 
            if (_annotationModule.IsAnnotationViewActive)
            {
                // Recomputes for the annotation manager only, without writing to images.
                ApplyManualCalibration(false);
            }
        }

        private void ViewOnCalibrationUnitsChanged(object sender, CustomUnitOptionEventArgs e)
        {
            // do not apply user rule when image view is not active, compare disabled            
            if (_annotationModule.IsAnnotationViewActive)
            {
                _annotationModule.UpdateCalibrationRulerLabelText();

                // Only manual mode recomputes. In other modes, a unit change updates only the
                // label text.
                if (_view.CalibrationMode == CalibrationModeOption.Manual)
                {
                    ApplyManualCalibration(false);
                }
            }
        }

        private void ViewOnCalibrationRulerLengthChanged(object sender, CustomDoubleEventArgs e)
        {            
            if (_annotationModule.IsAnnotationViewActive)
            {
                // event was also fired when changing thumbnails, but view has always finished updating to the new value at this point
                _annotationModule.UpdateCalibrationRulerLabelText();

                if (e.Number != 0)
                {
                    // setting new rule length forces an update of displayed text, no calibration if this is the initial value setting (c# forces initial zero value)
                    ApplyManualCalibration(false);
                }
            }
        }
        #endregion        

        #region Gallery triggered event
        private void GalleryActiveThumbnailChanging(object sender, EventArgs e)
        {
            // Switches the module, not the view, back to the stored calibration before another
            // image becomes active.
            if (_view.CalibrationMode == CalibrationModeOption.Manual)
            {
                _annotationModule.UpdateCalibrationMode(CalibrationModeOption.Stored);
            }
        }
        #endregion

        #region Register Events

        private void SubscribeEvents()
        {
            _view.OnInitiateManualCalibration += ViewOnInitiateManualCalibration;
            _view.OnCancelManualCalibration += ViewCancelManualCalibration;

            _view.OnApplyManualCalibration += ViewOnApplyManualCalibration;

            _view.OnCalibrationModeChanged += ViewOnCalibrationModeChanged;
            _view.OnCalibrationRulerLengthChanged += ViewOnCalibrationRulerLengthChanged;
            _view.OnCalibrationUnitsChanged += ViewOnCalibrationUnitsChanged;
            _view.OnCalibrationRulerPixelCountChanged += ViewOnCalibrationRulerPixelCountChanged;
            
            _gallery.ActiveThumbnailChanging += GalleryActiveThumbnailChanging;
            _gallery.OnThumbnailSelected += GalleryOnThumbnailSelected;
        }

        private void GalleryOnThumbnailSelected(object sender, ThumbnailSelectionEventArgs e)
        {
            // Manual calibration is available only when exactly one thumbnail is selected. No
            // selection or several selections disable the panel.
            bool enableUserManualCalPanel = e.SelectedThumbnailCount == 1;
            _view.SetCalibrationPanelEnabled(enableUserManualCalPanel);
        }
        #endregion
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Release allocated resources
        /// </summary>
        public void Dispose()
        {
            //unregister from incoming events
            _view.OnInitiateManualCalibration -= ViewOnInitiateManualCalibration;
            // Must mirror SubscribeEvents. Removing a handler that is no longer attached does
            // nothing, so a repeated Dispose has no further effect.
            _view.OnCancelManualCalibration -= ViewCancelManualCalibration;            

            _view.OnApplyManualCalibration -= ViewOnApplyManualCalibration;

            _view.OnCalibrationModeChanged -= ViewOnCalibrationModeChanged;
            _view.OnCalibrationRulerLengthChanged -= ViewOnCalibrationRulerLengthChanged;
            _view.OnCalibrationUnitsChanged -= ViewOnCalibrationUnitsChanged;
            _view.OnCalibrationRulerPixelCountChanged -= ViewOnCalibrationRulerPixelCountChanged;

            _gallery.ActiveThumbnailChanging -= GalleryActiveThumbnailChanging;
            _gallery.OnThumbnailSelected -= GalleryOnThumbnailSelected;
        }
        #endregion        
    }
}
