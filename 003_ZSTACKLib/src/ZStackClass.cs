/*
 * Declares a creatable COM control class whose extern methods have no managed body, so the runtime
 * forwards each call to the underlying COM object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ZSTACKLib
{
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    [Guid("8E1313EE-1CFF-4F12-A974-1850F4B9650A")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("ZSTACKLib._DZStackEvents\0\0")]
    public class ZStackClass : _DZStack, ZStack, _DZStackEvents_Event  {
    
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(12)]
        public virtual extern void Draw();
        /// <summary>
        /// The negative dispatch ID lies in the range OLE reserves for standard members.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-552)]
        public virtual extern void AboutBox();
    }
}
