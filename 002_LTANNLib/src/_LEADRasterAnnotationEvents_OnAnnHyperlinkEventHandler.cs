/*
 * Managed handler type matching OnAnnHyperlink: an int, a short count, then five ints.
 */
using System.Runtime.InteropServices;
namespace LTANNLib
{
    [ComVisible(false)]
    public delegate void _LEADRasterAnnotationEvents_OnAnnHyperlinkEventHandler(int hObject, short iParamCount, int lParam1, int lParam2, int lParam3, int lParam4, int lParam5);
}
