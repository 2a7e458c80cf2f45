using System;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Class CustomEventArgs.
    /// </summary>
    public class CustomEventArgs : EventArgs
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomEventArgs"/> class.
        /// </summary>
        /// <param name="calibration">The calibration.</param>
        public CustomEventArgs(CalibrationModeOption calibration)
        {
            // The parameter is named calibration, but it holds the new mode option.
            // UpdateCalibrationController passes it unchanged to the annotation module.
            NewCalibrationModeOption = calibration;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the new calibration mode option.
        /// </summary>
        /// <value>The new calibration mode option.</value>
        public CalibrationModeOption NewCalibrationModeOption { get; private set; }

        #endregion
    }
}
