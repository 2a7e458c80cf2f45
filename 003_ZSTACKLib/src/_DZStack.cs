/*
 * Declares the hidden, dispatch-only COM interface through which Draw and AboutBox are called by
 * dispatch ID.
 */
using System;
using System.Runtime.InteropServices;

namespace ZSTACKLib
{
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("1E24A668-8E1B-41A5-A879-CEB1293D4CE0")]
    public interface _DZStack
    {
        [DispId(12)]
        void Draw();
        [DispId(-552)]
        void AboutBox();
    }
}
