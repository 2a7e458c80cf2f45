/*
 * Declares the dispatch interface through which the native annotation object raises its events,
 * one method per event. Because it is InterfaceIsIDispatch, calls arrive through IDispatch by
 * DispId, so each DispId, not the method's order or name, binds a native event to its method.
 * Changing a DispId stops delivery of that event. Most events pass an annotation object as an int.
 * Mouse events pass button, shift and coordinates. Selection and hyperlink menu events pass a
 * variant of objects plus a count.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using LTRASTERVARIANTLib;

namespace LTANNLib
{
    [ComImport, Guid("00140726-B1BA-11CE-ABC6-F5B2E79D9E3F"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _LEADRasterAnnotationEvents
    {
        /// <summary>
        /// PreserveSig, set on every member, keeps each signature as declared rather than rewriting
        /// it around an HRESULT return.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(2)]
        void OnAnnEnumerate(int hObject);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc((short) 64), DispId(4)]
        void OnLtAnnEvent(int uMsg, int wParam, int lParam);
        [DispId(5), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnAnnCreate(int hAnnObject);
        [DispId(6), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnAnnDestroy(int hAnnObject);
        [DispId(7), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnAnnClicked(int hAnnObject);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(8)]
        void OnAnnDrawn(int hAnnObject);
        [DispId(10), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnAnnChange(int hAnnObject);
        /// <summary>
        /// paObjects arrives as a LEADRasterVariant interface and uCount is a short count that goes
        /// with it; OnAnnHyperlinkMenu uses the same pair.
        /// </summary>
        [DispId(11), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnAnnSelect([In, MarshalAs(UnmanagedType.Interface)] LEADRasterVariant paObjects, short uCount);
        [DispId(12), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnAnnLocked(int hAnnObject);
        [DispId(13), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnAnnUnlocked(int hAnnObject);
        /// <summary>
        /// iParamCount travels as a two-byte integer, followed by five int parameters in fixed
        /// positions.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(14)]
        void OnAnnHyperlink(int hObject, [MarshalAs(UnmanagedType.I2)] short iParamCount, int lParam1, int lParam2, int lParam3, int lParam4, int lParam5);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(15)]
        void OnAnnHyperlinkMenu([In, MarshalAs(UnmanagedType.Interface)] LEADRasterVariant paObjects, short uCount);
        [DispId(0x10), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnAnnToolDestroy();
        [DispId(0x11), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnAnnToolChecked(short iTool);
        /// <summary>
        /// Mouse down, move and up share one signature: two shorts for Button and Shift, then X and
        /// Y as ints.
        /// </summary>
        [DispId(0x12), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnAnnMouseDown(short Button, short Shift, int X, int Y);
        [DispId(0x13), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnAnnMouseMove(short Button, short Shift, int X, int Y);
        [DispId(20), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnAnnMouseUp(short Button, short Shift, int X, int Y);
        [DispId(0x15), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnAnnMenu(int hMenu);
        /// <summary>
        /// Members with TypeLibFunc 0x40, here and on OnLtAnnEvent, are hidden in the type library
        /// but still bound by DispId.
        /// </summary>
        [DispId(0x16), TypeLibFunc((short) 0x40), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnAnnPaint(int hDC);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x17)]
        void OnAnnUserMenu(int nID);
        /// <summary>
        /// The handle info arrives as a LEADRasterAnnHandleInfo marshaled as an interface pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x18)]
        void OnEnumerateHandle(int hObject, [MarshalAs(UnmanagedType.Interface)] LEADRasterAnnHandleInfo AnnHandleInfo);
        /// <summary>
        /// The three BSTR arguments are converted to managed strings on arrival, and TokenType
        /// carries an AnnTokenTextType enum value.
        /// </summary>
        [DispId(0x19), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void OnEnumerateTextTokenTable(int nTextTokenCount, [MarshalAs(UnmanagedType.BStr)] string bstrToken, [MarshalAs(UnmanagedType.BStr)] string bstrDescription, [MarshalAs(UnmanagedType.BStr)] string bstrTokenString, AnnTokenTextType TokenType);
    }
}
