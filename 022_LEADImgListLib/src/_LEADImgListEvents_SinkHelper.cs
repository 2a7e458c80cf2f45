/*
 * Receives event callbacks through the _LEADImgListEvents interface and relays each one to a
 * matching public delegate field. Each callback method checks its own field. When a handler is
 * stored there, the method invokes it with the same arguments in the same order; when the field is
 * null, the call returns without effect. The internal constructor starts every delegate field at
 * null and the cookie field at zero. Code outside the assembly therefore cannot create an instance
 * directly, and handlers take effect only after they are assigned to the fields.
 */
namespace LEADImgListLib
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ClassInterfaceType.None stops COM interop from generating a class interface, so only the
    /// implemented _LEADImgListEvents interface is exposed. FHidden marks the type as hidden in
    /// type library browsers.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _LEADImgListEvents_SinkHelper : _LEADImgListEvents
    {
        /// <summary>
        /// Each delegate field may hold a single handler or a multicast chain, and null means that
        /// event is ignored. The fields are public, so any code holding the helper can assign,
        /// combine or clear handlers directly.
        /// </summary>
        public _LEADImgListEvents_ItemSelectedEventHandler m_ItemSelectedDelegate;
        public _LEADImgListEvents_ResizeEventHandler m_ResizeDelegate;
        public _LEADImgListEvents_ClickEventHandler m_ClickDelegate;
        public _LEADImgListEvents_DblClickEventHandler m_DblClickDelegate;
        public _LEADImgListEvents_KeyDownEventHandler m_KeyDownDelegate;
        public _LEADImgListEvents_KeyPressEventHandler m_KeyPressDelegate;
        public _LEADImgListEvents_KeyUpEventHandler m_KeyUpDelegate;
        public _LEADImgListEvents_MouseMoveEventHandler m_MouseMoveDelegate;
        public _LEADImgListEvents_MouseDownEventHandler m_MouseDownDelegate;
        public _LEADImgListEvents_MouseUpEventHandler m_MouseUpDelegate;
        public _LEADImgListEvents_ScrollEventHandler m_ScrollDelegate;
        public _LEADImgListEvents_ItemUnSelectedEventHandler m_ItemUnSelectedDelegate;
        public _LEADImgListEvents_OwnerDrawItemEventHandler m_OwnerDrawItemDelegate;
        public _LEADImgListEvents_DBStatusEventHandler m_DBStatusDelegate;
        public _LEADImgListEvents_OLEDropFileEventHandler m_OLEDropFileDelegate;
        public _LEADImgListEvents_OLEStartDragEventHandler m_OLEStartDragDelegate;
        public _LEADImgListEvents_OLECompleteDragEventHandler m_OLECompleteDragDelegate;
        public _LEADImgListEvents_OLEDragOverEventHandler m_OLEDragOverDelegate;
        public _LEADImgListEvents_OLEGiveFeedbackEventHandler m_OLEGiveFeedbackDelegate;
        
        /// <summary>
        /// Integer cookie slot that holds zero until something outside this class assigns it; no
        /// member here reads or changes it after construction.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// These null and zero assignments repeat the defaults the fields already have, which
        /// leaves every event inert until a delegate is stored.
        /// </summary>
        internal _LEADImgListEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_ItemSelectedDelegate = null;
            m_ResizeDelegate = null;
            m_ClickDelegate = null;
            m_DblClickDelegate = null;
            m_KeyDownDelegate = null;
            m_KeyPressDelegate = null;
            m_KeyUpDelegate = null;
            m_MouseMoveDelegate = null;
            m_MouseDownDelegate = null;
            m_MouseUpDelegate = null;
            m_ScrollDelegate = null;
            m_ItemUnSelectedDelegate = null;
            m_OwnerDrawItemDelegate = null;
            m_DBStatusDelegate = null;
            m_OLEDropFileDelegate = null;
            m_OLEStartDragDelegate = null;
            m_OLECompleteDragDelegate = null;
            m_OLEDragOverDelegate = null;
            m_OLEGiveFeedbackDelegate = null;
        }

        public void ItemSelected(int a)
        {
            // Example: with no handler stored, an ItemSelected(5) callback does nothing; with a
            // handler stored, that handler receives 5.
            if (m_ItemSelectedDelegate != null)
                m_ItemSelectedDelegate(a);
        }

        public void Resize()
        {
            if (m_ResizeDelegate != null)
                m_ResizeDelegate();
        }

        public void Click()
        {
            if (m_ClickDelegate != null)
                m_ClickDelegate();
        }

        public void DblClick()
        {
            if (m_DblClickDelegate != null)
                m_DblClickDelegate();
        }

        /// <summary>
        /// Both short values reach the handler unconverted, and no relay in this class validates or
        /// adjusts its arguments.
        /// </summary>
        public void KeyDown(short a, short b)
        {
            if (m_KeyDownDelegate != null)
                m_KeyDownDelegate(a, b);
        }

        public void KeyPress(short a)
        {
            if (m_KeyPressDelegate != null)
                m_KeyPressDelegate(a);
        }

        public void KeyUp(short a, short b)
        {
            if (m_KeyUpDelegate != null)
                m_KeyUpDelegate(a, b);
        }

        /// <summary>
        /// The two shorts and two floats reach the handler in the same positions. MouseDown and
        /// MouseUp below follow the identical pattern.
        /// </summary>
        public void MouseMove(short a, short b, float c, float d)
        {
            if (m_MouseMoveDelegate != null)
                m_MouseMoveDelegate(a, b, c, d);
        }

        public void MouseDown(short a, short b, float c, float d)
        {
            if (m_MouseDownDelegate != null)
                m_MouseDownDelegate(a, b, c, d);
        }

        public void MouseUp(short a, short b, float c, float d)
        {
            if (m_MouseUpDelegate != null)
                m_MouseUpDelegate(a, b, c, d);
        }

        public void Scroll()
        {
            if (m_ScrollDelegate != null)
                m_ScrollDelegate();
        }

        public void ItemUnSelected(int a)
        {
            if (m_ItemUnSelectedDelegate != null)
                m_ItemUnSelectedDelegate(a);
        }

        /// <summary>
        /// All ten arguments, two ints followed by eight floats, are forwarded positionally with no
        /// reordering or conversion.
        /// </summary>
        public void OwnerDrawItem(int a, int b, float c, float d, float e, float f, float g, float h, float i, float j)
        {
            if (m_OwnerDrawItemDelegate != null)
                m_OwnerDrawItemDelegate(a, b, c, d, e, f, g, h, i, j);
        }

        public void DBStatus(short a, int b)
        {
            if (m_DBStatusDelegate != null)
                m_DBStatusDelegate(a, b);
        }

        /// <summary>
        /// The string is passed on as received, so a null string from the caller reaches the
        /// handler as null.
        /// </summary>
        public void OLEDropFile(string a)
        {
            if (m_OLEDropFileDelegate != null)
                m_OLEDropFileDelegate(a);
        }

        /// <summary>
        /// OLEStartDrag, OLECompleteDrag and OLEDragOver share this two-short, two-int shape and
        /// relay it the same way.
        /// </summary>
        public void OLEStartDrag(short a, short b, int c, int d)
        {
            if (m_OLEStartDragDelegate != null)
                m_OLEStartDragDelegate(a, b, c, d);
        }

        public void OLECompleteDrag(short a, short b, int c, int d)
        {
            if (m_OLECompleteDragDelegate != null)
                m_OLECompleteDragDelegate(a, b, c, d);
        }

        public void OLEDragOver(short a, short b, int c, int d)
        {
            if (m_OLEDragOverDelegate != null)
                m_OLEDragOverDelegate(a, b, c, d);
        }

        /// <summary>
        /// Like Resize, Click, DblClick and Scroll, this relay passes no arguments. It only signals
        /// to the handler that the event occurred.
        /// </summary>
        public void OLEGiveFeedback()
        {
            if (m_OLEGiveFeedbackDelegate != null)
                m_OLEGiveFeedbackDelegate();
        }
     }
}
