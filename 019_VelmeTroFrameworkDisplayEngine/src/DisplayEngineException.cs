/*
 * Defines the display engine's exception type, derived from ApplicationException with message,
 * inner-exception and serialization constructors, and a subtype for the not-initialised case that
 * takes no message.
 */
using System;
using System.Runtime.Serialization;

namespace VelmeTro.Framework.DisplayEngine
{
    /// <summary>
    /// Exception thrown by <see cref="DisplayEngine"/> class.
    /// </summary>
    [Serializable]
    public class DisplayEngineException : ApplicationException
    {
        public DisplayEngineException()
        {
        }

        public DisplayEngineException(string message) : base(message)
        {
        }

        public DisplayEngineException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// The serialization constructor lets the [Serializable] type be rebuilt from stored data,
        /// and the subtype chains to it through base.
        /// </summary>
        protected DisplayEngineException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    /// <summary>
    /// Special type of DisplayEngineException.
    /// </summary>
    [Serializable]
    public class DisplayEngineNotInitialisedException : DisplayEngineException
    {
        /// <summary>
        /// There is no message overload, so callers can tell this case apart only by the exception
        /// type.
        /// </summary>
        public DisplayEngineNotInitialisedException()
        {
        }

        protected DisplayEngineNotInitialisedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
