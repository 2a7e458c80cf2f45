/*
 * Exposes a native COM annotation object to .NET as a ComImport class. Constructing it with new
 * asks COM to create the coclass with this GUID. Every member is an extern InternalCall that the
 * runtime forwards to that object, so no managed body ever runs. Most calls name the annotation
 * they act on by a 32-bit int handle (hObject or hContainer), and results of one call are plain
 * values fed into the next. No member opts into PreserveSig, so a failing HRESULT surfaces as a
 * managed exception and each declared return is the COM retval. Events come from the source
 * interface in ComSourceInterfaces and are reached through _LEADRasterAnnotationEvents_Event.
 */
namespace LTANNLib {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The class LEADRasterAnnotationClass represents the COM class with CoClass GUID {00140723-B1BA-11CE-ABC6-F5B2E79D9E3F}
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("00140723-B1BA-11CE-ABC6-F5B2E79D9E3F")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport()]
    [ComSourceInterfaces(typeof(LTANNLib._LEADRasterAnnotationEvents))]
    public class LEADRasterAnnotationClass : ILEADRasterAnnotation, LEADRasterAnnotation, _LEADRasterAnnotationEvents_Event {
        
		/// <summary>
		/// get_AnnRectTop and set_AnnRectTop share DispId 6, so they are the read and write halves
		/// of one COM property indexed by the object handle. SpecialName marks them as accessors,
		/// but C# cannot declare a named indexed property, so callers invoke them as methods, e.g.
		/// set_AnnRectTop(h, 10f) then get_AnnRectTop(h).
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(6)]
		public virtual extern float get_AnnRectTop([In()] int hObject);
		
		/// <summary>
		/// The written value travels as a single-precision float, so a double must be narrowed by
		/// the caller: 12.5 survives exactly, while 0.1 arrives as 0.100000001490116.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(6)]
		public virtual extern void set_AnnRectTop([In()] int hObject, [In()] float pVal);
		
		/// <summary>
		/// Read half of DispId 7, indexed by the same handle as the other rectangle accessors.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(7)]
		public virtual extern float get_AnnRectWidth([In()] int hObject);
		
		/// <summary>
		/// Write half of DispId 7; the handle comes first and the new value last, matching the COM
		/// propput order.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(7)]
		public virtual extern void set_AnnRectWidth([In()] int hObject, [In()] float pVal);
		
		/// <summary>
		/// Read half of DispId 8, indexed like the other rectangle accessors.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(8)]
		public virtual extern float get_AnnRectHeight([In()] int hObject);
		
		/// <summary>
		/// Write half of DispId 8, with the same handle-then-value order as the other setters.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(8)]
		public virtual extern void set_AnnRectHeight([In()] int hObject, [In()] float pVal);

        /// <summary>
        /// The tag is sent as a full 32-bit int. The short result is the COM retval, not the tag.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(17)]
        public virtual extern short AnnSetTag([In()] int hObject, [In()] int nTag);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(18)]
        public virtual extern short AnnGetTag([In()] int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(19)]
        public virtual extern short AnnGetType([In()] int hObject);

        /// <summary>
        /// pszFile is marshaled as a BSTR, a length-prefixed UTF-16 string, and a null string
        /// reaches COM as a null BSTR. The two enum arguments travel as their underlying numeric
        /// values. iModify's enum type belongs to LTRASTERIOLib, not to this namespace.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(20)]
        public virtual extern short AnnSave([In()] [MarshalAs(UnmanagedType.BStr)] string pszFile, [In()] AnnFMTConstants iFormat, [In()] bool bSelected, [In()] LTRASTERIOLib.SaveModifyConstants iModify, [In()] int lSavePage);

        /// <summary>
        /// Only a file name and a page number cross the boundary; any reading happens on the native
        /// side, and an error HRESULT becomes an exception rather than a returned code.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(21)]
        public virtual extern short AnnLoad([In()] [MarshalAs(UnmanagedType.BStr)] string pszFile, [In()] int nPage);

        /// <summary>
        /// Each bool is marshaled as a COM VARIANT_BOOL, so true arrives as -1 and false as 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(22)]
        public virtual extern short AnnCopy([In()] AnnFMTConstants iFormat, [In()] bool bSelected, [In()] bool bEmpty);

        /// <summary>
        /// Takes no arguments, so whatever this acts on is decided entirely by state already held
        /// inside the native object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(23)]
        public virtual extern short AnnPaste();

        /// <summary>
        /// bRedactOnly is a single VARIANT_BOOL switch; no handle is passed, so the call is not
        /// scoped to one annotation by this signature.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(24)]
        public virtual extern short AnnRealize([In()] bool bRedactOnly);

        /// <summary>
        /// The flag and the coordinate are always sent together; fHorz must still be supplied when
        /// bUseHorz is false.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(25)]
        public virtual extern short AnnFlip([In()] bool bUseHorz, [In()] float fHorz, [In()] bool bSelected);

        /// <summary>
        /// Same shape as AnnFlip with the vertical pair: the float is passed whether or not
        /// bUseVert is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(26)]
        public virtual extern short AnnReverse([In()] bool bUseVert, [In()] float fVert, [In()] bool bSelected);

        /// <summary>
        /// The centre coordinates are sent even when bUseCenter is false; all three geometric
        /// values are single-precision floats.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(27)]
        public virtual extern short AnnRotate([In()] bool bUseCenter, [In()] float fCenterX, [In()] float fCenterY, [In()] float fAngle, [In()] bool bSelected);

        /// <summary>
        /// iItem is a 16-bit short and pszText a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(28)]
        public virtual extern short AnnSetAutoText([In()] short iItem, [In()] [MarshalAs(UnmanagedType.BStr)] string pszText);

        /// <summary>
        /// The declared result is a 16-bit short, not a BSTR, so no text is returned through this
        /// call's result.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(29)]
        public virtual extern short AnnGetAutoText([In()] short iItem);

        /// <summary>
        /// hMem is passed as a 32-bit int, so a memory handle is limited to that width when it
        /// crosses this boundary.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(30)]
        public virtual extern short AnnLoadMemory([In()] int hMem, [In()] int nSize, [In()] int lPage);

        /// <summary>
        /// phMem and pnSize are by reference, so the native side receives the addresses of the
        /// caller's variables and can write values back into them. Both must be assignable int
        /// variables at the call site.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(31)]
        public virtual extern short AnnSaveMemory([In()] ref int phMem, [In()] AnnFMTConstants iFormat, [In()] bool bSelected, [In()] ref int pnSize, [In()] LTRASTERIOLib.SaveModifyConstants iModify, [In()] int lSavePage);

        /// <summary>
        /// Returns a 16-bit short, so any count carried in the result is limited to the short
        /// range.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(32)]
        public virtual extern short AnnGetPointCount([In()] int hObject);

        /// <summary>
        /// [Out] on a by-value interface parameter cannot replace the caller's reference. The
        /// native side can only write through the LEADRasterVariant object it is handed, so the
        /// caller must create that object before the call and read it afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(33)]
        public virtual extern short AnnGetPointX([In()] int hObject, [Out()] [MarshalAs(UnmanagedType.Interface)] LTRASTERVARIANTLib.LEADRasterVariant pVarPoint);

        /// <summary>
        /// Follows the same rule as AnnGetPointX: pass an existing variant object and read it after
        /// the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(34)]
        public virtual extern short AnnGetPointY([In()] int hObject, [Out()] [MarshalAs(UnmanagedType.Interface)] LTRASTERVARIANTLib.LEADRasterVariant pVarPoint);

        /// <summary>
        /// Takes no handle; the result reflects selection state held inside the native object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(35)]
        public virtual extern short AnnGetSelectCount();

        /// <summary>
        /// Uses the same fill-an-existing-variant pattern as AnnGetPointX, so the list object must
        /// be created by the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(36)]
        public virtual extern short AnnGetSelectList([Out()] [MarshalAs(UnmanagedType.Interface)] LTRASTERVARIANTLib.LEADRasterVariant pVarList);

        /// <summary>
        /// The offsets are floats added in whatever coordinate space the native object uses;
        /// bSelected travels as a VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(37)]
        public virtual extern short AnnMove([In()] float dxOffset, [In()] float dyOffset, [In()] bool bSelected);

        /// <summary>
        /// pszKey is passed as a BSTR alongside the handle and the selection flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(38)]
        public virtual extern short AnnLock([In()] int hObject, [In()] [MarshalAs(UnmanagedType.BStr)] string pszKey, [In()] bool bSelected);

        /// <summary>
        /// Takes the handle and the key string, with no selection flag, unlike AnnLock.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(39)]
        public virtual extern short AnnUnlock([In()] int hObject, [In()] [MarshalAs(UnmanagedType.BStr)] string pszKey);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(40)]
        public virtual extern short AnnGetLocked([In()] int hObject);

        /// <summary>
        /// Takes a handle plus a selection flag, the same pairing used by most setters below.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(41)]
        public virtual extern short AnnUnrealize([In()] int hObject, [In()] bool bSelected);

        /// <summary>
        /// pRasterIO is typed object, so the compiler checks nothing. The runtime obtains an
        /// IDispatch pointer from whatever is passed, and a mismatch appears only at run time.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(42)]
        public virtual extern short AnnSaveTag([MarshalAs(UnmanagedType.IDispatch)] [In()] object pRasterIO, [In()] bool bWangMode, [In()] bool bSelected);

        /// <summary>
        /// iType is an AnnLinkConstants enum and travels as its numeric value; the hyperlink text
        /// goes as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(43)]
        public virtual extern short AnnSetHyperlinkString([In()] int hObject, [In()] AnnLinkConstants iType, [In()] [MarshalAs(UnmanagedType.BStr)] string pszHyperlink);

        /// <summary>
        /// The result is a short, not a string, even though the string setter above takes a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(44)]
        public virtual extern short AnnGetHyperlinkString([In()] int hObject);

        /// <summary>
        /// All five int parameters are always sent, whatever iType is; callers must supply values
        /// for unused slots.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(45)]
        public virtual extern short AnnSetHyperlinkMsg([In()] int hObject, [In()] AnnHyperlinkTypeConstants iType, [In()] int lParam1, [In()] int lParam2, [In()] int lParam3, [In()] int lParam4, [In()] int lParam5);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(46)]
        public virtual extern short AnnGetHyperlinkType([In()] int hObject);

        /// <summary>
        /// iParamIndex selects one of the hyperlink parameters; it is a 16-bit short.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(47)]
        public virtual extern short AnnGetHyperlinkParam([In()] int hObject, [In()] short iParamIndex);

        /// <summary>
        /// iFlags is a 16-bit short and pszUserList a BSTR; this flags-plus-user-list pair recurs
        /// in AnnSetVisible, AnnGroup and AnnUngroup.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(48)]
        public virtual extern short AnnEnumerate([In()] int hObject, [In()] short iFlags, [In()] [MarshalAs(UnmanagedType.BStr)] string pszUserList);

        /// <summary>
        /// Takes the handle and a 16-bit flags value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(49)]
        public virtual extern short AnnDestroy([In()] int hObject, [In()] short iFlags);

        /// <summary>
        /// Returns a 16-bit short; AnnCreateItem, by contrast, declares a 32-bit int result, the
        /// same width as the handles.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(50)]
        public virtual extern short AnnCreate([In()] short iType, [In()] bool bAutoInsert, [In()] bool bVisible);

        /// <summary>
        /// Takes two handles, the container first and the object second, plus a VARIANT_BOOL flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(51)]
        public virtual extern short AnnInsert([In()] int hContainer, [In()] int hObject, [In()] bool bStripContainer);

        /// <summary>
        /// Coordinates are floats and the state is an AnnDefineConstants enum. AnnDefine2 takes the
        /// same roles as doubles with a plain int state.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(52)]
        public virtual extern short AnnDefine([In()] int hObject, [In()] float X, [In()] float Y, [In()] AnnDefineConstants iState);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(53)]
        public virtual extern short AnnSetAutoDefaults([In()] int hObject, [In()] short iFlags);

        /// <summary>
        /// Both user names are marshaled as separate BSTRs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(54)]
        public virtual extern short AnnSetUser([In()] int hObject, [In()] [MarshalAs(UnmanagedType.BStr)] string pOldUser, [In()] [MarshalAs(UnmanagedType.BStr)] string pNewUser, [In()] bool bSelected);

        /// <summary>
        /// Combines a visibility bool with the flags and user-list pair used by AnnEnumerate.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(55)]
        public virtual extern short AnnSetVisible([In()] int hObject, [In()] bool bVisible, [In()] short iFlags, [In()] [MarshalAs(UnmanagedType.BStr)] string pszUserList);

        /// <summary>
        /// The result is declared short even though the matching setter takes a bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(56)]
        public virtual extern short AnnGetVisible([In()] int hObject);

        /// <summary>
        /// bValue and bSelected are two separate VARIANT_BOOLs; swapping them would still compile,
        /// because both are bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(57)]
        public virtual extern short AnnSetSelected([In()] int hObject, [In()] bool bValue, [In()] bool bSelected);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(58)]
        public virtual extern short AnnGroup([In()] int hObject, [In()] short iFlags, [In()] [MarshalAs(UnmanagedType.BStr)] string pszUserList);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(59)]
        public virtual extern short AnnUngroup([In()] int hObject, [In()] short iFlags, [In()] [MarshalAs(UnmanagedType.BStr)] string pszUserList);

        /// <summary>
        /// lTag is a 32-bit int, the same width AnnSetTag accepts.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(60)]
        public virtual extern short AnnGetObjectFromTag([In()] int hObject, [In()] int lTag, [In()] bool bSelected);

        /// <summary>
        /// Three enum arguments travel as numeric values, followed by the shared flags and
        /// user-list pair.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(61)]
        public virtual extern short AnnSetAutoMenuItemEnable([In()] int hObject, [In()] AnnObjectType iType, [In()] AnnAutoTextConstants iItem, [In()] AnnMenuConstants iEnable, [In()] short iFlags, [In()] [MarshalAs(UnmanagedType.BStr)] string pszUserList);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(62)]
        public virtual extern short AnnGetAutoMenuItemEnable([In()] int hObject, [In()] AnnObjectType iType, [In()] AnnAutoTextConstants iItem);

        /// <summary>
        /// pvMem is passed in as a variant interface, with its size and page given separately as
        /// ints.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(63)]
        public virtual extern short AnnLoadArray([In()] [MarshalAs(UnmanagedType.Interface)] LTRASTERVARIANTLib.LEADRasterVariant pvMem, [In()] int lSize, [In()] int lPage);

        /// <summary>
        /// [In][Out] on pVarArray lets the native side read the variant and write into it. The
        /// caller's reference is still not replaced, so the same object holds the output
        /// afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(64)]
        public virtual extern short AnnSaveArray([In()] AnnFMTConstants iFormat, [In()] bool bSelected, [In()] [Out()] [MarshalAs(UnmanagedType.Interface)] LTRASTERVARIANTLib.LEADRasterVariant pVarArray, [In()] LTRASTERIOLib.SaveModifyConstants iModify, [In()] int lSavePage);

        /// <summary>
        /// The coordinates are floats and bUpdatePos a VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(65)]
        public virtual extern short SetMousePos([In()] float X, [In()] float Y, [In()] bool bUpdatePos);

        /// <summary>
        /// pszURL is passed as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(69)]
        public virtual extern short AnnDataPath([In()] [MarshalAs(UnmanagedType.BStr)] string pszURL);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(85)]
        public virtual extern short AnnSetGrouping([In()] int hObject, [In()] bool bAutoGroup, [In()] short iFlags);

        /// <summary>
        /// The VARIANT_BOOL retval is converted back to bool, with 0 mapping to false and any
        /// nonzero value to true.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(86)]
        public virtual extern bool AnnGetGrouping([In()] int hObject);

        /// <summary>
        /// AnnAddUndoNode and AnnUndo take no arguments, so any undo state lives entirely inside
        /// the native object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(87)]
        public virtual extern short AnnAddUndoNode();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(88)]
        public virtual extern short AnnUndo();

        /// <summary>
        /// These later members omit [In()], but by-value arguments are in-only by default, so they
        /// marshal exactly as the earlier ones do.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(91)]
        public virtual extern short AnnHitTest(int hContainer, float X, float Y);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(92)]
        public virtual extern short AnnRemove(int hObject);

        /// <summary>
        /// Takes a container handle and a float point, the same shape as AnnHitTest.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(93)]
        public virtual extern short AnnSelectPoint(int hContainer, float X, float Y);

        /// <summary>
        /// The rectangle is given as left, top, right, bottom floats, not as left, top, width,
        /// height.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(94)]
        public virtual extern short AnnSelectRect(int hContainer, float left, float top, float right, float bottom);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(95)]
        public virtual extern short AnnSendToBack(int hObject);

        /// <summary>
        /// crBack is an OLE_COLOR carried as a uint. The low three bytes are red, green and blue,
        /// with red lowest, so 0x000000FF is pure red and 0x00FF0000 pure blue. A high byte of 0x80
        /// selects a system colour index instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(96)]
        public virtual extern short AnnSetBackColor(int hObject, [ComAliasName("LTANNLib.OLE_COLOR")] uint crBack, bool bSelected);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(97)]
        public virtual extern short AnnGetFillMode(int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(98)]
        public virtual extern short AnnGetFillPattern(int hObject);

        /// <summary>
        /// The font getters from here through AnnGetFontUnderline return VARIANT_BOOL retvals
        /// converted to bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(99)]
        public virtual extern bool AnnGetFontBold(int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(100)]
        public virtual extern bool AnnGetFontItalic(int hObject);

        /// <summary>
        /// The BSTR retval is converted to a managed string by the runtime, so callers receive an
        /// ordinary string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(101)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string AnnGetFontName(int hObject);

        /// <summary>
        /// The size comes back as a single-precision float.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(102)]
        public virtual extern float AnnGetFontSize(int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(103)]
        public virtual extern bool AnnGetFontStrikeThrough(int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(104)]
        public virtual extern bool AnnGetFontUnderline(int hObject);

        /// <summary>
        /// Returns an OLE_COLOR as a uint, in the same byte layout as AnnSetBackColor's colour.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(105)]
        [return: ComAliasName("LTANNLib.OLE_COLOR")]
        public virtual extern uint AnnGetForeColor(int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(106)]
        public virtual extern float AnnGetGaugeLength(int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(107)]
        public virtual extern short AnnGetLineStyle(int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(108)]
        public virtual extern float AnnGetLineWidth(int hObject);

        /// <summary>
        /// Returns a 32-bit int; as with hMem, any handle value is limited to that width.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(109)]
        public virtual extern int AnnGetMetafile(int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(111)]
        public virtual extern short AnnGetNodes(int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(112)]
        public virtual extern float AnnGetOffsetX(int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(113)]
        public virtual extern float AnnGetOffsetY(int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(114)]
        public virtual extern short AnnGetPolyFillMode(int hObject);

        /// <summary>
        /// Indexed by a short type number rather than an object handle, so it reads state shared by
        /// the native object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(115)]
        public virtual extern int AnnGetPredefinedMetafile(short nType);

        /// <summary>
        /// Returns a BSTR converted to a managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(116)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string AnnGetProtractorOptions(int hObject);

        /// <summary>
        /// Returns a 32-bit int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(117)]
        public virtual extern int AnnGetRgnHandle(int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(118)]
        public virtual extern short AnnGetROP2(int hObject);

        /// <summary>
        /// AnnGetScalarX and AnnGetScalarY take a container handle, while the matching setters name
        /// their parameter hObject.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(119)]
        public virtual extern float AnnGetScalarX(int hContainer);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(120)]
        public virtual extern float AnnGetScalarY(int hContainer);

        /// <summary>
        /// pRaster is passed in as IDispatch; any result must be read from that object after the
        /// call, since only a short comes back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(121)]
        public virtual extern short AnnGetSecondaryBitmap(int hObject, [MarshalAs(UnmanagedType.IDispatch)][In()] object pRaster);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(122)]
        public virtual extern bool AnnGetSelected(int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(123)]
        public virtual extern short AnnGetShowFlags(int hObject);

        /// <summary>
        /// The BSTR retval arrives as a managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(124)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string AnnGetText(int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(125)]
        public virtual extern int AnnGetTopContainer(int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(126)]
        public virtual extern bool AnnGetTransparent(int hObject);

        /// <summary>
        /// Returns an OLE_COLOR as a uint.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(127)]
        [return: ComAliasName("LTANNLib.OLE_COLOR")]
        public virtual extern uint AnnGetTransparentColor(int hObject);

        /// <summary>
        /// Returns a BSTR; AnnSetUnit, by contrast, takes a numeric unit, an abbreviation and a
        /// precision.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(128)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string AnnGetUnit(int hObject);

        /// <summary>
        /// The window handle comes back as a 32-bit int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(129)]
        public virtual extern int AnnGetWnd(int hObject);

        /// <summary>
        /// hWnd is passed as a 32-bit int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(130)]
        public virtual extern short AnnSetWnd(int hObject, int hWnd);

        /// <summary>
        /// Like most setters from here on, this takes the handle, the new value, then a bSelected
        /// VARIANT_BOOL as its last argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(131)]
        public virtual extern short AnnSetFillMode(int hObject, short nFillMode, bool bSelected);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(132)]
        public virtual extern short AnnSetFillPattern(int hObject, short nFillPattern, bool bSelected);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(133)]
        public virtual extern short AnnSetFontBold(int hObject, bool bFontBold, bool bSelected);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(134)]
        public virtual extern short AnnSetFontItalic(int hObject, bool bFontItalic, bool bSelected);

        /// <summary>
        /// The font name is marshaled as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(135)]
        public virtual extern short AnnSetFontName(int hObject, [MarshalAs(UnmanagedType.BStr)] string pszFontName, bool bSelected);

        /// <summary>
        /// The font size is a single-precision float.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(136)]
        public virtual extern short AnnSetFontSize(int hObject, float fFontSize, bool bSelected);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(137)]
        public virtual extern short AnnSetFontStrikeThrough(int hObject, bool bFontStrikeThrough, bool bSelected);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(138)]
        public virtual extern short AnnSetFontUnderline(int hObject, bool bFontUnderline, bool bSelected);

        /// <summary>
        /// ForeColor uses the OLE_COLOR layout described at AnnSetBackColor.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(139)]
        public virtual extern short AnnSetForeColor(int hObject, [ComAliasName("LTANNLib.OLE_COLOR")] uint ForeColor, bool bSelected);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(140)]
        public virtual extern short AnnSetGaugeLength(int hObject, float fGaugeLength, bool bSelected);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(141)]
        public virtual extern short AnnSetLineStyle(int hObject, short nLineStyle, bool bSelected);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(142)]
        public virtual extern short AnnSetLineWidth(int hObject, float fLineWidth, bool bSelected);

        /// <summary>
        /// hMetafile is a 32-bit int and nType a 16-bit short.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(143)]
        public virtual extern short AnnSetMetafile(int hObject, int hMetafile, short nType, bool bSelected);

        /// <summary>
        /// bShowNodes and nGapNodes are independent arguments, and both are always sent.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(145)]
        public virtual extern short AnnSetNodes(int hObject, bool bShowNodes, short nGapNodes, bool bSelected);

        /// <summary>
        /// The X and Y coordinates go in two separate variant objects, and lPointCount states how
        /// many entries to use; a triangle, for example, is three X values, three Y values and
        /// lPointCount = 3.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(146)]
        public virtual extern short AnnSetPoints(int hObject, [MarshalAs(UnmanagedType.Interface)] LTRASTERVARIANTLib.LEADRasterVariant pvXArray, [MarshalAs(UnmanagedType.Interface)] LTRASTERVARIANTLib.LEADRasterVariant pvYArray, int lPointCount);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(147)]
        public virtual extern short AnnSetPolyFillMode(int hObject, short nPolyFillMode, bool bSelected);

        /// <summary>
        /// Takes no object handle, only a type number and a metafile handle.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(148)]
        public virtual extern short AnnSetPredefinedMetafile(short nType, int hMetafile);

        /// <summary>
        /// Seven arguments are sent in a fixed order, with the abbreviation as a BSTR between two
        /// shorts.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(149)]
        public virtual extern short AnnSetProtractorOptions(int hObject, bool bAcute, short nUnit, [MarshalAs(UnmanagedType.BStr)] string pszAbbrev, short nPrecision, float fArcRadius, bool bSelected);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(150)]
        public virtual extern short AnnSetROP2(int hObject, short nROP2, bool bSelected);

        /// <summary>
        /// pRaster is typed object and marshaled as IDispatch, so its type is checked only at run
        /// time.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(151)]
        public virtual extern short AnnSetBitmap(int hObject, [MarshalAs(UnmanagedType.IDispatch)] [In()] object pRaster, bool bSelected);

        /// <summary>
        /// Follows the same IDispatch rule as AnnSetBitmap.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(152)]
        public virtual extern short AnnSetSecondaryBitmap(int hObject, [MarshalAs(UnmanagedType.IDispatch)] [In()] object pRaster, bool bSelected);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(153)]
        public virtual extern short AnnSetShowFlags(int hObject, short nShowFlags, bool bSelected);

        /// <summary>
        /// The text is marshaled as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(154)]
        public virtual extern short AnnSetText(int hObject, [MarshalAs(UnmanagedType.BStr)] string pszText, bool bSelected);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(155)]
        public virtual extern short AnnSetTransparent(int hObject, bool bTransparent, bool bSelected);

        /// <summary>
        /// crTransparent follows the OLE_COLOR layout described at AnnSetBackColor.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(156)]
        public virtual extern short AnnSetTransparentColor(int hObject, [ComAliasName("LTANNLib.OLE_COLOR")] uint crTransparent, bool bSelected);

        /// <summary>
        /// Takes the unit number, its abbreviation as a BSTR, and a 16-bit precision.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(157)]
        public virtual extern short AnnSetUnit(int hObject, short nUnit, [MarshalAs(UnmanagedType.BStr)] string pszUnitAbbrev, short nPrecision, bool bSelected);

        /// <summary>
        /// The scalar is a single-precision float.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(158)]
        public virtual extern short AnnSetScalarX(int hObject, float fScalarX, bool bSelected);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(159)]
        public virtual extern short AnnSetScalarY(int hObject, float fScalarY, bool bSelected);

        /// <summary>
        /// The DPI getters and setters use floats, so fractional resolutions can be expressed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(160)]
        public virtual extern float AnnGetBitmapDpiX(int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(161)]
        public virtual extern float AnnGetBitmapDpiY(int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(162)]
        public virtual extern short AnnSetBitmapDpiX(int hObject, float fBitmapDpiX, bool bSelected);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(163)]
        public virtual extern short AnnSetBitmapDpiY(int hObject, float fBitmapDpiY, bool bSelected);

        /// <summary>
        /// Only a getter is declared for DispId 164, so through this class the value is read-only.
        /// It is indexed by a container handle.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(164)]
        public virtual extern float get_AnnSelectRectLeft(int hContainer);

        /// <summary>
        /// A read-only accessor indexed by container handle, like the other selection-rectangle
        /// getters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(165)]
        public virtual extern float get_AnnSelectRectTop(int hContainer);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(166)]
        public virtual extern float get_AnnSelectRectWidth(int hContainer);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(167)]
        public virtual extern float get_AnnSelectRectHeight(int hContainer);

        /// <summary>
        /// The offset is a single-precision float, mirroring AnnGetOffsetX's result type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(168)]
        public virtual extern short AnnSetOffsetX(int hObject, float OffsetX, bool bSelected);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(169)]
        public virtual extern short AnnSetOffsetY(int hObject, float OffsetY, bool bSelected);

        /// <summary>
        /// Returns a 32-bit int rather than a short, and takes the container handle first.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(170)]
        public virtual extern int AnnCreateItem(int hContainer, short iType, bool bVisible);

        /// <summary>
        /// The colour retval is an OLE_COLOR uint, selected per iType.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(171)]
        [return: ComAliasName("LTANNLib.OLE_COLOR")]
        public virtual extern uint AnnGetAutoBackColor(int hObject, short iType);

        /// <summary>
        /// Takes the handle, an iType short, then an OLE_COLOR uint.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(172)]
        public virtual extern short AnnSetAutoBackColor(int hObject, short iType, [ComAliasName("LTANNLib.OLE_COLOR")] uint crBack);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(173)]
        public virtual extern short AnnBringToFront(int hObject);

        /// <summary>
        /// iFormat is a plain short here, whereas AnnCopy takes the AnnFMTConstants enum; an enum
        /// value needs an explicit cast to be passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(174)]
        public virtual extern short AnnCut(int hObject, short iFormat, bool fSelected, bool fEmpty);

        /// <summary>
        /// Returns a float.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(175)]
        public virtual extern float AnnGetAngle(int hObject);

        /// <summary>
        /// Returns a 32-bit int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(176)]
        public virtual extern int AnnGetArea(int hObject);

        /// <summary>
        /// Returns an OLE_COLOR uint.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(177)]
        [return: ComAliasName("LTANNLib.OLE_COLOR")]
        public virtual extern uint AnnGetBackColor(int hObject);

        /// <summary>
        /// Follows the same pass-an-IDispatch-object pattern as AnnGetSecondaryBitmap.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(178)]
        public virtual extern short AnnGetBitmap(int hObject, [MarshalAs(UnmanagedType.IDispatch)][In()] object pRaster);

        /// <summary>
        /// The four bounding-rectangle accessors are getter-only, each indexed by the object
        /// handle.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(179)]
        public virtual extern float get_AnnBoundingRectLeft(int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(180)]
        public virtual extern float get_AnnBoundingRectTop(int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(181)]
        public virtual extern float get_AnnBoundingRectWidth(int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(182)]
        public virtual extern float get_AnnBoundingRectHeight(int hObject);

        /// <summary>
        /// Returns a 32-bit int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(183)]
        public virtual extern int AnnGetContainer(int hObject);

        /// <summary>
        /// Returns a float, while AnnGetDistance2 returns a short.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(184)]
        public virtual extern float AnnGetDistance(int hObject);

        /// <summary>
        /// The name is passed as a BSTR and the page as an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(185)]
        public virtual extern short AnnDeletePage([MarshalAs(UnmanagedType.BStr)] string pszName, int lPage);

        /// <summary>
        /// hMem is passed as a 32-bit int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(186)]
        public virtual extern short AnnDeletePageMemory(int hMem, int lPage);

        /// <summary>
        /// [In][Out] lets the native side read and rewrite the caller's variant object in place.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(187)]
        public virtual extern short AnnDeletePageArray([In()] [Out()] [MarshalAs(UnmanagedType.Interface)] LTRASTERVARIANTLib.LEADRasterVariant pvMem, int lPage);

        /// <summary>
        /// AnnFileInfo, AnnFileInfoMemory and AnnFileInfoArray accept the same three source kinds
        /// as loading: a named file, a memory handle with its size, or a variant.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(188)]
        public virtual extern short AnnFileInfo([MarshalAs(UnmanagedType.BStr)] string pszName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(189)]
        public virtual extern short AnnFileInfoMemory(int hMem, int lSize);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(190)]
        public virtual extern short AnnFileInfoArray([MarshalAs(UnmanagedType.Interface)] LTRASTERVARIANTLib.LEADRasterVariant pvMem);

        /// <summary>
        /// The name-bounding-rectangle getters are read-only and indexed by object handle.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(197)]
        public virtual extern float get_AnnNameBoundingRectLeft(int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(198)]
        public virtual extern float get_AnnNameBoundingRectTop(int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(199)]
        public virtual extern float get_AnnNameBoundingRectWidth(int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(200)]
        public virtual extern float get_AnnNameBoundingRectHeight(int hObject);

        /// <summary>
        /// The name-rectangle getters are read-only, with separate DispIds from the name bounding
        /// rectangle.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(201)]
        public virtual extern float get_AnnNameRectLeft(int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(202)]
        public virtual extern float get_AnnNameRectTop(int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(203)]
        public virtual extern float get_AnnNameRectWidth(int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(204)]
        public virtual extern float get_AnnNameRectHeight(int hObject);

        /// <summary>
        /// Unlike the float rectangle accessors, this property pair (DispId 209) is typed double in
        /// both directions.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(209)]
        public virtual extern double get_AnnTicMarkLength([In()] int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(209)]
        public virtual extern void set_AnnTicMarkLength([In()] int hObject, [In()] double pVal);

        /// <summary>
        /// An int-typed property pair under DispId 210, indexed by handle.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(210)]
        public virtual extern int get_AnnTextAlign([In()] int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(210)]
        public virtual extern void set_AnnTextAlign([In()] int hObject, [In()] int pVal);

        /// <summary>
        /// An int-typed property pair under DispId 211.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(211)]
        public virtual extern int get_AnnTextRotate([In()] int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(211)]
        public virtual extern void set_AnnTextRotate([In()] int hObject, [In()] int pVal);

        /// <summary>
        /// A bool property pair under DispId 212, marshaled as VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(212)]
        public virtual extern bool get_AnnTextPointerFixed([In()] int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(212)]
        public virtual extern void set_AnnTextPointerFixed([In()] int hObject, [In()] bool pVal);

        /// <summary>
        /// A bool property pair under DispId 213.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(213)]
        public virtual extern bool get_AnnTextExpandTokens([In()] int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(213)]
        public virtual extern void set_AnnTextExpandTokens([In()] int hObject, [In()] bool pVal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(215)]
        public virtual extern short AnnGetNameOptions([In()] int hObject);

        /// <summary>
        /// Takes only the handle, so no option values pass through this signature.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(216)]
        public virtual extern short AnnSetNameOptions([In()] int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(217)]
        public virtual extern int AnnGetSecondaryMetafile(int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(219)]
        public virtual extern short AnnGetEncryptOptions([In()] int hObject);

        /// <summary>
        /// Takes only the handle, like AnnSetNameOptions.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(220)]
        public virtual extern short AnnSetEncryptOptions([In()] int hObject);

        /// <summary>
        /// uEncryptFlags is a 32-bit int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(221)]
        public virtual extern short AnnEncryptApply([In()] int hObject, [In()] int uEncryptFlags);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(223)]
        public virtual extern short AnnGetPointOptions([In()] int hObject);

        /// <summary>
        /// Takes only the handle.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(224)]
        public virtual extern short AnnSetPointOptions([In()] int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(226)]
        public virtual extern short AnnAddUserHandle([In()] int hOpject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(227)]
        public virtual extern short AnnGetUserHandle([In()] int hObject, [In()] int uIndex);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(228)]
        public virtual extern short AnnChangeUserHandle([In()] int hObject, [In()] int nIndex);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(229)]
        public virtual extern short AnnDeleteUserHandle([In()] int hObject, [In()] int nIndex);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(230)]
        public virtual extern short AnnGetUserHandles([In()] int hObject);

        /// <summary>
        /// Read-only, indexed by nIndex rather than an object handle. The returned interface
        /// pointer is wrapped in a runtime-callable wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(232)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern LEADRasterAnnHandle get_UserHandle([In()] int nIndex);

        /// <summary>
        /// Read-only and typed double.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(234)]
        public virtual extern double get_AnnRotateAngle([In()] int hObject);

        /// <summary>
        /// A bool property pair under DispId 235, indexed by handle.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(235)]
        public virtual extern bool get_EnableRestrictToContainer([In()] int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(235)]
        public virtual extern void set_EnableRestrictToContainer([In()] int hObject, [In()] bool pVal);

        /// <summary>
        /// All five geometric values are doubles, and nType is an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(236)]
        public virtual extern short AnnAdjustPoint([In()] double AnchorX, [In()] double AnchorY, [In()] double MoveX, [In()] double MoveY, [In()] double dAngle, [In()] int nType);

        /// <summary>
        /// The rectangle is given as ints while the point is given as doubles.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(237)]
        public virtual extern short AnnRestrictCursor([In()] int hContainer, [In()] int left, [In()] int top, [In()] int right, [In()] int bottom, [In()] double ptX, [In()] double ptY, [In()] bool bRestrictClient);

        /// <summary>
        /// The same roles as AnnDefine, but with double coordinates and an int state.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(242)]
        public virtual extern short AnnDefine2([In()] int hObject, [In()] double aptX, [In()] double aptY, [In()] int uState);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(247)]
        public virtual extern short AnnInsertTokenTable();

        /// <summary>
        /// cToken is a BSTR naming the entry to delete.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(248)]
        public virtual extern short AnnDeleteTextTokenTable([In()] [MarshalAs(UnmanagedType.BStr)] string cToken);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(249)]
        public virtual extern short AnnClearTextTokenTable();

        /// <summary>
        /// nConvert is a 32-bit int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(257)]
        public virtual extern short AnnConvert([In()] int hContainer, [In()] int nConvert);

        /// <summary>
        /// An interface-typed property pair under DispId 258, indexed by Type. The getter returns a
        /// wrapped LEADRaster from LTRASTERLib.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(258)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern LTRASTERLib.LEADRaster get_AnnPredefinedRaster([In()] int Type);

        /// <summary>
        /// The setter passes its LEADRaster argument to the native side as an interface pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(258)]
        public virtual extern void set_AnnPredefinedRaster([In()] int Type, [In()] [MarshalAs(UnmanagedType.Interface)] LTRASTERLib.LEADRaster pVal);

        /// <summary>
        /// Takes double coordinates, where AnnHitTest takes floats.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(263)]
        public virtual extern short AnnHitTestExt([In()] int hContainer, [In()] double ptX, [In()] double ptY);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(265)]
        public virtual extern short AnnEnumerateHandle([In()] int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(266)]
        public virtual extern short AnnenumerateTextToken();

        /// <summary>
        /// A bool property pair under DispId 274.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(274)]
        public virtual extern bool get_AnnFixed([In()] int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(274)]
        public virtual extern void set_AnnFixed([In()] int hObject, [In()] bool pVal);

        /// <summary>
        /// A getter-only accessor with five index arguments: the handle followed by an int
        /// rectangle.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(275)]
        public virtual extern bool get_AnnIsFixedRect([In()] int hObject, [In()] int left, [In()] int top, [In()] int right, [In()] int bottom);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(276)]
        public virtual extern short AnnGetDistance2([In()] int hObject);

        /// <summary>
        /// get_Distance, get_RulerUnit and get_SmartUnit are indexed by a plain Index, not a
        /// handle.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(277)]
        public virtual extern double get_Distance([In()] int Index);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(278)]
        public virtual extern int get_RulerUnit([In()] int Index);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(279)]
        public virtual extern int get_SmartUnit([In()] int Index);

        /// <summary>
        /// AnnPushFixedState and AnnPopFixedState each take only an object handle.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(281)]
        public virtual extern short AnnPushFixedState([In()] int hObject);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(282)]
        public virtual extern short AnnPopFixedState([In()] int hObject);

        /// <summary>
        /// The property value is a stdole.IPictureDisp, the standard OLE picture interface, indexed
        /// by uItem.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(283)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [return: ComAliasName("stdole.IPictureDisp")]
        public virtual extern stdole.IPictureDisp get_AnnAutoCursor([In()] int uItem);

        /// <summary>
        /// The setter passes the picture to the native side as an interface pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(283)]
        public virtual extern void set_AnnAutoCursor([In()] int uItem, [In()] [MarshalAs(UnmanagedType.Interface)] [ComAliasName("stdole.IPictureDisp")] stdole.IPictureDisp pVal);

        /// <summary>
        /// Two index arguments, handle then uFormat, precede the value; the getter's BSTR arrives
        /// as a managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(284)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_AnnRTFText([In()] int hObject, int uFormat);

        /// <summary>
        /// The new text comes last, after both index arguments, and is marshaled as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(284)]
        public virtual extern void set_AnnRTFText([In()] int hObject, int uFormat, [In()] [MarshalAs(UnmanagedType.BStr)] string pVal);

        /// <summary>
        /// pData is a caller-owned variant object passed as an interface pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(287)]
        public virtual extern short AnnSetUserData(int hObject, [MarshalAs(UnmanagedType.Interface)] LTRASTERVARIANTLib.LEADRasterVariant pData);

        /// <summary>
        /// Lacks [Out], but the native side can still write through the variant object it is
        /// handed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(288)]
        public virtual extern short AnnGetUserData(int hObject, [MarshalAs(UnmanagedType.Interface)] LTRASTERVARIANTLib.LEADRasterVariant pData);

		/// <summary>
		/// hDC is a 32-bit int, the four position and size values are ints, and the zoom factor is
		/// a 16-bit short.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(313)]
		public virtual extern short AnnMagGlass([In()] int hDC, [In()] int lXPos, [In()] int lYPos, [In()] int lMagWidth, [In()] int lMagHeight, [In()] short nZoomFact);

		/// <summary>
		/// Takes a 32-bit int options value but returns a short; AnnGetOptions returns a full int.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(318)]
		public virtual extern short AnnSetOptions([In()] int lOptions);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(319)]
		public virtual extern int AnnGetOptions();

		/// <summary>
		/// Adds a 16-bit nAlpha to the AnnSetFillMode arguments.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(320)]
		public virtual extern short AnnSetFillModeExt([In()] int hObject, [In()] short nFillMode, [In()] short nAlpha, [In()] bool bSelected);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(321)]
		public virtual extern short AnnGetFillModeExt([In()] int hObject);

		/// <summary>
		/// lReserved is always sent and sits between the bool and lFlags.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(324)]
		public virtual extern short AnnSetRotateOptions([In()] int hObject, [In()] bool bShowRotateHandles, [In()] int lReserved, [In()] int lFlags, [In()] bool bSelected);

		/// <summary>
		/// lFlags is sent with the handle for the read.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(325)]
		public virtual extern short AnnGetRotateOptions([In()] int hObject, [In()] int lFlags);

		/// <summary>
		/// The length and the X-to-Y DPI ratio are doubles, and the unit is an int.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(327)]
		public virtual extern short AnnCalibrateRuler([In()] int hObject, [In()] double dCalibrateLength, [In()] int lCalibrateUnit, [In()] double dDpiRatioXtoY);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(328)]
		public virtual extern short AnnTextEdit([In()] int hObject);

		/// <summary>
		/// crText follows the OLE_COLOR layout, and lReserved is always sent.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(339)]
		public virtual extern short AnnSetTextOptions([In()] int hObject, [In()] bool bShowText, [In()] bool bShowBorder, [In()] [ComAliasName("LTANNLib.OLE_COLOR")] uint crText, [In()] int lReserved, [In()] int lFlags, [In()] bool bSelected);

		/// <summary>
		/// Its dispatch id is 330, so it does not continue the numbering of the setter above it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(330)]
		public virtual extern short AnnGetTextOptions([In()] int hObject, [In()] int lFlags);
}
}
