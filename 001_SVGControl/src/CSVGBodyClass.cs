/*
 * Wraps a creatable COM class that holds the body of an SVG document as a collection of elements.
 * ReadFileElements fills the collection from document text, and Remove, Count, Clear and NewEnum
 * manage it. The class also exposes a reticule centre point and an int reticule hit-region value.
 * Each call goes straight to the COM object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace SVGControl
{
	[Guid("34DB0132-BE76-11D6-A880-0090275BD48A")]
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[ClassInterface(ClassInterfaceType.None)]
	public class CSVGBodyClass : _CSVGBody, CSVGBody
	{
		[DispId(1745027074)]
		public virtual extern POINTAPI ReticuleCentre
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: Out]
			set;
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[DispId(1745027073)]
		public virtual extern int ReticuleHitRgn
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: Out]
			set;
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809350)]
		public virtual extern void Remove([In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object index);
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809352)]
		public virtual extern int Count();
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809353)]
		public virtual extern void Clear();
		/// <summary>
		/// The enumerator comes back as a bare IUnknown, and this class does not implement
		/// IEnumerable, so foreach cannot be used on it directly.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809354)]
		[return: MarshalAs(UnmanagedType.IUnknown)]
		public virtual extern object NewEnum();
		/// <summary>
		/// The element position and the group are optional in/out arguments, so the COM side can
		/// move lElementPos forward and hand back a group while it reads.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809355)]
		public virtual extern void ReadFileElements([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string sSVGDoc, [In] [Out] [Optional] ref int lElementPos, [In] [Out] [Optional] [MarshalAs(UnmanagedType.Interface)] ref CSVG_ElementGroup aGroup);
		// The interface declares the ByRef properties above as get_/set_ methods: implemented explicitly.
		extern POINTAPI _CSVGBody.get_ReticuleCentre();
		/// <summary>
		/// The COM interface takes the new value by reference; these explicit members keep that
		/// form off the class's public surface.
		/// </summary>
		extern void _CSVGBody.set_ReticuleCentre(ref POINTAPI p0);
		extern int _CSVGBody.get_ReticuleHitRgn();
		extern void _CSVGBody.set_ReticuleHitRgn(ref int p0);
	}
}
