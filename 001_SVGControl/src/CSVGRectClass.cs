/*
 * Wraps a creatable COM rectangle class, and CalculateRectPoints runs its calculation on the COM
 * object.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace SVGControl
{
	[Guid("34DB0144-BE76-11D6-A880-0090275BD48A")]
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[ClassInterface(ClassInterfaceType.None)]
	public class CSVGRectClass : _CSVGRect, CSVGRect
	{
		/// <summary>
		/// It takes no arguments and returns nothing, so any result stays inside the COM object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809346)]
		public virtual extern void CalculateRectPoints();
		// The interface's vtable gap, implemented explicitly.
		extern void _CSVGRect._VtblGap16();
	}
}
