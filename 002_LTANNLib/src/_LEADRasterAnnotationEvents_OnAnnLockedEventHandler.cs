/*
 * Managed handler type matching the OnAnnLocked event's single int argument.
 */
using System.Runtime.InteropServices;
namespace LTANNLib
{
    [ComVisible(false)]
    public delegate void _LEADRasterAnnotationEvents_OnAnnLockedEventHandler(int hAnnObject);
}
