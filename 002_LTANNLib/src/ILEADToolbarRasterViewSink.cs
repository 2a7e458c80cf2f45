/*
 * Declares a one-method dual COM interface whose LtAnnEvent uses dispatch ID 0x15, the same ID 21
 * that the wider view sink gives it.
 */
namespace LTANNLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType((short) 0x1040), Guid("00140750-B1BA-11CE-ABC6-F5B2E79D9E3F")]
    public interface ILEADToolbarRasterViewSink
    {
        [MethodImpl(MethodImplOptions.InternalCall), TypeLibFunc((short) 0x40), DispId(0x15)]
        void LtAnnEvent(int uMsg, int wParam, int lParam);
    }
}
