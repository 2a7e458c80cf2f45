using System;

namespace VelmeTro.Framework.MicControl
{
    /// <summary>
    /// Event arguments carrying the contrast method that has changed
    /// </summary>
	public class ContrastMethodChangedEventArgs : EventArgs
	{
        /// <summary>
        /// Held by reference and replaceable through the setter, so a handler can change what later
        /// handlers see.
        /// </summary>
        private ContrastMethodInfo methodInfo;

        /// <summary>
        /// Construct new event arguments for the specified contrast method
        /// </summary>
        /// <param name="contrastMethodInfo"></param>
		public ContrastMethodChangedEventArgs(ContrastMethodInfo contrastMethodInfo)
		{
            methodInfo = contrastMethodInfo;
		}

        /// <summary>
        /// Access to the contrast method
        /// </summary>
        public ContrastMethodInfo ContrastMethodInfo
        {
            get
            {
                return methodInfo;
            }
            set
            {
                methodInfo = value;
            }
        }
	}
}
