/*
 * Managed handler type matching OnEnumerateHandle: an int and a LEADRasterAnnHandleInfo interface.
 */
using System.Runtime.InteropServices;
namespace LTANNLib
{
    [ComVisible(false)]
    public delegate void _LEADRasterAnnotationEvents_OnEnumerateHandleEventHandler(int hObject, [In, MarshalAs(UnmanagedType.Interface)] LEADRasterAnnHandleInfo AnnHandleInfo);
}
