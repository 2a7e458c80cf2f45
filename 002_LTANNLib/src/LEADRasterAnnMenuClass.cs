/*
 * Wraps a creatable COM menu class, identified by its GUID; creating it with new makes the runtime
 * create the COM instance. Its extern members are forwarded to the native object. Class interface
 * generation is turned off, so callers reach the members through the two implemented interfaces.
 * Indexed item properties appear as get_/set_ method pairs.
 */
namespace LTANNLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, TypeLibType((short) 2), ClassInterface((short) 0), Guid("0014072A-B1BA-11CE-ABC6-F5B2E79D9E3F")]
    public class LEADRasterAnnMenuClass : ILEADRasterAnnMenu, LEADRasterAnnMenu
    {
        public virtual extern short Count { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        /// <summary>
        /// A getter and setter that share dispatch ID 3 form one indexed COM property. SpecialName
        /// marks them as accessors, because C# cannot declare named indexed properties.
        /// </summary>
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        public virtual extern int get_ItemID([In] short iIndex);
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        public virtual extern void set_ItemID([In] short iIndex, [In] int pVal);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4), SpecialName]
        public virtual extern AnnMenuItemTypeConstants get_ItemType([In] short iIndex);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5), SpecialName]
        public virtual extern bool get_ItemChecked([In] short iIndex);
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        public virtual extern void set_ItemChecked([In] short iIndex, [In] bool pVal);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6), SpecialName]
        public virtual extern bool get_ItemEnabled([In] short iIndex);
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        public virtual extern void set_ItemEnabled([In] short iIndex, [In] bool pVal);
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern short DeleteItem([In] short iIndex);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        public virtual extern short AddItem([MarshalAs(UnmanagedType.BStr), In] string pszString, [In] short iType, [In] int nID, [In] short iIndexBefore);
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern short GetSubMenu([In] short iIndex, [MarshalAs(UnmanagedType.Interface)] out LEADRasterAnnMenu ppAnnMenu);
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern short SetAnnMenu([In] int hMenu);
    }
}
