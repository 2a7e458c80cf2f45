/*
 * Wraps a creatable COM ellipse class. BoundingRect returns the ellipse's bounding rectangle as a
 * RECT, computed by the COM object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace SVGControl
{
	[Guid("34DB0146-BE76-11D6-A880-0090275BD48A")]
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[ClassInterface(ClassInterfaceType.None)]
	public class CSVGEllipseClass : _CSVGEllipse, CSVGEllipse
	{
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809344)]
		public virtual extern RECT BoundingRect();
	}
}
