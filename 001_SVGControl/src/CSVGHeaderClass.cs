/*
 * Wraps a creatable COM class for the header of an SVG document. Each Read method takes the header
 * text by reference and returns a bool, covering the XML version, document type, title and the
 * header as a whole. SVGCanvas and ViewBox expose canvas and view-box structures, and
 * MicronsPerUnit returns an int computed on the COM side.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace SVGControl
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("34DB011B-BE76-11D6-A880-0090275BD48A")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[ComImport]
	public class CSVGHeaderClass : _CSVGHeader, CSVGHeader
	{	
		/// <summary>
		/// No managed field backs this property or ViewBox, so each get or set is a call to the COM
		/// object.
		/// </summary>
		[DispId(1745027077)]
		public virtual extern SVG_CANVAS SVGCanvas
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: Out]
			set;
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[DispId(1745027076)]
		public virtual extern SVG_VIEWBOX ViewBox
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: Out]
			set;
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809352)]
		public virtual extern bool ReadSVGHeader([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string sFileHeader);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809353)]
		public virtual extern bool ReadXMLVersion([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string sFileHeader);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809354)]
		public virtual extern bool ReadTitle([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string sFileHeader);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809350)]
		public virtual extern int MicronsPerUnit();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809351)]
		public virtual extern bool ReadDOCType([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string sFileHeader);
		// The interface declares the ByRef properties above as get_/set_ methods: implemented explicitly.
		extern SVG_CANVAS _CSVGHeader.get_SVGCanvas();
		/// <summary>
		/// The COM interface takes the new value by reference.
		/// </summary>
		extern void _CSVGHeader.set_SVGCanvas(ref SVG_CANVAS p0);
		extern SVG_VIEWBOX _CSVGHeader.get_ViewBox();
		extern void _CSVGHeader.set_ViewBox(ref SVG_VIEWBOX p0);
	}
}
