#pragma warning disable 1591

namespace LTANNLib {
    
    
    /// <summary>
    /// _LEADRasterAnnotationEvents_SinkHelper
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    public sealed class _LEADRasterAnnotationEvents_SinkHelper : _LEADRasterAnnotationEvents {
        
        /// <summary>
        /// There is one delegate field per event method below, and each method reads only its own
        /// field. The fields are public, so outside code can set or clear them at any time, and a
        /// null field means that event is ignored. Assigning a delegate replaces any earlier one
        /// rather than adding to it, unless the caller combines delegates before assigning.
        /// </summary>
        public _LEADRasterAnnotationEvents_OnAnnEnumerateEventHandler m_OnAnnEnumerateDelegate;
        
        public _LEADRasterAnnotationEvents_OnLtAnnEventEventHandler m_OnLtAnnEventDelegate;
        
        public _LEADRasterAnnotationEvents_OnAnnCreateEventHandler m_OnAnnCreateDelegate;
        
        public _LEADRasterAnnotationEvents_OnAnnDestroyEventHandler m_OnAnnDestroyDelegate;
        
        public _LEADRasterAnnotationEvents_OnAnnClickedEventHandler m_OnAnnClickedDelegate;
        
        public _LEADRasterAnnotationEvents_OnAnnDrawnEventHandler m_OnAnnDrawnDelegate;
        
        public _LEADRasterAnnotationEvents_OnAnnChangeEventHandler m_OnAnnChangeDelegate;
        
        public _LEADRasterAnnotationEvents_OnAnnSelectEventHandler m_OnAnnSelectDelegate;
        
        public _LEADRasterAnnotationEvents_OnAnnLockedEventHandler m_OnAnnLockedDelegate;
        
        public _LEADRasterAnnotationEvents_OnAnnUnlockedEventHandler m_OnAnnUnlockedDelegate;
        
        public _LEADRasterAnnotationEvents_OnAnnHyperlinkEventHandler m_OnAnnHyperlinkDelegate;
        
        public _LEADRasterAnnotationEvents_OnAnnHyperlinkMenuEventHandler m_OnAnnHyperlinkMenuDelegate;
        
        public _LEADRasterAnnotationEvents_OnAnnToolDestroyEventHandler m_OnAnnToolDestroyDelegate;
        
        public _LEADRasterAnnotationEvents_OnAnnToolCheckedEventHandler m_OnAnnToolCheckedDelegate;
        
        public _LEADRasterAnnotationEvents_OnAnnMouseDownEventHandler m_OnAnnMouseDownDelegate;
        
        public _LEADRasterAnnotationEvents_OnAnnMouseMoveEventHandler m_OnAnnMouseMoveDelegate;
        
        public _LEADRasterAnnotationEvents_OnAnnMouseUpEventHandler m_OnAnnMouseUpDelegate;
        
        public _LEADRasterAnnotationEvents_OnAnnMenuEventHandler m_OnAnnMenuDelegate;
        
        public _LEADRasterAnnotationEvents_OnAnnPaintEventHandler m_OnAnnPaintDelegate;
        
        public _LEADRasterAnnotationEvents_OnAnnUserMenuEventHandler m_OnAnnUserMenuDelegate;
        
        public _LEADRasterAnnotationEvents_OnEnumerateHandleEventHandler m_OnEnumerateHandleDelegate;
        
        public _LEADRasterAnnotationEvents_OnEnumerateTextTokenTableEventHandler m_OnEnumerateTextTokenTableDelegate;
        
        // Holds the Connection Point cookie associated with this _LEADRasterAnnotationEvents_SinkHelper
        public int m_dwCookie;
        
        /// <summary>
        /// OnAnnEnumerate
        /// </summary>
        public void OnAnnEnumerate(int a) {
            // The null check makes the event a no-op when no handler is attached, instead of
            // throwing NullReferenceException. Every method below repeats the same pattern.
            if ((this.m_OnAnnEnumerateDelegate != null)) {
                // If the delegate holds several targets, they run in invocation-list order. An
                // exception thrown by a handler propagates out of this method back to whatever
                // raised the event.
                this.m_OnAnnEnumerateDelegate(a);
            }
        }
        
        /// <summary>
        /// OnLtAnnEvent
        /// </summary>
        public void OnLtAnnEvent(int a, int b, int c) {
            if ((this.m_OnLtAnnEventDelegate != null)) {
                // The three ints are passed through unchanged and in their declared order; nothing
                // here checks or interprets them.
                this.m_OnLtAnnEventDelegate(a, b, c);
            }
        }
        
        /// <summary>
        /// OnAnnCreate
        /// </summary>
        public void OnAnnCreate(int a) {
            if ((this.m_OnAnnCreateDelegate != null)) {
                this.m_OnAnnCreateDelegate(a);
            }
        }
        
        /// <summary>
        /// OnAnnDestroy
        /// </summary>
        public void OnAnnDestroy(int a) {
            if ((this.m_OnAnnDestroyDelegate != null)) {
                this.m_OnAnnDestroyDelegate(a);
            }
        }
        
        /// <summary>
        /// OnAnnClicked
        /// </summary>
        public void OnAnnClicked(int a) {
            if ((this.m_OnAnnClickedDelegate != null)) {
                this.m_OnAnnClickedDelegate(a);
            }
        }
        
        /// <summary>
        /// OnAnnDrawn
        /// </summary>
        public void OnAnnDrawn(int a) {
            if ((this.m_OnAnnDrawnDelegate != null)) {
                this.m_OnAnnDrawnDelegate(a);
            }
        }
        
        /// <summary>
        /// OnAnnChange
        /// </summary>
        public void OnAnnChange(int a) {
            if ((this.m_OnAnnChangeDelegate != null)) {
                this.m_OnAnnChangeDelegate(a);
            }
        }
        
        /// <summary>
        /// OnAnnSelect
        /// </summary>
        public void OnAnnSelect(LTRASTERVARIANTLib.LEADRasterVariant a, short b) {
            if ((this.m_OnAnnSelectDelegate != null)) {
                // The LEADRasterVariant reference and the short are handed on as received; this
                // method does not read, convert or release the variant.
                this.m_OnAnnSelectDelegate(a, b);
            }
        }
        
        /// <summary>
        /// OnAnnLocked
        /// </summary>
        public void OnAnnLocked(int a) {
            if ((this.m_OnAnnLockedDelegate != null)) {
                this.m_OnAnnLockedDelegate(a);
            }
        }
        
        /// <summary>
        /// OnAnnUnlocked
        /// </summary>
        public void OnAnnUnlocked(int a) {
            if ((this.m_OnAnnUnlockedDelegate != null)) {
                this.m_OnAnnUnlockedDelegate(a);
            }
        }
        
        /// <summary>
        /// OnAnnHyperlink
        /// </summary>
        public void OnAnnHyperlink(int a, short b, int c, int d, int e, int f, int g) {
            if ((this.m_OnAnnHyperlinkDelegate != null)) {
                // Arguments are forwarded positionally, so the delegate type must declare the same
                // seven parameters in this order, with b as short and the rest as int.
                this.m_OnAnnHyperlinkDelegate(a, b, c, d, e, f, g);
            }
        }
        
        /// <summary>
        /// OnAnnHyperlinkMenu
        /// </summary>
        public void OnAnnHyperlinkMenu(LTRASTERVARIANTLib.LEADRasterVariant a, short b) {
            if ((this.m_OnAnnHyperlinkMenuDelegate != null)) {
                // Same shape as OnAnnSelect, a LEADRasterVariant plus a short, but it goes to a
                // separate field, so a select handler never sees hyperlink menu events.
                this.m_OnAnnHyperlinkMenuDelegate(a, b);
            }
        }
        
        /// <summary>
        /// OnAnnToolDestroy
        /// </summary>
        public void OnAnnToolDestroy() {
            if ((this.m_OnAnnToolDestroyDelegate != null)) {
                // This is the only event with no arguments, so its handler is called purely as a
                // notification.
                this.m_OnAnnToolDestroyDelegate();
            }
        }
        
        /// <summary>
        /// OnAnnToolChecked
        /// </summary>
        public void OnAnnToolChecked(short a) {
            if ((this.m_OnAnnToolCheckedDelegate != null)) {
                // The lone short is forwarded as is; no range check is applied.
                this.m_OnAnnToolCheckedDelegate(a);
            }
        }
        
        /// <summary>
        /// OnAnnMouseDown
        /// </summary>
        public void OnAnnMouseDown(short a, short b, int c, int d) {
            if ((this.m_OnAnnMouseDownDelegate != null)) {
                // Mouse down, move and up share the same four-parameter shape of two shorts then
                // two ints, but each uses its own delegate field. A handler for one does not
                // receive the others.
                this.m_OnAnnMouseDownDelegate(a, b, c, d);
            }
        }
        
        /// <summary>
        /// OnAnnMouseMove
        /// </summary>
        public void OnAnnMouseMove(short a, short b, int c, int d) {
            if ((this.m_OnAnnMouseMoveDelegate != null)) {
                this.m_OnAnnMouseMoveDelegate(a, b, c, d);
            }
        }
        
        /// <summary>
        /// OnAnnMouseUp
        /// </summary>
        public void OnAnnMouseUp(short a, short b, int c, int d) {
            if ((this.m_OnAnnMouseUpDelegate != null)) {
                this.m_OnAnnMouseUpDelegate(a, b, c, d);
            }
        }
        
        /// <summary>
        /// OnAnnMenu
        /// </summary>
        public void OnAnnMenu(int a) {
            if ((this.m_OnAnnMenuDelegate != null)) {
                this.m_OnAnnMenuDelegate(a);
            }
        }
        
        /// <summary>
        /// OnAnnPaint
        /// </summary>
        public void OnAnnPaint(int a) {
            if ((this.m_OnAnnPaintDelegate != null)) {
                // Like the other single-int events, this one only forwards the value; nothing in
                // the sink records or repeats it.
                this.m_OnAnnPaintDelegate(a);
            }
        }
        
        /// <summary>
        /// OnAnnUserMenu
        /// </summary>
        public void OnAnnUserMenu(int a) {
            if ((this.m_OnAnnUserMenuDelegate != null)) {
                this.m_OnAnnUserMenuDelegate(a);
            }
        }
        
        /// <summary>
        /// OnEnumerateHandle
        /// </summary>
        public void OnEnumerateHandle(int a, LEADRasterAnnHandleInfo b) {
            if ((this.m_OnEnumerateHandleDelegate != null)) {
                // The LEADRasterAnnHandleInfo object reference is passed along unchanged with the
                // int.
                this.m_OnEnumerateHandleDelegate(a, b);
            }
        }
        
        /// <summary>
        /// OnEnumerateTextTokenTable
        /// </summary>
        public void OnEnumerateTextTokenTable(int a, string b, string c, string d, AnnTokenTextType e) {
            if ((this.m_OnEnumerateTextTokenTableDelegate != null)) {
                // The three strings and the AnnTokenTextType value are forwarded without checks,
                // so a null string reaches the handler as null.
                this.m_OnEnumerateTextTokenTableDelegate(a, b, c, d, e);
            }
        }
        
        /// <summary>
        /// The constructor is internal, so only code in this assembly can create a sink. Every
        /// handler starts null and the cookie starts at zero, which makes each event method a no-op
        /// until its field is assigned and leaves m_dwCookie at zero until a value is stored there.
        /// </summary>
        internal _LEADRasterAnnotationEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_OnAnnEnumerateDelegate = null;
            this.m_OnLtAnnEventDelegate = null;
            this.m_OnAnnCreateDelegate = null;
            this.m_OnAnnDestroyDelegate = null;
            this.m_OnAnnClickedDelegate = null;
            this.m_OnAnnDrawnDelegate = null;
            this.m_OnAnnChangeDelegate = null;
            this.m_OnAnnSelectDelegate = null;
            this.m_OnAnnLockedDelegate = null;
            this.m_OnAnnUnlockedDelegate = null;
            this.m_OnAnnHyperlinkDelegate = null;
            this.m_OnAnnHyperlinkMenuDelegate = null;
            this.m_OnAnnToolDestroyDelegate = null;
            this.m_OnAnnToolCheckedDelegate = null;
            this.m_OnAnnMouseDownDelegate = null;
            this.m_OnAnnMouseMoveDelegate = null;
            this.m_OnAnnMouseUpDelegate = null;
            this.m_OnAnnMenuDelegate = null;
            this.m_OnAnnPaintDelegate = null;
            this.m_OnAnnUserMenuDelegate = null;
            this.m_OnEnumerateHandleDelegate = null;
            this.m_OnEnumerateTextTokenTableDelegate = null;
        }
    }
}
#pragma warning restore 1591
