/*
 * Declares the managed side of a COM image-list control. It holds option enums, the dual interface
 * ILeadImgList, the creatable class LEADImgListClass whose extern members the runtime forwards to
 * the COM object, the dispatch-only event interface _LEADImgListEvents, and one delegate per
 * event. Calls go from managed code through LEADImgListClass or ILeadImgList into the control,
 * matched by vtable slot or by DispId. Notifications come back through _LEADImgListEvents, and
 * each delegate mirrors one of its methods. Enum members carry implicit values counting from 0, so
 * declaration order is the integer contract with the control.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections;

namespace LEADImgListLib
{
    /// <summary>
    /// Represents the mutually exclusive options for the selection feedback given in response to mouse events.
    /// </summary>
    public enum tagImageListAllowSelectionConstants
    {
        /// <summary>
        /// LEADImageList will not allow the selection of individual items by the user.
        /// </summary>
        ALLOWSELECTION_NONE,
        /// <summary>
        /// LEADImageList will allow the user to select just one item at a time.
        /// </summary>
        ALLOWSELECTION_SINGLE,
        /// <summary>
        /// LEADImageList will allow the user to select one or more items at a time.
        /// </summary>
        ALLOWSELECTION_MULTI,
    };

    /// <summary>
    /// Represents the mutually exclusive options for LEADImageList appearance.
    /// </summary>
    public enum tagImageListAppearanceConstants
    {
        /// <summary>
        /// LEADImageList will be drawn in a "flat" manner. 
        /// </summary>
        APPEARANCE_FLAT,
        /// <summary>
        /// LEADImageList will be drawn in a "three-dimensional" manner. 
        /// </summary>
        APPEARANCE_THREED,
    };

    /// <summary>
    /// Specifies the Scaling Algorithm used to draw the control when the rendered image is shrunk.
    /// </summary>
    public enum tagImageListBitonalScalingConstants
    {
        /// <summary>
        /// Use normal down scaling.
        /// </summary>
        BITONALSCALING_NORMAL,
        /// <summary>
        /// Gives a higher preference to black pixels, especially when shrinking bitonal images.
        /// </summary>
        BITONALSCALING_FAVORBLACK,
        /// <summary>
        /// Converts bitonal data to grayscale data when down-scaling.
        /// </summary>
        BITONALSCALING_SCALETOGRAY,
        /// <summary>
        /// Implicitly numbered 3, one more than BITONALSCALING_SCALETOGRAY (2), so it equals the
        /// count of options declared before it.
        /// </summary>
        BITONALSCALING_MAX,
    };

    /// <summary>
    /// Specifies the style of dither to use when the rendered image needs its colors or bits/pixel to be
    /// reduced to match that of the output device.
    /// </summary>
    public enum tagImageListPaintDitherConstants
    {
        /// <summary>
        /// Ordered dither.
        /// </summary>
        PAINTDITHER_ORDERED,
        /// <summary>
        /// Error diffusion.
        /// </summary>
        PAINTDITHER_DIFFUSION,
        /// <summary>
        /// Implicitly numbered 2, one past PAINTDITHER_DIFFUSION (1), which is the count of dither
        /// styles listed above it.
        /// </summary>
        PAINTDITHER_MAX,
    };

    /// <summary>
    /// Specifies the scaling algorithm used to draw the control when the rendered image is shrunk or stretched.
    /// </summary>
    public enum tagImageListPaintScalingConstants
    {
        /// <summary>
        /// Use normal scaling.
        /// </summary>
        PAINTSCALING_NORMAL,
        /// <summary>
        /// Use Resample scaling.
        /// </summary>
        PAINTSCALING_RESAMPLE,
        /// <summary>
        /// Use bicubic scaling.
        /// </summary>
        PAINTSCALING_BICUBIC,
        /// <summary>
        /// Implicitly numbered 3, one past PAINTSCALING_BICUBIC (2), matching the pattern of the
        /// other MAX members in this file.
        /// </summary>
        PAINTSCALING_MAX,
    };

    /// <summary>
    /// Members take values 0 to 7 in declaration order: SCALEMODE_USER is 0, SCALEMODE_PIXEL is 3
    /// and SCALEMODE_CM is 7. Inserting or reordering a member changes the integer the control
    /// receives for every later unit.
    /// </summary>
    public enum tagImageListScaleModeConstants
    {
        SCALEMODE_USER,
        SCALEMODE_TWIP,
        SCALEMODE_POINT,
        SCALEMODE_PIXEL,
        SCALEMODE_CHAR,
        SCALEMODE_INCH,
        SCALEMODE_MM,
        SCALEMODE_CM,
    };

    /// <summary>
    /// SCROLLSTYLE_VERTICAL is 0 and SCROLLSTYLE_HORIZONTAL is 1; swapping them would swap the
    /// meaning of stored or transmitted values.
    /// </summary>
    public enum tagImageListScrollStyleConstants
    {
        SCROLLSTYLE_VERTICAL,
        SCROLLSTYLE_HORIZONTAL,
    };

    /// <summary>
    /// Specifies the options for determining and indicating ListItem selection.
    /// </summary>
    public enum tagImageListSelectionStyleConstants
    {
        /// <summary>
        /// Indicate selected ListItem objects by coloring.
        /// </summary>
        SELECTIONSTYLE_SELECTCOLOR,
        /// <summary>
        /// Indicate selected ListItem objects by drawing a button-like indicator on top of
        /// the items.
        /// </summary>
        SELECTIONSTYLE_PRESSEDBUTTON,
        /// <summary>
        /// Select an alternate image for the selected item.
        /// </summary>
        SELECTIONSTYLE_USERBITMAP,
    };

    /// <summary>
    /// Thirty members numbered 0 through 29, from L_SUPPORT_DOCUMENT (0) to
    /// L_SUPPORT_BARCODES_1D_SILVER (29). All fit in the short iType parameter of UnlockSupport and
    /// IsSupportLocked after a cast. Adding a member anywhere but the end renumbers every member
    /// after it.
    /// </summary>
    public enum tagImageListSupportLockConstants
    {
        L_SUPPORT_DOCUMENT,
        L_SUPPORT_GIFLZW,
        L_SUPPORT_TIFLZW,
        L_SUPPORT_OCR,
        L_SUPPORT_MEDICAL,
        L_SUPPORT_VECTOR,
        L_SUPPORT_MEDICAL_NET,
        L_SUPPORT_BARCODES_1D,
        L_SUPPORT_BARCODES_2D_READ,
        L_SUPPORT_BARCODES_2D_WRITE,
        L_SUPPORT_BARCODES_PDF_READ,
        L_SUPPORT_BARCODES_PDF_WRITE,
        L_SUPPORT_PDF,
        L_SUPPORT_J2K,
        L_SUPPORT_CMW,
        L_SUPPORT_DICOM,
        L_SUPPORT_EXTGRAY,
        L_SUPPORT_BITONAL,
        L_SUPPORT_PDF_SAVE,
        L_SUPPORT_OCR_PDF_OUTPUT,
        L_SUPPORT_BARCODES_DATAMATRIX_READ,
        L_SUPPORT_BARCODES_DATAMATRIX_WRITE,
        L_SUPPORT_LTPRO,
        L_SUPPORT_OCR_ASIAN,
        L_SUPPORT_ICR,
        L_SUPPORT_OMR,
        L_SUPPORT_LMC,
        L_SUPPORT_BARCODES_QR_READ,
        L_SUPPORT_BARCODES_QR_WRITE,
        L_SUPPORT_BARCODES_1D_SILVER,
    };

    [ComImport, TypeLibType((short) 0x1040), Guid("00140102-B1BA-11CE-ABC6-F5B2E79D9E3F"), DefaultMember("Item")]
    public partial interface ILeadImgList : System.Collections.IEnumerable
    {
        /// <summary>
        /// TypeLibType 0x1040 combines the FDual and FDispatchable flags, so the object can be
        /// reached both by vtable and by IDispatch. Because the interface is dual, the order of
        /// these members fixes their vtable slots, and each DispId must equal the one the control
        /// publishes. DispId 0 is the default member, which matches DefaultMember("Item") and makes
        /// Item the indexer seen by late-bound callers. The Index value goes straight to the
        /// control, and the returned item interface is marshaled as a COM interface pointer.
        /// </summary>
        [DispId(0)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        LEADImageListItem Item([In] int Index);
        /// <summary>
        /// The only void method besides UnlockSupport. Without PreserveSig, a failing HRESULT from
        /// the control surfaces as a managed exception rather than a return value.
        /// </summary>
        [DispId(19)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Clear();
        /// <summary>
        /// For the methods here that return short, the short is the COM method's retval. The
        /// runtime checks the HRESULT separately and throws on failure, so callers do not see error
        /// HRESULTs in this value. pszText travels as a BSTR.
        /// </summary>
        [DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        short Insert(int Bitmap, [MarshalAs(UnmanagedType.BStr)] string pszText, int Data);
        /// <summary>
        /// Takes the same three leading arguments as Insert plus nIndex, and uses the next DispId
        /// (21).
        /// </summary>
        [DispId(21)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        short InsertAt(int Bitmap, [MarshalAs(UnmanagedType.BStr)] string pszText, int Data, int nIndex);
        /// <summary>
        /// The list handle is passed as a 32-bit int, and pszDefaultText is marshaled as a BSTR.
        /// </summary>
        [DispId(22)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        short InsertFromBitmapList(int hBitmapList, [MarshalAs(UnmanagedType.BStr)] string pszDefaultText);
        [DispId(23)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        short Remove(int nIndex);
        [DispId(24)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        short Sort([In] bool bAscending);
        /// <summary>
        /// Coordinates cross as floats and the result as an int, while EnsureVisible and
        /// ScrollItems take and return ints.
        /// </summary>
        [DispId(25)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        int HitTest(float x, float y);
        [DispId(26)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        int EnsureVisible(int nIndex);
        [DispId(27)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        int ScrollItems(int nAmount);
        /// <summary>
        /// nBits is a short while nStart and nItems are ints. The argument order must match the COM
        /// signature exactly, because vtable calls bind by position, not by name.
        /// </summary>
        [DispId(29)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        short LoadFromFile([MarshalAs(UnmanagedType.BStr)] string pszFile, short nBits, int nStart, int nItems);
        /// <summary>
        /// nFormat, nBits and nQFactor are all shorts. bSelected is marshaled with the default bool
        /// mapping for COM interfaces.
        /// </summary>
        [DispId(30)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        short SaveToFile([MarshalAs(UnmanagedType.BStr)] string pszFile, short nFormat, short nBits, short nQFactor, bool bSelected);
        /// <summary>
        /// 0x1f is 31, continuing the decimal sequence 29, 30, so hex and decimal DispIds here form
        /// one numbering.
        /// </summary>
        [DispId(0x1f)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        short SelectAll([In] bool bFlag);
        /// <summary>
        /// DispId -4 is DISPID_NEWENUM, the standard enumerator slot. TypeLibFunc 1 is FRestricted,
        /// which hides the member from late-bound browsers. The custom marshaler wraps the
        /// control's IEnumVARIANT as a managed IEnumerator so foreach works. The new keyword hides
        /// IEnumerable.GetEnumerator, so the marshaled enumerator is the one callers get.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [TypeLibFunc((short)1)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new System.Collections.IEnumerator GetEnumerator();
        /// <summary>
        /// 0x22 is 34. iType is a short, so tagImageListSupportLockConstants values must be cast
        /// before being passed, and pszKey is sent as a BSTR.
        /// </summary>
        [DispId(0x22)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void UnlockSupport(short iType, [MarshalAs(UnmanagedType.BStr)] string pszKey);
        [DispId(0x23)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        bool IsSupportLocked([In] short iType);

        /// <summary>
        /// ComAliasName only records that crTransparent is an OLE_COLOR. At the call boundary it is
        /// a plain 32-bit unsigned value.
        /// </summary>
        [DispId(0x29)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short SetSelectionBitmap([In, ComAliasName("stdole.OLE_COLOR")] uint crTransparent, [In] int Bitmap);
        /// <summary>
        /// 0x2a and 0x2b (42 and 43) pair this save with LoadDatabase below. Both filenames cross
        /// as BSTRs.
        /// </summary>
        [DispId(0x2a)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short SaveDatabase([In, MarshalAs(UnmanagedType.BStr)] string pszFilename, [In] bool bSelected);
        [DispId(0x2b)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short LoadDatabase([In, MarshalAs(UnmanagedType.BStr)] string pszFilename);
        /// <summary>
        /// 0x2f is 47. Like Item it takes an int index and returns an item interface, but it is a
        /// separate member with its own DispId.
        /// </summary>
        [DispId(0x2f)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        LEADImageListItem SelectedItems([In] int Index);
    }

    [ComImport, TypeLibType((short)2), Guid("00140100-B1BA-11CE-ABC6-F5B2E79D9E3F"), DefaultMember("Item"), ClassInterface((short)0), ComSourceInterfaces("LEADImgListLib._LEADImgListEvents\0\0")]
    public partial class LEADImgListClass : ILeadImgList, LEADImgList, _LEADImgListEvents_Event, IEnumerable
    {
        /// <summary>
        /// TypeLibType 2 is FCanCreate and ClassInterface 0 is ClassInterfaceType.None, so no
        /// automatic class interface is generated and callers reach the object through the
        /// interfaces listed. ComSourceInterfaces names the event interface in a null-separated,
        /// double-null-terminated list. Every member is extern and virtual with
        /// MethodImplOptions.InternalCall, so the runtime supplies the body and forwards the call
        /// to the underlying COM object. The signatures and DispIds must stay identical to
        /// ILeadImgList, because these members implement that interface implicitly.
        /// </summary>
        [DispId(0)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern LEADImageListItem Item([In] int Index);
        [DispId(19)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void Clear();
        [DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern short Insert(int Bitmap, [MarshalAs(UnmanagedType.BStr)] string pszText, int Data);
        [DispId(21)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern short InsertAt(int Bitmap, [MarshalAs(UnmanagedType.BStr)] string pszText, int Data, int nIndex);
        [DispId(22)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern short InsertFromBitmapList(int hBitmapList, [MarshalAs(UnmanagedType.BStr)] string pszDefaultText);
        [DispId(23)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern short Remove(int nIndex);
        [DispId(24)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern short Sort([In] bool bAscending);
        [DispId(25)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern int HitTest(float x, float y);
        [DispId(26)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern int EnsureVisible(int nIndex);
        [DispId(27)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern int ScrollItems(int nAmount);
        [DispId(29)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern short LoadFromFile([MarshalAs(UnmanagedType.BStr)] string pszFile, short nBits, int nStart, int nItems);
        [DispId(30)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern short SaveToFile([MarshalAs(UnmanagedType.BStr)] string pszFile, short nFormat, short nBits, short nQFactor, bool bSelected);
        [DispId(0x1f)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern short SelectAll([In] bool bFlag);
        /// <summary>
        /// Attribute order differs from the interface declaration, but attribute order has no
        /// effect. What matters is that DispId -4, FRestricted and the enumerator marshaler stay
        /// the same here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(-4)]
        [TypeLibFunc((short)1)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();
        [DispId(0x22)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void UnlockSupport(short iType, [MarshalAs(UnmanagedType.BStr)] string pszKey);
        /// <summary>
        /// Same DispId 0x23 as IsSupportLocked in ILeadImgList. The bool result is marshaled with
        /// the default COM mapping.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(0x23)]
        public virtual extern bool IsSupportLocked([In] short iType);
        [DispId(0x29)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern short SetSelectionBitmap([In, ComAliasName("stdole.OLE_COLOR")] uint crTransparent, [In] int Bitmap);
        [DispId(0x2a)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern short SaveDatabase([In, MarshalAs(UnmanagedType.BStr)] string pszFilename, [In] bool bSelected);
        [DispId(0x2b)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern short LoadDatabase([In, MarshalAs(UnmanagedType.BStr)] string pszFilename);
        [DispId(0x2f)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern LEADImageListItem SelectedItems([In] int Index);
    }

    /// <summary>
    /// InterfaceType 2 is InterfaceIsIDispatch, so the control raises these events through
    /// IDispatch.Invoke by DispId. Method order is irrelevant, but each DispId, from 1 to 0x13
    /// (19), must match the event the control fires. TypeLibType 0x1000 marks it dispatchable.
    /// </summary>
    [ComImport, TypeLibType((short)0x1000), InterfaceType((short)2), Guid("00140103-B1BA-11CE-ABC6-F5B2E79D9E3F")]
    public interface _LEADImgListEvents
    {
        [DispId(1), PreserveSig]
        void ItemSelected([In] int nIndex);
        [DispId(2), PreserveSig]
        void Resize();
        [DispId(3), PreserveSig]
        void Click();
        [DispId(4), PreserveSig]
        void DblClick();
        /// <summary>
        /// KeyDown and KeyUp share the parameter pair KeyCode and Shift, while KeyPress takes only
        /// KeyAscii, and all arrive as shorts.
        /// </summary>
        [DispId(5), PreserveSig]
        void KeyDown(short KeyCode, short Shift);
        [DispId(6), PreserveSig]
        void KeyPress(short KeyAscii);
        [DispId(7), PreserveSig]
        void KeyUp(short KeyCode, short Shift);
        /// <summary>
        /// The three mouse events share one signature with float coordinates, unlike the OLE drag
        /// events below, which take int x and y.
        /// </summary>
        [DispId(8), PreserveSig]
        void MouseMove(short Button, short Shift, float x, float y);
        [DispId(9), PreserveSig]
        void MouseDown(short Button, short Shift, float x, float y);
        [DispId(10), PreserveSig]
        void MouseUp(short Button, short Shift, float x, float y);
        [DispId(11), PreserveSig]
        void Scroll();
        [DispId(12), PreserveSig]
        void ItemUnSelected([In] int nIndex);
        /// <summary>
        /// Passes the item index, a device context handle as an int, then two rectangles as floats:
        /// the item bounds (left, top, right, bottom) followed by the background bounds in the same
        /// order.
        /// </summary>
        [DispId(13), PreserveSig]
        void OwnerDrawItem([In] int nIndex, [In] int hDC, [In] float ItemLeft, [In] float ItemTop, [In] float ItemRight, [In] float ItemBottom, [In] float ItemBackLeft, [In] float ItemBackTop, [In] float ItemBackRight, [In] float ItemBackBottom);
        /// <summary>
        /// Reports an operation code and a value as a short and an int. The meaning of each code is
        /// not defined in these declarations.
        /// </summary>
        [DispId(14), PreserveSig]
        void DBStatus([In] short nOperation, [In] int lValue);
        /// <summary>
        /// The file name arrives as a BSTR and is marshaled into a managed string.
        /// </summary>
        [DispId(15), PreserveSig]
        void OLEDropFile([In, MarshalAs(UnmanagedType.BStr)] string pszName);
        /// <summary>
        /// DispIds 0x10 to 0x13 are 16 to 19. The three drag notifications share a Button, Shift,
        /// int x, int y signature, and OLEGiveFeedback takes no arguments.
        /// </summary>
        [DispId(0x10), PreserveSig]
        void OLEStartDrag(short Button, short Shift, int x, int y);
        [DispId(0x11), PreserveSig]
        void OLECompleteDrag(short Button, short Shift, int x, int y);
        [DispId(0x12), PreserveSig]
        void OLEDragOver(short Button, short Shift, int x, int y);
        [DispId(0x13), PreserveSig]
        void OLEGiveFeedback();
    }

    /// <summary>
    /// Each delegate copies the parameter list of the event method of the same name, so a handler
    /// receives exactly the values the control passes. ComVisible(false) keeps these delegate types
    /// out of what COM sees.
    /// </summary>
    [ComVisible(false)]
    public delegate void _LEADImgListEvents_ClickEventHandler();
    [ComVisible(false)]
    public delegate void _LEADImgListEvents_DBStatusEventHandler([In] short nOperation, [In] int lValue);
    [ComVisible(false)]
    public delegate void _LEADImgListEvents_DblClickEventHandler();
    [ComVisible(false)]
    public delegate void _LEADImgListEvents_ItemSelectedEventHandler([In] int nIndex);
    [ComVisible(false)]
    public delegate void _LEADImgListEvents_ItemUnSelectedEventHandler([In] int nIndex);
    [ComVisible(false)]
    public delegate void _LEADImgListEvents_KeyDownEventHandler(short KeyCode, short Shift);
    [ComVisible(false)]
    public delegate void _LEADImgListEvents_KeyPressEventHandler(short KeyAscii);
    [ComVisible(false)]
    public delegate void _LEADImgListEvents_KeyUpEventHandler(short KeyCode, short Shift);
    [ComVisible(false)]
    public delegate void _LEADImgListEvents_MouseDownEventHandler(short Button, short Shift, float x, float y);
    [ComVisible(false)]
    public delegate void _LEADImgListEvents_MouseMoveEventHandler(short Button, short Shift, float x, float y);
    [ComVisible(false)]
    public delegate void _LEADImgListEvents_MouseUpEventHandler(short Button, short Shift, float x, float y);
    [ComVisible(false)]
    public delegate void _LEADImgListEvents_OLECompleteDragEventHandler(short Button, short Shift, int x, int y);
    [ComVisible(false)]
    public delegate void _LEADImgListEvents_OLEDragOverEventHandler(short Button, short Shift, int x, int y);
    [ComVisible(false)]
    public delegate void _LEADImgListEvents_OLEDropFileEventHandler([In, MarshalAs(UnmanagedType.BStr)] string pszName);
    [ComVisible(false)]
    public delegate void _LEADImgListEvents_OLEGiveFeedbackEventHandler();
    [ComVisible(false)]
    public delegate void _LEADImgListEvents_OLEStartDragEventHandler(short Button, short Shift, int x, int y);
    /// <summary>
    /// Must keep the same ten parameters in the same order as OwnerDrawItem. Changing one without
    /// the other breaks the match between event and handler.
    /// </summary>
    [ComVisible(false)]
    public delegate void _LEADImgListEvents_OwnerDrawItemEventHandler([In] int nIndex, [In] int hDC, [In] float ItemLeft, [In] float ItemTop, [In] float ItemRight, [In] float ItemBottom, [In] float ItemBackLeft, [In] float ItemBackTop, [In] float ItemBackRight, [In] float ItemBackBottom);
    [ComVisible(false)]
    public delegate void _LEADImgListEvents_ResizeEventHandler();
    [ComVisible(false)]
    public delegate void _LEADImgListEvents_ScrollEventHandler();
}
