/*
 * Managed handler type matching the OnAnnUserMenu event's single int nID argument.
 */
using System.Runtime.InteropServices;
namespace LTANNLib
{
    [ComVisible(false)]
    public delegate void _LEADRasterAnnotationEvents_OnAnnUserMenuEventHandler(int nID);
}
