using System;

namespace VelmeTro.Framework.MicControl
{
    /// <summary>
    /// Indicates that a requested microscope component is not supported by the connected hardware.
    /// </summary>
	internal class HardwareNotSupportedException : ApplicationException
	{
        /// <summary>
        /// Construct a new exception, no explanation available
        /// </summary>
		internal HardwareNotSupportedException()
		{}
	}
}
