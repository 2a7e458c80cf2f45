/*
 * Bridges COM connection-point events to .NET delegates. Each add_X method subscribes one
 * delegate: it creates a sink helper, advises it on the event source's connection point and keeps
 * the returned cookie. Each remove_X method finds the first helper holding an equal delegate for
 * that event, unadvises its cookie and drops the helper. The connection point is looked up from
 * the constructor's container on the first subscription and released when the last recorded helper
 * is removed, so the next subscription looks it up again. All add and remove methods lock on this
 * instance because they share the helper list and the connection point.
 */
namespace LEADImgListLib {
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using IConnectionPoint = System.Runtime.InteropServices.ComTypes.IConnectionPoint;
    using IConnectionPointContainer = System.Runtime.InteropServices.ComTypes.IConnectionPointContainer;
    
    
    internal sealed partial class _LEADImgListEvents_EventProvider : _LEADImgListEvents_Event, System.IDisposable {
        
        /// <summary>
        /// Event source cast from the constructor argument. Init asks it for the connection point
        /// each time m_ConnectionPoint is null, so it must stay valid for the provider's whole
        /// life.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Holds one sink helper per successful subscription, across all events, in subscription
        /// order. It is null until the first add and null again after the last helper is removed;
        /// the remove methods read null as nothing to unsubscribe.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Connection point for the event interface; null means not connected, which is the
        /// condition every add method tests before calling Init. It is released with
        /// Marshal.ReleaseComObject and reset to null when the helper list empties.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Called only from an add method, under lock(this), when m_ConnectionPoint is null. It
        /// looks up the connection point and then starts a fresh, empty helper list.
        /// </summary>
        private void Init() {
            IConnectionPoint tmp;
            // Interface ID of the event interface, given as 16 raw bytes. The Guid(byte[])
            // constructor reads the first three fields little-endian, so this byte order differs
            // from the usual text form of the ID.
            Guid _uuid = new System.Guid(new byte[] {
                        3,
                        1,
                        20,
                        0,
                        186,
                        177,
                        206,
                        17,
                        171,
                        198,
                        245,
                        178,
                        231,
                        157,
                        158,
                        63});
            // If the container does not expose this interface, the interop call throws.
            // m_ConnectionPoint then stays null and no list is created, so the calling add fails
            // and a later add retries the lookup.
            m_ConnectionPointContainer.FindConnectionPoint(ref _uuid, out tmp);
            m_ConnectionPoint = tmp;
            // The list is created only after the lookup succeeds. This keeps m_aEventSinkHelpers
            // and m_ConnectionPoint either both set or both null.
            m_aEventSinkHelpers = new ArrayList();
        }
        
        /// <summary>
        /// Subscribes one ItemSelected handler. Each call gets its own sink helper and its own
        /// Advise cookie, so subscribing the same delegate twice records two helpers with two
        /// separate connections.
        /// </summary>
        public void add_ItemSelected(_LEADImgListEvents_ItemSelectedEventHandler value) {
            // Locking on this serializes every add and remove method, since all of them read and
            // change the same list and connection point.
            lock(this) {
                // Connects lazily on the first subscription, or on the first one after the last
                // helper was removed.
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                // The helper is the sink object handed to the source. It also holds the cookie
                // needed to disconnect it and the delegate that the remove methods match against.
                _LEADImgListEvents_SinkHelper handler = new _LEADImgListEvents_SinkHelper();
                int PContainervar = 0;
                // Advise runs before the helper is recorded, so if it throws, nothing is added to
                // the list and no cookie is left to unadvise.
                m_ConnectionPoint.Advise(handler, out PContainervar);
                // The cookie identifies this one connection to the source and is the only value
                // remove needs to pass to Unadvise.
                handler.m_dwCookie = PContainervar;
                handler.m_ItemSelectedDelegate = value;
                // Recording the helper is what lets a matching remove_ItemSelected find its cookie
                // later. Position matters only because removes take the first match.
                m_aEventSinkHelpers.Add(handler);
            }
        }
        
