/*
 * Managed handler type matching OnAnnSelect: a LEADRasterVariant interface and a short count.
 */
using System.Runtime.InteropServices;
using LTRASTERVARIANTLib;
namespace LTANNLib
{
    [ComVisible(false)]
    public delegate void _LEADRasterAnnotationEvents_OnAnnSelectEventHandler([In, MarshalAs(UnmanagedType.Interface)] LEADRasterVariant paObjects, short uCount);
}
