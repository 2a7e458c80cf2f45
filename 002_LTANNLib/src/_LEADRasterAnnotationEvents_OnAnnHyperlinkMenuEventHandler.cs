/*
 * Managed handler type matching OnAnnHyperlinkMenu: a LEADRasterVariant interface and a short
 * count.
 */
using System.Runtime.InteropServices;
using LTRASTERVARIANTLib;
namespace LTANNLib
{
    [ComVisible(false)]
    public delegate void _LEADRasterAnnotationEvents_OnAnnHyperlinkMenuEventHandler([In, MarshalAs(UnmanagedType.Interface)] LEADRasterVariant paObjects, short uCount);
}
