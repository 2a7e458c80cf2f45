/*
 * Receives event calls from the COM control as a registered sink and forwards each to the matching
 * delegate field, skipping events whose field is null. The event provider creates one helper per
 * subscription and sets only one delegate on it, so each helper forwards a single kind of event.
 */
using System.Runtime.InteropServices;

namespace ZSTACKLib
{
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _DZStackEvents_SinkHelper : ZSTACKLib._DZStackEvents
    {
        public _DZStackEvents_MouseUpEventHandler m_MouseUpDelegate;
        public _DZStackEvents_MouseDownEventHandler m_MouseDownDelegate;
        public _DZStackEvents_SliceSelected2EventHandler m_SliceSelected2Delegate;
        public _DZStackEvents_SliceSelectedEventHandler m_SliceSelectedDelegate;
        public _DZStackEvents_ZPosChangedEventHandler m_ZPosChangedDelegate;
        /// <summary>
        /// Connection cookie returned by Advise; the provider passes it to Unadvise when this
        /// helper's handler is removed.
        /// </summary>
        public int m_dwCookie;
        public void MouseUp()
        {
            if (this.m_MouseUpDelegate != null)
            {
                this.m_MouseUpDelegate();
            }
        }
        public void MouseDown()
        {
            if (this.m_MouseDownDelegate != null)
            {
                this.m_MouseDownDelegate();
            }
        }
        /// <summary>
        /// Arguments reach the delegate unchanged and in the same order.
        /// </summary>
        public void SliceSelected2(short a, float b)
        {
            if (this.m_SliceSelected2Delegate != null)
            {
                this.m_SliceSelected2Delegate(a, b);
            }
        }
        public void SliceSelected(short a, short b)
        {
            if (this.m_SliceSelectedDelegate != null)
            {
                this.m_SliceSelectedDelegate(a, b);
            }
        }
        public void ZPosChanged()
        {
            if (this.m_ZPosChangedDelegate != null)
            {
                this.m_ZPosChangedDelegate();
            }
        }
        /// <summary>
        /// Internal, so only this assembly creates helpers; every field starts empty until the
        /// provider fills in the cookie and one delegate.
        /// </summary>
        internal _DZStackEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_MouseUpDelegate = null;
            this.m_MouseDownDelegate = null;
            this.m_SliceSelected2Delegate = null;
            this.m_SliceSelectedDelegate = null;
            this.m_ZPosChangedDelegate = null;
        }
    }
}
