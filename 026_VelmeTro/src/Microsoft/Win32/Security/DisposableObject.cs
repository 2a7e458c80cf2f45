/*
 * Dispose pattern base: explicit Dispose() calls Dispose(true) and skips finalization, while the
 * finalizer calls Dispose(false) instead.
 */
using System;

namespace Microsoft.Win32.Security
{
	/// <summary>
	/// Summary description for DisposableObject.
	/// </summary>
	public abstract class DisposableObject : IDisposable
	{
		protected abstract void Dispose(bool disposing);

		~DisposableObject()
		{
			Dispose(false);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
