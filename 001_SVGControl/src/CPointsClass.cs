/*
 * Wraps a COM collection of points. Points can be read in from a string, added with an optional
 * key, removed by index or key, and walked with foreach. CreateRegion takes a scaling structure by
 * reference and returns an int. Each member forwards its call to the COM object.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace SVGControl
{
	[ComImport]
	[Guid("34DB0142-BE76-11D6-A880-0090275BD48A")]
	[ClassInterface(ClassInterfaceType.None)]
	public class CPointsClass : _CPoints, CPoints, IEnumerable
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809345)]
		public virtual extern int CreateRegion([In] [Out] ref SVGSCALE SVGScaling);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809346)]
		public virtual extern int ReadPoints([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string sPoints);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809347)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern CPoint Add([In] [Out] [MarshalAs(UnmanagedType.Interface)] ref CPoint mPoint, [In] [Out] [Optional] [MarshalAs(UnmanagedType.BStr)] ref string sKey);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809348)]
		public virtual extern void Remove([In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object vntIndexKey);
		/// <summary>
		/// DispId -4 is the standard COM enumerator id. The custom marshaler turns the returned COM
		/// enumerator into a .NET IEnumerator, which lets the class implement IEnumerable and be
		/// used in foreach.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(-4)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public virtual extern IEnumerator GetEnumerator();
	}
}
