/*
 * Exposes a COM class, identified by its GUID, whose methods carry view notifications such as
 * change, paint, resize and scroll to the native object. No method has a managed body. The runtime
 * routes each call through COM interop, and the DispId on each method fixes which dispatch member
 * it reaches, so those numbers must stay as they are.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace LTANNLib
{
    /// <summary>
    /// ComImport makes new create the native object registered under this GUID, and ClassInterface
    /// None means callers reach it only through the two interfaces it implements.
    /// </summary>
    [ComImport, Guid("00140749-B1BA-11CE-ABC6-F5B2E79D9E3F"), ClassInterface(ClassInterfaceType.None)]
    public class LEADRasterViewSinkClass : ILEADRasterViewSink, LEADRasterViewSink
    {
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void Change([MarshalAs(UnmanagedType.I4), In] int nChange, [MarshalAs(UnmanagedType.I4), In] int nReserved1, [MarshalAs(UnmanagedType.I4), In] int nReserved2);

        [DispId(8), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void Paint([MarshalAs(UnmanagedType.I4), In] int hDC);

        /// <summary>
        /// TypeLibFunc 64 is the FHidden flag, so this member and the others marked with it are
        /// hidden in the type library but still reachable by DispId.
        /// </summary>
        [DispId(18), TypeLibFunc((short) 64), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void Resize();

        [TypeLibFunc((short) 64), DispId(0x13), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void Scroll();

        [DispId(0x15), TypeLibFunc((short) 64), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void LtAnnEvent([MarshalAs(UnmanagedType.I4)] int uMsg, [MarshalAs(UnmanagedType.I4)] int wParam, [MarshalAs(UnmanagedType.I4)] int lParam);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(30), TypeLibFunc((short) 64)]
        public virtual extern void PreScroll();

        [DispId(0x62), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 64)]
        public virtual extern void OnRequestEdit(int idChange);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x63), TypeLibFunc((short) 64)]
        public virtual extern void OnChanged(int idChange);

    }
}
