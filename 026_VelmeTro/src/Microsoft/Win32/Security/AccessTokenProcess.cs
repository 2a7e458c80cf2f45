using System;

namespace Microsoft.Win32.Security
{
	/// <summary>
	/// Summary description for AccessTokenProcess.
	/// </summary>
	public class AccessTokenProcess : AccessToken
	{
		/// <summary>
		/// Returns IntPtr.Zero when either the process or its token cannot be opened. The caller
		/// owns any non-zero handle returned.
		/// </summary>
		private static IntPtr TryOpenProcessToken(int pid, TokenAccessType desiredAccess)
		{
			// Attempt to get process handle
			IntPtr phProcess = Win32.OpenProcess(ProcessAccessType.PROCESS_QUERY_INFORMATION,
				0, (uint)pid); //  INVALID_HANDLE_VALUE -- On error, null is returned

			if (phProcess == IntPtr.Zero)
				return IntPtr.Zero;

			Win32.CheckCall(phProcess);

			// Attempt to get process token
			try
			{
				IntPtr p;
				int errorCode = Win32.OpenProcessToken(phProcess, desiredAccess,
					out p); //  INVALID_HANDLE_VALUE -- On error, null is returned

				// OpenProcessToken reports failure by returning zero.
				if (errorCode == 0)
					return IntPtr.Zero;

				return p;
			}
			finally
			{
				// The process handle is needed only to reach the token, so it is closed on every
				// path.
				Win32.CloseHandle(phProcess);
			}
		}
		/// <summary>
		/// Throwing variant that the public constructor uses, so the wrapper is never built on a
		/// zero handle.
		/// </summary>
		private static IntPtr OpenProcessToken(int pid, TokenAccessType desiredAccess)
		{
			IntPtr hToken = TryOpenProcessToken(pid, desiredAccess);

			if (hToken == IntPtr.Zero)
				Win32.ThrowLastError();

			return hToken;
		}
		/// <summary>
		/// Attempts to open an access token of a specified process.  Returns null if the token could not be opened.
		/// </summary>
		/// <param name="pid">Identifier of the process whose token will be opened.</param>
		/// <param name="desiredAccess">Type of access desired in the opening of the token.</param>
		/// <returns>A new access token wrapper object.</returns>
		public static AccessTokenProcess TryOpenToken(int pid, TokenAccessType desiredAccess)
		{
			// Failure gives null rather than an exception.
			IntPtr p = TryOpenProcessToken(pid, desiredAccess);

			if (p != IntPtr.Zero)
				return new AccessTokenProcess(p);

			return null;
		}
		/// <summary>
		/// Construct wrapper.
		/// </summary>
		/// <param name="handle">Handle to the token being wrapped.</param>
		private AccessTokenProcess(IntPtr handle)
			: base (handle)
		{
		}
		/// <summary>
		/// Open a new access token wrapper instance for the specified process identifier.
		/// </summary>
		/// <param name="pid">The identifier of the process whose token will be returned.</param>
		/// <param name="desiredAccess">Specified the desired access,</param>
		public AccessTokenProcess(int pid, TokenAccessType desiredAccess)
			: base(OpenProcessToken(pid, desiredAccess))
		{
			// Create instance from specified process access token
		}
	}
}
