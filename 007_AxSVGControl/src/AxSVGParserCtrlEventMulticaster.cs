/*
 * Receives events from the SVG parser ActiveX control and turns each one into a .NET event raised
 * on the AxSVGParserCtrl wrapper it was built with. Each method handles one event. It wraps the
 * event's arguments in a matching event object, or in a plain EventArgs when the event has no
 * arguments. It then calls the parent's matching Raise method with the parent as sender. Where the
 * arguments are ref, it copies the event object's fields back afterwards, so values left there by
 * handlers reach whoever fired the event. The only state is the parent reference, which every
 * method uses.
 */
namespace AxSVGControl
{
    using MSComctlLib;
    using SVGControl;
    using System;
    using System.Windows.Forms;
    using VBRUN;

    public class AxSVGParserCtrlEventMulticaster : __SVGParserCtrl
    {
        /// <summary>
        /// The wrapper whose Raise methods receive every event. It is set once in the constructor
        /// and never changed here.
        /// </summary>
        private AxSVGParserCtrl parent;

        /// <summary>
        /// A null parent is stored as given; the first event would then throw
        /// NullReferenceException.
        /// </summary>
        public AxSVGParserCtrlEventMulticaster(AxSVGParserCtrl parent)
        {
            this.parent = parent;
        }

        public virtual void Change()
        {
            // Change, Hide, DblClick and Click carry no data, so each sends a new empty EventArgs.
            EventArgs e = new EventArgs();
            this.parent.RaiseOnChange(this.parent, e);
        }

        public virtual void Hide()
        {
            EventArgs e = new EventArgs();
            this.parent.RaiseOnHideEvent(this.parent, e);
        }

        public virtual void HitTest(ref float x, ref float y, ref short hitResult)
        {
            // The event object starts with the caller's current x, y and hitResult.
            __SVGParserCtrl_HitTestEvent e = new __SVGParserCtrl_HitTestEvent(x, y, hitResult);
            this.parent.RaiseOnHitTest(this.parent, e);
            // Copying back after raising is what lets handlers answer. For example, if the event
            // arrives with hitResult 0 and a handler leaves e.hitResult at 2, the caller sees 2;
            // without these three lines any handler changes would be lost.
            x = e.x;
            y = e.y;
            hitResult = e.hitResult;
        }

        public virtual void NodeClick(MSComctlLib.Node node)
        {
            // NodeClick's only argument is not ref, so nothing is copied back.
            __SVGParserCtrl_NodeClickEvent e = new __SVGParserCtrl_NodeClickEvent(node);
            this.parent.RaiseOnNodeClick(this.parent, e);
        }

        public virtual void OLEStartDrag(ref VBRUN.DataObject data, ref int allowedEffects)
        {
            __SVGParserCtrl_OLEStartDragEvent e = new __SVGParserCtrl_OLEStartDragEvent(data, allowedEffects);
            this.parent.RaiseOnOLEStartDrag(this.parent, e);
            // data is copied back too, so a handler can replace the DataObject reference itself,
            // not only change its contents.
            data = e.data;
            allowedEffects = e.allowedEffects;
        }

        public virtual void OLESetData(ref VBRUN.DataObject data, ref short dataFormat)
        {
            __SVGParserCtrl_OLESetDataEvent e = new __SVGParserCtrl_OLESetDataEvent(data, dataFormat);
            this.parent.RaiseOnOLESetData(this.parent, e);
            data = e.data;
            dataFormat = e.dataFormat;
        }

        public virtual void OLEGiveFeedback(ref int effect, ref bool defaultCursors)
        {
            __SVGParserCtrl_OLEGiveFeedbackEvent e = new __SVGParserCtrl_OLEGiveFeedbackEvent(effect, defaultCursors);
            this.parent.RaiseOnOLEGiveFeedback(this.parent, e);
            effect = e.effect;
            defaultCursors = e.defaultCursors;
        }

