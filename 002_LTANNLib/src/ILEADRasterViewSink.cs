/*
 * Declares a dual, dispatchable COM interface (flags 0x1040) whose methods report changes,
 * painting, resizing, scrolling, annotation messages and edit requests. Each method is bound by
 * the dispatch ID in its attribute, and flag 0x40 hides a method in the type library.
 */
namespace LTANNLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType((short) 0x1040), Guid("00140748-B1BA-11CE-ABC6-F5B2E79D9E3F")]
    public interface ILEADRasterViewSink
    {
        /// <summary>
        /// In a ComImport interface, declaration order sets the vtable slots, so reordering these
        /// members breaks early-bound calls even when their dispatch IDs stay the same.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void Change([In] int nChange, [In] int nReserved1, [In] int nReserved2);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        void Paint([In] int hDC);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x12), TypeLibFunc((short) 0x40)]
        void Resize();
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(0x13)]
        void Scroll();
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(21)]
        void LtAnnEvent(int uMsg, int wParam, int lParam);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(30), TypeLibFunc((short) 0x40)]
        void PreScroll();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(98), TypeLibFunc((short) 0x40)]
        void OnRequestEdit(int idChange);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(99), TypeLibFunc((short) 0x40)]
        void OnChanged(int idChange);
    }
}
