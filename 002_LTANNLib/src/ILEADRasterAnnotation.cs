/*
 * Declares the managed view of an existing COM dual interface so .NET code can call a native
 * component through a runtime-callable wrapper; no member has a managed body, and the CLR forwards
 * every call to the COM object. Early-bound calls reach it through the vtable by declaration
 * position, and late-bound calls go through IDispatch by DispId. Most members take a 32-bit
 * integer handle first, naming the object or container the call applies to, and many setters end
 * with a bSelected flag. Strings cross as BSTRs, colors as OLE_COLOR-aliased uint values, and
 * array or point data travels in caller-supplied LEADRasterVariant objects. Several operations
 * come in three forms that differ in where the data lives: a file name, a memory handle with a
 * size, or a LEADRasterVariant.
 */
namespace LTANNLib {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;


    /// <summary>
    /// ComImport with this Guid tells the runtime that a COM object with that IID implements the
    /// interface, so no managed implementation is ever looked up. With no InterfaceType attribute
    /// the CLR treats it as dual, matching the FDual and FDispatchable flags: the vtable holds the
    /// IUnknown and IDispatch slots first, then these members in declaration order. Inserting,
    /// removing or reordering a declaration shifts every later slot and sends early-bound calls to
    /// the wrong native method, even though late-bound calls by DispId would still work.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("00140725-B1BA-11CE-ABC6-F5B2E79D9E3F")]
    public interface ILEADRasterAnnotation {

        /// <summary>
        /// The get_ and set_ methods sharing DispId 6 are the two accessors of one COM property
        /// that takes hObject as an index. SpecialName marks them as accessors, but no C# property
        /// is declared, so callers invoke get_AnnRectTop and set_AnnRectTop as ordinary methods.
        /// InternalCall with MethodCodeType.Runtime means the method has no IL body and the runtime
        /// supplies the call stub; every member here carries that attribute.
        /// </summary>
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        float get_AnnRectTop([In] int hObject);

        /// <summary>
        /// The new value travels last, as pVal, after the index argument. The setter returns
        /// nothing to managed code, so success shows only as the absence of an exception.
        /// </summary>
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        void set_AnnRectTop([In] int hObject, [In] float pVal);

        /// <summary>
        /// Width and height follow the same accessor pattern under DispIds 7 and 8, with each
        /// getter and setter pair sharing one DispId.
        /// </summary>
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        float get_AnnRectWidth([In] int hObject);

        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        void set_AnnRectWidth([In] int hObject, [In] float pVal);

        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        float get_AnnRectHeight([In] int hObject);

        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        void set_AnnRectHeight([In] int hObject, [In] float pVal);

