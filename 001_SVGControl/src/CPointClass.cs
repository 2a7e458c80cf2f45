/*
 * Wraps a COM point class so managed code can read and write its X and Y coordinates. Every member
 * is extern with InternalCall, so each call is handed by the runtime to the underlying COM object
 * and no managed code runs.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace SVGControl
{
	[Guid("34DB011F-BE76-11D6-A880-0090275BD48A")]
	[ComImport]
	[ClassInterface(ClassInterfaceType.None)]
	public class CPointClass : _CPoint, CPoint
	{
		/// <summary>
		/// The DispId identifies the property to late-bound COM callers; the setter's value is
		/// marshaled both in and out.
		/// </summary>
		[DispId(1745027073)]
		public virtual extern double X
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: Out]
			set;
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		[DispId(1745027072)]
		public virtual extern double Y
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: Out]
			set;
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		// The interface declares the ByRef properties above as get_/set_ methods: implemented explicitly.
		extern double _CPoint.get_X();
		/// <summary>
		/// The COM interface takes the new value by reference.
		/// </summary>
		extern void _CPoint.set_X(ref double p0);
		extern double _CPoint.get_Y();
		extern void _CPoint.set_Y(ref double p0);
	}
}
