/*
 * Turns callbacks from the raster view control's COM event interface into .NET events. The COM
 * side calls a method on AxLEADRasterViewEventMulticaster. That method packs the call's arguments
 * into one of the small argument classes declared here, or into a plain EventArgs when there are
 * none. It then hands the object to the matching RaiseOn method of the AxLEADRasterView it was
 * built with, passing that control as the sender. The delegates give the handler signature for
 * each argument class, and the mouse argument classes can also be built from Windows Forms mouse
 * data and converted back to it.
 */
using System;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace AxLTRASTERVIEWLib
{
    /// <summary>
    /// Each handler delegate takes the object that raised the event and the argument object; the
    /// multicaster below always supplies its parent control as the sender.
    /// </summary>
    public delegate void _LEADRasterViewEvents_AnimateEventHandler(object sender, _LEADRasterViewEvents_AnimateEvent e);

    public delegate void _LEADRasterViewEvents_ChangeEventHandler(object sender, _LEADRasterViewEvents_ChangeEvent e);

    public delegate void _LEADRasterViewEvents_KeyDownEventHandler(object sender, _LEADRasterViewEvents_KeyDownEvent e);

    public delegate void _LEADRasterViewEvents_KeyPressEventHandler(object sender, _LEADRasterViewEvents_KeyPressEvent e);

    public delegate void _LEADRasterViewEvents_KeyUpEventHandler(object sender, _LEADRasterViewEvents_KeyUpEvent e);

    public delegate void _LEADRasterViewEvents_LtAnnEventEventHandler(object sender, _LEADRasterViewEvents_LtAnnEventEvent e);

    public delegate void _LEADRasterViewEvents_LtAnnHypLinkEventHandler(object sender, _LEADRasterViewEvents_LtAnnHypLinkEvent e);

    public delegate void _LEADRasterViewEvents_MagGlassExt2EventHandler(object sender, _LEADRasterViewEvents_MagGlassExt2Event e);

    public delegate void _LEADRasterViewEvents_MagGlassExtEventHandler(object sender, _LEADRasterViewEvents_MagGlassExtEvent e);

    public delegate void _LEADRasterViewEvents_MagGlassOwnerDrawEventHandler(object sender, _LEADRasterViewEvents_MagGlassOwnerDrawEvent e);

    /// <summary>
    /// The numbered mouse handlers use the same shared mouse base as the plain ones, but their
    /// argument types differ, so a handler written for one set cannot be attached to the other.
    /// </summary>
    public delegate void _LEADRasterViewEvents_MouseDown2EventHandler(object sender, _LEADRasterViewEvents_MouseDown2Event e);

    public delegate void _LEADRasterViewEvents_MouseDownEventHandler(object sender, _LEADRasterViewEvents_MouseDownEvent e);

    public delegate void _LEADRasterViewEvents_MouseMove2EventHandler(object sender, _LEADRasterViewEvents_MouseMove2Event e);

    public delegate void _LEADRasterViewEvents_MouseMoveEventHandler(object sender, _LEADRasterViewEvents_MouseMoveEvent e);

    public delegate void _LEADRasterViewEvents_MouseUp2EventHandler(object sender, _LEADRasterViewEvents_MouseUp2Event e);

    public delegate void _LEADRasterViewEvents_MouseUpEventHandler(object sender, _LEADRasterViewEvents_MouseUpEvent e);

    public delegate void _LEADRasterViewEvents_MouseWheelEventHandler(object sender, _LEADRasterViewEvents_MouseWheelEvent e);

    public delegate void _LEADRasterViewEvents_OLECompleteDragEventHandler(object sender, _LEADRasterViewEvents_OLECompleteDragEvent e);

    public delegate void _LEADRasterViewEvents_OLEDragOverEventHandler(object sender, _LEADRasterViewEvents_OLEDragOverEvent e);

    public delegate void _LEADRasterViewEvents_OLEStartDragEventHandler(object sender, _LEADRasterViewEvents_OLEStartDragEvent e);

    public delegate void _LEADRasterViewEvents_OleDropFileEventHandler(object sender, _LEADRasterViewEvents_OleDropFileEvent e);

    public delegate void _LEADRasterViewEvents_PaintEventHandler(object sender, _LEADRasterViewEvents_PaintEvent e);

    public delegate void _LEADRasterViewEvents_PaintNotificationEventHandler(object sender, _LEADRasterViewEvents_PaintNotificationEvent e);

    public delegate void _LEADRasterViewEvents_PanWinEventHandler(object sender, _LEADRasterViewEvents_PanWinEvent e);

    public delegate void _LEADRasterViewEvents_ProgressStatusEventHandler(object sender, _LEADRasterViewEvents_ProgressStatusEvent e);

    public delegate void _LEADRasterViewEvents_ZoomInDoneEventHandler(object sender, _LEADRasterViewEvents_ZoomInDoneEvent e);

    /// <summary>
    /// Argument holder for owner-drawn magnifying glass calls: window and memory device context
    /// handles, a position and the glass rectangle, each stored exactly as received. The fields are
    /// public and writable, but the multicaster does not read the object back after its Raise call
    /// returns.
    /// </summary>
    public class _LEADRasterViewEvents_MagGlassOwnerDrawEvent
    {
        public int hWnd;
        public int hMemDC;
        public int lXPos;
        public int lYPos;
        public int lMagGlassTop;
        public int lMagGlassLeft;
        public int lMagGlassBottom;
        public int lMagGlassRight;

        /// <summary>
        /// The parameter order puts top before left and bottom before right; callers must follow
        /// it, as the multicaster does, or the rectangle sides end up swapped.
        /// </summary>
        public _LEADRasterViewEvents_MagGlassOwnerDrawEvent(int hWnd, int hMemDC, int lXPos, int lYPos, int lMagGlassTop, int lMagGlassLeft,
                                                            int lMagGlassBottom, int lMagGlassRight)
        {
            this.hWnd = hWnd;
            this.hMemDC = hMemDC;
            this.lXPos = lXPos;
            this.lYPos = lYPos;
            this.lMagGlassTop = lMagGlassTop;
            this.lMagGlassLeft = lMagGlassLeft;
            this.lMagGlassBottom = lMagGlassBottom;
            this.lMagGlassRight = lMagGlassRight;
        }
    }
    /// <summary>
    /// Wheel arguments are copied from the COM call without conversion: nDelta and shift stay
    /// shorts and x, y stay ints.
    /// </summary>
    public class _LEADRasterViewEvents_MouseWheelEvent
    {
        public short nDelta;
        public short shift;
        public int x;
        public int y;

        public _LEADRasterViewEvents_MouseWheelEvent(short nDelta, short shift, int x, int y)
        {
            this.nDelta = nDelta;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }
    
    /// <summary>
    /// Carries the three integer arguments of the Change callback unchanged; no meaning is given to
    /// the codes here, and the reserved pair is never read.
    /// </summary>
    public class _LEADRasterViewEvents_ChangeEvent
    {
        public int nChange;
        public int nReserved1;
        public int nReserved2;

        public _LEADRasterViewEvents_ChangeEvent(int nChange, int nReserved1, int nReserved2)
        {
            this.nChange = nChange;
            this.nReserved1 = nReserved1;
            this.nReserved2 = nReserved2;
        }
    }
    /// <summary>
    /// Shared base for all six mouse argument classes. The conversions treat button 1 as left, 2 as
    /// right and anything else as no button. When an object is built from Windows Forms data, shift
    /// is a bit set with 1 for Shift, 2 for Control and 4 for Alt. x and y are floats, so
    /// fractional coordinates from the COM callbacks are kept until conversion.
    /// </summary>
    public class _LEADRasterViewEvents_MouseEventArgs
    {
        public short button;
        public short shift;
        public float x;
        public float y;

        /// <summary>
        /// Builds a Windows Forms MouseEventArgs. Code 1 becomes Left, 2 becomes Right, and every
        /// other code, including 0 or a combined value such as 3, becomes None. The click count is
        /// fixed at 1 and the wheel delta at 0, and shift is dropped because MouseEventArgs has no
        /// modifier field. For example, button 2 at (10.9, -3.5) converts to Right at (10, -3),
        /// since the casts truncate toward zero.
        /// </summary>
        public static explicit operator MouseEventArgs(_LEADRasterViewEvents_MouseEventArgs e)
        {
            MouseButtons button;

            switch (e.button)
            {
                case 1:
                    button = MouseButtons.Left;
                    break;
                case 2:
                    button = MouseButtons.Right;
                    break;
                default:
                    button = MouseButtons.None;
                    break;
            }
            return new MouseEventArgs(button, 1, (int)e.x, (int)e.y, 0);
        }

        /// <summary>
        /// Stores the raw values with no range check, so a button code outside 0–2 is kept as it is
        /// and only collapses to None on conversion.
        /// </summary>
        protected _LEADRasterViewEvents_MouseEventArgs(short button, short shift, float x, float y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// Builds the COM-style form from Windows Forms data. Middle and extra buttons map to 0, so
        /// converting such an object back gives None rather than the original button.
        /// </summary>
        protected _LEADRasterViewEvents_MouseEventArgs(MouseEventArgs e, Keys modifierKeys)
        {
            // The switch tests for equality, so a Button value with several flags set matches
            // neither case and becomes 0.
            switch (e.Button)
            {
                case MouseButtons.Left:
                    button = 1;
                    break;
                case MouseButtons.Right:
                    button = 2;
                    break;
                default:
                    button = 0;
                    break;
            }

            // shift starts at 0 as a field default, and each held modifier ORs in its bit: Shift
            // plus Alt gives 1 | 4 = 5, and all three give 7.
            if ((modifierKeys & Keys.Shift) != 0)
                shift |= 1;

            if ((modifierKeys & Keys.Control) != 0)
                shift |= 2;

            if ((modifierKeys & Keys.Alt) != 0)
                shift |= 4;

            // Integer pixel coordinates widen to float exactly for magnitudes up to 16,777,216,
            // which covers any screen position.
            x = e.X;
            y = e.Y;
        }
    }
    /// <summary>
    /// Each of the six concrete mouse classes only forwards both constructors to the base, so they
    /// differ solely in type, and that type is what ties each one to its own delegate.
    /// </summary>
    public class _LEADRasterViewEvents_MouseMoveEvent : _LEADRasterViewEvents_MouseEventArgs
    {
        public _LEADRasterViewEvents_MouseMoveEvent(short button, short shift, float x, float y) : base(button, shift, x, y) { }

        public _LEADRasterViewEvents_MouseMoveEvent(MouseEventArgs e, Keys modifierKeys) : base(e, modifierKeys) { }
    }
    public class _LEADRasterViewEvents_MouseDownEvent : _LEADRasterViewEvents_MouseEventArgs
    {
        public _LEADRasterViewEvents_MouseDownEvent(short button, short shift, float x, float y) : base(button, shift, x, y) { }

        public _LEADRasterViewEvents_MouseDownEvent(MouseEventArgs e, Keys modifierKeys) : base(e, modifierKeys) { }
    }
    public class _LEADRasterViewEvents_MouseUpEvent : _LEADRasterViewEvents_MouseEventArgs
    {
        public _LEADRasterViewEvents_MouseUpEvent(short button, short shift, float x, float y) : base(button, shift, x, y) { }

        public _LEADRasterViewEvents_MouseUpEvent(MouseEventArgs e, Keys modifierKeys) : base(e, modifierKeys) { }
    }
    /// <summary>
    /// The numbered classes share the base fields; their COM callbacks deliver int coordinates,
    /// which the multicaster widens to float when it builds them.
    /// </summary>
    public class _LEADRasterViewEvents_MouseMove2Event : _LEADRasterViewEvents_MouseEventArgs
    {
        public _LEADRasterViewEvents_MouseMove2Event(short button, short shift, float x, float y) : base(button, shift, x, y) { }

        public _LEADRasterViewEvents_MouseMove2Event(MouseEventArgs e, Keys modifierKeys) : base(e, modifierKeys) { }
    }
    public class _LEADRasterViewEvents_MouseDown2Event : _LEADRasterViewEvents_MouseEventArgs
    {
        public _LEADRasterViewEvents_MouseDown2Event(short button, short shift, float x, float y) : base(button, shift, x, y) { }

        public _LEADRasterViewEvents_MouseDown2Event(MouseEventArgs e, Keys modifierKeys) : base(e, modifierKeys) { }
    }
    public class _LEADRasterViewEvents_MouseUp2Event : _LEADRasterViewEvents_MouseEventArgs
    {
        public _LEADRasterViewEvents_MouseUp2Event(short button, short shift, float x, float y) : base(button, shift, x, y) { }

        public _LEADRasterViewEvents_MouseUp2Event(MouseEventArgs e, Keys modifierKeys) : base(e, modifierKeys) { }
    }
    /// <summary>
    /// Holds the device context handle from the Paint callback as an int, unchanged.
    /// </summary>
    public class _LEADRasterViewEvents_PaintEvent
    {
        public int hDC;

        public _LEADRasterViewEvents_PaintEvent(int hDC)
        {
            this.hDC = hDC;
        }
    }
    
    /// <summary>
    /// Pass and type codes from the paint notification are stored as received; no meaning is
    /// assigned to them here.
    /// </summary>
    public class _LEADRasterViewEvents_PaintNotificationEvent
    {
        public short uPass;
        public short uType;

        public _LEADRasterViewEvents_PaintNotificationEvent(short uPass, short uType)
        {
            this.uPass = uPass;
            this.uType = uType;
        }
    }
    
    /// <summary>
    /// Stores the progress value as given; nothing here clamps it to 0–100.
    /// </summary>
    public class _LEADRasterViewEvents_ProgressStatusEvent
    {
        public short iPercent;

        public _LEADRasterViewEvents_ProgressStatusEvent(short iPercent)
        {
            this.iPercent = iPercent;
        }
    }
    
    public class _LEADRasterViewEvents_AnimateEvent
    {
        public bool bEnable;

        public _LEADRasterViewEvents_AnimateEvent(bool bEnable)
        {
            this.bEnable = bEnable;
        }
    }
    
    /// <summary>
    /// Coordinates from the zoom callback are kept as ints, with no conversion to floats or to a
    /// Point.
    /// </summary>
    public class _LEADRasterViewEvents_ZoomInDoneEvent
    {
        public int x;
        public int y;

        public _LEADRasterViewEvents_ZoomInDoneEvent(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }
    
    /// <summary>
    /// Keeps the pan window handle as an int alongside the flag, both copied as they arrive.
    /// </summary>
    public class _LEADRasterViewEvents_PanWinEvent
    {
        public int hPanWin;
        public short iFlag;

        public _LEADRasterViewEvents_PanWinEvent(int hPanWin, short iFlag)
        {
            this.hPanWin = hPanWin;
            this.iFlag = iFlag;
        }
    }
    
    /// <summary>
    /// keyAscii is stored as a short exactly as the callback supplies it, with no translation to
    /// char or Keys.
    /// </summary>
    public class _LEADRasterViewEvents_KeyPressEvent
    {
        public short keyAscii;

        public _LEADRasterViewEvents_KeyPressEvent(short keyAscii)
        {
            this.keyAscii = keyAscii;
        }
    }
    
    /// <summary>
    /// KeyDown and KeyUp carry identical fields but remain separate classes, so each pairs with its
    /// own delegate type.
    /// </summary>
    public class _LEADRasterViewEvents_KeyDownEvent
    {
        public short keyCode;
        public short shift;

        public _LEADRasterViewEvents_KeyDownEvent(short keyCode, short shift)
        {
            this.keyCode = keyCode;
            this.shift = shift;
        }
    }
    
    public class _LEADRasterViewEvents_KeyUpEvent
    {
        public short keyCode;
        public short shift;

        public _LEADRasterViewEvents_KeyUpEvent(short keyCode, short shift)
        {
            this.keyCode = keyCode;
            this.shift = shift;
        }
    }
    
    /// <summary>
    /// The constructor stores the dropped name without a null or empty check.
    /// </summary>
    public class _LEADRasterViewEvents_OleDropFileEvent
    {
        public string pszName;

        public _LEADRasterViewEvents_OleDropFileEvent(string pszName)
        {
            this.pszName = pszName;
        }
    }
    
    /// <summary>
    /// Annotation callback arguments stay raw message, wParam and lParam ints; LtAnnEvent and
    /// LtAnnHypLink have the same shape but remain distinct types.
    /// </summary>
    public class _LEADRasterViewEvents_LtAnnEventEvent
    {
        public int uMsg;
        public int wParam;
        public int lParam;

        public _LEADRasterViewEvents_LtAnnEventEvent(int uMsg, int wParam, int lParam)
        {
            this.uMsg = uMsg;
            this.wParam = wParam;
            this.lParam = lParam;
        }
    }
    
    public class _LEADRasterViewEvents_LtAnnHypLinkEvent
    {
        public int uMsg;
        public int wParam;
        public int lParam;

        public _LEADRasterViewEvents_LtAnnHypLinkEvent(int uMsg, int wParam, int lParam)
        {
            this.uMsg = uMsg;
            this.wParam = wParam;
            this.lParam = lParam;
        }
    }
    
    /// <summary>
    /// Mask plane range plus a typed variant from LTRASTERVARIANTLib, stored exactly as passed with
    /// no conversion.
    /// </summary>
    public class _LEADRasterViewEvents_MagGlassExtEvent
    {
        public int nMaskPlaneStart;
        public int nMaskPlaneEnd;
        public LTRASTERVARIANTLib.LEADRasterVariant pvMaskPlane;

        public _LEADRasterViewEvents_MagGlassExtEvent(int nMaskPlaneStart, int nMaskPlaneEnd, LTRASTERVARIANTLib.LEADRasterVariant pvMaskPlane)
        {
            this.nMaskPlaneStart = nMaskPlaneStart;
            this.nMaskPlaneEnd = nMaskPlaneEnd;
            this.pvMaskPlane = pvMaskPlane;
        }
    }
    
    /// <summary>
    /// Takes the same range as MagGlassExtEvent, but the mask plane arrives as an untyped object,
    /// so a handler has to test or cast it before use.
    /// </summary>
    public class _LEADRasterViewEvents_MagGlassExt2Event
    {
        public int nMaskPlaneStart;
        public int nMaskPlaneEnd;
        public object vMaskPlane;

        public _LEADRasterViewEvents_MagGlassExt2Event(int nMaskPlaneStart, int nMaskPlaneEnd, object vMaskPlane)
        {
            this.nMaskPlaneStart = nMaskPlaneStart;
            this.nMaskPlaneEnd = nMaskPlaneEnd;
            this.vMaskPlane = vMaskPlane;
        }
    }
    
    /// <summary>
    /// The three OLE drag classes hold button, shift and int coordinates but do not derive from the
    /// mouse base, so they have no conversion to MouseEventArgs.
    /// </summary>
    public class _LEADRasterViewEvents_OLEStartDragEvent
    {
        public short button;
        public short shift;
        public int x;
        public int y;

        public _LEADRasterViewEvents_OLEStartDragEvent(short button, short shift, int x, int y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }
    
    public class _LEADRasterViewEvents_OLECompleteDragEvent
    {
        public short button;
        public short shift;
        public int x;
        public int y;

        public _LEADRasterViewEvents_OLECompleteDragEvent(short button, short shift, int x, int y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }
    
    public class _LEADRasterViewEvents_OLEDragOverEvent
    {
        public short button;
        public short shift;
        public int x;
        public int y;

        public _LEADRasterViewEvents_OLEDragOverEvent(short button, short shift, int x, int y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }

	/// <summary>
	/// ClassInterfaceType.None stops the runtime from generating a class interface, so COM reaches
	/// this object only through the _LEADRasterViewEvents interface it implements.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
    public class AxLEADRasterViewEventMulticaster : LTRASTERVIEWLib._LEADRasterViewEvents
    {
        /// <summary>
        /// The control that receives every forwarded event; each method calls into it and also
        /// passes it as the sender.
        /// </summary>
        private AxLEADRasterView parent;

        /// <summary>
        /// parent is stored without a null check and is used by every callback, so it must be
        /// non-null before any callback arrives.
        /// </summary>
        public AxLEADRasterViewEventMulticaster(AxLEADRasterView parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// Each callback that has no arguments creates a fresh EventArgs and forwards it in the
        /// same way.
        /// </summary>
        public virtual void OLEGiveFeedback()
        {
            EventArgs e = new EventArgs();
            parent.RaiseOnOLEGiveFeedback(parent, e);
        }

        /// <summary>
        /// Packs the eight values into one object, in the order the constructor expects, and
        /// forwards it.
        /// </summary>
        public virtual void MagGlassOwnerDraw(int hWnd, int hMemDC, int lXPos, int lYPos, int lMagGlassTop, int lMagGlassLeft,
                                              int lMagGlassBottom, int lMagGlassRight)
        {
            _LEADRasterViewEvents_MagGlassOwnerDrawEvent e = new _LEADRasterViewEvents_MagGlassOwnerDrawEvent(hWnd, hMemDC, lXPos, lYPos,
                                                                                                               lMagGlassTop, lMagGlassLeft,
                                                                                                               lMagGlassBottom,
                                                                                                               lMagGlassRight);
            parent.RaiseOnMagGlassOwnerDraw(parent, e);
        }

        /// <summary>
        /// Wheel data is forwarded unchanged; the sign and scale of the delta are whatever the COM
        /// side supplies.
        /// </summary>
        public virtual void MouseWheel(short nDelta, short shift, int x, int y)
        {
            _LEADRasterViewEvents_MouseWheelEvent e = new _LEADRasterViewEvents_MouseWheelEvent(nDelta, shift, x, y);
            parent.RaiseOnMouseWheelEvent(parent, e);
        }

        public virtual void Change(int nChange, int nReserved1, int nReserved2)
        {
            _LEADRasterViewEvents_ChangeEvent e = new _LEADRasterViewEvents_ChangeEvent(nChange, nReserved1, nReserved2);
            parent.RaiseOnChange(parent, e);
        }

        public virtual void RgnChange()
        {
            EventArgs e = new EventArgs();
            parent.RaiseOnRgnChange(parent, e);
        }

        /// <summary>
        /// The first three mouse callbacks receive float coordinates, which the event objects keep
        /// as they are; only the explicit conversion to MouseEventArgs truncates them.
        /// </summary>
        public virtual void MouseMove(short button, short shift, float x, float y)
        {
            _LEADRasterViewEvents_MouseMoveEvent e = new _LEADRasterViewEvents_MouseMoveEvent(button, shift, x, y);
            parent.RaiseOnMouseMoveEvent(parent, e);
        }

        public virtual void MouseDown(short button, short shift, float x, float y)
        {
            _LEADRasterViewEvents_MouseDownEvent e = new _LEADRasterViewEvents_MouseDownEvent(button, shift, x, y);
            parent.RaiseOnMouseDownEvent(parent, e);
        }

        public virtual void MouseUp(short button, short shift, float x, float y)
        {
            _LEADRasterViewEvents_MouseUpEvent e = new _LEADRasterViewEvents_MouseUpEvent(button, shift, x, y);
            parent.RaiseOnMouseUpEvent(parent, e);
        }

        public virtual void Click()
        {
            EventArgs e = new EventArgs();
            parent.RaiseOnClickEvent(parent, e);
        }

        public virtual void DblClick()
        {
            EventArgs e = new EventArgs();
            parent.RaiseOnDblClick(parent, e);
        }

        public virtual void Paint(int hDC)
        {
            _LEADRasterViewEvents_PaintEvent e = new _LEADRasterViewEvents_PaintEvent(hDC);
            parent.RaiseOnPaintEvent(parent, e);
        }

        public virtual void PaintNotification(short uPass, short uType)
        {
            _LEADRasterViewEvents_PaintNotificationEvent e = new _LEADRasterViewEvents_PaintNotificationEvent(uPass, uType);
            parent.RaiseOnPaintNotification(parent, e);
        }

        public virtual void ProgressStatus(short iPercent)
        {
            _LEADRasterViewEvents_ProgressStatusEvent e = new _LEADRasterViewEvents_ProgressStatusEvent(iPercent);
            parent.RaiseOnProgressStatus(parent, e);
        }

        public virtual void RubberBand()
        {
            EventArgs e = new EventArgs();
            parent.RaiseOnRubberBand(parent, e);
        }

        public virtual void Animate(bool bEnable)
        {
            _LEADRasterViewEvents_AnimateEvent e = new _LEADRasterViewEvents_AnimateEvent(bEnable);
            parent.RaiseOnAnimate(parent, e);
        }

        public virtual void ZoomInDone(int x, int y)
        {
            _LEADRasterViewEvents_ZoomInDoneEvent e = new _LEADRasterViewEvents_ZoomInDoneEvent(x, y);
            parent.RaiseOnZoomInDone(parent, e);
        }

        public virtual void PanWin(int hPanWin, short iFlag)
        {
            _LEADRasterViewEvents_PanWinEvent e = new _LEADRasterViewEvents_PanWinEvent(hPanWin, iFlag);
            parent.RaiseOnPanWin(parent, e);
        }

        /// <summary>
        /// Key callbacks hand over raw short codes; nothing here maps them to Keys or KeyEventArgs,
        /// so handlers read the COM values directly.
        /// </summary>
        public virtual void KeyPress(short keyAscii)
        {
            _LEADRasterViewEvents_KeyPressEvent e = new _LEADRasterViewEvents_KeyPressEvent(keyAscii);
            parent.RaiseOnKeyPressEvent(parent, e);
        }

        public virtual void KeyDown(short keyCode, short shift)
        {
            _LEADRasterViewEvents_KeyDownEvent e = new _LEADRasterViewEvents_KeyDownEvent(keyCode, shift);
            parent.RaiseOnKeyDownEvent(parent, e);
        }

        public virtual void KeyUp(short keyCode, short shift)
        {
            _LEADRasterViewEvents_KeyUpEvent e = new _LEADRasterViewEvents_KeyUpEvent(keyCode, shift);
            parent.RaiseOnKeyUpEvent(parent, e);
        }

        public virtual void Resize()
        {
            EventArgs e = new EventArgs();
            parent.RaiseOnResizeEvent(parent, e);
        }

        public virtual void Scroll()
        {
            EventArgs e = new EventArgs();
            parent.RaiseOnScroll(parent, e);
        }

        public virtual void OleDropFile(string pszName)
        {
            _LEADRasterViewEvents_OleDropFileEvent e = new _LEADRasterViewEvents_OleDropFileEvent(pszName);
            parent.RaiseOnOleDropFile(parent, e);
        }

        public virtual void LtAnnEvent(int uMsg, int wParam, int lParam)
        {
            _LEADRasterViewEvents_LtAnnEventEvent e = new _LEADRasterViewEvents_LtAnnEventEvent(uMsg, wParam, lParam);
            parent.RaiseOnLtAnnEvent(parent, e);
        }

        public virtual void LtAnnHypLink(int uMsg, int wParam, int lParam)
        {
            _LEADRasterViewEvents_LtAnnHypLinkEvent e = new _LEADRasterViewEvents_LtAnnHypLinkEvent(uMsg, wParam, lParam);
            parent.RaiseOnLtAnnHypLink(parent, e);
        }

        /// <summary>
        /// The typed variant goes straight into the event object and on to the parent, without
        /// inspection.
        /// </summary>
        public virtual void MagGlassExt(int nMaskPlaneStart, int nMaskPlaneEnd, LTRASTERVARIANTLib.LEADRasterVariant pvMaskPlane)
        {
            _LEADRasterViewEvents_MagGlassExtEvent e = new _LEADRasterViewEvents_MagGlassExtEvent(nMaskPlaneStart, nMaskPlaneEnd, pvMaskPlane);
            parent.RaiseOnMagGlassExt(parent, e);
        }

        public virtual void MagGlassCursor()
        {
            EventArgs e = new EventArgs();
            parent.RaiseOnMagGlassCursor(parent, e);
        }

        /// <summary>
        /// These callbacks take int coordinates while the argument classes take float, so x and y
        /// are widened implicitly; values within ±16,777,216 convert exactly.
        /// </summary>
        public virtual void MouseMove2(short button, short shift, int x, int y)
        {
            _LEADRasterViewEvents_MouseMove2Event e = new _LEADRasterViewEvents_MouseMove2Event(button, shift, x, y);
            parent.RaiseOnMouseMove2(parent, e);
        }

        public virtual void MouseDown2(short button, short shift, int x, int y)
        {
            _LEADRasterViewEvents_MouseDown2Event e = new _LEADRasterViewEvents_MouseDown2Event(button, shift, x, y);
            parent.RaiseOnMouseDown2(parent, e);
        }

        public virtual void MouseUp2(short button, short shift, int x, int y)
        {
            _LEADRasterViewEvents_MouseUp2Event e = new _LEADRasterViewEvents_MouseUp2Event(button, shift, x, y);
            parent.RaiseOnMouseUp2(parent, e);
        }

        public virtual void PreScroll()
        {
            EventArgs e = new EventArgs();
            parent.RaiseOnPreScroll(parent, e);
        }

        /// <summary>
        /// Unlike MagGlassExt, the mask plane here is an untyped object and is forwarded without
        /// inspection.
        /// </summary>
        public virtual void MagGlassExt2(int nMaskPlaneStart, int nMaskPlaneEnd, object vMaskPlane)
        {
            _LEADRasterViewEvents_MagGlassExt2Event e = new _LEADRasterViewEvents_MagGlassExt2Event(nMaskPlaneStart, nMaskPlaneEnd,
                                                                                                    vMaskPlane);
            parent.RaiseOnMagGlassExt2(parent, e);
        }

        /// <summary>
        /// Each OLE drag callback builds its own argument class with int coordinates and forwards
        /// it; none of them goes through the mouse conversion logic.
        /// </summary>
        public virtual void OLEStartDrag(short button, short shift, int x, int y)
        {
            _LEADRasterViewEvents_OLEStartDragEvent e = new _LEADRasterViewEvents_OLEStartDragEvent(button, shift, x, y);
            parent.RaiseOnOLEStartDrag(parent, e);
        }

        public virtual void OLECompleteDrag(short button, short shift, int x, int y)
        {
            _LEADRasterViewEvents_OLECompleteDragEvent e = new _LEADRasterViewEvents_OLECompleteDragEvent(button, shift, x, y);
            parent.RaiseOnOLECompleteDrag(parent, e);
        }

        public virtual void OLEDragOver(short button, short shift, int x, int y)
        {
            _LEADRasterViewEvents_OLEDragOverEvent e = new _LEADRasterViewEvents_OLEDragOverEvent(button, shift, x, y);
            parent.RaiseOnOLEDragOver(parent, e);
        }
    }
}