        /// <summary>
        /// No member carries PreserveSig, so the runtime checks the HRESULT of each native call and
        /// throws on failure. The declared short is the native method's out-value rather than the
        /// HRESULT, and it reaches the caller only when the call succeeded.
        /// </summary>
        [DispId(17)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetTag([In] int hObject, [In] int nTag);

        [DispId(18)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGetTag([In] int hObject);

        [DispId(19)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGetType([In] int hObject);

        /// <summary>
        /// The marshaler allocates a BSTR for pszFile for the duration of the call and frees it
        /// afterwards; a null string passes a null BSTR. The enum arguments cross as their
        /// underlying integers, and iModify uses a type from LTRASTERIOLib, so this interface needs
        /// that interop assembly as well. bool parameters on a COM interface marshal as
        /// VARIANT_BOOL by default, with true becoming -1 and false 0.
        /// </summary>
        [DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSave([In] [MarshalAs(UnmanagedType.BStr)] string pszFile, [In] AnnFMTConstants iFormat, 
                      [In] bool bSelected, [In] LTRASTERIOLib.SaveModifyConstants iModify, [In] int lSavePage);

        /// <summary>
        /// AnnLoad reads by file name and page, while AnnLoadMemory and AnnLoadArray take a page
        /// argument alongside a memory handle or a LEADRasterVariant.
        /// </summary>
        [DispId(21)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnLoad([In] [MarshalAs(UnmanagedType.BStr)] string pszFile, [In] int nPage);

        /// <summary>
        /// AnnCopy takes no object handle, only a format and two flags, so anything else it needs
        /// comes from state the COM object already holds; AnnPaste below takes no arguments at all.
        /// </summary>
        [DispId(22)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnCopy([In] AnnFMTConstants iFormat, [In] bool bSelected, [In] bool bEmpty);

        [DispId(23)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnPaste();

        [DispId(24)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnRealize([In] bool bRedactOnly);

        /// <summary>
        /// fHorz must always be supplied, even when bUseHorz is false, because the parameter is not
        /// optional; nothing on the managed side relates the flag to the value. AnnReverse pairs
        /// bUseVert with fVert the same way.
        /// </summary>
        [DispId(25)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnFlip([In] bool bUseHorz, [In] float fHorz, [In] bool bSelected);

        [DispId(26)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnReverse([In] bool bUseVert, [In] float fVert, [In] bool bSelected);

        /// <summary>
        /// All five arguments are positional and three are floats. Swapping fCenterX and fCenterY,
        /// or either of them with fAngle, compiles without error and silently changes the call.
        /// </summary>
        [DispId(27)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnRotate([In] bool bUseCenter, [In] float fCenterX, [In] float fCenterY, [In] float fAngle, [In] bool bSelected);

        /// <summary>
        /// iItem is a 16-bit short, so values taken from an enum need an explicit cast, and nothing
        /// above 32767 can be passed.
        /// </summary>
        [DispId(28)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetAutoText([In] short iItem, [In] [MarshalAs(UnmanagedType.BStr)] string pszText);

        [DispId(29)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGetAutoText([In] short iItem);

        /// <summary>
        /// hMem and nSize cross as plain 32-bit integers. The marshaler neither allocates, locks
        /// nor frees the memory the handle names, so its lifetime is entirely the concern of the
        /// caller and the native side.
        /// </summary>
        [DispId(30)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnLoadMemory([In] int hMem, [In] int nSize, [In] int lPage);

        /// <summary>
        /// phMem and pnSize are passed by reference, so a pointer to each caller variable crosses
        /// the boundary; C# requires both variables to be definitely assigned before the call.
        /// </summary>
        [DispId(31)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSaveMemory([In] ref int phMem, [In] AnnFMTConstants iFormat, [In] bool bSelected, [In] ref int pnSize, [In] LTRASTERIOLib.SaveModifyConstants iModify, [In] int lSavePage);

        [DispId(32)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGetPointCount([In] int hObject);

        /// <summary>
        /// pVarPoint is passed by value, so the native side cannot replace the caller's object and
        /// can only act on the instance it is given; [Out] does not change that. The caller
        /// therefore creates the LEADRasterVariant first and reads from it after the call.
        /// AnnGetPointY and AnnGetSelectList take their variant the same way.
        /// </summary>
        [DispId(33)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGetPointX([In] int hObject, [Out] [MarshalAs(UnmanagedType.Interface)] LTRASTERVARIANTLib.LEADRasterVariant pVarPoint);

        [DispId(34)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGetPointY([In] int hObject, [Out] [MarshalAs(UnmanagedType.Interface)] LTRASTERVARIANTLib.LEADRasterVariant pVarPoint);

        /// <summary>
        /// AnnGetSelectCount and AnnGetSelectList take no handle, so they report on state held by
        /// the COM object itself rather than on a named object.
        /// </summary>
        [DispId(35)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGetSelectCount();

        [DispId(36)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGetSelectList([Out] [MarshalAs(UnmanagedType.Interface)] LTRASTERVARIANTLib.LEADRasterVariant pVarList);

        [DispId(37)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnMove([In] float dxOffset, [In] float dyOffset, [In] bool bSelected);

        /// <summary>
        /// AnnLock and AnnUnlock hand the key string to the native side as a BSTR; this interface
        /// neither stores nor compares it.
        /// </summary>
        [DispId(38)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnLock([In] int hObject, [In] [MarshalAs(UnmanagedType.BStr)] string pszKey, [In] bool bSelected);

        [DispId(39)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnUnlock([In] int hObject, [In] [MarshalAs(UnmanagedType.BStr)] string pszKey);

        [DispId(40)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGetLocked([In] int hObject);

        [DispId(41)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnUnrealize([In] int hObject, [In] bool bSelected);

        /// <summary>
        /// pRasterIO is typed object, so the compiler checks nothing. Whatever is passed must be
        /// exposable through IDispatch, and an unsuitable argument is found only when the call
        /// runs. AnnSetBitmap, AnnGetBitmap and the two secondary-bitmap methods take pRaster the
        /// same way.
        /// </summary>
        [DispId(42)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSaveTag([In] [MarshalAs(UnmanagedType.IDispatch)] object pRasterIO, 
                         [In] bool bWangMode, [In] bool bSelected);

        [DispId(43)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetHyperlinkString([In] int hObject, [In] AnnLinkConstants iType, [In] [MarshalAs(UnmanagedType.BStr)] string pszHyperlink);

        [DispId(44)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGetHyperlinkString([In] int hObject);

        /// <summary>
        /// The five lParam values are passed positionally as 32-bit ints after the
        /// AnnHyperlinkTypeConstants value. AnnGetHyperlinkParam reads one of them back by a short
        /// iParamIndex, and AnnGetHyperlinkType reads the type.
        /// </summary>
        [DispId(45)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetHyperlinkMsg([In] int hObject, [In] AnnHyperlinkTypeConstants iType, [In] int lParam1, [In] int lParam2, [In] int lParam3, [In] int lParam4, [In] int lParam5);

        [DispId(46)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGetHyperlinkType([In] int hObject);

        [DispId(47)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGetHyperlinkParam([In] int hObject, [In] short iParamIndex);

        /// <summary>
        /// hObject, a short iFlags and a BSTR pszUserList form a recurring triple. AnnGroup and
        /// AnnUngroup take the same triple, and AnnSetVisible takes it with a bVisible flag before
        /// the last two. AnnSetAutoMenuItemEnable ends with the same iFlags and pszUserList pair.
        /// </summary>
        [DispId(48)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnEnumerate([In] int hObject, [In] short iFlags, [In] [MarshalAs(UnmanagedType.BStr)] string pszUserList);

        [DispId(49)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnDestroy([In] int hObject, [In] short iFlags);

        /// <summary>
        /// AnnCreate takes the type as a short and returns a short, whereas AnnCreateItem further
        /// down takes a container handle and returns an int.
        /// </summary>
        [DispId(50)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnCreate([In] short iType, [In] bool bAutoInsert, [In] bool bVisible);

        [DispId(51)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnInsert([In] int hContainer, [In] int hObject, [In] bool bStripContainer);

        /// <summary>
        /// X and Y are floats here. AnnDefine2 takes doubles and a plain int state instead of
        /// AnnDefineConstants, so an enum value must be cast before it is passed there.
        /// </summary>
        [DispId(52)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnDefine([In] int hObject, [In] float X, [In] float Y, [In] AnnDefineConstants iState);

        [DispId(53)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetAutoDefaults([In] int hObject, [In] short iFlags);

        /// <summary>
        /// pOldUser and pNewUser are both BSTRs in adjacent positions, so swapping them compiles
        /// unnoticed.
        /// </summary>
        [DispId(54)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetUser([In] int hObject, 
                         [In] [MarshalAs(UnmanagedType.BStr)] string pOldUser, [In] [MarshalAs(UnmanagedType.BStr)] string pNewUser, [In] bool bSelected);

        [DispId(55)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetVisible([In] int hObject, 
                            [In] bool bVisible, [In] short iFlags, [In] [MarshalAs(UnmanagedType.BStr)] string pszUserList);

        [DispId(56)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGetVisible([In] int hObject);

        [DispId(57)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetSelected([In] int hObject, [In] bool bValue, [In] bool bSelected);

        [DispId(58)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGroup([In] int hObject, [In] short iFlags, [In] [MarshalAs(UnmanagedType.BStr)] string pszUserList);

        [DispId(59)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnUngroup([In] int hObject, [In] short iFlags, [In] [MarshalAs(UnmanagedType.BStr)] string pszUserList);

        /// <summary>
        /// lTag is an int, the same width as the nTag that AnnSetTag accepts.
        /// </summary>
        [DispId(60)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGetObjectFromTag([In] int hObject, [In] int lTag, [In] bool bSelected);

        /// <summary>
        /// The three enum arguments come in the order AnnObjectType, AnnAutoTextConstants,
        /// AnnMenuConstants; AnnGetAutoMenuItemEnable reads the setting back using only the first
        /// two.
        /// </summary>
        [DispId(61)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetAutoMenuItemEnable([In] int hObject, [In] AnnObjectType iType, [In] AnnAutoTextConstants iItem, [In] AnnMenuConstants iEnable, [In] short iFlags, 
                                       [In] [MarshalAs(UnmanagedType.BStr)] string pszUserList);

        [DispId(62)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGetAutoMenuItemEnable([In] int hObject, [In] AnnObjectType iType, [In] AnnAutoTextConstants iItem);

        [DispId(63)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnLoadArray([In] [MarshalAs(UnmanagedType.Interface)] LTRASTERVARIANTLib.LEADRasterVariant pvMem, 
                           [In] int lSize, [In] int lPage);

        /// <summary>
        /// pVarArray is marked In and Out but is passed by value, so the caller supplies the
        /// LEADRasterVariant and any output lands in that same object.
        /// </summary>
        [DispId(64)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSaveArray([In] AnnFMTConstants iFormat, [In] bool bSelected, [In] [Out] [MarshalAs(UnmanagedType.Interface)] LTRASTERVARIANTLib.LEADRasterVariant pVarArray,
                           [In] LTRASTERIOLib.SaveModifyConstants iModify, [In] int lSavePage);

        [DispId(65)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short SetMousePos([In] float X, [In] float Y, [In] bool bUpdatePos);

        [DispId(69)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnDataPath([In] [MarshalAs(UnmanagedType.BStr)] string pszURL);

        [DispId(85)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetGrouping([In] int hObject, [In] bool bAutoGroup, [In] short iFlags);

        /// <summary>
        /// The marshaler converts the bool result from the native VARIANT_BOOL; the other
        /// bool-returning getters work the same way.
        /// </summary>
        [DispId(86)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool AnnGetGrouping([In] int hObject);

        [DispId(87)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnAddUndoNode();

        [DispId(88)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnUndo();

        /// <summary>
        /// These parameters carry no [In] attribute, but by-value parameters are in-only by
        /// default, so they marshal the same way as the members above that spell it out.
        /// </summary>
        [DispId(91)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnHitTest(int hContainer, float X, float Y);

        [DispId(92)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnRemove(int hObject);

        [DispId(93)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSelectPoint(int hContainer, float X, float Y);

        [DispId(94)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSelectRect(int hContainer, float left, float top, float right, float bottom);

        [DispId(95)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSendToBack(int hObject);

        /// <summary>
        /// ComAliasName only records the type-library alias; crBack is marshaled as a 32-bit uint.
        /// In OLE_COLOR the low byte is red, then green, then blue, so red 255, green 128, blue 0
        /// is 0x000080FF, which is 33023; a high byte of 0x80 instead selects a system color.
        /// System.Drawing.ColorTranslator.ToOle produces this layout as an int, which needs a cast
        /// to uint.
        /// </summary>
        [DispId(96)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetBackColor(int hObject, [ComAliasName("LTANNLib.OLE_COLOR")] uint crBack, bool bSelected);

        [DispId(97)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGetFillMode(int hObject);

        [DispId(98)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGetFillPattern(int hObject);

        [DispId(99)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool AnnGetFontBold(int hObject);

        [DispId(100)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool AnnGetFontItalic(int hObject);

        /// <summary>
        /// The marshaler copies the returned BSTR into a managed string and then frees it. A null
        /// BSTR comes back as null, so callers check for null before using the name.
        /// </summary>
        [DispId(101)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return : MarshalAs(UnmanagedType.BStr)]
        string AnnGetFontName(int hObject);

        [DispId(102)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        float AnnGetFontSize(int hObject);

        [DispId(103)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool AnnGetFontStrikeThrough(int hObject);

        [DispId(104)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool AnnGetFontUnderline(int hObject);

        [DispId(105)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return : ComAliasName("LTANNLib.OLE_COLOR")]
        uint AnnGetForeColor(int hObject);

        [DispId(106)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        float AnnGetGaugeLength(int hObject);

        [DispId(107)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGetLineStyle(int hObject);

        [DispId(108)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        float AnnGetLineWidth(int hObject);

        /// <summary>
        /// The metafile handle comes back as a bare 32-bit int, with no wrapper or ownership
        /// attached on the managed side. AnnGetRgnHandle, AnnGetWnd and AnnGetSecondaryMetafile
        /// return handles the same way.
        /// </summary>
        [DispId(109)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int AnnGetMetafile(int hObject);

        [DispId(111)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGetNodes(int hObject);

        [DispId(112)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        float AnnGetOffsetX(int hObject);

        [DispId(113)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        float AnnGetOffsetY(int hObject);

        [DispId(114)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGetPolyFillMode(int hObject);

        /// <summary>
        /// AnnGetPredefinedMetafile and AnnSetPredefinedMetafile take no object handle, only nType,
        /// so the value they read and write belongs to the COM object as a whole rather than to one
        /// hObject.
        /// </summary>
        [DispId(115)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int AnnGetPredefinedMetafile(short nType);

        [DispId(116)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string AnnGetProtractorOptions(int hObject);

        [DispId(117)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int AnnGetRgnHandle(int hObject);

        [DispId(118)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGetROP2(int hObject);

        [DispId(119)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        float AnnGetScalarX(int hContainer);

        [DispId(120)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        float AnnGetScalarY(int hContainer);

        [DispId(121)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGetSecondaryBitmap(int hObject, [In][MarshalAs(UnmanagedType.IDispatch)] object pRaster);

        [DispId(122)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool AnnGetSelected(int hObject);

        [DispId(123)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGetShowFlags(int hObject);

        [DispId(124)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string AnnGetText(int hObject);

        [DispId(125)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int AnnGetTopContainer(int hObject);

        [DispId(126)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool AnnGetTransparent(int hObject);

        [DispId(127)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: ComAliasName("LTANNLib.OLE_COLOR")]
        uint AnnGetTransparentColor(int hObject);

        [DispId(128)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string AnnGetUnit(int hObject);

        [DispId(129)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int AnnGetWnd(int hObject);

        [DispId(130)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetWnd(int hObject, int hWnd);

        [DispId(131)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetFillMode(int hObject, short nFillMode, bool bSelected);

        [DispId(132)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetFillPattern(int hObject, short nFillPattern, bool bSelected);

        [DispId(133)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetFontBold(int hObject, bool bFontBold, bool bSelected);

        [DispId(134)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetFontItalic(int hObject, bool bFontItalic, bool bSelected);

        [DispId(135)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetFontName(int hObject, [MarshalAs(UnmanagedType.BStr)] string pszFontName, bool bSelected);

        [DispId(136)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetFontSize(int hObject, float fFontSize, bool bSelected);

        [DispId(137)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetFontStrikeThrough(int hObject, bool bFontStrikeThrough, bool bSelected);

        [DispId(138)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetFontUnderline(int hObject, bool bFontUnderline, bool bSelected);

        [DispId(139)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetForeColor(int hObject, [ComAliasName("LTANNLib.OLE_COLOR")] uint ForeColor, bool bSelected);

        [DispId(140)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetGaugeLength(int hObject, float fGaugeLength, bool bSelected);

        [DispId(141)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetLineStyle(int hObject, short nLineStyle, bool bSelected);

        [DispId(142)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetLineWidth(int hObject, float fLineWidth, bool bSelected);

        [DispId(143)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetMetafile(int hObject, int hMetafile, short nType, bool bSelected);

        [DispId(145)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetNodes(int hObject, bool bShowNodes, short nGapNodes, bool bSelected);

        /// <summary>
        /// pvXArray, pvYArray and lPointCount are separate arguments, and nothing here checks that
        /// the count matches the arrays; all three reach the native side exactly as given.
        /// </summary>
        [DispId(146)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetPoints(int hObject, [MarshalAs(UnmanagedType.Interface)]LTRASTERVARIANTLib.LEADRasterVariant pvXArray,
                           [MarshalAs(UnmanagedType.Interface)] LTRASTERVARIANTLib.LEADRasterVariant pvYArray, int lPointCount);

        [DispId(147)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetPolyFillMode(int hObject, short nPolyFillMode, bool bSelected);

        [DispId(148)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetPredefinedMetafile(short nType, int hMetafile);

        /// <summary>
        /// The seven arguments mix an int handle, two bools, two shorts, a float and a BSTR, and
        /// the two shorts nUnit and nPrecision can be swapped without a compiler error. AnnSetUnit
        /// takes the same unit, abbreviation and precision trio.
        /// </summary>
        [DispId(149)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetProtractorOptions(int hObject, bool bAcute, short nUnit, [MarshalAs(UnmanagedType.BStr)] string pszAbbrev, 
                                     short nPrecision, float fArcRadius, bool bSelected);

        [DispId(150)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetROP2(int hObject, short nROP2, bool bSelected);

        [DispId(151)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetBitmap(int hObject, [In][MarshalAs(UnmanagedType.IDispatch)] object pRaster, bool bSelected);

        [DispId(152)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetSecondaryBitmap(int hObject, [In][MarshalAs(UnmanagedType.IDispatch)] object pRaster, bool bSelected);

        [DispId(153)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetShowFlags(int hObject, short nShowFlags, bool bSelected);

        [DispId(154)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetText(int hObject, [MarshalAs(UnmanagedType.BStr)] string pszText, bool bSelected);

        [DispId(155)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetTransparent(int hObject, bool bTransparent, bool bSelected);

        [DispId(156)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetTransparentColor(int hObject, [ComAliasName("LTANNLib.OLE_COLOR")] uint crTransparent, bool bSelected);

        [DispId(157)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetUnit(int hObject, short nUnit, [MarshalAs(UnmanagedType.BStr)] string pszUnitAbbrev, short nPrecision, bool bSelected);

        [DispId(158)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetScalarX(int hObject, float fScalarX, bool bSelected);

        [DispId(159)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetScalarY(int hObject, float fScalarY, bool bSelected);

        [DispId(160)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        float AnnGetBitmapDpiX(int hObject);

        [DispId(161)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        float AnnGetBitmapDpiY(int hObject);

        [DispId(162)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetBitmapDpiX(int hObject, float fBitmapDpiX, bool bSelected);

        [DispId(163)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetBitmapDpiY(int hObject, float fBitmapDpiY, bool bSelected);

        /// <summary>
        /// These getters take a container handle and have no setter. The selection rectangle comes
        /// back as left, top, width and height, while AnnSelectRect takes left, top, right and
        /// bottom. Converting between the two computes right as left plus width: left 10 and width
        /// 25 give right 35.
        /// </summary>
        [DispId(164)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        float get_AnnSelectRectLeft(int hContainer);

        [DispId(165)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        float get_AnnSelectRectTop(int hContainer);

        [DispId(166)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        float get_AnnSelectRectWidth(int hContainer);

        [DispId(167)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        float get_AnnSelectRectHeight(int hContainer);

        [DispId(168)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetOffsetX(int hObject, float OffsetX, bool bSelected);

        [DispId(169)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetOffsetY(int hObject, float OffsetY, bool bSelected);

        /// <summary>
        /// Unlike AnnCreate, AnnCreateItem returns a 32-bit int, the same type as the hObject
        /// parameters elsewhere, so its result can be passed straight into them.
        /// </summary>
        [DispId(170)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int AnnCreateItem(int hContainer, short iType, bool bVisible);

        [DispId(171)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: ComAliasName("LTANNLib.OLE_COLOR")]
        uint AnnGetAutoBackColor(int hObject, short iType);

        [DispId(172)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetAutoBackColor(int hObject, short iType, [ComAliasName("LTANNLib.OLE_COLOR")] uint crBack);

        [DispId(173)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnBringToFront(int hObject);

        /// <summary>
        /// iFormat is a short here, while AnnCopy takes AnnFMTConstants, so a value of that enum
        /// needs a cast when it is passed to AnnCut.
        /// </summary>
        [DispId(174)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnCut(int hObject, short iFormat, bool fSelected, bool fEmpty);

        [DispId(175)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        float AnnGetAngle(int hObject);

        [DispId(176)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int AnnGetArea(int hObject);

        [DispId(177)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: ComAliasName("LTANNLib.OLE_COLOR")]
        uint AnnGetBackColor(int hObject);

        [DispId(178)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGetBitmap(int hObject, [In][MarshalAs(UnmanagedType.IDispatch)] object pRaster);

        /// <summary>
        /// Like the selection getters, the bounding-rectangle getters return left, top, width and
        /// height as floats and have no setters.
        /// </summary>
        [DispId(179)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        float get_AnnBoundingRectLeft(int hObject);

        [DispId(180)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        float get_AnnBoundingRectTop(int hObject);

        [DispId(181)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        float get_AnnBoundingRectWidth(int hObject);

        [DispId(182)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        float get_AnnBoundingRectHeight(int hObject);

        [DispId(183)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int AnnGetContainer(int hObject);

        [DispId(184)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        float AnnGetDistance(int hObject);

        /// <summary>
        /// AnnDeletePage, AnnDeletePageMemory and AnnDeletePageArray pair the page with a file
        /// name, a memory handle or a LEADRasterVariant. AnnFileInfo and its two variants follow
        /// the same split, with the memory form also taking a size.
        /// </summary>
        [DispId(185)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnDeletePage([MarshalAs(UnmanagedType.BStr)] string pszName, int lPage);

        [DispId(186)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnDeletePageMemory(int hMem, int lPage);

        /// <summary>
        /// pvMem is marked both In and Out, but as a by-value interface reference the caller's
        /// variable still points to the same object afterwards; any change is made inside that
        /// object.
        /// </summary>
        [DispId(187)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnDeletePageArray([In][Out][MarshalAs(UnmanagedType.Interface)] LTRASTERVARIANTLib.LEADRasterVariant pvMem, int lPage);

        [DispId(188)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnFileInfo([MarshalAs(UnmanagedType.BStr)] string pszName);

        [DispId(189)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnFileInfoMemory(int hMem, int lSize);

        [DispId(190)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnFileInfoArray([MarshalAs(UnmanagedType.Interface)] LTRASTERVARIANTLib.LEADRasterVariant pvMem);

        /// <summary>
        /// The name rectangle and its bounding rectangle each come as four read-only float getters
        /// that take the object handle.
        /// </summary>
        [DispId(197)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        float get_AnnNameBoundingRectLeft(int hObject);

        [DispId(198)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        float get_AnnNameBoundingRectTop(int hObject);

        [DispId(199)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        float get_AnnNameBoundingRectWidth(int hObject);

        [DispId(200)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        float get_AnnNameBoundingRectHeight(int hObject);

        [DispId(201)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        float get_AnnNameRectLeft(int hObject);

        [DispId(202)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        float get_AnnNameRectTop(int hObject);

        [DispId(203)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        float get_AnnNameRectWidth(int hObject);

        [DispId(204)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        float get_AnnNameRectHeight(int hObject);

        /// <summary>
        /// AnnTicMarkLength is read and written as a double, unlike the float rectangle and offset
        /// values, so storing its result in a float needs an explicit cast.
        /// </summary>
        [DispId(209)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        double get_AnnTicMarkLength([In] int hObject);

        [DispId(209)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        void set_AnnTicMarkLength([In] int hObject, [In] double pVal);

        /// <summary>
        /// AnnTextAlign and AnnTextRotate travel as plain ints and the two properties after them as
        /// bools. Each is a get_/set_ pair sharing its DispId.
        /// </summary>
        [DispId(210)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        int get_AnnTextAlign([In] int hObject);

        [DispId(210)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        void set_AnnTextAlign([In] int hObject, [In] int pVal);

        [DispId(211)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        int get_AnnTextRotate([In] int hObject);

        [DispId(211)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        void set_AnnTextRotate([In] int hObject, [In] int pVal);

        [DispId(212)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        bool get_AnnTextPointerFixed([In] int hObject);

        [DispId(212)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        void set_AnnTextPointerFixed([In] int hObject, [In] bool pVal);

        [DispId(213)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        bool get_AnnTextExpandTokens([In] int hObject);

        [DispId(213)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        void set_AnnTextExpandTokens([In] int hObject, [In] bool pVal);

        [DispId(215)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGetNameOptions([In] int hObject);

        /// <summary>
        /// AnnSetNameOptions takes only the handle, so whatever options it applies are not carried
        /// in its signature and must already be held by the COM object. AnnSetEncryptOptions and
        /// AnnSetPointOptions have the same shape.
        /// </summary>
        [DispId(216)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetNameOptions([In] int hObject);

        [DispId(217)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int AnnGetSecondaryMetafile(int hObject);

        [DispId(219)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGetEncryptOptions([In] int hObject);

        [DispId(220)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetEncryptOptions([In] int hObject);

        [DispId(221)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnEncryptApply([In] int hObject, [In] int uEncryptFlags);

        [DispId(223)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGetPointOptions([In] int hObject);

        [DispId(224)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetPointOptions([In] int hObject);

        /// <summary>
        /// AnnAddUserHandle, AnnGetUserHandle, AnnChangeUserHandle, AnnDeleteUserHandle and
        /// AnnGetUserHandles all return short. The index is a uIndex for the getter and an nIndex
        /// for the change and delete calls, both 32-bit ints.
        /// </summary>
        [DispId(226)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnAddUserHandle([In] int hOpject);

        [DispId(227)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGetUserHandle([In] int hObject, [In] int uIndex);

        [DispId(228)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnChangeUserHandle([In] int hObject, [In] int nIndex);

        [DispId(229)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnDeleteUserHandle([In] int hObject, [In] int nIndex);

        [DispId(230)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGetUserHandles([In] int hObject);

        /// <summary>
        /// get_UserHandle is indexed by nIndex rather than by an object handle and returns a
        /// runtime-callable wrapper for a LEADRasterAnnHandle COM object. The wrapper keeps a
        /// reference on the native object until it is collected or released with
        /// Marshal.ReleaseComObject.
        /// </summary>
        [DispId(232)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        LEADRasterAnnHandle get_UserHandle([In] int nIndex);

        [DispId(234)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        double get_AnnRotateAngle([In] int hObject);

        [DispId(235)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        bool get_EnableRestrictToContainer([In] int hObject);

        [DispId(235)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        void set_EnableRestrictToContainer([In] int hObject, [In] bool pVal);
        
        /// <summary>
        /// AnnAdjustPoint takes no object handle and six positional values, five of them doubles,
        /// so a swapped anchor and move coordinate compiles without warning.
        /// </summary>
        [DispId(236)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnAdjustPoint([In] double AnchorX, [In] double AnchorY, [In] double MoveX, [In] double MoveY, [In] double dAngle, [In] int nType);

        /// <summary>
        /// The rectangle is given as four ints in left, top, right, bottom order and the point as
        /// two doubles, with bRestrictClient last.
        /// </summary>
        [DispId(237)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnRestrictCursor([In] int hContainer, [In] int left, [In] int top, [In] int right, [In] int bottom, [In] double ptX, [In] double ptY, [In] bool bRestrictClient);
    
        [DispId(242)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnDefine2([In] int hObject, [In] double aptX, [In] double aptY, [In] int uState);

        /// <summary>
        /// AnnInsertTokenTable and AnnClearTextTokenTable take no arguments, while
        /// AnnDeleteTextTokenTable names a single token as a BSTR.
        /// </summary>
        [DispId(247)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnInsertTokenTable();

        [DispId(248)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnDeleteTextTokenTable([In] [MarshalAs(UnmanagedType.BStr)] string cToken);

        [DispId(249)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnClearTextTokenTable();

        [DispId(257)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnConvert([In] int hContainer, [In] int nConvert);

        /// <summary>
        /// AnnPredefinedRaster is a property indexed by int Type whose value is an
        /// LTRASTERLib.LEADRaster interface. The setter passes the caller's wrapper to the native
        /// side, and the getter returns a wrapper that holds its own COM reference.
        /// </summary>
        [DispId(258)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        LTRASTERLib.LEADRaster get_AnnPredefinedRaster([In] int Type);

        [DispId(258)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        void set_AnnPredefinedRaster([In] int Type, [In] [MarshalAs(UnmanagedType.Interface)] LTRASTERLib.LEADRaster pVal);

        /// <summary>
        /// AnnHitTestExt takes double coordinates where AnnHitTest takes floats; the container and
        /// point order is the same.
        /// </summary>
        [DispId(263)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnHitTestExt([In] int hContainer, [In] double ptX, [In] double ptY);

        [DispId(265)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnEnumerateHandle([In] int hObject);

        [DispId(266)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnenumerateTextToken();

        /// <summary>
        /// AnnFixed is a bool property indexed by hObject, with get and put sharing DispId 274.
        /// </summary>
        [DispId(274)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        bool get_AnnFixed([In] int hObject);

        [DispId(274)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        void set_AnnFixed([In] int hObject, [In] bool pVal);

        /// <summary>
        /// get_AnnIsFixedRect has no matching setter and takes four int edges besides the handle,
        /// so it is a read-only property with five index arguments.
        /// </summary>
        [DispId(275)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        bool get_AnnIsFixedRect([In] int hObject, [In] int left, [In] int top, [In] int right, [In] int bottom);

        [DispId(276)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGetDistance2([In] int hObject);

        /// <summary>
        /// get_Distance, get_RulerUnit and get_SmartUnit take an Index rather than an object
        /// handle, so they read values the COM object holds by index, not per object handle.
        /// </summary>
        [DispId(277)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        double get_Distance([In] int Index);

        [DispId(278)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        int get_RulerUnit([In] int Index);

        [DispId(279)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        int get_SmartUnit([In] int Index);

        /// <summary>
        /// AnnPushFixedState and AnnPopFixedState take only the handle. Any pairing or nesting
        /// between them is kept by the native side, and nothing here enforces calling them in
        /// matching order.
        /// </summary>
        [DispId(281)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnPushFixedState([In] int hObject);

        [DispId(282)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnPopFixedState([In] int hObject);

        /// <summary>
        /// AnnAutoCursor is indexed by uItem and typed as stdole.IPictureDisp, so callers need the
        /// stdole interop assembly; the getter and setter share DispId 283.
        /// </summary>
        [DispId(283)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        [return: ComAliasName("stdole.IPictureDisp")]
        stdole.IPictureDisp get_AnnAutoCursor([In] int uItem);

        [DispId(283)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        void set_AnnAutoCursor([In] int uItem, [In] [MarshalAs(UnmanagedType.Interface)] [ComAliasName("stdole.IPictureDisp")] stdole.IPictureDisp pVal);

        /// <summary>
        /// get_AnnRTFText takes the handle and uFormat as two index arguments, and set_AnnRTFText
        /// puts the new text after them as pVal. uFormat lacks [In] but is in-only anyway.
        /// </summary>
        [DispId(284)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AnnRTFText([In] int hObject, int uFormat);

        [DispId(284)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [SpecialName]
        void set_AnnRTFText([In] int hObject, int uFormat, [In] [MarshalAs(UnmanagedType.BStr)] string pVal);

        [DispId(287)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetUserData(int hObject, [MarshalAs(UnmanagedType.Interface)]LTRASTERVARIANTLib.LEADRasterVariant pData);

        /// <summary>
        /// pData is passed by value in both AnnSetUserData and AnnGetUserData. For the getter, any
        /// data can only arrive in the LEADRasterVariant the caller passes in, because the
        /// reference itself cannot be replaced.
        /// </summary>
        [DispId(288)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGetUserData(int hObject, [MarshalAs(UnmanagedType.Interface)] LTRASTERVARIANTLib.LEADRasterVariant pData);

        [DispId(313)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnMagGlass([In] int hDC, [In] int lXPos, [In] int lYPos, [In] int lMagWidth, [In] int lMagHeight, [In] short nZoomFact);

        /// <summary>
        /// AnnSetOptions and AnnGetOptions take no handle and exchange a single 32-bit int, so the
        /// options belong to the COM object as a whole.
        /// </summary>
        [DispId(318)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetOptions([In] int lOptions);

        [DispId(319)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int AnnGetOptions();

        /// <summary>
        /// AnnSetFillModeExt adds an nAlpha short to the arguments of AnnSetFillMode, yet
        /// AnnGetFillModeExt still returns a single short.
        /// </summary>
        [DispId(320)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetFillModeExt([In] int hObject, [In] short nFillMode, [In] short nAlpha, [In] bool bSelected);

        [DispId(321)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGetFillModeExt([In] int hObject);

        [DispId(324)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetRotateOptions([In] int hObject, [In] bool bShowRotateHandles, [In] int lReserved, [In] int lFlags, [In] bool bSelected);

        [DispId(325)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGetRotateOptions([In] int hObject, [In] int lFlags);

        /// <summary>
        /// The arguments are positional: a length as a double, a unit code as an int and a ratio as
        /// a double. Swapping the two doubles compiles without error.
        /// </summary>
        [DispId(327)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnCalibrateRuler([In] int hObject, [In] double dCalibrateLength, [In] int lCalibrateUnit, [In] double dDpiRatioXtoY);

        [DispId(328)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnTextEdit([In] int hObject);

        /// <summary>
        /// DispId 339 is declared before DispId 330 below. Late-bound calls find each member by
        /// DispId and early-bound calls by position, so moving either declaration to sort the
        /// numbers would shift the vtable.
        /// </summary>
        [DispId(339)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnSetTextOptions([In] int hObject, [In] bool bShowText, [In] bool bShowBorder, [In] [ComAliasName("LTANNLib.OLE_COLOR")] uint crText, [In] int lReserved, [In] int lFlags, [In] bool bSelected);

        [DispId(330)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        short AnnGetTextOptions([In] int hObject, [In] int lFlags);
    }
}
