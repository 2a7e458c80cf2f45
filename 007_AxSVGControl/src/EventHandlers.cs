/*
 * Declares the handler signatures for the parser control's events that carry data. Each takes the
 * sender and that event's typed argument object, the same types AxSVGParserCtrlEventMulticaster
 * builds before calling its parent's Raise methods. The 14 delegates match the multicaster's 14
 * methods that have arguments. Change, Hide, Click and DblClick use plain EventArgs and have no
 * delegate here. For events with ref arguments, the multicaster copies fields back after raising,
 * so whatever the argument object holds when handlers return is what the caller gets.
 */
namespace AxSVGControl
{
    using System.Windows.Forms;
    using VBRUN;

    public delegate void __SVGParserCtrl_HitTestEventHandler(object sender, __SVGParserCtrl_HitTestEvent e);

    public delegate void __SVGParserCtrl_KeyDownEventHandler(object sender, __SVGParserCtrl_KeyDownEvent e);

    public delegate void __SVGParserCtrl_KeyPressEventHandler(object sender, __SVGParserCtrl_KeyPressEvent e);

    public delegate void __SVGParserCtrl_KeyUpEventHandler(object sender, __SVGParserCtrl_KeyUpEvent e);

    public delegate void __SVGParserCtrl_MouseDownEventHandler(object sender, __SVGParserCtrl_MouseDownEvent e);

    public delegate void __SVGParserCtrl_MouseMoveEventHandler(object sender, __SVGParserCtrl_MouseMoveEvent e);

    public delegate void __SVGParserCtrl_MouseUpEventHandler(object sender, __SVGParserCtrl_MouseUpEvent e);

    public delegate void __SVGParserCtrl_NodeClickEventHandler(object sender, __SVGParserCtrl_NodeClickEvent e);

    public delegate void __SVGParserCtrl_OLECompleteDragEventHandler(object sender, __SVGParserCtrl_OLECompleteDragEvent e);

    public delegate void __SVGParserCtrl_OLEDragDropEventHandler(object sender, __SVGParserCtrl_OLEDragDropEvent e);

    public delegate void __SVGParserCtrl_OLEDragOverEventHandler(object sender, __SVGParserCtrl_OLEDragOverEvent e);

    public delegate void __SVGParserCtrl_OLEGiveFeedbackEventHandler(object sender, __SVGParserCtrl_OLEGiveFeedbackEvent e);

    public delegate void __SVGParserCtrl_OLESetDataEventHandler(object sender, __SVGParserCtrl_OLESetDataEvent e);

    public delegate void __SVGParserCtrl_OLEStartDragEventHandler(object sender, __SVGParserCtrl_OLEStartDragEvent e);
}
