/*
 * Bridges managed event subscriptions to the control's COM connection point. The constructor
 * stores the container, and the first add on any event calls Init to find the connection point and
 * create the helper list. Every add registers a fresh sink helper with Advise and keeps its
 * cookie, so each subscribed delegate has its own COM connection. Removing the last helper
 * releases the connection point and clears both fields, so a later add starts again from Init. All
 * changes run under a lock on this instance.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace ZSTACKLib
{
    internal sealed partial class _DZStackEvents_EventProvider : _DZStackEvents_Event, IDisposable
    {
        /// <summary>
        /// Set once by the constructor and never cleared here, so Init can run again after all
        /// handlers are removed.
        /// </summary>
        private System.Runtime.InteropServices.UCOMIConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one sink helper per active subscription across all five events; null until the
        /// first add and again after the last remove.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Set by Init and cleared when the last helper is removed; the add paths test it to decide
        /// whether Init must run.
        /// </summary>
        private System.Runtime.InteropServices.UCOMIConnectionPoint m_ConnectionPoint;
        private void Init()
        {
            System.Runtime.InteropServices.UCOMIConnectionPoint pCP = null;
            // Fixed interface ID built from 16 bytes in Guid's byte-array layout, used to ask the
            // container for the matching connection point.
            Guid g = new Guid(new byte[16] {
                0x4B, 0xD7, 0xC4, 0xF0, 0xFE, 0xFF, 0x9B, 0x4A, 0xB4, 0xC4, 0x1E, 0x1A, 0x68, 0x75, 0xE9, 0x3F
            });
            // A failure HRESULT here surfaces as an exception, so the add accessor exits before
            // any helper is created.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref g, out pCP);
            this.m_ConnectionPoint = (UCOMIConnectionPoint)pCP;
            // A new list is made every time Init runs, so helpers from before a full release are
            // never reused.
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        /// <summary>
        /// All five events follow this same add/remove pattern, differing only in which helper
        /// delegate field they set and compare.
        /// </summary>
        public event _DZStackEvents_MouseUpEventHandler MouseUp
        {
            add
            {
                // Locking on this instance serializes subscription changes so Init, the list and
                // the connection point are not changed by two threads at once.
                lock (this)
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    // Each subscription gets its own helper, which carries only this delegate and
                    // leaves its other delegate fields null.
                    _DZStackEvents_SinkHelper helper = new _DZStackEvents_SinkHelper();
                    int pdwCookie = 0;
                    // Advise hands the helper to the COM object as an event sink and returns a
                    // cookie for that connection; if it throws, nothing is added to the list.
                    this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                    // The cookie is kept on the helper because Unadvise needs it to disconnect
                    // this exact sink later.
                    helper.m_dwCookie = pdwCookie;
                    helper.m_MouseUpDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
                }
            }
            remove
            {
                lock (this)
                {
                    // Nothing to remove if no handler was ever added or the last one was already
                    // removed.
                    if (this.m_aEventSinkHelpers == null) return;
                    // Count is read once; the loop returns right after RemoveAt, so the shrinking
                    // list never shifts an index it still visits.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _DZStackEvents_SinkHelper helper = (_DZStackEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        // Delegate equality picks the first helper holding an equal handler; if
                        // the same handler was added twice, one remove detaches only one of the
                        // two connections.
                        if ((helper.m_MouseUpDelegate != null) && helper.m_MouseUpDelegate.Equals(value))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // count is the size before removal, so 1 means the list is now empty;
                            // with two subscriptions the first remove keeps the connection point
                            // and the second releases it.
                            if (count <= 1)
                            {
                                // Releasing the wrapper and nulling both fields returns the
                                // provider to its initial state, so the next add runs Init again.
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            // Returns after the first match; a handler that was never added falls
                            // through the loop and changes nothing.
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same pattern as MouseUp, using the helper's MouseDown delegate field.
        /// </summary>
        public event _DZStackEvents_MouseDownEventHandler MouseDown
        {
            add
            {
                lock (this)
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _DZStackEvents_SinkHelper helper = new _DZStackEvents_SinkHelper();
                    int pdwCookie = 0;
                    this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                    helper.m_dwCookie = pdwCookie;
                    helper.m_MouseDownDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
                }
            }
            remove
            {
                lock (this)
                {
                    if (this.m_aEventSinkHelpers == null) return;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _DZStackEvents_SinkHelper helper = (_DZStackEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        if ((helper.m_MouseDownDelegate != null) && helper.m_MouseDownDelegate.Equals(value))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same pattern, storing and matching the SliceSelected2 delegate, which receives a short
        /// and a float.
        /// </summary>
        public event _DZStackEvents_SliceSelected2EventHandler SliceSelected2
        {
            add
            {
                lock (this)
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _DZStackEvents_SinkHelper helper = new _DZStackEvents_SinkHelper();
                    int pdwCookie = 0;
                    this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                    helper.m_dwCookie = pdwCookie;
                    helper.m_SliceSelected2Delegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
                }
            }
            remove
            {
                lock (this)
                {
                    if (this.m_aEventSinkHelpers == null) return;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _DZStackEvents_SinkHelper helper = (_DZStackEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        if ((helper.m_SliceSelected2Delegate != null) && helper.m_SliceSelected2Delegate.Equals(value))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same pattern, storing and matching the SliceSelected delegate with its two short
        /// arguments.
        /// </summary>
        public event _DZStackEvents_SliceSelectedEventHandler SliceSelected
        {
            add
            {
                lock (this)
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _DZStackEvents_SinkHelper helper = new _DZStackEvents_SinkHelper();
                    int pdwCookie = 0;
                    this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                    helper.m_dwCookie = pdwCookie;
                    helper.m_SliceSelectedDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
                }
            }
            remove
            {
                lock (this)
                {
                    if (this.m_aEventSinkHelpers == null) return;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _DZStackEvents_SinkHelper helper = (_DZStackEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        if ((helper.m_SliceSelectedDelegate != null) && helper.m_SliceSelectedDelegate.Equals(value))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Same pattern for ZPosChanged; a helper added for another event is never matched here
        /// because its ZPosChanged field stays null.
        /// </summary>
        public event _DZStackEvents_ZPosChangedEventHandler ZPosChanged
        {
            add
            {
                lock (this)
                {
                    if (this.m_ConnectionPoint == null)
                    {
                        this.Init();
                    }
                    _DZStackEvents_SinkHelper helper = new _DZStackEvents_SinkHelper();
                    int pdwCookie = 0;
                    this.m_ConnectionPoint.Advise(helper, out pdwCookie);
                    helper.m_dwCookie = pdwCookie;
                    helper.m_ZPosChangedDelegate = value;
                    this.m_aEventSinkHelpers.Add(helper);
                }
            }
            remove
            {
                lock (this)
                {
                    if (this.m_aEventSinkHelpers == null) return;
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _DZStackEvents_SinkHelper helper = (_DZStackEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        if ((helper.m_ZPosChangedDelegate != null) && helper.m_ZPosChangedDelegate.Equals(value))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            return;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Only casts and stores the container; no connection point is looked up until the first
        /// handler is added.
        /// </summary>
        public _DZStackEvents_EventProvider(object pContainer)
        {
            this.m_ConnectionPointContainer = (System.Runtime.InteropServices.UCOMIConnectionPointContainer)pContainer;
        }
        public void Dispose()
        {
            // Finds the non-public parameterless instance method named Finalize through reflection
            // and invokes it on this object.
            typeof(_DZStackEvents_EventProvider)
                .GetMethod("Finalize", BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null)
                .Invoke(this, null);
            // Tells the garbage collector not to finalize this object again later.
            GC.SuppressFinalize(this);
        }
    }
}
