/*
 * Managed handler type matching the OnAnnChange event's single int argument; ComVisible false
 * keeps it out of COM.
 */
using System.Runtime.InteropServices;
namespace LTANNLib
{
    [ComVisible(false)]
    public delegate void _LEADRasterAnnotationEvents_OnAnnChangeEventHandler(int hAnnObject);
}
