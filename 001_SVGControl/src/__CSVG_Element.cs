/*
 * Declares a dispatch-only COM interface with one hit-test member and a matching delegate. X, Y
 * and HitResult are passed by reference, so a handler can write a result back to the caller.
 */
namespace SVGControl {
    using System;
    using System.Runtime.InteropServices;
    
    [Guid("34DB012E-BE76-11D6-A880-0090275BD48A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [ComImport()]
    public interface __CSVG_Element {
        
        [PreserveSig]
        [DispId(1)]
        void ElementHitTest([In] [Out] ref float X, [In] [Out] ref float Y, [In] [Out] ref short HitResult);
    }
    
    [ComVisible(false)]
    public delegate void __CSVG_Element_ElementHitTestEventHandler([In] [Out] ref float X, [In] [Out] ref float Y, [In] [Out] ref short HitResult);
}
