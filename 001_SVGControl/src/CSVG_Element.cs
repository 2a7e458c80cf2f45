/*
 * Imports a COM coclass for one SVG element and its events, so managed code can read element
 * markup, set style and transform properties, apply transforms and draw into a device context.
 * Each extern method is an InternalCall stub: the runtime forwards the call through the COM
 * interface to the unmanaged object. The DispId on each member is the identifier used when that
 * member is reached through IDispatch. The Handles enumeration and a LOGFONT layout are declared
 * beside the class for the same interop.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using VBRUN;

namespace SVGControl
{
  /// <summary>
  /// ComSourceInterfaces names __CSVG_Element as the event source, written as a null-separated list
  /// that ends in a double null. Implementing __CSVG_Element_Event lets .NET handlers subscribe to
  /// those COM events.
  /// </summary>
  [ComImport]
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("34DB0124-BE76-11D6-A880-0090275BD48A")]
  [ComSourceInterfaces("SVGControl.__CSVG_Element\0\0")]
  public class CSVG_ElementClass : _CSVG_Element, CSVG_Element, __CSVG_Element_Event
  {
    /// <summary>
    /// This getter and its setter share DispId 1745027079, which marks them as the two halves of
    /// one COM property; the Rotate, Transform and Style pairs below follow the same pattern. The
    /// setters take their value by reference.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(1745027079)]
    public virtual extern SVGSCALE get_SVG_Scaling();

    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(1745027079)]
    public virtual extern void set_SVG_Scaling([In, Out] ref SVGSCALE p0);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(1745027078)]
    public virtual extern SVGROTATE get_SVG_Rotate();

    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(1745027078)]
    public virtual extern void set_SVG_Rotate([In, Out] ref SVGROTATE p0);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(1745027077)]
    public virtual extern SVGTRANSFORM get_SVG_Transform();

    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(1745027077)]
    public virtual extern void set_SVG_Transform([In, Out] ref SVGTRANSFORM p0);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(1745027076)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern CSVGStyle get_SVG_Style();

    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(1745027076)]
    public virtual extern void set_SVG_Style([In, Out, MarshalAs(UnmanagedType.Interface)] ref CSVGStyle p0);

    /// <summary>
    /// Unlike the set_ members, this takes its value by value as a VARIANT and has no getter here,
    /// so the shape can be written but not read back through this class.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(1745027072)]
    public virtual extern void let_SVGShape([In, MarshalAs(UnmanagedType.Struct)] object p0);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1610809354)]
    public virtual extern void CreateHitRegion();

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1610809355)]
    public virtual extern int ReadElementType([In, Out, MarshalAs(UnmanagedType.BStr)] ref string sElement, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string sType);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1610809356)]
    public virtual extern bool ReadRGBFromStr([In, Out, MarshalAs(UnmanagedType.BStr)] ref string sRGB, [In, Out] ref ColorConstants vColour);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1610809357)]
    [return: MarshalAs(UnmanagedType.Struct)]
    public virtual extern object ReadElement([In, Out, MarshalAs(UnmanagedType.BStr)] ref string sElement);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1610809358)]
    public virtual extern int ReadElementAttributes([In, Out, MarshalAs(UnmanagedType.BStr)] ref string sElement);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1610809359)]
    public virtual extern void ApplyTransforms();

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1610809361)]
    public virtual extern void ApplyTranslate([In, Out] ref SVGTRANSLATE aTranslate);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1610809362)]
    public virtual extern void ApplyRotate([In, Out] ref SVGROTATE aRotate);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1610809364)]
    public virtual extern void ApplyResize([In, Out] ref SVGSCALE aScale);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1610809365)]
    public virtual extern void ApplyScale([In, Out] ref SVGSCALE aScale);

    /// <summary>
    /// Both handles are passed as 32-bit integers, and hWnd is marked optional on the COM side.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1610809368)]
    public virtual extern void Draw([In, Out] ref int hdc, [In, Out, Optional] ref int hWnd);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1610809376)]
    public virtual extern int CreateTempFont([In, Out] ref int hdc, [In, Out] ref LOGFONT lfNew);

    /// <summary>
    /// X and Y are [In, Out] ref, so whatever the callee writes to them is copied back into the
    /// caller's variables.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1610809377)]
    public virtual extern void MultiplyMatrix([In, Out] ref SVGMATRIX aMatrix, [In, Out] ref double X, [In, Out] ref double Y);
  }

  /// <summary>
  /// NO_HANDLE is 0, so a zero-initialised Handles field reads as no handle; 1 to 6 are the other
  /// cases.
  /// </summary>
  [Guid("34DB0152-BE76-11D6-A880-0090275BD48A")]
  public enum Handles
  {
    NO_HANDLE = 0,
    HANDLE_NESW = 1,
    HANDLE_NWSE = 2,
    HANDLE_NS = 3,
    HANDLE_EW = 4,
    HANDLE_MIDDLE = 5,
    REGION_HANDLE = 6
  }

  /// <summary>
  /// Five 32-bit integers (20 bytes), eight single bytes (8 bytes) and a 32-byte inline face name
  /// give a 60-byte layout, with no padding after lfWeight.
  /// </summary>
  [Guid("34DB0125-BE76-11D6-A880-0090275BD48A")]
  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  public struct LOGFONT
  { 
    public int lfHeight;
    public int lfWidth;
    public int lfEscapement; 
    public int lfOrientation;
    public int lfWeight; 
    public byte lfItalic; 
    public byte lfUnderline; 
    public byte lfStrikeOut; 
    public byte lfCharSet; 
    public byte lfOutPrecision; 
    public byte lfClipPrecision; 
    public byte lfQuality; 
    public byte lfPitchAndFamily;
    /// <summary>
    /// ByValArray with SizeConst 32 embeds exactly 32 bytes in the struct instead of a pointer, so
    /// the face name holds at most 32 single-byte characters.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)] public byte[] lfFaceName;
  }
}
