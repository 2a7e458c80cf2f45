/*
 * Managed handler type matching the OnAnnEnumerate event's single int hObject argument.
 */
using System.Runtime.InteropServices;
namespace LTANNLib
{
    [ComVisible(false)]
    public delegate void _LEADRasterAnnotationEvents_OnAnnEnumerateEventHandler(int hObject);
}
