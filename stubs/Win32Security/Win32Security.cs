// Stand-in for the "Win32 Security" .NET library (Microsoft.Win32.Security: AccessToken, the
// access-type enums and its Win32 helper over advapi32/kernel32). Only what AccessTokenProcess
// calls. A process "handle" is the id of a running process; its token is the same handle.
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Microsoft.Win32.Security
{
    [Flags]
    public enum ProcessAccessType : uint
    {
        PROCESS_QUERY_INFORMATION = 0x0400
    }

    [Flags]
    public enum TokenAccessType : uint
    {
        TOKEN_QUERY = 0x0008
    }

    /// <summary>Wraps an open access token handle and closes it when disposed.</summary>
    public abstract class AccessToken : DisposableObject
    {
        private IntPtr _handle;

        protected AccessToken(IntPtr handle)
        {
            _handle = handle;
        }

        public IntPtr Handle
        {
            get { return _handle; }
        }

        protected override void Dispose(bool disposing)
        {
            if (_handle != IntPtr.Zero)
            {
                Win32.CloseHandle(_handle);
                _handle = IntPtr.Zero;
            }
        }
    }

    public static class Win32
    {
        private const int ERROR_INVALID_PARAMETER = 87;
        private static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);
        [ThreadStatic] private static int _lastError;

        public static IntPtr OpenProcess(ProcessAccessType access, int inheritHandle, uint pid)
        {
            try
            {
                using (Process.GetProcessById((int)pid))
                {
                    return new IntPtr(pid);
                }
            }
            catch (ArgumentException)
            {
                _lastError = ERROR_INVALID_PARAMETER;
                return IntPtr.Zero;
            }
        }

        public static int OpenProcessToken(IntPtr processHandle, TokenAccessType access, out IntPtr tokenHandle)
        {
            tokenHandle = processHandle;
            return processHandle == IntPtr.Zero ? 0 : 1;
        }

        public static int CloseHandle(IntPtr handle)
        {
            return handle == IntPtr.Zero ? 0 : 1;
        }

        public static void CheckCall(IntPtr handle)
        {
            if (handle == INVALID_HANDLE_VALUE)
                ThrowLastError();
        }

        public static void ThrowLastError()
        {
            throw new Win32Exception(_lastError);
        }
    }
}
