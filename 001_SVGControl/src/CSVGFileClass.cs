/*
 * Wraps a creatable COM class for a whole SVG file and keeps a header object and a body object as
 * properties. ReadHeader and ReadFileBody each take a piece of the file text and the object to
 * fill, both by reference, and report the result as a bool. MouseDown passes mouse input on to the
 * COM object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace SVGControl
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("34DB0134-BE76-11D6-A880-0090275BD48A")]
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class CSVGFileClass : _CSVGFile, CSVGFile
	{
		[DispId(1745027073)]
		public virtual extern CSVGHeader svgHeader
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: Out]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		[DispId(1745027072)]
		public virtual extern CSVGBody svgBody
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: Out]
			[param: MarshalAs(UnmanagedType.Interface)]
			set;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		/// <summary>
		/// svgBody is passed by reference, so the COM side may fill the body given or put a
		/// different one in its place.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809349)]
		public virtual extern bool ReadFileBody([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string sFileBody, [In] [Out] [MarshalAs(UnmanagedType.Interface)] ref CSVGBody svgBody);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809350)]
		public virtual extern bool ReadHeader([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string sFileHeader, [In] [Out] [MarshalAs(UnmanagedType.Interface)] ref CSVGHeader svgHeader);
		/// <summary>
		/// Button and Shift are 16-bit and the positions single-precision, which matches the COM
		/// signature. All four are in/out, so their values may change during the call.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809351)]
		public virtual extern void MouseDown([In] [Out] ref short Button, [In] [Out] ref short Shift, [In] [Out] ref float xPos, [In] [Out] ref float yPos);
		// The interface declares the ByRef properties above as get_/set_ methods: implemented explicitly.
		extern CSVGHeader _CSVGFile.get_svgHeader();
		/// <summary>
		/// The COM interface sets the header and the body by reference; these explicit members map
		/// that form onto the properties.
		/// </summary>
		extern void _CSVGFile.set_svgHeader(ref CSVGHeader p0);
		extern CSVGBody _CSVGFile.get_svgBody();
		extern void _CSVGFile.set_svgBody(ref CSVGBody p0);
	}
}
