using System;
using System.Runtime.Serialization;

namespace VelmeTro.Framework.MicControl
{
    /// <summary>
    /// An Exception Indicating that something went wrong while Accessing a Microscope Component
    /// </summary>
	[Serializable()]
	public class HardwareException : Exception
	{
        /// <summary>
        /// Construct a new exception, no explanation available
        /// </summary>
        public HardwareException() : base()
        {}
        /// <summary>
        /// Construct a new exception with the specified explanation. 
        /// </summary>
        /// <param name="message">the exception message to be displayed</param>
		public HardwareException(string message) : base(message)
		{}

        /// <summary>
        /// Construct a new exception with the specified explanation as well as a reference to the inner exception.
        /// </summary>
        /// <param name="message">the exception message to be displayed</param>
        /// <param name="inner">a reference to an inner exception</param>
		public HardwareException(string message, Exception inner) : base(message, inner)
		{}
        /// <summary>
        /// A constructor needed for serialization when exception propagates from a remoting server to the client.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
		protected HardwareException(SerializationInfo info, StreamingContext context) : base(info, context)
		{}
	}
}
