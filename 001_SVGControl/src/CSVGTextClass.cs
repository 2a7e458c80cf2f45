/*
 * Wraps a creatable COM text class. It exposes an angle and a bounding RECT, and
 * CalculateTextPoints works on the COM object using a device-context handle and a scaling
 * structure.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace SVGControl
{
	[Guid("34DB014C-BE76-11D6-A880-0090275BD48A")]
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[ClassInterface(ClassInterfaceType.None)]
	public class CSVGTextClass : _CSVGText, CSVGText
	{
		[DispId(1745027073)]
		public virtual extern double Angle
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: Out]
			set;
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[DispId(1745027072)]
		public virtual extern RECT BoundingRect
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: Out]
			set;
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		/// <summary>
		/// hdc is a 32-bit int handle. Both arguments are in/out, so the COM side may change them.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809348)]
		public virtual extern void CalculateTextPoints([In] [Out] ref int hdc, [In] [Out] ref SVGSCALE aScale);
		// The interface's vtable gap and its get_/set_ methods of the ByRef properties above: implemented explicitly.
		extern void _CSVGText._VtblGap16();
		/// <summary>
		/// The COM interface sets these properties by reference; these explicit members map that
		/// form onto the properties.
		/// </summary>
		extern double _CSVGText.get_Angle();
		extern void _CSVGText.set_Angle(ref double p0);
		extern RECT _CSVGText.get_BoundingRect();
		extern void _CSVGText.set_BoundingRect(ref RECT p0);
	}
}
