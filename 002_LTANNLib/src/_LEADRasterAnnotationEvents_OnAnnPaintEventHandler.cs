/*
 * Managed handler type matching the OnAnnPaint event's single int hDC argument.
 */
using System.Runtime.InteropServices;
namespace LTANNLib
{
    [ComVisible(false)]
    public delegate void _LEADRasterAnnotationEvents_OnAnnPaintEventHandler(int hDC);
}
