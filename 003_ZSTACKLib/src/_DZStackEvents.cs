/*
 * Describes the events the COM control raises, each identified by its dispatch ID, and declares
 * one managed delegate per event with the same parameters so handlers can be attached.
 */
using System;
using System.Runtime.InteropServices;

namespace ZSTACKLib
{
    [ComImport()]
    [Guid("F0C4D74B-FFFE-4A9B-B4C4-1E1A6875E93F")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DZStackEvents
    {
        [DispId(1)]
        void ZPosChanged();
        [DispId(2)]
        void SliceSelected(short nSlice, short nPosition);
        [DispId(3)]
        void SliceSelected2(short nSlice, float fPosition);
        /// <summary>
        /// Dispatch IDs -605 and -607 are negative, inside the range OLE reserves for standard
        /// members.
        /// </summary>
        [DispId(-605)]
        void MouseDown();
        [DispId(-607)]
        void MouseUp();
    }

    /// <summary>
    /// Marked invisible to COM so these delegates stay managed-only.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DZStackEvents_MouseDownEventHandler();
    [ComVisible(false)]
    public delegate void _DZStackEvents_MouseUpEventHandler();
    [ComVisible(false)]
    public delegate void _DZStackEvents_SliceSelected2EventHandler(short nSlice, float fPosition);
    [ComVisible(false)]
    public delegate void _DZStackEvents_SliceSelectedEventHandler(short nSlice, short nPosition);
    [ComVisible(false)]
    public delegate void _DZStackEvents_ZPosChangedEventHandler();
}