        public virtual void OLEDragOver(ref VBRUN.DataObject data, ref int effect, ref short button, ref short shift, ref float x, ref float y, ref short state)
        {
            // The seven arguments go into the event object in declaration order and are written
            // back in that order after raising.
            __SVGParserCtrl_OLEDragOverEvent e = new __SVGParserCtrl_OLEDragOverEvent(data, effect, button, shift, x, y, state);
            this.parent.RaiseOnOLEDragOver(this.parent, e);
            data = e.data;
            effect = e.effect;
            button = e.button;
            shift = e.shift;
            x = e.x;
            y = e.y;
            state = e.state;
        }

        public virtual void OLEDragDrop(ref VBRUN.DataObject data, ref int effect, ref short button, ref short shift, ref float x, ref float y)
        {
            __SVGParserCtrl_OLEDragDropEvent e = new __SVGParserCtrl_OLEDragDropEvent(data, effect, button, shift, x, y);
            this.parent.RaiseOnOLEDragDrop(this.parent, e);
            data = e.data;
            effect = e.effect;
            button = e.button;
            shift = e.shift;
            x = e.x;
            y = e.y;
        }

        public virtual void OLECompleteDrag(ref int effect)
        {
            __SVGParserCtrl_OLECompleteDragEvent e = new __SVGParserCtrl_OLECompleteDragEvent(effect);
            this.parent.RaiseOnOLECompleteDrag(this.parent, e);
            // The effect a handler leaves in e.effect replaces the caller's value.
            effect = e.effect;
        }

        public virtual void MouseUp(ref short button, ref short shift, ref float x, ref float y)
        {
            // The three mouse methods share one shape: four ref values in, the same four copied
            // back after raising.
            __SVGParserCtrl_MouseUpEvent e = new __SVGParserCtrl_MouseUpEvent(button, shift, x, y);
            this.parent.RaiseOnMouseUpEvent(this.parent, e);
            button = e.button;
            shift = e.shift;
            x = e.x;
            y = e.y;
        }

        public virtual void MouseMove(ref short button, ref short shift, ref float x, ref float y)
        {
            __SVGParserCtrl_MouseMoveEvent e = new __SVGParserCtrl_MouseMoveEvent(button, shift, x, y);
            this.parent.RaiseOnMouseMoveEvent(this.parent, e);
            button = e.button;
            shift = e.shift;
            x = e.x;
            y = e.y;
        }

        public virtual void MouseDown(ref short button, ref short shift, ref float x, ref float y)
        {
            __SVGParserCtrl_MouseDownEvent e = new __SVGParserCtrl_MouseDownEvent(button, shift, x, y);
            this.parent.RaiseOnMouseDownEvent(this.parent, e);
            button = e.button;
            shift = e.shift;
            x = e.x;
            y = e.y;
        }

        public virtual void KeyUp(ref short keyCode, ref short shift)
        {
            // keyCode and shift are both returned, so a handler's replacement values are what the
            // caller reads after the call.
            __SVGParserCtrl_KeyUpEvent e = new __SVGParserCtrl_KeyUpEvent(keyCode, shift);
            this.parent.RaiseOnKeyUpEvent(this.parent, e);
            keyCode = e.keyCode;
            shift = e.shift;
        }

        public virtual void KeyPress(ref short keyAscii)
        {
            __SVGParserCtrl_KeyPressEvent e = new __SVGParserCtrl_KeyPressEvent(keyAscii);
            this.parent.RaiseOnKeyPressEvent(this.parent, e);
            // The caller gets back whatever keyAscii value the event object holds once handlers
            // return.
            keyAscii = e.keyAscii;
        }

        public virtual void KeyDown(ref short keyCode, ref short shift)
        {
            __SVGParserCtrl_KeyDownEvent e = new __SVGParserCtrl_KeyDownEvent(keyCode, shift);
            this.parent.RaiseOnKeyDownEvent(this.parent, e);
            keyCode = e.keyCode;
            shift = e.shift;
        }

        public virtual void DblClick()
        {
            EventArgs e = new EventArgs();
            this.parent.RaiseOnDblClick(this.parent, e);
        }

        public virtual void Click()
        {
            EventArgs e = new EventArgs();
            this.parent.RaiseOnClickEvent(this.parent, e);
        }
    }
}
