/*
 * Managed handler type matching OnLtAnnEvent: three int arguments, uMsg, wParam and lParam.
 */
using System.Runtime.InteropServices;
namespace LTANNLib
{
    [ComVisible(false)]
    public delegate void _LEADRasterAnnotationEvents_OnLtAnnEventEventHandler(int uMsg, int wParam, int lParam);
}
