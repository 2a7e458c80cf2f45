using System;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Class CustomIntegerEventArgs.
    /// </summary>
    public class CustomIntegerEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomIntegerEventArgs"/> class.
        /// </summary>
        /// <param name="inputNumber">The input number.</param>
        public CustomIntegerEventArgs(int inputNumber)
        {
            // Carries the ruler pixel count. The handler ignores this value and reads the count
            // from the view again.
            Number = inputNumber;
        }

        /// <summary>
        /// Gets the number.
        /// </summary>
        /// <value>The number.</value>
        public int Number { get; private set; }        
    }
}