        /// <summary>
        /// Unsubscribes one ItemSelected handler. It scans helpers in subscription order and
        /// disconnects only the first whose ItemSelected delegate equals value; if none matches,
        /// including when value was never added, nothing changes.
        /// </summary>
        public void remove_ItemSelected(_LEADImgListEvents_ItemSelectedEventHandler value) {
            lock(this) {
                // A null list means no subscriptions exist at all, so the call returns without
                // touching the connection point.
                if ((m_aEventSinkHelpers != null)) {
                    // count is taken before any removal. It serves both as the loop bound and to
                    // detect that the helper being removed is the last one.
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        _LEADImgListEvents_SinkHelper helper = ((_LEADImgListEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        // Helpers made for other events have a null ItemSelected delegate and are
                        // skipped. Delegate Equals compares target and method, so an equal but
                        // distinct delegate instance still matches.
                        if (((helper.m_ItemSelectedDelegate != null) 
                                    && helper.m_ItemSelectedDelegate.Equals(value))) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            // Disconnects this helper alone; other helpers keep their own
                            // connections on the same connection point.
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // Example: the list holds [Click helper, ItemSelected helper], so
                            // count is 2 and removing the ItemSelected helper keeps the connection
                            // point for the Click one. Had count been 1, the list is now empty, so
                            // the connection point is released and both fields are nulled, letting
                            // the next add call Init.
                            if ((count == 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            // Stops after the first match, so one call undoes one add. It also
                            // keeps the loop from indexing with a count that no longer fits the
                            // shortened list.
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes one Resize handler by the same steps as add_ItemSelected. This method sets
        /// only the Resize delegate on its helper, which lets remove_Resize tell that helper apart
        /// from other events' helpers in the shared list.
        /// </summary>
        public void add_Resize(_LEADImgListEvents_ResizeEventHandler value) {
            lock(this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                _LEADImgListEvents_SinkHelper handler = new _LEADImgListEvents_SinkHelper();
                int PContainervar = 0;
                m_ConnectionPoint.Advise(handler, out PContainervar);
                handler.m_dwCookie = PContainervar;
                handler.m_ResizeDelegate = value;
                m_aEventSinkHelpers.Add(handler);
            }
        }
        
        /// <summary>
        /// Unsubscribes one Resize handler. Example: after add_Resize(h) twice, the list holds two
        /// helpers with h; one remove_Resize(h) unadvises the first, and the second stays connected
        /// until another call.
        /// </summary>
        public void remove_Resize(_LEADImgListEvents_ResizeEventHandler value) {
            lock(this) {
                if ((m_aEventSinkHelpers != null)) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        _LEADImgListEvents_SinkHelper helper = ((_LEADImgListEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((helper.m_ResizeDelegate != null) 
                                    && helper.m_ResizeDelegate.Equals(value))) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count == 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes one Click handler. If a previous last removal released the connection point,
        /// Init runs again here and builds a new helper list before Advise.
        /// </summary>
        public void add_Click(_LEADImgListEvents_ClickEventHandler value) {
            lock(this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                _LEADImgListEvents_SinkHelper handler = new _LEADImgListEvents_SinkHelper();
                int PContainervar = 0;
                m_ConnectionPoint.Advise(handler, out PContainervar);
                handler.m_dwCookie = PContainervar;
                handler.m_ClickDelegate = value;
                m_aEventSinkHelpers.Add(handler);
            }
        }
        
        /// <summary>
        /// Unsubscribes one Click handler. A value that was subscribed to another event, such as
        /// Resize, is not matched here, because only each helper's Click delegate field is
        /// compared.
        /// </summary>
        public void remove_Click(_LEADImgListEvents_ClickEventHandler value) {
            lock(this) {
                if ((m_aEventSinkHelpers != null)) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        _LEADImgListEvents_SinkHelper helper = ((_LEADImgListEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((helper.m_ClickDelegate != null) 
                                    && helper.m_ClickDelegate.Equals(value))) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // Example: after add_Click(a) alone, count is 1, so this branch
                            // releases the connection point. A later add_Click(a) then goes
                            // through Init again and receives a new cookie.
                            if ((count == 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes one DblClick handler. The container passed to the constructor must expose the
        /// event interface; otherwise Init's lookup throws before any helper exists.
        /// </summary>
        public void add_DblClick(_LEADImgListEvents_DblClickEventHandler value) {
            lock(this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                _LEADImgListEvents_SinkHelper handler = new _LEADImgListEvents_SinkHelper();
                int PContainervar = 0;
                m_ConnectionPoint.Advise(handler, out PContainervar);
                handler.m_dwCookie = PContainervar;
                handler.m_DblClickDelegate = value;
                m_aEventSinkHelpers.Add(handler);
            }
        }
        
        /// <summary>
        /// Unsubscribes one DblClick handler. When nothing is subscribed, the null-list check
        /// returns at once, so removing before adding does nothing.
        /// </summary>
        public void remove_DblClick(_LEADImgListEvents_DblClickEventHandler value) {
            lock(this) {
                if ((m_aEventSinkHelpers != null)) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        _LEADImgListEvents_SinkHelper helper = ((_LEADImgListEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((helper.m_DblClickDelegate != null) 
                                    && helper.m_DblClickDelegate.Equals(value))) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count == 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes one KeyDown handler. Because every add holds the same lock, two threads
        /// subscribing at once cannot both see a null connection point and run Init twice.
        /// </summary>
        public void add_KeyDown(_LEADImgListEvents_KeyDownEventHandler value) {
            lock(this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                _LEADImgListEvents_SinkHelper handler = new _LEADImgListEvents_SinkHelper();
                int PContainervar = 0;
                m_ConnectionPoint.Advise(handler, out PContainervar);
                handler.m_dwCookie = PContainervar;
                handler.m_KeyDownDelegate = value;
                m_aEventSinkHelpers.Add(handler);
            }
        }
        
        /// <summary>
        /// Unsubscribes one KeyDown handler. The scan is linear over the recorded helpers of every
        /// event, so its cost grows with the total number of subscriptions.
        /// </summary>
        public void remove_KeyDown(_LEADImgListEvents_KeyDownEventHandler value) {
            lock(this) {
                if ((m_aEventSinkHelpers != null)) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        _LEADImgListEvents_SinkHelper helper = ((_LEADImgListEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((helper.m_KeyDownDelegate != null) 
                                    && helper.m_KeyDownDelegate.Equals(value))) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count == 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes one KeyPress handler. The cookie is stored on the helper before the helper
        /// enters the list, so a remove, which takes the same lock, never finds a listed helper
        /// without its cookie.
        /// </summary>
        public void add_KeyPress(_LEADImgListEvents_KeyPressEventHandler value) {
            lock(this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                _LEADImgListEvents_SinkHelper handler = new _LEADImgListEvents_SinkHelper();
                int PContainervar = 0;
                m_ConnectionPoint.Advise(handler, out PContainervar);
                handler.m_dwCookie = PContainervar;
                handler.m_KeyPressDelegate = value;
                m_aEventSinkHelpers.Add(handler);
            }
        }
        
        /// <summary>
        /// Unsubscribes one KeyPress handler. Only the list entry and its Advise connection go; the
        /// connection point itself is kept unless this was the last recorded helper of any event.
        /// </summary>
        public void remove_KeyPress(_LEADImgListEvents_KeyPressEventHandler value) {
            lock(this) {
                if ((m_aEventSinkHelpers != null)) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        _LEADImgListEvents_SinkHelper helper = ((_LEADImgListEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((helper.m_KeyPressDelegate != null) 
                                    && helper.m_KeyPressDelegate.Equals(value))) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count == 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes one KeyUp handler. The helper count grows by one per call whatever the event,
        /// and that total decides when a later remove releases the connection point.
        /// </summary>
        public void add_KeyUp(_LEADImgListEvents_KeyUpEventHandler value) {
            lock(this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                _LEADImgListEvents_SinkHelper handler = new _LEADImgListEvents_SinkHelper();
                int PContainervar = 0;
                m_ConnectionPoint.Advise(handler, out PContainervar);
                handler.m_dwCookie = PContainervar;
                handler.m_KeyUpDelegate = value;
                m_aEventSinkHelpers.Add(handler);
            }
        }
        
        /// <summary>
        /// Unsubscribes one KeyUp handler. Example: with list [KeyDown h, KeyUp h], index 0 is
        /// skipped because its KeyUp delegate is null and index 1 matches, leaving the KeyDown
        /// subscription in place.
        /// </summary>
        public void remove_KeyUp(_LEADImgListEvents_KeyUpEventHandler value) {
            lock(this) {
                if ((m_aEventSinkHelpers != null)) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        _LEADImgListEvents_SinkHelper helper = ((_LEADImgListEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((helper.m_KeyUpDelegate != null) 
                                    && helper.m_KeyUpDelegate.Equals(value))) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count == 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes one MouseMove handler through its own connection, so the source holds one
        /// advised sink per subscribed delegate, not one per provider.
        /// </summary>
        public void add_MouseMove(_LEADImgListEvents_MouseMoveEventHandler value) {
            lock(this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                _LEADImgListEvents_SinkHelper handler = new _LEADImgListEvents_SinkHelper();
                int PContainervar = 0;
                m_ConnectionPoint.Advise(handler, out PContainervar);
                handler.m_dwCookie = PContainervar;
                handler.m_MouseMoveDelegate = value;
                m_aEventSinkHelpers.Add(handler);
            }
        }
        
        /// <summary>
        /// Unsubscribes one MouseMove handler. When value is not found it does not throw; it simply
        /// leaves every field as it was.
        /// </summary>
        public void remove_MouseMove(_LEADImgListEvents_MouseMoveEventHandler value) {
            lock(this) {
                if ((m_aEventSinkHelpers != null)) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        _LEADImgListEvents_SinkHelper helper = ((_LEADImgListEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((helper.m_MouseMoveDelegate != null) 
                                    && helper.m_MouseMoveDelegate.Equals(value))) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count == 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes one MouseDown handler. If Advise throws after Init succeeded, the connection
        /// point and an empty list stay set, and the next add reuses them without calling Init.
        /// </summary>
        public void add_MouseDown(_LEADImgListEvents_MouseDownEventHandler value) {
            lock(this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                _LEADImgListEvents_SinkHelper handler = new _LEADImgListEvents_SinkHelper();
                int PContainervar = 0;
                m_ConnectionPoint.Advise(handler, out PContainervar);
                handler.m_dwCookie = PContainervar;
                handler.m_MouseDownDelegate = value;
                m_aEventSinkHelpers.Add(handler);
            }
        }
        
        /// <summary>
        /// Unsubscribes one MouseDown handler. The cookie passed to Unadvise is the one
        /// add_MouseDown stored on that same helper.
        /// </summary>
        public void remove_MouseDown(_LEADImgListEvents_MouseDownEventHandler value) {
            lock(this) {
                if ((m_aEventSinkHelpers != null)) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        _LEADImgListEvents_SinkHelper helper = ((_LEADImgListEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((helper.m_MouseDownDelegate != null) 
                                    && helper.m_MouseDownDelegate.Equals(value))) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count == 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes one MouseUp handler. value is stored as given, so that same instance, or any
        /// delegate equal to it, can later remove it.
        /// </summary>
        public void add_MouseUp(_LEADImgListEvents_MouseUpEventHandler value) {
            lock(this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                _LEADImgListEvents_SinkHelper handler = new _LEADImgListEvents_SinkHelper();
                int PContainervar = 0;
                m_ConnectionPoint.Advise(handler, out PContainervar);
                handler.m_dwCookie = PContainervar;
                handler.m_MouseUpDelegate = value;
                m_aEventSinkHelpers.Add(handler);
            }
        }
        
        /// <summary>
        /// Unsubscribes one MouseUp handler. Marshal.ReleaseComObject drops the runtime wrapper's
        /// reference to the connection point, and nulling the field right after keeps this class
        /// from calling through it again.
        /// </summary>
        public void remove_MouseUp(_LEADImgListEvents_MouseUpEventHandler value) {
            lock(this) {
                if ((m_aEventSinkHelpers != null)) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        _LEADImgListEvents_SinkHelper helper = ((_LEADImgListEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((helper.m_MouseUpDelegate != null) 
                                    && helper.m_MouseUpDelegate.Equals(value))) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count == 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes one Scroll handler with the lazy connect, advise and record steps in that
        /// order. The order matters: Advise needs the connection point, and the record needs the
        /// cookie.
        /// </summary>
        public void add_Scroll(_LEADImgListEvents_ScrollEventHandler value) {
            lock(this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                _LEADImgListEvents_SinkHelper handler = new _LEADImgListEvents_SinkHelper();
                int PContainervar = 0;
                m_ConnectionPoint.Advise(handler, out PContainervar);
                handler.m_dwCookie = PContainervar;
                handler.m_ScrollDelegate = value;
                m_aEventSinkHelpers.Add(handler);
            }
        }
        
        /// <summary>
        /// Unsubscribes one Scroll handler. When two Scroll helpers hold equal delegates, the older
        /// one is disconnected first.
        /// </summary>
        public void remove_Scroll(_LEADImgListEvents_ScrollEventHandler value) {
            lock(this) {
                if ((m_aEventSinkHelpers != null)) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        _LEADImgListEvents_SinkHelper helper = ((_LEADImgListEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((helper.m_ScrollDelegate != null) 
                                    && helper.m_ScrollDelegate.Equals(value))) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count == 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes one ItemUnSelected handler, kept apart from ItemSelected: each helper field
        /// is matched only by its own remove method.
        /// </summary>
        public void add_ItemUnSelected(_LEADImgListEvents_ItemUnSelectedEventHandler value) {
            lock(this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                _LEADImgListEvents_SinkHelper handler = new _LEADImgListEvents_SinkHelper();
                int PContainervar = 0;
                m_ConnectionPoint.Advise(handler, out PContainervar);
                handler.m_dwCookie = PContainervar;
                handler.m_ItemUnSelectedDelegate = value;
                m_aEventSinkHelpers.Add(handler);
            }
        }
        
        /// <summary>
        /// Unsubscribes one ItemUnSelected handler. A delegate subscribed with add_ItemSelected is
        /// not found here, even if it wraps the same method.
        /// </summary>
        public void remove_ItemUnSelected(_LEADImgListEvents_ItemUnSelectedEventHandler value) {
            lock(this) {
                if ((m_aEventSinkHelpers != null)) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        _LEADImgListEvents_SinkHelper helper = ((_LEADImgListEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((helper.m_ItemUnSelectedDelegate != null) 
                                    && helper.m_ItemUnSelectedDelegate.Equals(value))) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count == 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes one OwnerDrawItem handler. The lock is held across the COM Advise call, so
        /// other add and remove calls wait until the source has accepted the sink.
        /// </summary>
        public void add_OwnerDrawItem(_LEADImgListEvents_OwnerDrawItemEventHandler value) {
            lock(this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                _LEADImgListEvents_SinkHelper handler = new _LEADImgListEvents_SinkHelper();
                int PContainervar = 0;
                m_ConnectionPoint.Advise(handler, out PContainervar);
                handler.m_dwCookie = PContainervar;
                handler.m_OwnerDrawItemDelegate = value;
                m_aEventSinkHelpers.Add(handler);
            }
        }
        
        /// <summary>
        /// Unsubscribes one OwnerDrawItem handler. Once the list empties, m_aEventSinkHelpers
        /// becomes null rather than empty, and every remove treats both states as nothing to do,
        /// since an empty list runs the loop zero times.
        /// </summary>
        public void remove_OwnerDrawItem(_LEADImgListEvents_OwnerDrawItemEventHandler value) {
            lock(this) {
                if ((m_aEventSinkHelpers != null)) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        _LEADImgListEvents_SinkHelper helper = ((_LEADImgListEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((helper.m_OwnerDrawItemDelegate != null) 
                                    && helper.m_OwnerDrawItemDelegate.Equals(value))) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count == 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes one DBStatus handler. Nothing limits how many times a delegate can be added,
        /// and each addition needs its own matching remove.
        /// </summary>
        public void add_DBStatus(_LEADImgListEvents_DBStatusEventHandler value) {
            lock(this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                _LEADImgListEvents_SinkHelper handler = new _LEADImgListEvents_SinkHelper();
                int PContainervar = 0;
                m_ConnectionPoint.Advise(handler, out PContainervar);
                handler.m_dwCookie = PContainervar;
                handler.m_DBStatusDelegate = value;
                m_aEventSinkHelpers.Add(handler);
            }
        }
        
        /// <summary>
        /// Unsubscribes one DBStatus handler. Matching uses the DBStatus delegate field alone; the
        /// cookie is never compared and only travels to Unadvise.
        /// </summary>
        public void remove_DBStatus(_LEADImgListEvents_DBStatusEventHandler value) {
            lock(this) {
                if ((m_aEventSinkHelpers != null)) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        _LEADImgListEvents_SinkHelper helper = ((_LEADImgListEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((helper.m_DBStatusDelegate != null) 
                                    && helper.m_DBStatusDelegate.Equals(value))) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count == 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes one OLEDropFile handler. This provider's list is the only record of the new
        /// cookie, so the provider must outlive the subscription for it to be disconnected.
        /// </summary>
        public void add_OLEDropFile(_LEADImgListEvents_OLEDropFileEventHandler value) {
            lock(this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                _LEADImgListEvents_SinkHelper handler = new _LEADImgListEvents_SinkHelper();
                int PContainervar = 0;
                m_ConnectionPoint.Advise(handler, out PContainervar);
                handler.m_dwCookie = PContainervar;
                handler.m_OLEDropFileDelegate = value;
                m_aEventSinkHelpers.Add(handler);
            }
        }
        
        /// <summary>
        /// Unsubscribes one OLEDropFile handler. The connection point is released only on the
        /// branch where the list held exactly one helper before this removal.
        /// </summary>
        public void remove_OLEDropFile(_LEADImgListEvents_OLEDropFileEventHandler value) {
            lock(this) {
                if ((m_aEventSinkHelpers != null)) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        _LEADImgListEvents_SinkHelper helper = ((_LEADImgListEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((helper.m_OLEDropFileDelegate != null) 
                                    && helper.m_OLEDropFileDelegate.Equals(value))) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count == 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes one OLEStartDrag handler. The helper is created fresh each time, so no state
        /// from an earlier, removed OLEStartDrag subscription carries over.
        /// </summary>
        public void add_OLEStartDrag(_LEADImgListEvents_OLEStartDragEventHandler value) {
            lock(this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                _LEADImgListEvents_SinkHelper handler = new _LEADImgListEvents_SinkHelper();
                int PContainervar = 0;
                m_ConnectionPoint.Advise(handler, out PContainervar);
                handler.m_dwCookie = PContainervar;
                handler.m_OLEStartDragDelegate = value;
                m_aEventSinkHelpers.Add(handler);
            }
        }
        
        /// <summary>
        /// Unsubscribes one OLEStartDrag handler. The cast of each list entry to the sink helper
        /// type holds because the add methods are the only code here that fills the list, and they
        /// add nothing else.
        /// </summary>
        public void remove_OLEStartDrag(_LEADImgListEvents_OLEStartDragEventHandler value) {
            lock(this) {
                if ((m_aEventSinkHelpers != null)) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        _LEADImgListEvents_SinkHelper helper = ((_LEADImgListEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((helper.m_OLEStartDragDelegate != null) 
                                    && helper.m_OLEStartDragDelegate.Equals(value))) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count == 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes one OLECompleteDrag handler. Advise hands the helper to the source as the
        /// sink object, so the helper must implement the event interface named in Init for the
        /// source to accept it.
        /// </summary>
        public void add_OLECompleteDrag(_LEADImgListEvents_OLECompleteDragEventHandler value) {
            lock(this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                _LEADImgListEvents_SinkHelper handler = new _LEADImgListEvents_SinkHelper();
                int PContainervar = 0;
                m_ConnectionPoint.Advise(handler, out PContainervar);
                handler.m_dwCookie = PContainervar;
                handler.m_OLECompleteDragDelegate = value;
                m_aEventSinkHelpers.Add(handler);
            }
        }
        
        /// <summary>
        /// Unsubscribes one OLECompleteDrag handler. Example: with list [OLECompleteDrag a,
        /// OLECompleteDrag a], count is 2, so index 0 is removed and unadvised and the loop breaks.
        /// That leaves [OLECompleteDrag a], with the connection point still held.
        /// </summary>
        public void remove_OLECompleteDrag(_LEADImgListEvents_OLECompleteDragEventHandler value) {
            lock(this) {
                if ((m_aEventSinkHelpers != null)) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        _LEADImgListEvents_SinkHelper helper = ((_LEADImgListEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((helper.m_OLECompleteDragDelegate != null) 
                                    && helper.m_OLECompleteDragDelegate.Equals(value))) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count == 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes one OLEDragOver handler. Init is skipped whenever a connection point is
        /// already held, even one obtained for another event's subscription, since all events share
        /// it.
        /// </summary>
        public void add_OLEDragOver(_LEADImgListEvents_OLEDragOverEventHandler value) {
            lock(this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                _LEADImgListEvents_SinkHelper handler = new _LEADImgListEvents_SinkHelper();
                int PContainervar = 0;
                m_ConnectionPoint.Advise(handler, out PContainervar);
                handler.m_dwCookie = PContainervar;
                handler.m_OLEDragOverDelegate = value;
                m_aEventSinkHelpers.Add(handler);
            }
        }
        
        /// <summary>
        /// Unsubscribes one OLEDragOver handler. With an empty list left by a failed Advise, count
        /// is 0, so the loop does not run and the connection point stays held.
        /// </summary>
        public void remove_OLEDragOver(_LEADImgListEvents_OLEDragOverEventHandler value) {
            lock(this) {
                if ((m_aEventSinkHelpers != null)) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        _LEADImgListEvents_SinkHelper helper = ((_LEADImgListEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((helper.m_OLEDragOverDelegate != null) 
                                    && helper.m_OLEDragOverDelegate.Equals(value))) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count == 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Subscribes one OLEGiveFeedback handler. The value it stores is the exact key that
        /// remove_OLEGiveFeedback compares with Equals.
        /// </summary>
        public void add_OLEGiveFeedback(_LEADImgListEvents_OLEGiveFeedbackEventHandler value) {
            lock(this) {
                if ((m_ConnectionPoint == null)) {
                    Init();
                }
                _LEADImgListEvents_SinkHelper handler = new _LEADImgListEvents_SinkHelper();
                int PContainervar = 0;
                m_ConnectionPoint.Advise(handler, out PContainervar);
                handler.m_dwCookie = PContainervar;
                handler.m_OLEGiveFeedbackDelegate = value;
                m_aEventSinkHelpers.Add(handler);
            }
        }
        
        /// <summary>
        /// Unsubscribes one OLEGiveFeedback handler. count == 1 here means the list just became
        /// empty, whichever event this helper served.
        /// </summary>
        public void remove_OLEGiveFeedback(_LEADImgListEvents_OLEGiveFeedbackEventHandler value) {
            lock(this) {
                if ((m_aEventSinkHelpers != null)) {
                    int count = m_aEventSinkHelpers.Count;
                    for (int index = 0; (index < count); index = (index + 1)) {
                        _LEADImgListEvents_SinkHelper helper = ((_LEADImgListEvents_SinkHelper)(m_aEventSinkHelpers[index]));
                        if (((helper.m_OLEGiveFeedbackDelegate != null) 
                                    && helper.m_OLEGiveFeedbackDelegate.Equals(value))) {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if ((count == 1)) {
                                Marshal.ReleaseComObject(m_ConnectionPoint);
                                m_ConnectionPoint = null;
                                m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Takes the event source, which must implement IConnectionPointContainer or the cast
        /// throws InvalidCastException here. No COM call is made until the first add.
        /// </summary>
        public _LEADImgListEvents_EventProvider(object container) {
            m_ConnectionPointContainer = ((IConnectionPointContainer)(container));
        }
        
        /// <summary>
        /// Runs finalization logic eagerly, then keeps the garbage collector from running it again.
        /// </summary>
        public void Dispose() {
            // Looks up object.Finalize through reflection and invokes it on this instance.
            // Invoking a virtual method through MethodInfo dispatches to the most derived
            // override.
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            // Suppressing finalization afterwards prevents a second run of the same logic when the
            // object is collected.
            System.GC.SuppressFinalize(this);
        }
    }
}
