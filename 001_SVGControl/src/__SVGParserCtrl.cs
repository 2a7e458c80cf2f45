/*
 * Declares a dispatch-only COM interface for a parser control, with members for clicks, keys,
 * mouse input, OLE drag-and-drop, tree-node clicks, hit tests, hiding and changes. It also
 * declares managed delegates that mirror the signatures of many of those members. Every member is
 * invoked through IDispatch by DISPID, so member order sets no layout here, but each DispId must
 * match the type library. Most arguments are by reference in both directions, so values a receiver
 * assigns travel back to the COM side.
 */
namespace SVGControl {
    using System;
    using System.Runtime.InteropServices;
    
    [Guid("34DB0137-BE76-11D6-A880-0090275BD48A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [ComImport()]
    public interface __SVGParserCtrl {
        
        [PreserveSig]
        [DispId(1)]
        void Click();
        
        [PreserveSig]
        [DispId(2)]
        void DblClick();
        
        /// <summary>
        /// KeyCode and Shift are 16-bit values passed by reference, so a receiver that assigns
        /// KeyCode changes what the COM side sees once the call returns.
        /// </summary>
        [PreserveSig]
        [DispId(3)]
        void KeyDown([In] [Out] ref short KeyCode, [In] [Out] ref short Shift);
        
        [PreserveSig]
        [DispId(4)]
        void KeyPress([In] [Out] ref short KeyAscii);
        
        [PreserveSig]
        [DispId(5)]
        void KeyUp([In] [Out] ref short KeyCode, [In] [Out] ref short Shift);
        
        /// <summary>
        /// Button and Shift are 16-bit codes, and X and Y are single-precision coordinates; the
        /// interface does not state their units.
        /// </summary>
        [PreserveSig]
        [DispId(6)]
        void MouseDown([In] [Out] ref short Button, [In] [Out] ref short Shift, [In] [Out] ref float X, [In] [Out] ref float Y);
        
        [PreserveSig]
        [DispId(7)]
        void MouseMove([In] [Out] ref short Button, [In] [Out] ref short Shift, [In] [Out] ref float X, [In] [Out] ref float Y);
        
        [PreserveSig]
        [DispId(8)]
        void MouseUp([In] [Out] ref short Button, [In] [Out] ref short Shift, [In] [Out] ref float X, [In] [Out] ref float Y);
        
        [PreserveSig]
        [DispId(9)]
        void OLECompleteDrag([In] [Out] ref int Effect);
        
        /// <summary>
        /// The DataObject comes from the VBRUN interop types and is passed as an interface pointer
        /// by reference. The receiver may also overwrite the drop Effect passed alongside it.
        /// </summary>
        [PreserveSig]
        [DispId(10)]
        void OLEDragDrop([In] [Out] [MarshalAs(UnmanagedType.Interface)] ref VBRUN.DataObject Data, [In] [Out] ref int Effect, [In] [Out] ref short Button, [In] [Out] ref short Shift, [In] [Out] ref float X, [In] [Out] ref float Y);
        
        [PreserveSig]
        [DispId(11)]
        void OLEDragOver([In] [Out] [MarshalAs(UnmanagedType.Interface)] ref VBRUN.DataObject Data, [In] [Out] ref int Effect, [In] [Out] ref short Button, [In] [Out] ref short Shift, [In] [Out] ref float X, [In] [Out] ref float Y, [In] [Out] ref short state);
        
        [PreserveSig]
        [DispId(12)]
        void OLEGiveFeedback([In] [Out] ref int Effect, [In] [Out] ref bool DefaultCursors);
        
        [PreserveSig]
        [DispId(13)]
        void OLESetData([In] [Out] [MarshalAs(UnmanagedType.Interface)] ref VBRUN.DataObject Data, [In] [Out] ref short DataFormat);
        
        [PreserveSig]
        [DispId(14)]
        void OLEStartDrag([In] [Out] [MarshalAs(UnmanagedType.Interface)] ref VBRUN.DataObject Data, [In] [Out] ref int AllowedEffects);
        
        /// <summary>
        /// Node is [In] only and passed by value, so unlike the other arguments here a receiver
        /// cannot hand a replacement back.
        /// </summary>
        [PreserveSig]
        [DispId(15)]
        void NodeClick([In] [MarshalAs(UnmanagedType.Interface)] MSComctlLib.Node Node);
        
        /// <summary>
        /// HitResult is a by-reference short that the receiver can set to report its result. X and
        /// Y are also by reference and can be changed too.
        /// </summary>
        [PreserveSig]
        [DispId(16)]
        void HitTest([In] [Out] ref float X, [In] [Out] ref float Y, [In] [Out] ref short HitResult);
        
        [PreserveSig]
        [DispId(17)]
        void Hide();
        
        [PreserveSig]
        [DispId(18)]
        void Change();
    }
    
    /// <summary>
    /// Each delegate repeats the parameter list and marshaling attributes of the same-named
    /// interface member, so a handler can be bound with a matching signature. ComVisible(false)
    /// keeps the delegates out of any exported type library.
    /// </summary>
    [ComVisible(false)]
    public delegate void __SVGParserCtrl_ClickEventHandler();
    
    [ComVisible(false)]
    public delegate void __SVGParserCtrl_DblClickEventHandler();
    
    [ComVisible(false)]
    public delegate void __SVGParserCtrl_KeyDownEventHandler([In] [Out] ref short KeyCode, [In] [Out] ref short Shift);
    
    [ComVisible(false)]
    public delegate void __SVGParserCtrl_KeyPressEventHandler([In] [Out] ref short KeyAscii);
    
    [ComVisible(false)]
    public delegate void __SVGParserCtrl_KeyUpEventHandler([In] [Out] ref short KeyCode, [In] [Out] ref short Shift);
    
    [ComVisible(false)]
    public delegate void __SVGParserCtrl_MouseDownEventHandler([In] [Out] ref short Button, [In] [Out] ref short Shift, [In] [Out] ref float X, [In] [Out] ref float Y);
    
    [ComVisible(false)]
    public delegate void __SVGParserCtrl_MouseMoveEventHandler([In] [Out] ref short Button, [In] [Out] ref short Shift, [In] [Out] ref float X, [In] [Out] ref float Y);
    
    [ComVisible(false)]
    public delegate void __SVGParserCtrl_MouseUpEventHandler([In] [Out] ref short Button, [In] [Out] ref short Shift, [In] [Out] ref float X, [In] [Out] ref float Y);
    
    [ComVisible(false)]
    public delegate void __SVGParserCtrl_OLECompleteDragEventHandler([In] [Out] ref int Effect);
    
    /// <summary>
    /// The delegate keeps the same MarshalAs on Data as the interface method, so the interface
    /// pointer is marshaled the same way in both.
    /// </summary>
    [ComVisible(false)]
    public delegate void __SVGParserCtrl_OLEDragDropEventHandler([In] [Out] [MarshalAs(UnmanagedType.Interface)] ref VBRUN.DataObject Data, [In] [Out] ref int Effect, [In] [Out] ref short Button, [In] [Out] ref short Shift, [In] [Out] ref float X, [In] [Out] ref float Y);
    
    [ComVisible(false)]
    public delegate void __SVGParserCtrl_NodeClickEventHandler([In] [MarshalAs(UnmanagedType.Interface)] MSComctlLib.Node Node);
    
    /// <summary>
    /// HitResult stays by reference here as well, so a handler bound through this delegate can
    /// still return its result.
    /// </summary>
    [ComVisible(false)]
    public delegate void __SVGParserCtrl_HitTestEventHandler([In] [Out] ref float X, [In] [Out] ref float Y, [In] [Out] ref short HitResult);
    
    [ComVisible(false)]
    public delegate void __SVGParserCtrl_HideEventHandler();
    
    [ComVisible(false)]
    public delegate void __SVGParserCtrl_ChangeEventHandler();
}
