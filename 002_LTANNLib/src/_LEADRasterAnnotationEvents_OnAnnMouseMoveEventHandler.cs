/*
 * Managed handler type matching OnAnnMouseMove: short Button and Shift, int X and Y.
 */
using System.Runtime.InteropServices;
namespace LTANNLib
{
    [ComVisible(false)]
    public delegate void _LEADRasterAnnotationEvents_OnAnnMouseMoveEventHandler(short Button, short Shift, int X, int Y);
}
