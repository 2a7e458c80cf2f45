/*
 * Managed handler type matching the OnAnnToolChecked event's single short iTool argument.
 */
using System.Runtime.InteropServices;
namespace LTANNLib
{
    [ComVisible(false)]
    public delegate void _LEADRasterAnnotationEvents_OnAnnToolCheckedEventHandler(short iTool);
}
