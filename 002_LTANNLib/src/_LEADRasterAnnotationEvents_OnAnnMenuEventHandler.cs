/*
 * Managed handler type matching the OnAnnMenu event's single int hMenu argument.
 */
using System.Runtime.InteropServices;
namespace LTANNLib
{
    [ComVisible(false)]
    public delegate void _LEADRasterAnnotationEvents_OnAnnMenuEventHandler(int hMenu);
}
