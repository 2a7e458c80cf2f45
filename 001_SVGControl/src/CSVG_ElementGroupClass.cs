/*
 * Imports a COM collection of SVG elements that .NET code can add to, index, count, clear and
 * enumerate, together with an int-valued group hit-region property. All members forward to the
 * unmanaged object.
 */
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace SVGControl
{
  /// <summary>
  /// DefaultMember("Item"), together with Item's DispId 0, makes Item the default member, so
  /// late-bound callers can index the group without naming Item.
  /// </summary>
  [ComImport]
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("34DB0130-BE76-11D6-A880-0090275BD48A")]
  [DefaultMember("Item")]
  public class CSVG_ElementGroupClass : _CSVG_ElementGroup, CSVG_ElementGroup, IEnumerable
  {
    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(1745027072)]
    public virtual extern int get_GroupHitRgn();

    [MethodImpl(MethodImplOptions.InternalCall)]
    [SpecialName]
    [DispId(1745027072)]
    public virtual extern void set_GroupHitRgn([In, Out] ref int p0);

    /// <summary>
    /// Key is an optional VARIANT passed by reference, so an element can be added without one.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1610809346)]
    public virtual extern void Add([In, Out, MarshalAs(UnmanagedType.Interface)] ref CSVG_Element newItem, [In, Out, Optional, MarshalAs(UnmanagedType.Struct)] ref object Key);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1610809347)]
    public virtual extern void Remove([In, Out, MarshalAs(UnmanagedType.Struct)] ref object index);

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(0)]
    [return: MarshalAs(UnmanagedType.Interface)]
    public virtual extern CSVG_Element Item([In, Out, MarshalAs(UnmanagedType.Struct)] ref object index);

    /// <summary>
    /// Count is a method here, so managed callers write Count() rather than reading a property.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1610809348)]
    public virtual extern int Count();

    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1610809349)]
    public virtual extern void Clear();

    /// <summary>
    /// DispId -4 is DISPID_NEWENUM. The custom marshaler wraps the COM enumerator as an
    /// IEnumerator, which lets foreach walk the group, and FHidden keeps this member out of
    /// type-library browsers.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(-4)]
    [TypeLibFunc(TypeLibFuncFlags.FHidden)]
    [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.3300.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public virtual extern IEnumerator GetEnumerator();
  }
}
