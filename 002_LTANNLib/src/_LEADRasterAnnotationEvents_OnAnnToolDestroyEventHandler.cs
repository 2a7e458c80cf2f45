/*
 * Managed handler type matching the parameterless OnAnnToolDestroy event.
 */
using System.Runtime.InteropServices;
namespace LTANNLib
{
    [ComVisible(false)]
    public delegate void _LEADRasterAnnotationEvents_OnAnnToolDestroyEventHandler();
}
