/*
 * Declares the COM interfaces through which managed code calls an SVG parser component: a file
 * object with header and body, a header with canvas, view box and text-reading methods, shape
 * interfaces, a drawable element with style and transform state, an element collection, and the
 * parser control. No member has a managed body; the runtime forwards each call through COM, so the
 * order of members in every interface must match the component's vtable. A get_/set_ pair sharing
 * one DispId forms a single COM property for late-bound callers. The control's ReadSVGFile takes a
 * file name and a CSVGFile by reference, and the file interface's ReadHeader and ReadFileBody take
 * text plus a header or body object by reference.
 */
namespace SVGControl
{
    using System;
    using Microsoft.VisualBasic.CompilerServices;
    using System.Collections;
    using Microsoft.VisualBasic;
    using VB = Microsoft.VisualBasic;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Reflection;
    using MSComctlLib;
    using SVGControl;
    using VBRUN;
    using System.Runtime.Remoting;
    using VBAIA = global::VBA;
    using RGBCOLOR = System.Int32;

    /// <summary>
    /// The file object exposes its header and body as properties, plus read methods and a mouse
    /// handler; CSVGFile extends this interface.
    /// </summary>
    [GuidAttribute("34DB0133-BE76-11D6-A880-0090275BD48A"), TypeLibType(4304), ComImport()]
    public interface _CSVGFile
    {
        /// <summary>
        /// The header comes back as a COM interface pointer; the matching DispId on set_svgHeader
        /// makes both one property for late binding.
        /// </summary>
        [DispId(0x68030001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CSVGHeader get_svgHeader();
        /// <summary>
        /// The argument is [In, Out] by ref, so the component may hand back a different object in
        /// the caller's variable.
        /// </summary>
        [DispId(0x68030001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_svgHeader([In, Out, MarshalAs(UnmanagedType.Interface)] ref CSVGHeader p0);
        [DispId(0x68030000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CSVGBody get_svgBody();
        [DispId(0x68030000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_svgBody([In, Out, MarshalAs(UnmanagedType.Interface)] ref CSVGBody p0);
        /// <summary>
        /// Both strings travel as BSTR in both directions; the bool result is the only success
        /// signal the signature offers, and both arguments must be assignable variables.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030005)]
        bool ReadFileBody([In, Out, MarshalAs(UnmanagedType.BStr)] ref string sFileBody, [In, Out, MarshalAs(UnmanagedType.Interface)] ref CSVGBody svgBody);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030006)]
        bool ReadHeader([In, Out, MarshalAs(UnmanagedType.BStr)] ref string sFileHeader, [In, Out, MarshalAs(UnmanagedType.Interface)] ref CSVGHeader svgHeader);
        /// <summary>
        /// Button and shift state arrive as short and the position as float, all by reference, with
        /// no result returned.
        /// </summary>
        [DispId(0x60030007), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void MouseDown([In, Out] ref short Button, [In, Out] ref short Shift, [In, Out] ref float xPos, [In, Out] ref float yPos);
    }

    /// <summary>
    /// The header interface groups canvas size, view box and unit conversion with four text-reading
    /// methods.
    /// </summary>
    [TypeLibType(4304), ComImport(), GuidAttribute("34DB011A-BE76-11D6-A880-0090275BD48A")]
    public interface _CSVGHeader
    {
        /// <summary>
        /// This is a plain method with its own DispId, not a property, so callers must invoke it
        /// with parentheses.
        /// </summary>
        [DispId(0x60030006), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int MicronsPerUnit();
        /// <summary>
        /// SVG_CANVAS is returned by value, so changing the returned copy has no effect until it is
        /// passed back through set_SVGCanvas.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030005)]
        SVG_CANVAS get_SVGCanvas();
        [DispId(0x68030005), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_SVGCanvas([In, Out] ref SVG_CANVAS p0);
        [DispId(0x68030004), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        SVG_VIEWBOX get_ViewBox();
        /// <summary>
        /// Setters are declared after getters here but before them in _CSVGText; each order must
        /// stay as written because position selects the vtable slot.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030004)]
        void set_ViewBox([In, Out] ref SVG_VIEWBOX p0);
        /// <summary>
        /// Each Read method takes the header text by reference and reports its outcome only as a
        /// bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030007)]
        bool ReadDOCType([In, Out, MarshalAs(UnmanagedType.BStr)] ref string sFileHeader);
        [DispId(0x60030008), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool ReadSVGHeader([In, Out, MarshalAs(UnmanagedType.BStr)] ref string sFileHeader);
        [DispId(0x60030009), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool ReadXMLVersion([In, Out, MarshalAs(UnmanagedType.BStr)] ref string sFileHeader);
        [DispId(0x6003000a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool ReadTitle([In, Out, MarshalAs(UnmanagedType.BStr)] ref string sFileHeader);
    }

    /// <summary>
    /// Path, polygon and polyline expose only a placeholder, so nothing on them is callable through
    /// these interfaces.
    /// </summary>
    [TypeLibType(4304), GuidAttribute("34DB014D-BE76-11D6-A880-0090275BD48A"), ComImport()]
    public interface _CSVGPath
    {
        /// <summary>
        /// SpecialName placeholder that occupies vtable slots so any later member binds to the
        /// right slot; it must never be called.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName]
        void _VtblGap8();
    }

    [GuidAttribute("34DB0147-BE76-11D6-A880-0090275BD48A"), ComImport(), TypeLibType(4304)]
    public interface _CSVGPolygon
    {
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void _VtblGap8();
    }

    [ComImport(), TypeLibType(4304), GuidAttribute("34DB0149-BE76-11D6-A880-0090275BD48A")]
    public interface _CSVGPolyline
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName]
        void _VtblGap8();
    }

    /// <summary>
    /// The placeholder keeps CalculateRectPoints at its slot; removing it would send the call to a
    /// different method.
    /// </summary>
    [ComImport(), GuidAttribute("34DB0143-BE76-11D6-A880-0090275BD48A"), TypeLibType(4304)]
    public interface _CSVGRect
    {
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void _VtblGap16();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030002)]
        void CalculateRectPoints();
    }

    [GuidAttribute("34DB014B-BE76-11D6-A880-0090275BD48A"), TypeLibType(4304), ComImport()]
    public interface _CSVGText
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName]
        void _VtblGap16();
        /// <summary>
        /// The angle is a double property; get and set share a DispId.
        /// </summary>
        [DispId(0x68030001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        double get_Angle();
        [DispId(0x68030001), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_Angle([In, Out] ref double p0);
        /// <summary>
        /// The setter is declared before the getter, unlike the other pairs; swapping them would
        /// make each call the other's slot.
        /// </summary>
        [DispId(0x68030000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_BoundingRect([In, Out] ref RECT p0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030000)]
        RECT get_BoundingRect();
        /// <summary>
        /// The device context handle is passed as a 32-bit int together with a scale, both by
        /// reference, and nothing is returned.
        /// </summary>
        [DispId(0x60030004), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void CalculateTextPoints([In, Out] ref int hdc, [In, Out] ref SVGSCALE aScale);
    }

    /// <summary>
    /// The element interface holds scaling, rotation, transform and style state, and methods to
    /// parse element text, apply transforms and draw; CSVG_Element combines it with an event
    /// interface.
    /// </summary>
    [Guid("34DB0123-BE76-11D6-A880-0090275BD48A"), ComImport(), TypeLibType(4304)]
    public interface _CSVG_Element
    {
        [DispId(0x68030007), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        SVGSCALE get_SVG_Scaling();
        [DispId(0x68030007), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_SVG_Scaling([In, Out] ref SVGSCALE p0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030006)]
        SVGROTATE get_SVG_Rotate();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030006)]
        void set_SVG_Rotate([In, Out] ref SVGROTATE p0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030005)]
        SVGTRANSFORM get_SVG_Transform();
        [DispId(0x68030005), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_SVG_Transform([In, Out] ref SVGTRANSFORM p0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030004)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CSVGStyle get_SVG_Style();
        [DispId(0x68030004), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_SVG_Style([In, Out, MarshalAs(UnmanagedType.Interface)] ref CSVGStyle p0);
        /// <summary>
        /// A let accessor with no matching getter here; the object is marshalled as a VARIANT and
        /// passed by value.
        /// </summary>
        [DispId(0x68030000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void let_SVGShape([In, MarshalAs(UnmanagedType.Struct)] object p0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003000a)]
        void CreateHitRegion();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003000b)]
        int ReadElementType([In, Out, MarshalAs(UnmanagedType.BStr)] ref string sElement, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string sType);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003000c)]
        bool ReadRGBFromStr([In, Out, MarshalAs(UnmanagedType.BStr)] ref string sRGB, [In, Out] ref VBRUN.ColorConstants vColour);
        /// <summary>
        /// The parsed result comes back as a VARIANT, so callers must check its runtime type before
        /// use.
        /// </summary>
        [DispId(0x6003000d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ReadElement([In, Out, MarshalAs(UnmanagedType.BStr)] ref string sElement);
        [DispId(0x6003000e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int ReadElementAttributes([In, Out, MarshalAs(UnmanagedType.BStr)] ref string sElement);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003000f)]
        void ApplyTransforms();
        [DispId(0x60030011), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ApplyTranslate([In, Out] ref SVGTRANSLATE aTranslate);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030012)]
        void ApplyRotate([In, Out] ref SVGROTATE aRotate);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030014)]
        void ApplyResize([In, Out] ref SVGSCALE aScale);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030015)]
        void ApplyScale([In, Out] ref SVGSCALE aScale);
        /// <summary>
        /// Both handles are 32-bit ints by reference; hWnd carries the Optional attribute.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030018)]
        void Draw([In, Out] ref int hdc, [In, Out, Optional] ref int hWnd);
        /// <summary>
        /// Takes a device context and a LOGFONT by reference and returns an int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030020)]
        int CreateTempFont([In, Out] ref int hdc, [In, Out] ref LOGFONT lfNew);
        /// <summary>
        /// With no return value, any result can come back only through the by-reference X and Y.
        /// </summary>
        [DispId(0x60030021), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void MultiplyMatrix([In, Out] ref SVGMATRIX aMatrix, [In, Out] ref double X, [In, Out] ref double Y);
    }

    /// <summary>
    /// The collection makes Item its default member both through DefaultMember and through DispId
    /// 0, and inheriting IEnumerable lets foreach walk it.
    /// </summary>
    [DefaultMember("Item"), TypeLibType(4304), GuidAttribute("34DB012F-BE76-11D6-A880-0090275BD48A"), ComImport()]
    public interface _CSVG_ElementGroup : IEnumerable
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030000)]
        int get_GroupHitRgn();
        /// <summary>
        /// The hit-region value is an int property; get and set share one DispId.
        /// </summary>
        [DispId(0x68030000), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_GroupHitRgn([In, Out] ref int p0);
        /// <summary>
        /// Key is an optional VARIANT, so an element can be added with or without one.
        /// </summary>
        [DispId(0x60030002), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Add([In, Out, MarshalAs(UnmanagedType.Interface)] ref CSVG_Element newItem, [In, Out, Optional, MarshalAs(UnmanagedType.Struct)] ref object Key);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030003)]
        void Remove([In, Out, MarshalAs(UnmanagedType.Struct)] ref object index);
        /// <summary>
        /// The index is a VARIANT, so one signature accepts whatever index types the component
        /// supports.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CSVG_Element Item([In, Out, MarshalAs(UnmanagedType.Struct)] ref object index);
        /// <summary>
        /// Count is a method, not a property, so it needs parentheses.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030004)]
        int Count();
        [DispId(0x60030005), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Clear();
        /// <summary>
        /// DispId -4 is the standard COM enumerator id; the custom marshaler wraps the returned COM
        /// enumerator as an IEnumerator, and new hides the inherited IEnumerable method.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-4), TypeLibFunc((short)0x40)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }

    [GuidAttribute("34DB0135-BE76-11D6-A880-0090275BD48A"), TypeLibType(4304), ComImport()]
    public partial interface _SVGParserCtrl
    {
        /// <summary>
        /// Placeholder covering the control's earlier vtable slots so Refresh and the following
        /// methods land on their own slots; never call it.
        /// </summary>
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void _VtblGap7_482();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003000d)]
        void Refresh();
        /// <summary>
        /// The file object is optional and passed by reference, so the component may fill or
        /// replace it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030016)]
        void ShowOpen([In, Out, Optional, MarshalAs(UnmanagedType.Interface)] ref CSVGFile svgFile);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030018)]
        void OLEDrag();
        [DispId(0x60030022), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetSVGFileName([In, Out, MarshalAs(UnmanagedType.BStr)] ref string sSVGFile);
        /// <summary>
        /// The file name is passed in only as a BSTR, while the file object is by reference and may
        /// be replaced; the bool is the only success signal.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030023)]
        bool ReadSVGFile([In, MarshalAs(UnmanagedType.BStr)] string sSVGFileName, [In, Out, MarshalAs(UnmanagedType.Interface)] ref CSVGFile svgFile);
    }
}
