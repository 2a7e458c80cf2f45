/*
 * Declares managed views of COM interfaces and plain records exposed by a native SVG viewer
 * component, so .NET code can call it through runtime-generated interop stubs instead of
 * implementing anything itself. Apart from the slot placeholder in the first interface, every
 * member is marked InternalCall with a Runtime code type, so there are no bodies here and each
 * call is forwarded to the native object. Early-bound calls go through the interface's vtable by
 * position, so the order of members inside each interface is part of the contract with the native
 * side. Late-bound callers go by DispId instead. The two sequential structs mirror native records
 * field by field, so their order and packing matter as well.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections;
using VBRUN;
using VBA;
using MSComctlLib;
namespace SVGControl
{
	/// <summary>
	/// The Guid is the interface identity the runtime asks the native object for when a COM object
	/// is cast to this type, so it must match the native interface exactly or the cast fails.
	/// </summary>
	[ComImport, TypeLibType(16), Guid("20617FF7-DBFF-4791-B802-93005877A930")]
	public interface SVGViewerCtrl___v2
	{
		/// <summary>
		/// The runtime treats a method whose name starts with _VtblGap as a placeholder that
		/// reserves vtable slots, not as a callable member, so every declaration after it binds to
		/// the later native slots; deleting it or adding members above it would shift every
		/// following call onto the wrong native function.
		/// </summary>
		void _VtblGap7_482();

		/// <summary>
		/// Getter and setter share one DispId; a late-bound caller tells them apart by invoke kind
		/// (property get or put), while early-bound calls use their separate vtable slots.
		/// </summary>
		[DispId(1073938443)]
		double mdTextAngle
		{
			[DispId(1073938443), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
			[param: In][DispId(1073938443), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			set;
		}

		[DispId(1745027080)]
		eCOLOURTYPE ColourType
		{
			[DispId(1745027080), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
			[param: In][DispId(1745027080), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			set;
		}

		[DispId(1745027079)]
		ColorConstants DefinedColour
		{
			[DispId(1745027079), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
			[param: In][DispId(1745027079), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			set;
		}

		/// <summary>
		/// Here the setter is declared before the getter, while most neighbouring pairs put the
		/// getter first; declaration order decides which native slot each call reaches, so swapping
		/// the two would send reads to the write function and writes to the read function.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1745027078)]
		void set_MouseMode([In][Out] ref MouseModes p0);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1745027078)]
		MouseModes get_MouseMode();

		/// <summary>
		/// A bool in a COM interface marshals by default as a VARIANT_BOOL, so the native side sees
		/// true as -1 rather than 1.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1745027077)]
		bool get_ReticuleSelected();
		/// <summary>
		/// Setters in this form take the new value by reference, so C# callers must pass a
		/// variable, not a literal. Because of [In][Out], any change the native side makes is
		/// copied back into that variable.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1745027077)]
		void set_ReticuleSelected([In][Out] ref bool p0);

		[DispId(1745027076), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		double get_Angle();
		[DispId(1745027076), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void set_Angle([In][Out] ref double p0);

		/// <summary>
		/// This is a separate member from the Calibration property pair below, with its own DispId;
		/// nothing declared here ties its result to the value written through set_Calibration.
		/// </summary>
		[DispId(1610809353), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		double SVGCalibration();

		[DispId(1745027075), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void set_Calibration([In][Out] ref double p0);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1745027075)]
		double get_Calibration();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1745027074)]
		void set_ImageServer([In][Out] ref int p0);
		[DispId(1745027074), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		int get_ImageServer();

		/// <summary>
		/// Set-only: the assigned object is handed over as an IDispatch pointer. With no getter,
		/// the current value cannot be read back through this interface.
		/// </summary>
		[DispId(1745027073)]
		object LipImage
		{
			[DispId(1745027073), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[param: In, MarshalAs(UnmanagedType.IDispatch)]
			set;
		}

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1745027072)]
		void set_LiveMode([In][Out] ref bool p0);
		[DispId(1745027072), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		bool get_LiveMode();

		/// <summary>
		/// Handle-like arguments throughout this interface are 32-bit int, so a caller holding an
		/// IntPtr must narrow it before the call; the file reference is passed as an interface
		/// pointer by reference.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610809354)]
		int DisplayReticule([In][Out][MarshalAs(UnmanagedType.Interface)] ref CSVGFile svgFile, [In][Out] ref int hWnd);

		[DispId(1610809355), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		int DisplayReticuleOnDC([In][Out][MarshalAs(UnmanagedType.Interface)] ref CSVGFile svgFile, [In][Out] ref int hdc);

		[DispId(1610809356), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void ClearReticule();

		/// <summary>
		/// All four coordinates are [In][Out] by reference, so values are copied in and anything
		/// the native side writes is copied back into the caller's variables.
		/// </summary>
		[DispId(1610809360), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void RotateReticule([In][Out] ref int hWnd, [In][Out] ref float xPos, [In][Out] ref float yPos, [In][Out] ref float xOrigin, [In][Out] ref float yOrigin);

		/// <summary>
		/// RotateReticule and RotateReticule1 have identical parameter lists, so C# needs distinct
		/// names for them; each still binds to its own DispId and slot. MoveReticule1 follows the
		/// same pattern.
		/// </summary>
		[DispId(1610809361), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void RotateReticule1([In][Out] ref int hdc, [In][Out] ref float xPos, [In][Out] ref float yPos, [In][Out] ref float xOrigin, [In][Out] ref float yOrigin);

		[DispId(1610809365), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void MoveReticule([In][Out] ref int hWnd, [In][Out] ref float lXpos, [In][Out] ref float lYpos);

		[DispId(1610809366), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void MoveReticule1([In][Out] ref int hdc, [In][Out] ref float lXpos, [In][Out] ref float lYpos);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610809371)]
		int SetOldObject([In][Out] ref int hdc, [In][Out] ref int hOriginal);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610809372)]
		Handles HitTestReticule([In][Out] ref float X, [In][Out] ref float Y);

		[DispId(1610809373), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		bool DrawSelectionHandles([In][Out] ref int hdc);

		/// <summary>
		/// UnmanagedType.Struct on an object parameter marshals it as a VARIANT, so a boxed value
		/// or an object reference can travel through the same argument, and by reference the native
		/// side may replace it.
		/// </summary>
		[DispId(1610809374), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void MoveElement([In][Out][MarshalAs(UnmanagedType.Struct)] ref object anElement, [In][Out] ref SVGTRANSLATE aTranslate);

		[DispId(1610809375), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void RotateElement([In][Out][MarshalAs(UnmanagedType.Struct)] ref object anElement, [In][Out] ref SVGROTATE aRotate);

		[DispId(1610809376), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void InvalidateRegion([In][Out] ref int hWnd);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610809377)]
		void ResizeReticule([In][Out] ref int hdc, [In][Out] ref float xPos, [In][Out] ref float yPos, [In][Out] ref float xOrigin, [In][Out] ref float yOrigin);

		[DispId(1610809378), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void DrawTEST([In][Out] ref int hdc);

		[DispId(1745027109)]
		ColorConstants PreviewColour
		{
			[DispId(1745027109), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
			[param: In][DispId(1745027109), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			set;
		}

		[DispId(1745027108)]
		eCOLOURTYPE PreviewColourType
		{
			[DispId(1745027108), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
			[param: In][DispId(1745027108), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			set;
		}

		/// <summary>
		/// Read-only: there is no setter, so the preview scale can only be observed, and it comes
		/// back as an SVGSCALE value, not a shared reference.
		/// </summary>
		[DispId(1745027107)]
		SVGSCALE PreviewScale
		{
			[DispId(1745027107), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
		}

		/// <summary>
		/// Width and height are passed by reference like the other scalars, so whatever the native
		/// side leaves in them is visible to the caller after the call.
		/// </summary>
		[DispId(1610809382), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void DisplayPreview([In][Out][MarshalAs(UnmanagedType.Interface)] ref CSVGFile svgFile, [In][Out] ref int hdc, [In][Out] ref int lPreviewWidth, [In][Out] ref int lPreviewHeight);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1745027111)]
		void set_PeripheralServer([In][Out] ref int p0);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1745027111)]
		int get_PeripheralServer();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1745027113)]
		void set_MagnificationBase([In][Out] ref double p0);
		[DispId(1745027113), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		double get_MagnificationBase();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1745027112)]
		void set_Magnification([In][Out] ref double p0);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1745027112)]
		double get_Magnification();
	}
	/// <summary>
	/// Sequential layout with Pack = 4 and two ints gives an 8-byte record, mlWidth at offset 0 and
	/// mlHeight at offset 4; native code reads it by position, not by name.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4), Guid("34DB011C-BE76-11D6-A880-0090275BD48A")]
	public struct SVG_CANVAS
	{
		public int mlWidth;
		public int mlHeight;
	}
	/// <summary>
	/// Four ints give a 16-byte record at offsets 0, 4, 8 and 12 in left, top, right, bottom order;
	/// reordering these fields would change which value the native side reads for each edge.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 4), Guid("34DB011D-BE76-11D6-A880-0090275BD48A")]
	public struct SVG_VIEWBOX
	{
		public int mlLeft;
		public int mlTop;
		public int mlRight;
		public int mlBottom;
	}

	/// <summary>
	/// Each coordinate pair declares its setter before its getter; as with the viewer interface,
	/// that order fixes the slot each call uses and must be kept.
	/// </summary>
	[ComImport, Guid("34DB011E-BE76-11D6-A880-0090275BD48A"), TypeLibType(4304)]
	public interface _CPoint
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1745027073)]
		void set_X([In][Out] ref double p0);
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1745027073)]
		double get_X();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1745027072)]
		void set_Y([In][Out] ref double p0);
		[DispId(1745027072), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		double get_Y();
	}

	/// <summary>
	/// Deriving from IEnumerable lets foreach walk the collection once the runtime has marshaled
	/// its enumerator, see GetEnumerator below.
	/// </summary>
	[ComImport, Guid("34DB0141-BE76-11D6-A880-0090275BD48A"), TypeLibType(4304)]
	public interface _CPoints : IEnumerable
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610809345)]
		int CreateRegion([In][Out] ref SVGSCALE SVGScaling);

		/// <summary>
		/// The text goes across as a BSTR by reference, so the native side may hand back a
		/// different string in the caller's variable.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610809346)]
		int ReadPoints([In][Out][MarshalAs(UnmanagedType.BStr)] ref string sPoints);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610809347)]
		[return: MarshalAs(UnmanagedType.Interface)]
		CPoint Add([In][Out][MarshalAs(UnmanagedType.Interface)] ref CPoint mPoint, [In, Out, Optional, MarshalAs(UnmanagedType.BStr)] ref string sKey);

		/// <summary>
		/// The argument is marshaled as a VARIANT, so a boxed number or a string can be passed in
		/// the same parameter.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610809348)]
		void Remove([In][Out][MarshalAs(UnmanagedType.Struct)] ref object vntIndexKey);

		/// <summary>
		/// DispId -4 is the standard COM new-enum identifier, and the custom marshaler wraps the
		/// native enumerator as a managed IEnumerator; the new modifier hides
		/// IEnumerable.GetEnumerator so foreach reaches this marshaled version.
		/// </summary>
		[DispId(-4)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(64)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new IEnumerator GetEnumerator();
	}
	/// <summary>
	/// Unlike _CPoints, this interface does not derive from IEnumerable and NewEnum has an ordinary
	/// DispId, so foreach cannot use it directly; the raw IUnknown that NewEnum returns is left for
	/// the caller to handle.
	/// </summary>
	[ComImport, Guid("34DB0131-BE76-11D6-A880-0090275BD48A"), TypeLibType(4304)]
	public interface _CSVGBody
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1745027074)]
		POINTAPI get_ReticuleCentre();
		[DispId(1745027074), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void set_ReticuleCentre([In][Out] ref POINTAPI p0);

		[DispId(1745027073), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		int get_ReticuleHitRgn();
		[DispId(1745027073), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void set_ReticuleHitRgn([In][Out] ref int p0);

		[DispId(1610809350), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void Remove([In][Out][MarshalAs(UnmanagedType.Struct)] ref object index);

		/// <summary>
		/// Count is a method here, not a property, so callers write Count().
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610809352)]
		int Count();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610809353)]
		void Clear();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610809354)]
		[return: MarshalAs(UnmanagedType.IUnknown)]
		object NewEnum();

		/// <summary>
		/// Both trailing parameters are Optional and [In][Out] by reference, so a caller that
		/// supplies its own position or group variable sees whatever value the native side leaves
		/// in it.
		/// </summary>
		[DispId(1610809355), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void ReadFileElements([In][Out][MarshalAs(UnmanagedType.BStr)] ref string sSVGDoc, [In, Out, Optional] ref int lElementPos, [In][Out][MarshalAs(UnmanagedType.Interface), Optional] ref CSVG_ElementGroup aGroup);
	}
	/// <summary>
	/// Exposes a single member whose bounding rectangle comes back as a RECT value copied out of
	/// the native call.
	/// </summary>
	[ComImport, Guid("34DB0145-BE76-11D6-A880-0090275BD48A"), TypeLibType(4304)]
	public interface _CSVGEllipse
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1610809344)]
		RECT BoundingRect();
	}
}
