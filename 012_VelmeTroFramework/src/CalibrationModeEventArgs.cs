using System;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Class CalibrationModeEventArgs.
    /// </summary>
    public class CalibrationModeEventArgs : EventArgs
    {

        /// <summary>
        /// Gets or sets the mode.
        /// </summary>
        /// <value>The mode.</value>
        public CalibrationModeOption Mode { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CalibrationModeEventArgs"/> class.
        /// </summary>
        /// <param name="mode">The mode.</param>
        public CalibrationModeEventArgs(CalibrationModeOption mode)
        {
            // Mode has a public setter, so handlers can change it after construction. The other
            // argument types here are read-only.
            Mode = mode;
        }
    }
}
