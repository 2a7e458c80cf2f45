using System;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Class CustomDoubleEventArgs.
    /// </summary>
    public class CustomDoubleEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomDoubleEventArgs"/> class.
        /// </summary>
        /// <param name="inputNumber">The input number.</param>
        public CustomDoubleEventArgs(double inputNumber)
        {
            // UpdateCalibrationController treats a Number of 0 as the initial ruler length and
            // does not recalculate calibration for it.
            Number = inputNumber;
        }

        /// <summary>
        /// Gets the number.
        /// </summary>
        /// <value>The number.</value>
        public double Number { get; private set; }        
    }
}
