/*
 * Imports the SVG parser as an ActiveX control (FControl), with events exposed through
 * __SVGParserCtrl_Event and every listed member forwarded to the unmanaged control.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SVGControl
{
  [ComImport]
  [Guid("34DB0136-BE76-11D6-A880-0090275BD48A")]
  [TypeLibType(TypeLibTypeFlags.FControl)]
  [ComSourceInterfaces("SVGControl.__SVGParserCtrl\0\0")]
  [ClassInterface(ClassInterfaceType.None)]
  public partial class SVGParserCtrlClass : _SVGParserCtrl, SVGParserCtrl, __SVGParserCtrl_Event
  {
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1610809357)]
    public virtual extern void Refresh();

    /// <summary>
    /// svgFile is optional and passed by reference, so the control can hand a file object back
    /// through it.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1610809366)]
    public virtual extern void ShowOpen([In, Out, Optional, MarshalAs(UnmanagedType.Interface)] ref CSVGFile svgFile);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1610809368)]
    public virtual extern void OLEDrag();

    /// <summary>
    /// Takes the name by reference, whereas ReadSVGFile takes its name as an in-only BSTR, fills
    /// svgFile by reference and returns a bool.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1610809378)]
    public virtual extern void SetSVGFileName([In, Out, MarshalAs(UnmanagedType.BStr)] ref string sSVGFile);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1610809379)]
    public virtual extern bool ReadSVGFile([In, MarshalAs(UnmanagedType.BStr)] string sSVGFileName, [In, Out, MarshalAs(UnmanagedType.Interface)] ref CSVGFile svgFile);
    // The interface's vtable gap, implemented explicitly.
    extern void _SVGParserCtrl._VtblGap7_482();
  }
}
