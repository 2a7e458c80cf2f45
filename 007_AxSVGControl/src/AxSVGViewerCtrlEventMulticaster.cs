/*
 * The sink that AxSVGViewerCtrl.CreateSink connects to the viewer control. It derives from
 * __SVGViewerCtrl and only stores the wrapper passed to its constructor.
 */
namespace AxSVGControl
{
    using SVGControl;
    using System.Windows.Forms;
    using VBRUN;

    public class AxSVGViewerCtrlEventMulticaster : __SVGViewerCtrl
    {
        private AxSVGViewerCtrl parent;

        public AxSVGViewerCtrlEventMulticaster(AxSVGViewerCtrl parent)
        {
            this.parent = parent;
        }
    }
}
