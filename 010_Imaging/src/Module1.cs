/*
 * Declares native entry points and the managed glue that connects a native CDirectShowManager, its
 * images and its streams to managed clients, along with load, unload and exit bookkeeping for the
 * module. Extern members marked Unmanaged and PreserveSig call straight into native code; the
 * DllImport ones go through platform invoke. A managed client is kept reachable by a GCHandle
 * whose integer value is written into a native holder 4 bytes in, and NotifyNewImage and
 * NotifyPlaybackCompleted read it back to forward native events. StartClient increments the shared
 * counter aek before calling ahc, and OnDomainUnload or ReleaseAfterFailure decrement it and call
 * ahf when it reaches zero. A reference-counted lock object, built by EnsureLockObject and
 * released by DecrementLockCount, must exist before _initatexit_m and _initatexit_app_domain
 * allocate their exit lists.
 */
using System;
using System.Runtime.InteropServices;
using VelmeTro.Framework.Diagnostics;
using VelmeTro.HardwareModel.ImageSource;
using VelmeTro.HardwareModel.ImageSource.InteropServices;
using VelmeTro.Imaging;
using Diagnostics = System.Diagnostics;
using Runtime = System.Runtime;
using Security = System.Security;
using Threading = System.Threading;

internal partial class Module1
{
	/// <summary>
	/// FixedAddressValueType keeps each of these static fields at one fixed address throughout its
	/// lifetime, so native code may hold pointers to them. exitHandled goes from 0 to 1 in
	/// OnDomainUnload through Interlocked.Exchange, which lets the unload work run at most once;
	/// ResetExitHandled puts it back to 0.
	/// </summary>
	[Runtime.CompilerServices.FixedAddressValueType]
	internal static int exitHandled;
	/// <summary>
	/// Returned to NotStarted by ResetPendingProgressState.
	/// </summary>
	[Runtime.CompilerServices.FixedAddressValueType]
	internal static b.Progress.State pendingProgressState;
	/// <summary>
	/// Cleared to false by ResetStartupComplete.
	/// </summary>
	[Runtime.CompilerServices.FixedAddressValueType]
	internal static bool startupComplete;
	/// <summary>
	/// Returned to NotStarted by ResetLoadProgressState.
	/// </summary>
	[Runtime.CompilerServices.FixedAddressValueType]
	internal static b.Progress.State loadProgressState;
	/// <summary>
	/// Gate for OnDomainUnload: while it is 0 the handler does nothing, even though
	/// RegisterUnloadEvents has subscribed it. ResetExitRegistered sets it back to 0.
	/// </summary>
	[Runtime.CompilerServices.FixedAddressValueType]
	internal static int exitRegistered;
	/// <summary>
	/// Returned to NotStarted by ResetRegistrationState.
	/// </summary>
	[Runtime.CompilerServices.FixedAddressValueType]
	internal static b.Progress.State registrationState;
	/// <summary>
	/// Returned to NotStarted by ResetUnloadState.
	/// </summary>
	[Runtime.CompilerServices.FixedAddressValueType]
	internal static b.Progress.State unloadState;
	/// <summary>
	/// Size of the application-domain exit list, set to 32 by _initatexit_app_domain at the moment
	/// its 128-byte block is allocated.
	/// </summary>
	[Runtime.CompilerServices.FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;
	/// <summary>
	/// Start of the application-domain exit list, stored as the value returned by _encode_pointer
	/// rather than as the raw block address.
	/// </summary>
	[Runtime.CompilerServices.FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitbegin_app_domain;
	/// <summary>
	/// End of the used part of the list; it starts equal to the start pointer, which marks the list
	/// as empty.
	/// </summary>
	[Runtime.CompilerServices.FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitend_app_domain;
	/// <summary>
	/// Raw GCHandle value read by GetManagedHandleTarget. EnsureLockObject sets it to null whenever
	/// it builds a new lock object, and GetManagedHandleTarget then returns null.
	/// </summary>
	[Runtime.CompilerServices.FixedAddressValueType]
	internal unsafe static void* managedHandle;
	/// <summary>
	/// Count of EnsureLockObject calls not yet matched by DecrementLockCount; when
	/// DecrementLockCount brings it to 0 it calls ahu.
	/// </summary>
	[Runtime.CompilerServices.FixedAddressValueType]
	internal static int referenceCount;

	/// <summary>
	/// Extern members with MethodImplOptions.Unmanaged and PreserveSig have no managed body: the
	/// call goes straight into native code and the native return value comes back exactly as
	/// declared. SuppressUnmanagedCodeSecurity skips the security stack walk on each call. This one
	/// takes and returns an ATL.au pointer.
	/// </summary>
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.au* ConstructComPtr(ATL.au* p0);

	/// <summary>
	/// DisposeNativeObject calls this after reinterpreting its ATL.au pointer as ATL.av.
	/// </summary>
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ReleaseComPtr(ATL.av* p0);

	/// <summary>
	/// The IMediaDet accessors in this group all take the same ATL.av pointer as their first
	/// argument; CopyMediaDet writes into a caller-supplied IMediaDet** and returns an int status.
	/// </summary>
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe IMediaDet* GetMediaDet(ATL.av* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public unsafe static extern IMediaDet** GetMediaDetAddress(ATL.av* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.aw* GetMediaDetNoAddRef(ATL.av* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe int CopyMediaDet(ATL.av* p0, IMediaDet** p1);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe int CreateMediaDetInstance(ATL.av* p0, _GUID* p1, IUnknown* p2, uint p3);

	/// <summary>
	/// SetErrorContext calls this with a destination 8 bytes into an HResultError and a limit of
	/// 255, then writes the terminating zero itself.
	/// </summary>
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe int CopyContextString(a.ax* p0, sbyte* p1, uint p2);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* AllocateNative(uint p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void FreeMediaType(_AMMediaType* p0);

	/// <summary>
	/// DllImport entries use platform invoke with the stated calling convention. SetLastError =
	/// true makes the marshaler save the thread's last Win32 error after the call so
	/// Marshal.GetLastWin32Error can read it. Cdecl means the caller removes the arguments from the
	/// stack.
	/// </summary>
	[Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = Runtime.InteropServices.CallingConvention.Cdecl)]
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern int abs(int p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe int CompareGuids(_GUID* p0, _GUID* p1);

	/// <summary>
	/// C# char* points to 16-bit UTF-16 units, so the text that GetBstrText returns and that
	/// ConstructBstr receives is wide text, not bytes.
	/// </summary>
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe char* GetBstrText(ATL.ComBstr* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void FreeBstr(ATL.ComBstr* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.ComBstr* ConstructBstr(ATL.ComBstr* p0, char* p1);

	/// <summary>
	/// StdCall means the callee removes the arguments from the stack.
	/// </summary>
	[Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = Runtime.InteropServices.CallingConvention.StdCall)]
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	[Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = Runtime.InteropServices.CallingConvention.Cdecl)]
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

	[Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = Runtime.InteropServices.CallingConvention.Cdecl)]
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern int __CxxQueryExceptionSize();

	[Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = Runtime.InteropServices.CallingConvention.Cdecl)]
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __CxxDetectRethrow(void* p0);

	[Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = Runtime.InteropServices.CallingConvention.Cdecl)]
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

	[Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = Runtime.InteropServices.CallingConvention.Cdecl)]
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	[Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = Runtime.InteropServices.CallingConvention.Cdecl)]
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void aiq(void* p0);

	[Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = Runtime.InteropServices.CallingConvention.Cdecl)]
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void delete(void* p0);

	/// <summary>
	/// SetHResult calls this only when the code it has just stored is negative.
	/// </summary>
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ReportHResultError(HResultError* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe NativeInterop.NativeBlock* CopyNativeBlock(NativeInterop.NativeBlock* p0, NativeInterop.NativeBlock* p1);

	/// <summary>
	/// ThisCall passes p0 as the object in the ECX register on x86 and the remaining arguments on
	/// the stack; the same applies to the other ThisCall declarations below.
	/// </summary>
	[Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = Runtime.InteropServices.CallingConvention.ThisCall)]
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe NativeInterop.exception* ait(NativeInterop.exception* p0, NativeInterop.exception* p1);

	[Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = Runtime.InteropServices.CallingConvention.ThisCall)]
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void aiu(NativeInterop.exception* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe issdk.dc* ConstructIssdkImage(issdk.dc* p0, tagBITMAPINFOHEADER* p1);

	/// <summary>
	/// Every Manager-prefixed member from here to ManagerSetImageStream takes the
	/// CDirectShowManager as p0. Getters return their value directly, except the RECTF, tagSIZE and
	/// ComBstr ones, which take a caller-supplied buffer as p1 and return a pointer of that type.
	/// The letter suffixes only tell apart members that carry the same value type.
	/// </summary>
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ManagerSetEvents(dsm.CDirectShowManager* p0, dsm.IDirectShowManagerEvents* p1);

	/// <summary>
	/// DestroyDirectShowManager calls this before deciding whether to pass the storage to delete.
	/// </summary>
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestructDirectShowManager(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe dsm.CDirectShowManager* ConstructDirectShowManager(dsm.CDirectShowManager* p0, dsm.IDirectShowManagerEvents* p1);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void HandleNativeMessage(sbyte* p0);

	/// <summary>
	/// The @ prefix escapes the C# keyword new, so the native name can be used as a method name.
	/// </summary>
	[Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = Runtime.InteropServices.CallingConvention.Cdecl)]
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* @new(uint p0);

	[Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = Runtime.InteropServices.CallingConvention.Cdecl)]
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* memcpy(void* p0, void* p1, uint p2);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestructIssdkImage(issdk.dc* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe long ManagerGetInt64A(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe double ManagerGetDoubleA(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ManagerSetDoubleA(dsm.CDirectShowManager* p0, double p1);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe double ManagerGetDoubleB(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ManagerSetDoubleB(dsm.CDirectShowManager* p0, double p1);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe double ManagerGetDoubleC(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ManagerInvokeA(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ManagerInvokeB(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ManagerInvokeC(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ManagerSetTextA(dsm.CDirectShowManager* p0, char* p1);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.ComBstr* ManagerGetTextA(dsm.CDirectShowManager* p0, ATL.ComBstr* p1);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ManagerSetDoubleC(dsm.CDirectShowManager* p0, double p1);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe double ManagerGetDoubleD(dsm.CDirectShowManager* p0);

	/// <summary>
	/// MarshalAs U1 sends the bool as a single byte, 1 for true and 0 for false, instead of the
	/// 4-byte Win32 BOOL that the marshaler uses by default.
	/// </summary>
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ManagerSetFlagA(dsm.CDirectShowManager* p0, [Runtime.InteropServices.MarshalAs(Runtime.InteropServices.UnmanagedType.U1)] bool p1);

	/// <summary>
	/// The return value is likewise read as one byte, and any nonzero byte becomes true.
	/// </summary>
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	[return: Runtime.InteropServices.MarshalAs(Runtime.InteropServices.UnmanagedType.U1)]
	public static extern unsafe bool ManagerGetFlagA(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ManagerSetUInt32A(dsm.CDirectShowManager* p0, uint p1);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint ManagerGetUInt32A(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ManagerSetTextWithValue(dsm.CDirectShowManager* p0, char* p1, float p2);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe float ManagerGetSingle(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.ComBstr* ManagerGetTextB(dsm.CDirectShowManager* p0, ATL.ComBstr* p1);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ManagerSetUInt32B(dsm.CDirectShowManager* p0, uint p1);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint ManagerGetUInt32B(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ManagerSetFlagB(dsm.CDirectShowManager* p0, [Runtime.InteropServices.MarshalAs(Runtime.InteropServices.UnmanagedType.U1)] bool p1);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	[return: Runtime.InteropServices.MarshalAs(Runtime.InteropServices.UnmanagedType.U1)]
	public static extern unsafe bool ManagerGetFlagB(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe long ManagerGetInt64B(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ManagerSetInt64A(dsm.CDirectShowManager* p0, long p1);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ManagerSetDoubleD(dsm.CDirectShowManager* p0, double p1);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe double ManagerGetDoubleE(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ManagerSetInt32A(dsm.CDirectShowManager* p0, int p1);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe int ManagerGetInt32A(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ManagerSetTextB(dsm.CDirectShowManager* p0, char* p1);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.ComBstr* ManagerGetTextC(dsm.CDirectShowManager* p0, ATL.ComBstr* p1);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ManagerInvokeD(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe double ManagerGetDoubleF(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe double ManagerGetDoubleG(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe long ManagerGetInt64C(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe long ManagerGetInt64D(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe long ManagerGetInt64E(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe long ManagerGetInt64F(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ManagerSetFlagC(dsm.CDirectShowManager* p0, [Runtime.InteropServices.MarshalAs(Runtime.InteropServices.UnmanagedType.U1)] bool p1);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	[return: Runtime.InteropServices.MarshalAs(Runtime.InteropServices.UnmanagedType.U1)]
	public static extern unsafe bool ManagerGetFlagC(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ManagerSetInt32B(dsm.CDirectShowManager* p0, int p1);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ManagerSetInt32C(dsm.CDirectShowManager* p0, int p1);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe int ManagerGetInt32B(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ManagerSetRectA(dsm.CDirectShowManager* p0, RECTF* p1);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe RECTF* ManagerGetRectA(dsm.CDirectShowManager* p0, RECTF* p1);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ManagerSetRectB(dsm.CDirectShowManager* p0, RECTF* p1);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe RECTF* ManagerGetRectB(dsm.CDirectShowManager* p0, RECTF* p1);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ManagerSetFlagD(dsm.CDirectShowManager* p0, [Runtime.InteropServices.MarshalAs(Runtime.InteropServices.UnmanagedType.U1)] bool p1);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	[return: Runtime.InteropServices.MarshalAs(Runtime.InteropServices.UnmanagedType.U1)]
	public static extern unsafe bool ManagerGetFlagD(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ManagerSetFlagE(dsm.CDirectShowManager* p0, [Runtime.InteropServices.MarshalAs(Runtime.InteropServices.UnmanagedType.U1)] bool p1);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	[return: Runtime.InteropServices.MarshalAs(Runtime.InteropServices.UnmanagedType.U1)]
	public static extern unsafe bool ManagerGetFlagE(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe int ManagerGetInt32C(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe int ManagerGetInt32D(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ManagerInvokeE(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ManagerSetUInt32C(dsm.CDirectShowManager* p0, uint p1);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe uint ManagerGetUInt32C(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	[return: Runtime.InteropServices.MarshalAs(Runtime.InteropServices.UnmanagedType.U1)]
	public static extern unsafe bool ManagerGetFlagF(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ManagerSetFlagF(dsm.CDirectShowManager* p0, [Runtime.InteropServices.MarshalAs(Runtime.InteropServices.UnmanagedType.U1)] bool p1);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	[return: Runtime.InteropServices.MarshalAs(Runtime.InteropServices.UnmanagedType.U1)]
	public static extern unsafe bool ManagerGetFlagG(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ManagerInvokeF(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	[return: Runtime.InteropServices.MarshalAs(Runtime.InteropServices.UnmanagedType.U1)]
	public static extern unsafe bool ManagerGetFlagH(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ManagerSetWindow(dsm.CDirectShowManager* p0, HWND__* p1);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ManagerSetInt32D(dsm.CDirectShowManager* p0, int p1);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe int ManagerGetInt32E(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe tagSIZE* ManagerGetSize(dsm.CDirectShowManager* p0, tagSIZE* p1);

	/// <summary>
	/// Returns a CMediaSampleImage pointer; GetBitmapInfoHeader reads a header 24 bytes into
	/// objects of this type.
	/// </summary>
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe dsm.CMediaSampleImage* ManagerGetCurrentImage(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	[return: Runtime.InteropServices.MarshalAs(Runtime.InteropServices.UnmanagedType.U1)]
	public static extern unsafe bool ManagerGetFlagI(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ManagerSetFlagG(dsm.CDirectShowManager* p0, [Runtime.InteropServices.MarshalAs(Runtime.InteropServices.UnmanagedType.U1)] bool p1);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	[return: Runtime.InteropServices.MarshalAs(Runtime.InteropServices.UnmanagedType.U1)]
	public static extern unsafe bool ManagerGetFlagJ(dsm.CDirectShowManager* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe double ManagerGetDoubleH(dsm.CDirectShowManager* p0);

	/// <summary>
	/// Takes an ahm.ImageStream pointer, the type that GetInnerImageStream extracts from a managed
	/// IImageStream.
	/// </summary>
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void ManagerSetImageStream(dsm.CDirectShowManager* p0, ahm.ImageStream* p1);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe ATL.CAtlReleaseManagedClassFactories* ConstructClassFactoryRelease(ATL.CAtlReleaseManagedClassFactories* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void DestructClassFactoryRelease(ATL.CAtlReleaseManagedClassFactories* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern uint ComputeNativeValue(uint p0, uint p1);

	/// <summary>
	/// CreateBitmap calls this to locate the pixel data that belongs to a BITMAPINFOHEADER.
	/// </summary>
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe byte* GetBitmapBits(tagBITMAPINFOHEADER* p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* _getFiberPtrId();

	[Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = Runtime.InteropServices.CallingConvention.Cdecl)]
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern void _amsg_exit(int p0);

	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged | Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern void __security_init_cookie();

	[Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = Runtime.InteropServices.CallingConvention.StdCall)]
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern void Sleep(uint p0);

	/// <summary>
	/// StartClient passes this overload the failure text stored in the module's handle slot
	/// together with the caught exception, or null when none is available.
	/// </summary>
	[Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = Runtime.InteropServices.CallingConvention.Cdecl)]
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern void alz(string p0, Exception p1);

	[Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = Runtime.InteropServices.CallingConvention.Cdecl)]
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern void alz(string p0);

	[Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = Runtime.InteropServices.CallingConvention.Cdecl)]
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern void ama();

	/// <summary>
	/// ReleaseAfterFailure passes the exception that caused the start-up failure first and the one
	/// raised during its own cleanup second.
	/// </summary>
	[Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = Runtime.InteropServices.CallingConvention.Cdecl)]
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern void amb(Exception p0, Exception p1);

	/// <summary>
	/// RegisterUnloadEvents passes an EventHandler that wraps OnDomainUnload.
	/// </summary>
	[Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = Runtime.InteropServices.CallingConvention.Cdecl)]
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern void amc(EventHandler p0);

	/// <summary>
	/// CleanupOnExit calls this only while aen is set, and then marks native start-up as
	/// uninitialized.
	/// </summary>
	[Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = Runtime.InteropServices.CallingConvention.Cdecl)]
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern void _cexit();

	[Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = Runtime.InteropServices.CallingConvention.Cdecl)]
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern void terminate();

	[Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = Runtime.InteropServices.CallingConvention.Cdecl)]
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	[Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = Runtime.InteropServices.CallingConvention.ThisCall)]
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe NativeInterop.cu* ame(NativeInterop.cu* p0, NativeInterop.cu* p1);

	[Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = Runtime.InteropServices.CallingConvention.ThisCall)]
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void amf(NativeInterop.cu* p0);

	[Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = Runtime.InteropServices.CallingConvention.ThisCall)]
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe sbyte* amg(NativeInterop.cu* p0);

	/// <summary>
	/// _initatexit_m and _initatexit_app_domain store only the value this returns, so their list
	/// fields hold encoded addresses.
	/// </summary>
	[Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = Runtime.InteropServices.CallingConvention.Cdecl)]
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* _encode_pointer(void* p0);

	[Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = Runtime.InteropServices.CallingConvention.Cdecl)]
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* _decode_pointer(void* p0);

	[Runtime.InteropServices.DllImport("", SetLastError = true, CallingConvention = Runtime.InteropServices.CallingConvention.Cdecl)]
	[Runtime.CompilerServices.MethodImpl(Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
	[Security.SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* _encoded_null();

	/// <summary>
	/// Stores hr in the int 4 bytes into the HResultError and returns the same pointer from both
	/// branches, so calls can be chained. A negative hr, one with the sign bit set, is also passed
	/// to ReportHResultError after it has been stored, so the report sees the new code. For
	/// example, hr = -1 is reported, while 0 or 1 only update the field.
	/// </summary>
	internal static unsafe HResultError* SetHResult(HResultError* e, int hr)
	{
		*(int*)((byte*)e + 4) = hr;
		HResultError* result;
		if (hr < 0)
		{
			Module1.ReportHResultError(e);
			result = e;
		}
		else
		{
			result = e;
		}
		return result;
	}

	/// <summary>
	/// Fills the text buffer that starts 8 bytes into the HResultError. A null context leaves an
	/// empty string by writing one zero byte at offset 8. Otherwise CopyContextString copies with a
	/// limit of 255 and a zero is written at offset 263, which is 8 + 255, so the text stays
	/// terminated however long the source is; the buffer covers offsets 8 through 263, 256 bytes.
	/// </summary>
	internal static unsafe void SetErrorContext(HResultError* e, sbyte* context)
	{
		if (context == null)
		{
			*(sbyte*)((byte*)e + 8) = 0;
		}
		else
		{
			Module1.CopyContextString((a.ax*)((byte*)e + 8), context, 255u);
			*(sbyte*)((byte*)e + 263) = 0;
		}
	}

	/// <summary>
	/// Releases through ReleaseComPtr after reinterpreting the ATL.au pointer as ATL.av.
	/// </summary>
	internal static unsafe void DisposeNativeObject(ATL.au* e)
	{
		Module1.ReleaseComPtr((ATL.av*)e);
	}

	/// <summary>
	/// Runs the native destructor, then passes e to delete only when bit 0 of s is set. For
	/// example, s = 1 destructs and deletes, while s = 0 or s = 2 only destructs and leaves the
	/// storage to its owner. The same pointer is returned in every case, so after a delete it no
	/// longer refers to live memory.
	/// </summary>
	internal unsafe static void* DestroyDirectShowManager(dsm.CDirectShowManager* e, uint s)
	{
		Module1.DestructDirectShowManager(e);
		if (((ulong)s & 1uL) != 0UL)
		{
			Module1.delete(e);
		}
		return (void*)e;
	}

	/// <summary>
	/// Forwards a new frame from native code to the managed client whose GCHandle sits 4 bytes into
	/// the holder, and does nothing when that handle's target is null. Otherwise afh converts the
	/// image pointer, InteropHelper.WrapAhmImage wraps the result with true as its second argument,
	/// and the client's __NewImage receives the IImage. The handle is read twice, once for the
	/// check and once for the call.
	/// </summary>
	internal static unsafe void NotifyNewImage(dsm.DirectShowClientHolder* e, ahm.Image* pImage, [Runtime.InteropServices.MarshalAs(Runtime.InteropServices.UnmanagedType.U1)] bool dispose)
	{
		IImage image = null;
		// A zero slot makes the IntPtr-to-GCHandle conversion throw InvalidOperationException, so
		// the holder's handle must still be allocated; the null test covers only a handle whose
		// target is null.
		if (Module1.GetClientOrNull((ClientHandle*)((byte*)e + 4)) != null)
		{
			IntPtr ptr;
			dsm.CMediaSampleImage* ptr2 = Module1.afh((dsm.CMediaSampleImage*)pImage);
			ptr = new IntPtr((void*)ptr2);
			image = InteropHelper.WrapAhmImage(ptr, true);
			Module1.GetClient((ClientHandle*)((byte*)e + 4)).__NewImage(image);
		}
	}

	/// <summary>
	/// Same lookup as NotifyNewImage, then calls the client's __PlaybackCompleted with no
	/// arguments.
	/// </summary>
	internal static unsafe void NotifyPlaybackCompleted(dsm.DirectShowClientHolder* e)
	{
		if (Module1.GetClientOrNull((ClientHandle*)((byte*)e + 4)) != null)
		{
			Module1.GetClient((ClientHandle*)((byte*)e + 4)).__PlaybackCompleted();
		}
	}

	/// <summary>
	/// Allocates a normal GCHandle, which keeps the client reachable by the garbage collector until
	/// FreeClientHandle runs, and writes its value into the first 4 bytes of e. IntPtr.ToInt32
	/// throws OverflowException when the value does not fit in 32 bits. Returns e so construction
	/// can be chained.
	/// </summary>
	internal static unsafe ClientHandle* StoreClientHandle(ClientHandle* e, DirectShowClientBase directShowClientBase)
	{
		IntPtr ptr = (IntPtr)GCHandle.Alloc(directShowClientBase);
		*(int*)e = ptr.ToInt32();
		return e;
	}

	/// <summary>
	/// Frees the stored handle and writes 0 back, after which the client can be collected. A second
	/// call on the same slot reads 0, and converting a zero IntPtr to GCHandle throws
	/// InvalidOperationException.
	/// </summary>
	[Diagnostics.DebuggerStepThrough]
	internal static unsafe void FreeClientHandle(ClientHandle* field_4)
	{
		IntPtr intPtr = new IntPtr(*(int*)field_4);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(int*)field_4 = 0;
	}

	/// <summary>
	/// Rebuilds the GCHandle from the 4-byte slot and casts its target. It returns null only for an
	/// allocated handle with a null target; a zero slot throws as in FreeClientHandle, and a target
	/// of another type makes the cast throw InvalidCastException.
	/// </summary>
	internal static unsafe DirectShowClientBase GetClientOrNull(ClientHandle* field_4)
	{
		DirectShowClientBase directShowClientBase;
		IntPtr intPtr = new IntPtr(*(int*)field_4);
		GCHandle gCHandle = (GCHandle)intPtr;
		directShowClientBase = (DirectShowClientBase)gCHandle.Target;
		return directShowClientBase;
	}

	/// <summary>
	/// Same steps as GetClientOrNull; NotifyNewImage and NotifyPlaybackCompleted call it only after
	/// GetClientOrNull has returned a client.
	/// </summary>
	internal static unsafe DirectShowClientBase GetClient(ClientHandle* field_4)
	{
		DirectShowClientBase directShowClientBase;
		IntPtr intPtr = new IntPtr(*(int*)field_4);
		GCHandle gCHandle = (GCHandle)intPtr;
		directShowClientBase = (DirectShowClientBase)gCHandle.Target;
		return directShowClientBase;
	}

	/// <summary>
	/// Returns a pointer 24 bytes into the image rather than a copy, so it is valid only as long as
	/// that CMediaSampleImage is.
	/// </summary>
	internal unsafe static tagBITMAPINFOHEADER* GetBitmapInfoHeader(dsm.CMediaSampleImage* e)
	{
		tagBITMAPINFOHEADER* result = (tagBITMAPINFOHEADER*)((byte*)e + 24);
		return result;
	}

	/// <summary>
	/// Adds 0.5 in double precision, because 0.5 is a double literal, then truncates toward zero.
	/// Worked values: 2.4 gives 2, 2.5 gives 3, -2.4 becomes -1.9 and so -1, and -2.6 becomes -2.1
	/// and so -2.
	/// </summary>
	internal static int RoundToInt(float x)
	{
		return (int)(x + 0.5);
	}

	/// <summary>
	/// True when pgcStream implements IAhmImageStream; a null stream gives false.
	/// </summary>
	[return: Runtime.InteropServices.MarshalAs(Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool IsAhmImageStream(IImageStream pgcStream)
	{
		return Module1.AsAhmImageStream(pgcStream) != null;
	}

	/// <summary>
	/// Looks up the inner native stream through GetInnerImageStream and tests agb's result; a
	/// stream that does not implement IAhmImageStream hands agb a null pointer.
	/// </summary>
	[return: Runtime.InteropServices.MarshalAs(Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool HasDirectShowStream(IImageStream pgcStream)
	{
		return Module1.AsDirectShowStream(pgcStream) != null;
	}

	/// <summary>
	/// Same as the overload above, but tests agc's result.
	/// </summary>
	[return: Runtime.InteropServices.MarshalAs(Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool HasBasicStream(IImageStream pgcStream)
	{
		return Module1.AsBasicStream(pgcStream) != null;
	}

	/// <summary>
	/// Returns the native stream held by an IAhmImageStream, cast from the IntPtr that
	/// GetInnerStream yields. For a null stream, or one that does not implement the interface, the
	/// else branch returns the initial null ptr.
	/// </summary>
	internal unsafe static ahm.ImageStream* GetInnerImageStream(IImageStream pgcStream)
	{
		IAhmImageStream iAhmImageStream = null;
		uint* ptr = null;
		iAhmImageStream = Module1.AsAhmImageStream(pgcStream);
		ahm.ImageStream* result;
		if (iAhmImageStream != null)
		{
			IntPtr innerStream = iAhmImageStream.GetInnerStream();
			ptr = (uint*)(void*)innerStream;
			result = (ahm.ImageStream*)ptr;
		}
		else
		{
			result = (ahm.ImageStream*)ptr;
		}
		return result;
	}

	/// <summary>
	/// Passes the inner native pointer, which may be null, to agb and returns agb's result.
	/// </summary>
	internal unsafe static ahm.DirectShowImageStream* AsDirectShowStream(IImageStream pStream)
	{
		return Module1.agb(Module1.GetInnerImageStream(pStream));
	}

	/// <summary>
	/// Passes the inner native pointer, which may be null, to agc and returns agc's result.
	/// </summary>
	internal unsafe static ahm.BasicImageStream* AsBasicStream(IImageStream pStream)
	{
		return Module1.agc(Module1.GetInnerImageStream(pStream));
	}

	/// <summary>
	/// Overload for callers that already hold the native stream pointer; it skips the managed
	/// interface lookup.
	/// </summary>
	[return: Runtime.InteropServices.MarshalAs(Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool HasDirectShowStream(ahm.ImageStream* pStream)
	{
		return Module1.agb(pStream) != null;
	}

	/// <summary>
	/// The as cast returns null instead of throwing when pgcStream is null or does not implement
	/// IAhmImageStream.
	/// </summary>
	internal static IAhmImageStream AsAhmImageStream(IImageStream pgcStream)
	{
		IAhmImageStream result = pgcStream as IAhmImageStream;
		return result;
	}

	[return: Runtime.InteropServices.MarshalAs(Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool HasBasicStream(ahm.ImageStream* pStream)
	{
		return Module1.agc(pStream) != null;
	}

	/// <summary>
	/// Writes message through IxleNor.Trace when the threshold abj is at least level. Level 3 is
	/// tagged INFO, 2 WARNING and 1 ERROR, so with abj = 2 levels 1 and 2 are written and 3 is
	/// dropped. Levels 0, 4 and above can pass the check, but no branch matches them, so nothing is
	/// written. new string(sbyte*) decodes bytes up to the first zero with the system's default
	/// ANSI code page, and a null message gives an empty string.
	/// </summary>
	internal unsafe static void TraceMessage(int level, sbyte* message)
	{
		object[] args = null;
		if (Module1.abj >= level)
		{
			args = new object[]
			{
				new string(message)
			};
			if (level == 3)
			{
				IxleNor.Trace(true, "INFO[DirectShowManager] {0}", args);
			}
			else if (level == 2)
			{
				IxleNor.Trace(true, "WARNING[DirectShowManager] {0}", args);
			}
			else if (level == 1)
			{
				IxleNor.Trace(true, "ERROR[DirectShowManager] {0}", args);
			}
		}
	}

	/// <summary>
	/// Finds the pixel bits for the header with GetBitmapBits and returns agi's result for the
	/// header and those bits.
	/// </summary>
	internal unsafe static System.Drawing.Bitmap CreateBitmap(tagBITMAPINFOHEADER* bmih)
	{
		byte* ptr = Module1.GetBitmapBits(bmih);
		return Module1.agi(bmih, ptr);
	}

	/// <summary>
	/// Returns false only when __native_dllmain_reason is 0 or 1 and __native_vcclrit_reason equals
	/// uint.MaxValue. Traces: dllmain 1 with vcclrit MaxValue gives false; dllmain MaxValue gives
	/// true at the first test; dllmain 1 with vcclrit 0 gives true at the second; dllmain 3 with
	/// vcclrit MaxValue gives true at the final line.
	/// </summary>
	[return: Runtime.InteropServices.MarshalAs(Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool IsNativeUnloadPending()
	{
		if (Module1.__native_dllmain_reason == uint.MaxValue)
		{
			return true;
		}
		if (Module1.__native_vcclrit_reason != uint.MaxValue)
		{
			return true;
		}
		return Module1.__native_dllmain_reason != 1u && Module1.__native_dllmain_reason != 0u;
	}

	/// <summary>
	/// GC.KeepAlive receives int.MaxValue boxed into a new object for the call; the method returns
	/// 0 whatever cookie is.
	/// </summary>
	internal unsafe static int KeepObjectAlive(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// True in two cases: agl() is true while aeh is false, or agm() is true while aej is false and
	/// native start-up is still uninitialized. The || stops after the first case, so agm is not
	/// called when that case already holds.
	/// </summary>
	[return: Runtime.InteropServices.MarshalAs(Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool IsCrtShutdownRequired()
	{
		return (Module1.agl() && !Module1.aeh) || (Module1.agm() && !Module1.aej && Module1.__native_startup_state == __enative_startup_state.uninitialized);
	}

	/// <summary>
	/// Each Reset method writes one field's starting value back: 0 for the two exit flags, false
	/// for startupComplete, NotStarted for the four progress states. Clearing exitRegistered makes
	/// OnDomainUnload skip all of its work.
	/// </summary>
	internal static void ResetExitRegistered()
	{
		Module1.exitRegistered = 0;
	}

	internal static void ResetExitHandled()
	{
		Module1.exitHandled = 0;
	}

	internal static void ResetStartupComplete()
	{
		Module1.startupComplete = false;
	}

	internal static void ResetRegistrationState()
	{
		Module1.registrationState = b.Progress.State.NotStarted;
	}

	internal static void ResetLoadProgressState()
	{
		Module1.loadProgressState = b.Progress.State.NotStarted;
	}

	internal static void ResetUnloadState()
	{
		Module1.unloadState = b.Progress.State.NotStarted;
	}

	internal static void ResetPendingProgressState()
	{
		Module1.pendingProgressState = b.Progress.State.NotStarted;
	}

	/// <summary>
	/// Stores the failure text in the module's handle slot before calling ago, so anything that
	/// reads the slot through GetHandleTarget during or after ago gets this message. Because the
	/// LanguageSupport pointer is cast to LanguageSupportHandle, the slot is the first 4 bytes of
	/// the module record, and CreateHandleHolder must already have allocated it or SetHandleTarget
	/// throws.
	/// </summary>
	internal unsafe static void OnDefaultAppDomainLoadFailed(b.LanguageSupport* module)
	{
		Module1.SetHandleTarget((LanguageSupportHandle*)module, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		Module1.ago();
	}

	/// <summary>
	/// Records the registration failure text first, then subscribes OnDomainUnload through amc, so
	/// if amc throws, the text in the slot names this step. StartClient reads the slot back in the
	/// same way.
	/// </summary>
	[Diagnostics.DebuggerStepThrough]
	internal unsafe static void RegisterUnloadEvents(b.LanguageSupport* module)
	{
		Module1.SetHandleTarget((LanguageSupportHandle*)module, "The C++ module failed to load during registration for the unload events.\n");
		Module1.amc(new EventHandler(Module1.OnDomainUnload));
	}

	/// <summary>
	/// Used by ReleaseAfterFailure; OnDomainUnload calls _app_exit_callback directly instead.
	/// </summary>
	internal static void RunAppExitCallback()
	{
		Module1._app_exit_callback();
	}

	/// <summary>
	/// Runs _exit_callback first, then clears aeh. _cexit and the reset of __native_startup_state
	/// happen only while aen is true, and aen is cleared after them, so a repeated call skips that
	/// block. aej is cleared in every case, and the result is always 0.
	/// </summary>
	internal unsafe static int CleanupOnExit(void* cookie)
	{
		Module1._exit_callback();
		Module1.aeh = false;
		if (Module1.aen)
		{
			Module1._cexit();
			Module1.__native_startup_state = __enative_startup_state.uninitialized;
			Module1.aen = false;
		}
		Module1.aej = false;
		return 0;
	}

	/// <summary>
	/// PrePrepareMethod asks the runtime to prepare the method ahead of time, and the reliability
	/// contract declares that it will not corrupt state and will succeed, so it can be called from
	/// a constrained execution region during unload.
	/// </summary>
	[Runtime.ConstrainedExecution.PrePrepareMethod]
	[Runtime.ConstrainedExecution.ReliabilityContract(Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, Runtime.ConstrainedExecution.Cer.Success)]
	internal static void OnDomainUnload(object source, EventArgs arguments)
	{
		// Interlocked.Exchange writes 1 and returns the old value, so among repeated or concurrent
		// unload events only the first that reads 0 gets past this test, and only while
		// exitRegistered is nonzero.
		if (Module1.exitRegistered != 0 && Threading.Interlocked.Exchange(ref Module1.exitHandled, 1) == 0)
		{
			// Whether aek reached 0 is captured before _app_exit_callback runs, so the callback
			// cannot change the decision. Example: aek 1 becomes 0 and ahf runs; aek 2 becomes 1
			// and ahf does not run.
			bool flag = Threading.Interlocked.Decrement(ref Module1.aek) == 0;
			Module1._app_exit_callback();
			if (flag)
			{
				Module1.ahf();
			}
		}
	}

	/// <summary>
	/// Undoes StartClient's increment after a start-up failure: it decrements aek, runs the
	/// application exit callback, and calls ahf when the count hits 0, as OnDomainUnload does but
	/// without its exitRegistered and exitHandled checks. An exception from this cleanup does not
	/// escape; it goes to amb together with the original failure, and any other thrown object is
	/// caught by the bare catch and reported with null.
	/// </summary>
	[Runtime.ConstrainedExecution.ReliabilityContract(Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, Runtime.ConstrainedExecution.Cer.Success)]
	[Diagnostics.DebuggerStepThrough]
	internal unsafe static void ReleaseAfterFailure(b.LanguageSupport* module, Exception innerException)
	{
		try
		{
			bool flag = Threading.Interlocked.Decrement(ref Module1.aek) == 0;
			Module1.RunAppExitCallback();
			if (flag)
			{
				Module1.ahf();
			}
		}
		catch (Exception ex)
		{
			Module1.amb(innerException, ex);
		}
		catch
		{
			Module1.amb(innerException, null);
		}
	}

	/// <summary>
	/// Records the generic failure text, increments aek, then calls ahc. On any failure it undoes
	/// the increment only if the increment happened, then passes the text currently in the module's
	/// slot and the exception, or null, to alz.
	/// </summary>
	[Runtime.ConstrainedExecution.ReliabilityContract(Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, Runtime.ConstrainedExecution.Cer.Success)]
	[Diagnostics.DebuggerStepThrough]
	internal unsafe static void StartClient(b.LanguageSupport* module)
	{
		bool flag = false;
		Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			Module1.SetHandleTarget((LanguageSupportHandle*)module, "The C++ module failed to load.\n");
			// The increment and flag = true sit in the finally of an empty try inside a
			// constrained region. A thread abort does not interrupt a finally block, so flag is
			// true exactly when aek was incremented, and the catch blocks undo only a real
			// increment.
			Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Threading.Interlocked.Increment(ref Module1.aek);
				flag = true;
			}
			Module1.ahc(module);
		}
		catch (Exception ex)
		{
			if (flag)
			{
				Module1.ReleaseAfterFailure(module, ex);
			}
			// GetHandleTarget returns whatever text was stored last, so if ahc stored a different
			// message, the report carries that one instead of the text set above.
			Module1.alz(Module1.GetHandleTarget((LanguageSupportHandle*)module), ex);
		}
		catch
		{
			if (flag)
			{
				Module1.ReleaseAfterFailure(module, null);
			}
			Module1.alz(Module1.GetHandleTarget((LanguageSupportHandle*)module), (Exception)null);
		}
	}

	/// <summary>
	/// Allocates an empty GCHandle in the first 4 bytes of the module record.
	/// OnDefaultAppDomainLoadFailed, RegisterUnloadEvents and StartClient later set its target, and
	/// FreeHandleHolder releases it.
	/// </summary>
	internal unsafe static b.LanguageSupport* CreateHandleHolder(b.LanguageSupport* module)
	{
		Module1.AllocateEmptyHandle((LanguageSupportHandle*)module);
		return module;
	}

	internal unsafe static void FreeHandleHolder(b.LanguageSupport* module)
	{
		Module1.FreeHandle((LanguageSupportHandle*)module);
	}

	/// <summary>
	/// GCHandle.Alloc(null) creates a normal handle with no target, so SetHandleTarget can later
	/// change the target without changing the stored value. The handle is written through ToInt32
	/// into 4 bytes, so it must fit in 32 bits or OverflowException is thrown.
	/// </summary>
	[Diagnostics.DebuggerStepThrough]
	internal unsafe static LanguageSupportHandle* AllocateEmptyHandle(LanguageSupportHandle* field_0)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)field_0 = intPtr.ToInt32();
		return field_0;
	}

	/// <summary>
	/// Frees the handle and zeroes the slot; after this, SetHandleTarget or GetHandleTarget on the
	/// same slot throws InvalidOperationException from the zero IntPtr conversion.
	/// </summary>
	[Diagnostics.DebuggerStepThrough]
	internal unsafe static void FreeHandle(LanguageSupportHandle* field_0)
	{
		IntPtr intPtr = new IntPtr(*(int*)field_0);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Free();
		*(int*)field_0 = 0;
	}

	/// <summary>
	/// Replaces the target of the existing handle in place. The slot value stays the same, so every
	/// later reader of the slot sees the new string. Returns the slot pointer.
	/// </summary>
	[Diagnostics.DebuggerStepThrough]
	internal unsafe static LanguageSupportHandle* SetHandleTarget(LanguageSupportHandle* field_0, string moduleName)
	{
		IntPtr intPtr = new IntPtr(*(int*)field_0);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = moduleName;
		return field_0;
	}

	/// <summary>
	/// Casts the target to string; an empty handle returns null, and a target of another type
	/// throws InvalidCastException.
	/// </summary>
	internal unsafe static string GetHandleTarget(LanguageSupportHandle* field_0)
	{
		IntPtr intPtr = new IntPtr(*(int*)field_0);
		GCHandle gCHandle = (GCHandle)intPtr;
		return (string)gCHandle.Target;
	}

	/// <summary>
	/// Returns the GCHandle rebuilt from managedHandle, boxed as a ValueType, rather than the
	/// object it refers to, so callers that need the object must read its Target. A null
	/// managedHandle gives null; EnsureLockObject sets that state whenever it builds a new lock
	/// object.
	/// </summary>
	[Diagnostics.DebuggerStepThrough]
	internal unsafe static ValueType GetManagedHandleTarget()
	{
		if (Module1.managedHandle != null)
		{
			return (ValueType)GCHandle.FromIntPtr(new IntPtr(Module1.managedHandle));
		}
		return null;
	}

	/// <summary>
	/// The lock object counts as created whenever aht() returns non-null.
	/// </summary>
	[Diagnostics.DebuggerStepThrough]
	[return: Runtime.InteropServices.MarshalAs(Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool IsLockObjectCreated()
	{
		return Module1.aht() != null;
	}

	/// <summary>
	/// Builds the lock object on first use: it clears managedHandle, hands a new object to ahs, and
	/// restarts referenceCount at 0. Every call then adds one, so the first call leaves the count
	/// at 1 and each later call raises it further until DecrementLockCount brings it back down.
	/// </summary>
	[Diagnostics.DebuggerStepThrough]
	internal unsafe static void EnsureLockObject()
	{
		if (!Module1.IsLockObjectCreated())
		{
			object obj = new object();
			Module1.managedHandle = null;
			Module1.ahs(obj);
			Module1.referenceCount = 0;
		}
		Module1.referenceCount++;
	}

	/// <summary>
	/// Enters the monitor on aht() only when the lock object exists, and returns whether it did.
	/// Call TryExitLock only after a true result, because Monitor.Exit throws
	/// SynchronizationLockException for a thread that does not hold the lock.
	/// </summary>
	[Diagnostics.DebuggerStepThrough]
	[return: Runtime.InteropServices.MarshalAs(Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool TryEnterLock()
	{
		bool result = false;
		if (Module1.IsLockObjectCreated())
		{
			Threading.Monitor.Enter(Module1.aht());
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Mirrors TryEnterLock, and returns false without touching the monitor when no lock object
	/// exists.
	/// </summary>
	[Diagnostics.DebuggerStepThrough]
	[return: Runtime.InteropServices.MarshalAs(Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool TryExitLock()
	{
		bool result = false;
		if (Module1.IsLockObjectCreated())
		{
			Threading.Monitor.Exit(Module1.aht());
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Registers one more user of the lock object, then reports whether the object exists; both
	/// exit-list initializers test this result against true before they allocate.
	/// </summary>
	[Diagnostics.DebuggerStepThrough]
	[return: Runtime.InteropServices.MarshalAs(Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool EnsureAndCheckLock()
	{
		Module1.EnsureLockObject();
		return Module1.IsLockObjectCreated();
	}

	/// <summary>
	/// Removes one user and calls ahu when the count reaches 0. Example: two EnsureLockObject calls
	/// give 2, the first DecrementLockCount leaves 1, and the second reaches 0 and calls ahu. A
	/// call made at 0 moves the count to -1 without calling ahu.
	/// </summary>
	[Diagnostics.DebuggerStepThrough]
	internal static void DecrementLockCount()
	{
		Module1.referenceCount--;
		if (Module1.referenceCount == 0)
		{
			Module1.ahu();
		}
	}

	/// <summary>
	/// Once the lock check succeeds, Marshal.AllocHGlobal provides 128 unmanaged bytes and throws
	/// OutOfMemoryException if it cannot. aev and aew both receive the encoded address and aeu is
	/// set to 32, the same pattern as _initatexit_app_domain. Returns 1 on this path and 0 when the
	/// lock check fails.
	/// </summary>
	[Diagnostics.DebuggerStepThrough]
	internal unsafe static int _initatexit_m()
	{
		bool flag = true;
		int result = 0;
		if (Module1.EnsureAndCheckLock() == flag)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			Module1.aev = (delegate*<void>*)Module1._encode_pointer(intPtr.ToPointer());
			Module1.aew = Module1.aev;
			Module1.aeu = 32u;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Sets up the application-domain exit list once the lock check succeeds: 128 bytes from
	/// Marshal.AllocHGlobal, start and end set to the same encoded address so the list begins
	/// empty, and a size of 32, which gives 128 / 32 = 4 bytes per entry. Unlike _initatexit_m, it
	/// returns 1 even when the check fails and nothing was allocated.
	/// </summary>
	[Diagnostics.DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain()
	{
		bool flag = true;
		if (Module1.EnsureAndCheckLock() == flag)
		{
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			Module1.__onexitbegin_app_domain = (delegate*<void>*)Module1._encode_pointer(intPtr.ToPointer());
			Module1.__onexitend_app_domain = Module1.__onexitbegin_app_domain;
			Module1.__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	/// <summary>
	/// Returns the handle of the module that defines ThisModule; ResolveFunctionPointer resolves
	/// its tokens against this module.
	/// </summary>
	[Diagnostics.DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(b.ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// Treats the function-pointer value as a metadata token: the value is cast to int, keeping
	/// only its low 32 bits, resolved to a method of this module, and that method's callable entry
	/// address is returned as a function pointer. A value that is not a method token in this module
	/// makes ResolveMethodHandle throw.
	/// </summary>
	[Diagnostics.DebuggerStepThrough]
	internal unsafe static delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
	{
		IntPtr functionPointer = Module1.GetThisModuleHandle().ResolveMethodHandle((int)methodToken).GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
}
