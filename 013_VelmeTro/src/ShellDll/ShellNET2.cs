/*
 * Declares COM interfaces for shell and OLE objects, such as folders, context menus, data objects,
 * storages and drag-and-drop helpers. Each interface is bound to its interface ID by the Guid
 * attribute. Because they derive from IUnknown, the runtime maps methods to vtable slots in
 * declaration order. PreserveSig makes most methods return their raw HRESULT as an int. Item
 * identifiers, windows and many returned objects pass as IntPtr, so callers own and release them.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Windows.Forms;


namespace ShellDll
{
  // Shell interfaces

[ComImport, Guid("00021500-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IQueryInfo
  {
    /// <summary>
    /// The tip string comes back as an out LPWStr, so the marshaler turns it into a managed string
    /// and frees the native copy.
    /// </summary>
    [PreserveSig()]
    int GetInfoTip(ShellAPI.QITIPF dwFlags,  [MarshalAs(UnmanagedType.LPWStr)] out string ppwszTip);
    /// <summary>
    /// The flags arrive through an out IntPtr, not a typed enum, so callers convert the value
    /// themselves.
    /// </summary>
    [PreserveSig()]
    int GetInfoFlags(out IntPtr pdwFlags);
  }

  /// <summary>
  /// Method order here must match the native vtable; reordering or inserting members makes calls
  /// land on the wrong slot.
  /// </summary>
  [ComImport, Guid("000214e4-0000-0000-c000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IContextMenu
  {
    /// <summary>
    /// The handler adds its items to hmenu starting at position iMenu, using command IDs between
    /// idCmdFirst and idCmdLast.
    /// </summary>
    [PreserveSig()]
    int QueryContextMenu(IntPtr hmenu, uint iMenu, uint idCmdFirst, uint idCmdLast, ShellAPI.CMF uFlags);
    [PreserveSig()]
    int InvokeCommand(ref ShellAPI.CMINVOKECOMMANDINFOEX info);
    /// <summary>
    /// This overload gets the command string as raw bytes in a caller-sized byte array of cch
    /// bytes. IContextMenu2 uses a wide-character StringBuilder instead.
    /// </summary>
    [PreserveSig()]
    int GetCommandString(uint idcmd, ShellAPI.GCS uflags, uint reserved, [MarshalAs(UnmanagedType.LPArray)] byte[] commandstring, int cch);
  }

/// <summary>
/// Redeclares all three IContextMenu methods before HandleMenuMsg because a COM interop interface
/// does not take vtable slots from a base .NET interface.
/// </summary>
[ComImport, Guid("000214f4-0000-0000-c000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IContextMenu2
  {
    [PreserveSig()]
    int QueryContextMenu(IntPtr hmenu, uint iMenu, uint idCmdFirst, uint idCmdLast, ShellAPI.CMF uFlags);
    [PreserveSig()]
    int InvokeCommand(ref ShellAPI.CMINVOKECOMMANDINFOEX info);
    /// <summary>
    /// The StringBuilder should have at least cch characters of capacity, since the native side
    /// writes up to cch wide characters into it.
    /// </summary>
    [PreserveSig()]
    int GetCommandString(uint idcmd, ShellAPI.GCS uflags, uint reserved, [MarshalAs(UnmanagedType.LPWStr)] System.Text.StringBuilder commandstring, int cch);
    /// <summary>
    /// Lets the menu handler process window messages, such as owner-draw messages, that the host
    /// forwards while the menu is open.
    /// </summary>
    [PreserveSig()]
    int HandleMenuMsg(uint uMsg, IntPtr wParam, IntPtr lParam);
  }

/// <summary>
/// hKeyProgID is declared as a 32-bit uint, so it has pointer width only in a 32-bit process.
/// </summary>
[ComImport, Guid("000214e8-0000-0000-c000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IShellExtInit
  {
    [PreserveSig()]
    int Initialize(IntPtr pidlFolder, IntPtr lpdobj, uint hKeyProgID);
  }

  /// <summary>
  /// Folder items are exchanged as PIDL pointers. Ones returned through out parameters belong to
  /// the caller.
  /// </summary>
  [ComImport, Guid("000214E6-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IShellFolder
  {
    /// <summary>
    /// pchEaten and pdwAttributes are ref values. The attribute mask goes in to ask for flags and
    /// comes back filled.
    /// </summary>
    [PreserveSig()]
    int ParseDisplayName(IntPtr hwnd, IntPtr pbc, [MarshalAs(UnmanagedType.LPWStr)]string pszDisplayName, ref uint pchEaten, out IntPtr ppidl, ref ShellAPI.SFGAO pdwAttributes);
    /// <summary>
    /// enumIDList comes back as a raw pointer, which a caller turns into an IEnumIDList wrapper.
    /// </summary>
    [PreserveSig()]
    int EnumObjects(IntPtr hwnd, ShellAPI.SHCONTF grfFlags, out IntPtr enumIDList);
    /// <summary>
    /// riid picks the interface that ppv returns. The result is a raw pointer, so the caller wraps
    /// and releases it.
    /// </summary>
    [PreserveSig()]
    int BindToObject(IntPtr pidl, IntPtr pbc, [In()]ref Guid riid, out IntPtr ppv);
    [PreserveSig()]
    int BindToStorage(IntPtr pidl, IntPtr pbc, [In()]ref Guid riid, out IntPtr ppv);
    [PreserveSig()]
    int CompareIDs(IntPtr lParam, IntPtr pidl1, IntPtr pidl2);
    /// <summary>
    /// LPStruct marshals the Guid by pointer, the same native shape as the ref Guid parameters in
    /// the other methods.
    /// </summary>
    [PreserveSig()]
    int CreateViewObject(IntPtr hwndOwner, [MarshalAs(UnmanagedType.LPStruct)] Guid riid, out IntPtr ppv);
    /// <summary>
    /// SizeParamIndex 0 links the array length to cidl, so cidl should equal apidl.Length. rgfInOut
    /// goes in as the query mask and comes back narrowed.
    /// </summary>
    [PreserveSig()]
    int GetAttributesOf(uint cidl, [MarshalAs(UnmanagedType.LPArray, ArraySubType=UnmanagedType.SysInt, SizeParamIndex=0)] IntPtr[] apidl, [In(), Out()] ref ShellAPI.SFGAO rgfInOut);
    [PreserveSig()]
    int GetUIObjectOf(IntPtr hwndOwner, uint cidl, [MarshalAs(UnmanagedType.LPArray, ArraySubType=UnmanagedType.SysInt, SizeParamIndex=0)] IntPtr[] apidl, [In()] ref Guid riid, IntPtr rgfReserved, out IntPtr ppv);
    /// <summary>
    /// lpName is a caller-allocated buffer that the folder fills with a STRRET, which the caller
    /// then converts and frees.
    /// </summary>
    [PreserveSig()]
    int GetDisplayNameOf(IntPtr pidl, ShellAPI.SHGNO uFlags, IntPtr lpName);
    [PreserveSig()]
    int SetNameOf(IntPtr hwnd, IntPtr pidl,  [MarshalAs(UnmanagedType.LPWStr)]string pszName, ShellAPI.SHGNO uFlags, out IntPtr ppidlOut);
  }

  /// <summary>
  /// Enumerates the clipboard formats a data object offers.
  /// </summary>
  [ComImport, Guid("00000103-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IEnumFORMATETC
  {
    /// <summary>
    /// rgelt is a single ref struct, so each call fetches one format entry.
    /// </summary>
    [PreserveSig()]
    int GetNext(int celt, ref ShellAPI.FORMATETC rgelt, ref int pceltFetched);
    [PreserveSig()]
    int Skip(int celt);
    [PreserveSig()]
    int Reset();
    [PreserveSig()]
    int Clone(ref IEnumFORMATETC ppenum);
  }

  /// <summary>
  /// Declared separately from the Windows Forms and runtime data object types so that GetData and
  /// SetData exchange raw FORMATETC and STGMEDIUM structs.
  /// </summary>
  [ComImport, Guid("0000010e-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IDataObject
  {
    [PreserveSig()]
    int GetData([In()] ref ShellAPI.FORMATETC pformatetcIn,[In(), Out()] ref ShellAPI.STGMEDIUM pmedium);
    [PreserveSig()]
    int GetDataHere([In()] ref ShellAPI.FORMATETC pformatetcIn,[In(), Out()] ref ShellAPI.STGMEDIUM pmedium);
    [PreserveSig()]
    int QueryGetData([In()] ref ShellAPI.FORMATETC pformatetc);
    [PreserveSig()]
    int GetCanonicalFormatEtc([In()] ref ShellAPI.FORMATETC pformatetc, [In(), Out()] ref ShellAPI.FORMATETC pformatetcout);
    /// <summary>
    /// With frelease true the data object takes ownership of the medium. With false the caller
    /// keeps it.
    /// </summary>
    [PreserveSig()]
    int SetData([In()] ref ShellAPI.FORMATETC pformatetcIn,[In()] ref ShellAPI.STGMEDIUM pmedium,   bool frelease);
    [PreserveSig()]
    int EnumFormatEtc(int dwDirection, ref IEnumFORMATETC ppenumFormatEtc);
    [PreserveSig()]
    int DAdvise([In()] ref ShellAPI.FORMATETC pformatetc, [In()] ShellAPI.ADVF advf, [In()] IAdviseSink pAdvSink,[In(), Out()] ref int pdwConnection);
    [PreserveSig()]
    int DUnadvise(int dwConnection);
    [PreserveSig()]
    int EnumDAdvise(ref object ppenumAdvise);
  }

  /// <summary>
  /// Receives change notifications registered through IDataObject.DAdvise.
  /// </summary>
  [ComImport,Guid("0000010f-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IAdviseSink
  {
    [PreserveSig()]
    void OnDataChange(ref ShellAPI.FORMATETC pformatetcIn, ref ShellAPI.STGMEDIUM pmedium);
    [PreserveSig()]
    void OnViewChange(int dwAspect,int lindex);
    [PreserveSig()]
    void OnRename(IntPtr pmk);
    [PreserveSig()]
    void OnSave();
    [PreserveSig()]
    void OnClose();
  }

  /// <summary>
  /// Streams and sub-storages come back as raw IntPtr values that the caller wraps and releases.
  /// </summary>
  [ComImport, Guid("0000000b-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IStorage
  {
    /// <summary>
    /// Pass zero for the reserved arguments.
    /// </summary>
    [PreserveSig()]
    int CreateStream([In,  MarshalAs(UnmanagedType.LPWStr)]  string pwcsName, [In] ShellAPI.STGM grfMode, [In, MarshalAs(UnmanagedType.U4)] int reserved1, [In, MarshalAs(UnmanagedType.U4)] int reserved2, [Out,  MarshalAs(UnmanagedType.Interface)] out IntPtr ppstm);
    [PreserveSig()]
    int OpenStream([In,  MarshalAs(UnmanagedType.LPWStr)]  string pwcsName, IntPtr reserved1, [In] ShellAPI.STGM grfMode, [In, MarshalAs(UnmanagedType.U4)] int reserved2, [Out,  MarshalAs(UnmanagedType.Interface)] out IntPtr ppstm);
    [PreserveSig()]
    int CreateStorage([In,  MarshalAs(UnmanagedType.LPWStr)]  string pwcsName, [In] ShellAPI.STGM grfMode, [In, MarshalAs(UnmanagedType.U4)] int reserved1, [In, MarshalAs(UnmanagedType.U4)] int reserved2, [Out,  MarshalAs(UnmanagedType.Interface)] out IntPtr ppstg);
    [PreserveSig()]
    int OpenStorage([In,  MarshalAs(UnmanagedType.LPWStr)]  string pwcsName, [In, MarshalAs(UnmanagedType.Interface)] IStorage pstgPriority, [In] ShellAPI.STGM grfMode, IntPtr snbExclude, [In, MarshalAs(UnmanagedType.U4)] int reserved, [Out] out IntPtr ppstg);
    [PreserveSig()]
    int CopyTo([In, MarshalAs(UnmanagedType.U4)] int ciidExclude,[In] ref Guid rgiidExclude, IntPtr snbExclude, [In, MarshalAs(UnmanagedType.Interface)] IStorage pstgDest);
    [PreserveSig()]
    int MoveElementTo([In, MarshalAs(UnmanagedType.LPWStr)] string pwcsName, [In, MarshalAs(UnmanagedType.Interface)] IStorage pstgDest, [In, MarshalAs(UnmanagedType.LPWStr)] string pwcsNewName, [In, MarshalAs(UnmanagedType.U4)] ShellAPI.STGMOVE grfFlags);
    [PreserveSig()]
    int Commit(ShellAPI.STGC grfCommitFlags);
    [PreserveSig()]
    int Revert();
    [PreserveSig()]
    int EnumElements([In, MarshalAs(UnmanagedType.U4)] int reserved1, [In,MarshalAs(UnmanagedType.SysInt)] IntPtr reserved2 , [In, MarshalAs(UnmanagedType.U4)] int reserved3, [Out,MarshalAs(UnmanagedType.Interface)] out IntPtr ppenum);
    [PreserveSig()]
    int DestroyElement([In, MarshalAs(UnmanagedType.LPWStr)] string pwcsName);
    [PreserveSig()]
    int RenameElement([In, MarshalAs(UnmanagedType.LPWStr)] string pwcsOldName, [In, MarshalAs(UnmanagedType.LPWStr)] string pwcsNewName);
    [PreserveSig()]
    int SetElementTimes([In, MarshalAs(UnmanagedType.LPWStr)]  string pwcsName, [In] ShellAPI.FILETIME pctime, [In]  ShellAPI.FILETIME patime, [In] ShellAPI.FILETIME pmtime);
    [PreserveSig()]
    int SetClass([In] ref Guid clsid);
    [PreserveSig()]
    int SetStateBits([In, MarshalAs(UnmanagedType.U4)] int grfStateBits,[In, MarshalAs(UnmanagedType.U4)] int grfMask);
    /// <summary>
    /// The STATSTG returned by value can hold a name pointer allocated by the callee, depending on
    /// grfStatFlag.
    /// </summary>
    [PreserveSig()]
    int Stat([Out] out ShellAPI.STATSTG pstatstg,[In, MarshalAs(UnmanagedType.U4)]   ShellAPI.STATFLAG grfStatFlag);
  }

  /// <summary>
  /// Enumerates STATSTG entries of an IStorage obtained from EnumElements.
  /// </summary>
  [ComImport, Guid("0000000d-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IEnumSTATSTG
  {
    /// <summary>
    /// The return value is the raw HRESULT as a uint, and pceltFetched reports how many entries
    /// were filled.
    /// </summary>
    [PreserveSig()]
    uint Next(uint celt, [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex=0)] out ShellAPI.STATSTG[] rgelt, out  uint pceltFetched);
    [PreserveSig()]
    void Skip(uint celt);
    [PreserveSig()]
    void Reset();
    [PreserveSig()]
    IEnumSTATSTG Clone();
  }

  /// <summary>
  /// Implemented by a drag source to decide whether a drag continues and what cursor feedback to
  /// show.
  /// </summary>
  [ComImport, Guid("00000121-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IDropSource
  {
    [PreserveSig()]
    int QueryContinueDrag(bool fEscapePressed, ShellAPI.MK grfKeyState);
    [PreserveSig()]
    int GiveFeedback(System.Windows.Forms.DragDropEffects dwEffect);
  }

  /// <summary>
  /// pDataObj comes as a raw pointer so the target can hand it unchanged to IDropTargetHelper.
  /// </summary>
  [ComImport, Guid("00000122-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IDropTarget
  {
    /// <summary>
    /// pdwEffect goes in as the allowed effects and comes back as the effect the target chooses.
    /// </summary>
    [PreserveSig()]
    int DragEnter(IntPtr pDataObj, ShellAPI.MK grfKeyState, ShellAPI.POINT pt, ref System.Windows.Forms.DragDropEffects pdwEffect);
    [PreserveSig()]
    int DragOver(ShellAPI.MK grfKeyState, ShellAPI.POINT pt, ref System.Windows.Forms.DragDropEffects pdwEffect);
    [PreserveSig()]
    int DragLeave();
    [PreserveSig()]
    int DragDrop(IntPtr pDataObj, ShellAPI.MK grfKeyState, ShellAPI.POINT pt, ref System.Windows.Forms.DragDropEffects pdwEffect);
  }

  /// <summary>
  /// Pointers received in IDropTarget calls are relayed here so the shell can draw the drag image
  /// over hwndTarget.
  /// </summary>
  [ComImport, Guid("4657278B-411B-11d2-839A-00C04FD918D0"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IDropTargetHelper
  {
    [PreserveSig()]
    int DragEnter(IntPtr hwndTarget, IntPtr pDataObject, ref ShellAPI.POINT ppt, System.Windows.Forms.DragDropEffects dwEffect);
    [PreserveSig()]
    int DragLeave();
    [PreserveSig()]
    int DragOver(ref ShellAPI.POINT ppt, System.Windows.Forms.DragDropEffects dwEffect);
    [PreserveSig()]
    int Drop(IntPtr pDataObject, ref ShellAPI.POINT ppt, System.Windows.Forms.DragDropEffects dwEffect);
    [PreserveSig()]
    int Show(bool fShow);
  }

  /// <summary>
  /// Attaches a drag image to a data object, either from a bitmap or captured from a window, before
  /// the drag starts.
  /// </summary>
  [ComImport, Guid("DE5BF786-477A-11d2-839D-00C04FD918D0"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IDragSourceHelper
  {
    [PreserveSig()]
    int InitializeFromBitmap(ref ShellAPI.SHDRAGIMAGE pshdi, System.IntPtr pDataObject);
    [PreserveSig()]
    int InitializeFromWindow(IntPtr hwnd, ref ShellAPI.POINT ppt, System.IntPtr pDataObject);
  }

  /// <summary>
  /// Returned as a pointer by IShellFolder.EnumObjects and walks the folder's child PIDLs.
  /// </summary>
  [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("000214F2-0000-0000-C000-000000000046")]
  public interface IEnumIDList
  {
    /// <summary>
    /// rgelt holds one pointer, so celt should be 1. Each fetched PIDL belongs to the caller.
    /// </summary>
    [PreserveSig]
    int Next(int celt, out IntPtr rgelt, out int pceltFetched);
    [PreserveSig()]
    int Skip(int celt);
    [PreserveSig()]
    int Reset();
    [PreserveSig()]
    int Clone(out IEnumIDList ppenum);
  }

}
