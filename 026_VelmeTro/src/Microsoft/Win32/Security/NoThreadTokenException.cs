/*
 * Exception type that carries a message and an optional inner exception, passed straight to the
 * matching Exception base constructors.
 */
using System;

namespace Microsoft.Win32.Security
{
	/// <summary>
	/// Summary description for NoThreadTokenException.
	/// </summary>
	public class NoThreadTokenException : Exception
	{
		public NoThreadTokenException(string msg)
			: base (msg)
		{
		}

		public NoThreadTokenException(string msg, Exception innerException)
			: base (msg, innerException)
		{
		}
	}
}
