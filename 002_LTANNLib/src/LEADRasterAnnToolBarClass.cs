/*
 * Wraps a creatable COM toolbar class whose extern members the runtime forwards to the native
 * object by dispatch ID. Per-button settings (tool, tool count, bitmaps, tooltip) take a button
 * index. Per-menu-entry settings take both a button index and a tool index. Each get_/set_ pair
 * that shares a dispatch ID is one indexed COM property, and Create is the only plain method.
 */
namespace LTANNLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType((short) 2), Guid("00140728-B1BA-11CE-ABC6-F5B2E79D9E3F"), ClassInterface((short) 0)]
    public class LEADRasterAnnToolBarClass : ILEADRasterAnnToolBar, LEADRasterAnnToolBar
    {
        /// <summary>
        /// Every member is extern and marked InternalCall, so the runtime, not managed code,
        /// supplies the call into the COM object.
        /// </summary>
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        public virtual extern AnnToolConstants get_ButtonTool([In] short iIndex);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(8), SpecialName]
        public virtual extern void set_ButtonTool([In] short iIndex, [In] AnnToolConstants pVal);
        /// <summary>
        /// The tool count is read and written per button, which iIndex selects.
        /// </summary>
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        public virtual extern short get_ButtonToolCount([In] short iIndex);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(9), SpecialName]
        public virtual extern void set_ButtonToolCount([In] short iIndex, [In] short pVal);
        /// <summary>
        /// Menu entries are addressed by two indices: first the button, then the tool within that
        /// button.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(10), SpecialName]
        public virtual extern short get_ButtonMenuTool([In] short iButtonIndex, [In] short iToolIndex);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(10), SpecialName]
        public virtual extern void set_ButtonMenuTool([In] short iButtonIndex, [In] short iToolIndex, [In] short pVal);
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        public virtual extern short get_ButtonMenuTextID([In] short iButtonIndex, [In] short iToolIndex);
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        public virtual extern void set_ButtonMenuTextID([In] short iButtonIndex, [In] short iToolIndex, [In] short pVal);
        /// <summary>
        /// The marshaler converts the returned BSTR into a managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(12), SpecialName][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ButtonMenuText([In] short iButtonIndex, [In] short iToolIndex);
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        public virtual extern void set_ButtonMenuText([In] short iButtonIndex, [In] short iToolIndex, [MarshalAs(UnmanagedType.BStr), In] string pVal);
        /// <summary>
        /// Bitmaps for the down and up states are passed as int values under the separate dispatch
        /// IDs 13 and 14.
        /// </summary>
        [DispId(13), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        public virtual extern int get_ButtonBitmapDown([In] short iButtonIndex);
        [DispId(13), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        public virtual extern void set_ButtonBitmapDown([In] short iButtonIndex, [In] int pVal);
        [DispId(14), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        public virtual extern int get_ButtonBitmapUp([In] short iButtonIndex);
        [DispId(14), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        public virtual extern void set_ButtonBitmapUp([In] short iButtonIndex, [In] int pVal);
        /// <summary>
        /// Tooltip text can be given either as an ID through dispatch ID 15 or as a string through
        /// 0x10.
        /// </summary>
        [DispId(15), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        public virtual extern short get_ButtonToolTipTextID([In] short iButtonIndex);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(15), SpecialName]
        public virtual extern void set_ButtonToolTipTextID([In] short iButtonIndex, [In] short pVal);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x10), SpecialName][return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ButtonToolTipText([In] short iButtonIndex);
        [DispId(0x10), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        public virtual extern void set_ButtonToolTipText([In] short iButtonIndex, [MarshalAs(UnmanagedType.BStr), In] string pVal);
        /// <summary>
        /// Create is dispatched by ID 0x17 and takes float X and Y coordinates plus a short
        /// alignment value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x17)]
        public virtual extern short Create([In] float X, [In] float Y, [In] short iAlign);
    }
}
