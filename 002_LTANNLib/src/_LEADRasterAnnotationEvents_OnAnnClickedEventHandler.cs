/*
 * Managed handler type matching the OnAnnClicked event's single int argument.
 */
using System.Runtime.InteropServices;
namespace LTANNLib
{
    [ComVisible(false)]
    public delegate void _LEADRasterAnnotationEvents_OnAnnClickedEventHandler(int hAnnObject);
}
