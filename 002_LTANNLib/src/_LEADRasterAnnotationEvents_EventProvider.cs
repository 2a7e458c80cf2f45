/*
 * Connects COM connection-point notifications to .NET delegates. Each registered delegate gets its
 * own _LEADRasterAnnotationEvents_SinkHelper, and every helper is advised on one shared connection
 * point found through the container passed to the constructor. The first add call creates the
 * connection point and the helper list, and removing the last helper tears both down together, so
 * a later add starts over with a fresh lookup. Every add and remove pair has the same shape and
 * differs only in which delegate field of the helper it sets or compares, and all of them lock on
 * the provider instance. Dispose unadvises any helpers that remain and drops both references.
 */
namespace LTANNLib {
    using System.Runtime.InteropServices;
    internal sealed partial class _LEADRasterAnnotationEvents_EventProvider : _LEADRasterAnnotationEvents_Event, System.IDisposable {
        /// <summary>
        /// Captured in the constructor and queried by Init whenever the connection point is null,
        /// so it must stay usable for as long as handlers may be added.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one helper per add call, in the order they were added, so that remove and Dispose
        /// can find each helper's cookie for Unadvise. Init sets it together with
        /// m_ConnectionPoint, and the last remove and Finalize clear it together with
        /// m_ConnectionPoint; it is null before the first add.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Shared by every helper of every event. A null value means either no add has happened yet
        /// or the last remove released it, and the add methods test it to decide whether Init must
        /// run.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        /// <summary>
        /// Looks up the connection point for the interface ID built below and starts an empty
        /// helper list. The add methods call it only under the lock and only while
        /// m_ConnectionPoint is null. It replaces the list outright, so calling it while helpers
        /// were still registered would lose their cookies.
        /// </summary>
        private void Init( ) {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP = null;
            // Guid(byte[]) needs exactly 16 bytes; this ID is what the container is asked about,
            // and it is the same for every event in this class.
            System.Guid tmp = new System.Guid(new byte[] {38,7,20,0,186,177,206,17,171,198,245,178,231,157,158,63});
            // The ID is passed by ref to match the COM signature, and the result lands in a local
            // before it is stored in the field.
            m_ConnectionPointContainer.FindConnectionPoint(ref tmp, out pCP);
            m_ConnectionPoint = pCP;
            // The list starts empty together with the new connection point, so it never holds
            // cookies that belong to an earlier, released point.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        /// <summary>
        /// Registers a new sink helper on every call, so adding the same delegate twice advises two
        /// sinks and needs two matching removes.
        /// </summary>
        public void add_OnAnnEnumerate ( _LEADRasterAnnotationEvents_OnAnnEnumerateEventHandler mdelegate ) {
            lock (this) {
                // Connects lazily, both on the very first add and on the first add after the last
                // remove released the connection point.
                if (m_ConnectionPoint == null)
                    Init();
                // Each delegate gets its own helper, so unadvising one registration never disturbs
                // another, even for the same event.
                _LEADRasterAnnotationEvents_SinkHelper helper = new _LEADRasterAnnotationEvents_SinkHelper();
                int dwCookie = 0;
                // Advise gives the helper to the COM source and returns a cookie. If Advise
                // throws, the helper never reaches the list, so there is nothing to unadvise
                // later.
                m_ConnectionPoint.Advise(helper, out dwCookie);
                // The cookie is kept on the helper because Unadvise identifies the sink only by
                // this value.
                helper.m_dwCookie = dwCookie;
                // Only the OnAnnEnumerate field is assigned here; remove_OnAnnEnumerate finds this
                // helper again by comparing that same field.
                helper.m_OnAnnEnumerateDelegate = mdelegate;
                // Listing the helper is what lets remove and Dispose reach its cookie later.
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Searches the list linearly for the first helper whose OnAnnEnumerate delegate equals the
        /// argument. A delegate that was never added, or an empty provider, makes this a no-op.
        /// </summary>
        public void remove_OnAnnEnumerate ( _LEADRasterAnnotationEvents_OnAnnEnumerateEventHandler mdelegate ) {
            lock (this) {
                // A null list means nothing was added yet, or the last handler was already removed
                // and the connection point released.
                if (m_aEventSinkHelpers == null)
                    return;
                // The count is taken before removal, so a value of 1 below means the helper being
                // removed was the only one left. For example, with three helpers size is 3 and the
                // point stays after removal; with one helper size is 1 and the point is released.
                int size = m_aEventSinkHelpers.Count;
                // Iterating against the captured size is fine here because the loop returns right
                // after RemoveAt and never reads a shifted index.
                for (int i=0; i<size; i++) {
                    _LEADRasterAnnotationEvents_SinkHelper helper =
                        (_LEADRasterAnnotationEvents_SinkHelper)m_aEventSinkHelpers[i];
                    // The null test skips helpers created by other add methods, which never set
                    // this field. Delegate.Equals compares the target and method, so a new
                    // delegate instance for the same method on the same object still matches.
                    if ((helper.m_OnAnnEnumerateDelegate != null) &&
                        (helper.m_OnAnnEnumerateDelegate.Equals ( mdelegate ))) {
                        // The helper leaves the list before Unadvise runs, so an exception from
                        // Unadvise still leaves it out of the list.
                        m_aEventSinkHelpers.RemoveAt( i );
                        m_ConnectionPoint.Unadvise( helper.m_dwCookie );
                        if (size == 1) {
                            // Releases the runtime callable wrapper for the connection point once
                            // no helper of any event is left on it.
                            Marshal.ReleaseComObject( m_ConnectionPoint );
                            // Nulling the point makes the next add call Init again for a fresh
                            // lookup.
                            m_ConnectionPoint = null;
                            // Nulling the list makes later removes return at the null check
                            // instead of searching an empty list.
                            m_aEventSinkHelpers = null;
                        }
                        // Returning after the first match means one call removes exactly one
                        // registration, even when the same delegate was added more than once.
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Follows the same steps as add_OnAnnEnumerate but fills the OnLtAnnEvent slot. Locking on
        /// the provider keeps a concurrent remove from releasing the connection point between the
        /// null check and Advise.
        /// </summary>
        public void add_OnLtAnnEvent ( _LEADRasterAnnotationEvents_OnLtAnnEventEventHandler mdelegate ) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _LEADRasterAnnotationEvents_SinkHelper helper = new _LEADRasterAnnotationEvents_SinkHelper();
                int dwCookie = 0;
                // Each Advise produces a separate cookie, so two helpers for this event can be
                // unadvised independently.
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                // Only the OnLtAnnEvent field is set, which is the one field remove_OnLtAnnEvent
                // compares.
                helper.m_OnLtAnnEventDelegate = mdelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Compares only m_OnLtAnnEventDelegate, so a helper created by any other add method is
        /// never matched here.
        /// </summary>
        public void remove_OnLtAnnEvent ( _LEADRasterAnnotationEvents_OnLtAnnEventEventHandler mdelegate ) {
            lock (this) {
                if (m_aEventSinkHelpers == null)
                    return;
                // Counts helpers of all events, not just this one.
                int size = m_aEventSinkHelpers.Count;
                for (int i=0; i<size; i++) {
                    _LEADRasterAnnotationEvents_SinkHelper helper =
                        (_LEADRasterAnnotationEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if ((helper.m_OnLtAnnEventDelegate != null) &&
                        (helper.m_OnLtAnnEventDelegate.Equals ( mdelegate ))) {
                        m_aEventSinkHelpers.RemoveAt( i );
                        m_ConnectionPoint.Unadvise( helper.m_dwCookie );
                        // Because size covers every event, the point is released only when no
                        // handler of any kind remains. For example, with one OnLtAnnEvent handler
                        // and one OnAnnCreate handler, removing the first sees size 2 and keeps
                        // the point.
                        if (size == 1) {
                            Marshal.ReleaseComObject( m_ConnectionPoint );
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Works for OnAnnCreate as the earlier add methods do for their events. After Dispose the
        /// point is null, so an add here runs Init again and reconnects through the stored
        /// container.
        /// </summary>
        public void add_OnAnnCreate ( _LEADRasterAnnotationEvents_OnAnnCreateEventHandler mdelegate ) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _LEADRasterAnnotationEvents_SinkHelper helper = new _LEADRasterAnnotationEvents_SinkHelper();
                int dwCookie = 0;
                // The COM call to Advise happens while the provider's monitor is held, so other
                // adds and removes on this instance wait for it to finish.
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                // The helper carries the OnAnnCreate delegate; remove_OnAnnCreate later matches
                // helpers on this field.
                helper.m_OnAnnCreateDelegate = mdelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Returns without effect when the delegate was never added or after Dispose, because the
        /// list is null or no helper matches.
        /// </summary>
        public void remove_OnAnnCreate ( _LEADRasterAnnotationEvents_OnAnnCreateEventHandler mdelegate ) {
            lock (this) {
                if (m_aEventSinkHelpers == null)
                    return;
                int size = m_aEventSinkHelpers.Count;
                // The search starts at index 0, so when the same delegate was added twice the
                // earlier registration is removed first.
                for (int i=0; i<size; i++) {
                    _LEADRasterAnnotationEvents_SinkHelper helper =
                        (_LEADRasterAnnotationEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if ((helper.m_OnAnnCreateDelegate != null) &&
                        (helper.m_OnAnnCreateDelegate.Equals ( mdelegate ))) {
                        m_aEventSinkHelpers.RemoveAt( i );
                        m_ConnectionPoint.Unadvise( helper.m_dwCookie );
                        // The connection point is released only if this removal emptied the list
                        // of every event's helpers.
                        if (size == 1) {
                            Marshal.ReleaseComObject( m_ConnectionPoint );
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Registers an OnAnnDestroy handler with its own helper and cookie, connecting first if no
        /// connection point is held.
        /// </summary>
        public void add_OnAnnDestroy ( _LEADRasterAnnotationEvents_OnAnnDestroyEventHandler mdelegate ) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _LEADRasterAnnotationEvents_SinkHelper helper = new _LEADRasterAnnotationEvents_SinkHelper();
                int dwCookie = 0;
                // If Advise fails with an exception, the lock is released and the list is left
                // unchanged.
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                helper.m_OnAnnDestroyDelegate = mdelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes the first OnAnnDestroy registration equal to the argument and disconnects its
        /// sink by cookie.
        /// </summary>
        public void remove_OnAnnDestroy ( _LEADRasterAnnotationEvents_OnAnnDestroyEventHandler mdelegate ) {
            lock (this) {
                if (m_aEventSinkHelpers == null)
                    return;
                int size = m_aEventSinkHelpers.Count;
                for (int i=0; i<size; i++) {
                    _LEADRasterAnnotationEvents_SinkHelper helper =
                        (_LEADRasterAnnotationEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if ((helper.m_OnAnnDestroyDelegate != null) &&
                        (helper.m_OnAnnDestroyDelegate.Equals ( mdelegate ))) {
                        m_aEventSinkHelpers.RemoveAt( i );
                        m_ConnectionPoint.Unadvise( helper.m_dwCookie );
                        // The last removal of any kind releases the shared point; otherwise the
                        // remaining helpers keep using it.
                        if (size == 1) {
                            Marshal.ReleaseComObject( m_ConnectionPoint );
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Registers an OnAnnClicked handler the same way; each call advises one more sink on the
        /// shared point.
        /// </summary>
        public void add_OnAnnClicked ( _LEADRasterAnnotationEvents_OnAnnClickedEventHandler mdelegate ) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _LEADRasterAnnotationEvents_SinkHelper helper = new _LEADRasterAnnotationEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                // Only the OnAnnClicked field of this helper is set here.
                helper.m_OnAnnClickedDelegate = mdelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes one OnAnnClicked registration equal to the argument; passing null matches
        /// nothing because of the null test on the helper's field.
        /// </summary>
        public void remove_OnAnnClicked ( _LEADRasterAnnotationEvents_OnAnnClickedEventHandler mdelegate ) {
            lock (this) {
                if (m_aEventSinkHelpers == null)
                    return;
                int size = m_aEventSinkHelpers.Count;
                for (int i=0; i<size; i++) {
                    _LEADRasterAnnotationEvents_SinkHelper helper =
                        (_LEADRasterAnnotationEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if ((helper.m_OnAnnClickedDelegate != null) &&
                        (helper.m_OnAnnClickedDelegate.Equals ( mdelegate ))) {
                        m_aEventSinkHelpers.RemoveAt( i );
                        m_ConnectionPoint.Unadvise( helper.m_dwCookie );
                        // The size was read before RemoveAt, so 1 here means the list has just
                        // become empty.
                        if (size == 1) {
                            Marshal.ReleaseComObject( m_ConnectionPoint );
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Registers an OnAnnDrawn handler; the lazy Init runs only when no connection point is
        /// held.
        /// </summary>
        public void add_OnAnnDrawn ( _LEADRasterAnnotationEvents_OnAnnDrawnEventHandler mdelegate ) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _LEADRasterAnnotationEvents_SinkHelper helper = new _LEADRasterAnnotationEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                // The helper stores the OnAnnDrawn delegate for matching in remove_OnAnnDrawn.
                helper.m_OnAnnDrawnDelegate = mdelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Finds and removes the first helper whose OnAnnDrawn delegate equals the argument; other
        /// helpers keep their order in the list.
        /// </summary>
        public void remove_OnAnnDrawn ( _LEADRasterAnnotationEvents_OnAnnDrawnEventHandler mdelegate ) {
            lock (this) {
                if (m_aEventSinkHelpers == null)
                    return;
                int size = m_aEventSinkHelpers.Count;
                for (int i=0; i<size; i++) {
                    _LEADRasterAnnotationEvents_SinkHelper helper =
                        (_LEADRasterAnnotationEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if ((helper.m_OnAnnDrawnDelegate != null) &&
                        (helper.m_OnAnnDrawnDelegate.Equals ( mdelegate ))) {
                        m_aEventSinkHelpers.RemoveAt( i );
                        // Disconnects only this helper's sink; the other cookies on the same point
                        // stay valid.
                        m_ConnectionPoint.Unadvise( helper.m_dwCookie );
                        if (size == 1) {
                            Marshal.ReleaseComObject( m_ConnectionPoint );
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Registers an OnAnnChange handler through a new helper advised on the shared connection
        /// point.
        /// </summary>
        public void add_OnAnnChange ( _LEADRasterAnnotationEvents_OnAnnChangeEventHandler mdelegate ) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _LEADRasterAnnotationEvents_SinkHelper helper = new _LEADRasterAnnotationEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                // Only the OnAnnChange slot is filled, which is the slot remove_OnAnnChange
                // compares.
                helper.m_OnAnnChangeDelegate = mdelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes one OnAnnChange registration; extra registrations of the same delegate stay
        /// advised until removed separately.
        /// </summary>
        public void remove_OnAnnChange ( _LEADRasterAnnotationEvents_OnAnnChangeEventHandler mdelegate ) {
            lock (this) {
                if (m_aEventSinkHelpers == null)
                    return;
                int size = m_aEventSinkHelpers.Count;
                for (int i=0; i<size; i++) {
                    _LEADRasterAnnotationEvents_SinkHelper helper =
                        (_LEADRasterAnnotationEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if ((helper.m_OnAnnChangeDelegate != null) &&
                        (helper.m_OnAnnChangeDelegate.Equals ( mdelegate ))) {
                        m_aEventSinkHelpers.RemoveAt( i );
                        m_ConnectionPoint.Unadvise( helper.m_dwCookie );
                        // When this was the only helper left, the connection point is released and
                        // both fields are reset for a later Init.
                        if (size == 1) {
                            Marshal.ReleaseComObject( m_ConnectionPoint );
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Registers an OnAnnSelect handler, connecting lazily when needed.
        /// </summary>
        public void add_OnAnnSelect ( _LEADRasterAnnotationEvents_OnAnnSelectEventHandler mdelegate ) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _LEADRasterAnnotationEvents_SinkHelper helper = new _LEADRasterAnnotationEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                // Stored for lookup by remove_OnAnnSelect.
                helper.m_OnAnnSelectDelegate = mdelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes the first matching OnAnnSelect registration and returns; a non-matching delegate
        /// leaves everything untouched.
        /// </summary>
        public void remove_OnAnnSelect ( _LEADRasterAnnotationEvents_OnAnnSelectEventHandler mdelegate ) {
            lock (this) {
                if (m_aEventSinkHelpers == null)
                    return;
                int size = m_aEventSinkHelpers.Count;
                for (int i=0; i<size; i++) {
                    _LEADRasterAnnotationEvents_SinkHelper helper =
                        (_LEADRasterAnnotationEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if ((helper.m_OnAnnSelectDelegate != null) &&
                        (helper.m_OnAnnSelectDelegate.Equals ( mdelegate ))) {
                        m_aEventSinkHelpers.RemoveAt( i );
                        m_ConnectionPoint.Unadvise( helper.m_dwCookie );
                        // Releasing happens only on the transition from one helper to none.
                        if (size == 1) {
                            Marshal.ReleaseComObject( m_ConnectionPoint );
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Registers an OnAnnLocked handler under the same lock as every other add and remove.
        /// </summary>
        public void add_OnAnnLocked ( _LEADRasterAnnotationEvents_OnAnnLockedEventHandler mdelegate ) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _LEADRasterAnnotationEvents_SinkHelper helper = new _LEADRasterAnnotationEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                // The OnAnnLocked field is the key remove_OnAnnLocked searches on.
                helper.m_OnAnnLockedDelegate = mdelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes one OnAnnLocked registration equal to the argument.
        /// </summary>
        public void remove_OnAnnLocked ( _LEADRasterAnnotationEvents_OnAnnLockedEventHandler mdelegate ) {
            lock (this) {
                if (m_aEventSinkHelpers == null)
                    return;
                int size = m_aEventSinkHelpers.Count;
                for (int i=0; i<size; i++) {
                    _LEADRasterAnnotationEvents_SinkHelper helper =
                        (_LEADRasterAnnotationEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if ((helper.m_OnAnnLockedDelegate != null) &&
                        (helper.m_OnAnnLockedDelegate.Equals ( mdelegate ))) {
                        m_aEventSinkHelpers.RemoveAt( i );
                        m_ConnectionPoint.Unadvise( helper.m_dwCookie );
                        // Other events' handlers count toward size, so they keep the point alive
                        // here.
                        if (size == 1) {
                            Marshal.ReleaseComObject( m_ConnectionPoint );
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Registers an OnAnnUnlocked handler with its own cookie.
        /// </summary>
        public void add_OnAnnUnlocked ( _LEADRasterAnnotationEvents_OnAnnUnlockedEventHandler mdelegate ) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _LEADRasterAnnotationEvents_SinkHelper helper = new _LEADRasterAnnotationEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                // Only this event's field is set on the new helper.
                helper.m_OnAnnUnlockedDelegate = mdelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes the first OnAnnUnlocked registration that equals the argument.
        /// </summary>
        public void remove_OnAnnUnlocked ( _LEADRasterAnnotationEvents_OnAnnUnlockedEventHandler mdelegate ) {
            lock (this) {
                if (m_aEventSinkHelpers == null)
                    return;
                int size = m_aEventSinkHelpers.Count;
                for (int i=0; i<size; i++) {
                    _LEADRasterAnnotationEvents_SinkHelper helper =
                        (_LEADRasterAnnotationEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if ((helper.m_OnAnnUnlockedDelegate != null) &&
                        (helper.m_OnAnnUnlockedDelegate.Equals ( mdelegate ))) {
                        m_aEventSinkHelpers.RemoveAt( i );
                        m_ConnectionPoint.Unadvise( helper.m_dwCookie );
                        // An emptied list releases the connection point and clears both fields.
                        if (size == 1) {
                            Marshal.ReleaseComObject( m_ConnectionPoint );
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Registers an OnAnnHyperlink handler; the connection point is looked up first if none is
        /// held.
        /// </summary>
        public void add_OnAnnHyperlink ( _LEADRasterAnnotationEvents_OnAnnHyperlinkEventHandler mdelegate ) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _LEADRasterAnnotationEvents_SinkHelper helper = new _LEADRasterAnnotationEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                // remove_OnAnnHyperlink matches on this field alone.
                helper.m_OnAnnHyperlinkDelegate = mdelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes one OnAnnHyperlink registration; a delegate registered only for
        /// OnAnnHyperlinkMenu is not matched here because a different field is compared.
        /// </summary>
        public void remove_OnAnnHyperlink ( _LEADRasterAnnotationEvents_OnAnnHyperlinkEventHandler mdelegate ) {
            lock (this) {
                if (m_aEventSinkHelpers == null)
                    return;
                int size = m_aEventSinkHelpers.Count;
                for (int i=0; i<size; i++) {
                    _LEADRasterAnnotationEvents_SinkHelper helper =
                        (_LEADRasterAnnotationEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if ((helper.m_OnAnnHyperlinkDelegate != null) &&
                        (helper.m_OnAnnHyperlinkDelegate.Equals ( mdelegate ))) {
                        m_aEventSinkHelpers.RemoveAt( i );
                        m_ConnectionPoint.Unadvise( helper.m_dwCookie );
                        // Release follows only when no helper of any event remains.
                        if (size == 1) {
                            Marshal.ReleaseComObject( m_ConnectionPoint );
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Registers an OnAnnHyperlinkMenu handler through a separate helper from any
        /// OnAnnHyperlink one.
        /// </summary>
        public void add_OnAnnHyperlinkMenu ( _LEADRasterAnnotationEvents_OnAnnHyperlinkMenuEventHandler mdelegate ) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _LEADRasterAnnotationEvents_SinkHelper helper = new _LEADRasterAnnotationEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                // Only the OnAnnHyperlinkMenu field is set.
                helper.m_OnAnnHyperlinkMenuDelegate = mdelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes the first helper whose OnAnnHyperlinkMenu delegate equals the argument.
        /// </summary>
        public void remove_OnAnnHyperlinkMenu ( _LEADRasterAnnotationEvents_OnAnnHyperlinkMenuEventHandler mdelegate ) {
            lock (this) {
                if (m_aEventSinkHelpers == null)
                    return;
                int size = m_aEventSinkHelpers.Count;
                for (int i=0; i<size; i++) {
                    _LEADRasterAnnotationEvents_SinkHelper helper =
                        (_LEADRasterAnnotationEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if ((helper.m_OnAnnHyperlinkMenuDelegate != null) &&
                        (helper.m_OnAnnHyperlinkMenuDelegate.Equals ( mdelegate ))) {
                        m_aEventSinkHelpers.RemoveAt( i );
                        m_ConnectionPoint.Unadvise( helper.m_dwCookie );
                        // Releasing here leaves the provider ready for a fresh Init on the next
                        // add.
                        if (size == 1) {
                            Marshal.ReleaseComObject( m_ConnectionPoint );
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Registers an OnAnnToolDestroy handler with a new sink and cookie.
        /// </summary>
        public void add_OnAnnToolDestroy ( _LEADRasterAnnotationEvents_OnAnnToolDestroyEventHandler mdelegate ) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _LEADRasterAnnotationEvents_SinkHelper helper = new _LEADRasterAnnotationEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                // This field is what remove_OnAnnToolDestroy compares.
                helper.m_OnAnnToolDestroyDelegate = mdelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes one OnAnnToolDestroy registration and unadvises its sink.
        /// </summary>
        public void remove_OnAnnToolDestroy ( _LEADRasterAnnotationEvents_OnAnnToolDestroyEventHandler mdelegate ) {
            lock (this) {
                if (m_aEventSinkHelpers == null)
                    return;
                int size = m_aEventSinkHelpers.Count;
                for (int i=0; i<size; i++) {
                    _LEADRasterAnnotationEvents_SinkHelper helper =
                        (_LEADRasterAnnotationEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if ((helper.m_OnAnnToolDestroyDelegate != null) &&
                        (helper.m_OnAnnToolDestroyDelegate.Equals ( mdelegate ))) {
                        m_aEventSinkHelpers.RemoveAt( i );
                        m_ConnectionPoint.Unadvise( helper.m_dwCookie );
                        // The size check covers helpers of every event, not just OnAnnToolDestroy.
                        if (size == 1) {
                            Marshal.ReleaseComObject( m_ConnectionPoint );
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Registers an OnAnnToolChecked handler, connecting first if needed.
        /// </summary>
        public void add_OnAnnToolChecked ( _LEADRasterAnnotationEvents_OnAnnToolCheckedEventHandler mdelegate ) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _LEADRasterAnnotationEvents_SinkHelper helper = new _LEADRasterAnnotationEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                // Only the OnAnnToolChecked slot of the helper is filled.
                helper.m_OnAnnToolCheckedDelegate = mdelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes the first OnAnnToolChecked registration equal to the argument.
        /// </summary>
        public void remove_OnAnnToolChecked ( _LEADRasterAnnotationEvents_OnAnnToolCheckedEventHandler mdelegate ) {
            lock (this) {
                if (m_aEventSinkHelpers == null)
                    return;
                int size = m_aEventSinkHelpers.Count;
                for (int i=0; i<size; i++) {
                    _LEADRasterAnnotationEvents_SinkHelper helper =
                        (_LEADRasterAnnotationEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if ((helper.m_OnAnnToolCheckedDelegate != null) &&
                        (helper.m_OnAnnToolCheckedDelegate.Equals ( mdelegate ))) {
                        m_aEventSinkHelpers.RemoveAt( i );
                        m_ConnectionPoint.Unadvise( helper.m_dwCookie );
                        // The connection point is released once the list has just been emptied.
                        if (size == 1) {
                            Marshal.ReleaseComObject( m_ConnectionPoint );
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Registers an OnAnnMouseDown handler; each call adds one more advised sink.
        /// </summary>
        public void add_OnAnnMouseDown ( _LEADRasterAnnotationEvents_OnAnnMouseDownEventHandler mdelegate ) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _LEADRasterAnnotationEvents_SinkHelper helper = new _LEADRasterAnnotationEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                // Stored for matching in remove_OnAnnMouseDown.
                helper.m_OnAnnMouseDownDelegate = mdelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes one OnAnnMouseDown registration, the earliest match first.
        /// </summary>
        public void remove_OnAnnMouseDown ( _LEADRasterAnnotationEvents_OnAnnMouseDownEventHandler mdelegate ) {
            lock (this) {
                if (m_aEventSinkHelpers == null)
                    return;
                int size = m_aEventSinkHelpers.Count;
                for (int i=0; i<size; i++) {
                    _LEADRasterAnnotationEvents_SinkHelper helper =
                        (_LEADRasterAnnotationEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if ((helper.m_OnAnnMouseDownDelegate != null) &&
                        (helper.m_OnAnnMouseDownDelegate.Equals ( mdelegate ))) {
                        m_aEventSinkHelpers.RemoveAt( i );
                        m_ConnectionPoint.Unadvise( helper.m_dwCookie );
                        // The last helper's removal releases the shared point.
                        if (size == 1) {
                            Marshal.ReleaseComObject( m_ConnectionPoint );
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Registers an OnAnnMouseMove handler through its own helper.
        /// </summary>
        public void add_OnAnnMouseMove ( _LEADRasterAnnotationEvents_OnAnnMouseMoveEventHandler mdelegate ) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _LEADRasterAnnotationEvents_SinkHelper helper = new _LEADRasterAnnotationEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                // Only the OnAnnMouseMove field is set.
                helper.m_OnAnnMouseMoveDelegate = mdelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes the first OnAnnMouseMove registration equal to the argument.
        /// </summary>
        public void remove_OnAnnMouseMove ( _LEADRasterAnnotationEvents_OnAnnMouseMoveEventHandler mdelegate ) {
            lock (this) {
                if (m_aEventSinkHelpers == null)
                    return;
                int size = m_aEventSinkHelpers.Count;
                for (int i=0; i<size; i++) {
                    _LEADRasterAnnotationEvents_SinkHelper helper =
                        (_LEADRasterAnnotationEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if ((helper.m_OnAnnMouseMoveDelegate != null) &&
                        (helper.m_OnAnnMouseMoveDelegate.Equals ( mdelegate ))) {
                        m_aEventSinkHelpers.RemoveAt( i );
                        m_ConnectionPoint.Unadvise( helper.m_dwCookie );
                        // When size was 1, the point is released and both fields are cleared
                        // together.
                        if (size == 1) {
                            Marshal.ReleaseComObject( m_ConnectionPoint );
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Registers an OnAnnMouseUp handler on the shared connection point.
        /// </summary>
        public void add_OnAnnMouseUp ( _LEADRasterAnnotationEvents_OnAnnMouseUpEventHandler mdelegate ) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _LEADRasterAnnotationEvents_SinkHelper helper = new _LEADRasterAnnotationEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                // remove_OnAnnMouseUp compares only this field.
                helper.m_OnAnnMouseUpDelegate = mdelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes one OnAnnMouseUp registration and disconnects its cookie.
        /// </summary>
        public void remove_OnAnnMouseUp ( _LEADRasterAnnotationEvents_OnAnnMouseUpEventHandler mdelegate ) {
            lock (this) {
                if (m_aEventSinkHelpers == null)
                    return;
                int size = m_aEventSinkHelpers.Count;
                for (int i=0; i<size; i++) {
                    _LEADRasterAnnotationEvents_SinkHelper helper =
                        (_LEADRasterAnnotationEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if ((helper.m_OnAnnMouseUpDelegate != null) &&
                        (helper.m_OnAnnMouseUpDelegate.Equals ( mdelegate ))) {
                        m_aEventSinkHelpers.RemoveAt( i );
                        m_ConnectionPoint.Unadvise( helper.m_dwCookie );
                        // Other handlers still registered keep the point from being released.
                        if (size == 1) {
                            Marshal.ReleaseComObject( m_ConnectionPoint );
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Registers an OnAnnMenu handler; a separate helper from those for OnAnnHyperlinkMenu and
        /// OnAnnUserMenu.
        /// </summary>
        public void add_OnAnnMenu ( _LEADRasterAnnotationEvents_OnAnnMenuEventHandler mdelegate ) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _LEADRasterAnnotationEvents_SinkHelper helper = new _LEADRasterAnnotationEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                // Only the OnAnnMenu slot is filled on this helper.
                helper.m_OnAnnMenuDelegate = mdelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes the first helper whose OnAnnMenu delegate equals the argument.
        /// </summary>
        public void remove_OnAnnMenu ( _LEADRasterAnnotationEvents_OnAnnMenuEventHandler mdelegate ) {
            lock (this) {
                if (m_aEventSinkHelpers == null)
                    return;
                int size = m_aEventSinkHelpers.Count;
                for (int i=0; i<size; i++) {
                    _LEADRasterAnnotationEvents_SinkHelper helper =
                        (_LEADRasterAnnotationEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if ((helper.m_OnAnnMenuDelegate != null) &&
                        (helper.m_OnAnnMenuDelegate.Equals ( mdelegate ))) {
                        m_aEventSinkHelpers.RemoveAt( i );
                        m_ConnectionPoint.Unadvise( helper.m_dwCookie );
                        // An emptied list releases the point for every event at once.
                        if (size == 1) {
                            Marshal.ReleaseComObject( m_ConnectionPoint );
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Registers an OnAnnPaint handler, connecting lazily.
        /// </summary>
        public void add_OnAnnPaint ( _LEADRasterAnnotationEvents_OnAnnPaintEventHandler mdelegate ) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _LEADRasterAnnotationEvents_SinkHelper helper = new _LEADRasterAnnotationEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                // Stored for lookup by remove_OnAnnPaint.
                helper.m_OnAnnPaintDelegate = mdelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes one OnAnnPaint registration equal to the argument.
        /// </summary>
        public void remove_OnAnnPaint ( _LEADRasterAnnotationEvents_OnAnnPaintEventHandler mdelegate ) {
            lock (this) {
                if (m_aEventSinkHelpers == null)
                    return;
                int size = m_aEventSinkHelpers.Count;
                for (int i=0; i<size; i++) {
                    _LEADRasterAnnotationEvents_SinkHelper helper =
                        (_LEADRasterAnnotationEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if ((helper.m_OnAnnPaintDelegate != null) &&
                        (helper.m_OnAnnPaintDelegate.Equals ( mdelegate ))) {
                        m_aEventSinkHelpers.RemoveAt( i );
                        m_ConnectionPoint.Unadvise( helper.m_dwCookie );
                        // Release happens only on the removal that empties the list.
                        if (size == 1) {
                            Marshal.ReleaseComObject( m_ConnectionPoint );
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Registers an OnAnnUserMenu handler through a new helper and cookie.
        /// </summary>
        public void add_OnAnnUserMenu ( _LEADRasterAnnotationEvents_OnAnnUserMenuEventHandler mdelegate ) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _LEADRasterAnnotationEvents_SinkHelper helper = new _LEADRasterAnnotationEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                // Only the OnAnnUserMenu field is set.
                helper.m_OnAnnUserMenuDelegate = mdelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes the first matching OnAnnUserMenu registration.
        /// </summary>
        public void remove_OnAnnUserMenu ( _LEADRasterAnnotationEvents_OnAnnUserMenuEventHandler mdelegate ) {
            lock (this) {
                if (m_aEventSinkHelpers == null)
                    return;
                int size = m_aEventSinkHelpers.Count;
                for (int i=0; i<size; i++) {
                    _LEADRasterAnnotationEvents_SinkHelper helper =
                        (_LEADRasterAnnotationEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if ((helper.m_OnAnnUserMenuDelegate != null) &&
                        (helper.m_OnAnnUserMenuDelegate.Equals ( mdelegate ))) {
                        m_aEventSinkHelpers.RemoveAt( i );
                        m_ConnectionPoint.Unadvise( helper.m_dwCookie );
                        // The point is released and reset only if no helper of any event is left.
                        if (size == 1) {
                            Marshal.ReleaseComObject( m_ConnectionPoint );
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Registers an OnEnumerateHandle handler on the shared connection point.
        /// </summary>
        public void add_OnEnumerateHandle ( _LEADRasterAnnotationEvents_OnEnumerateHandleEventHandler mdelegate ) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _LEADRasterAnnotationEvents_SinkHelper helper = new _LEADRasterAnnotationEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                // remove_OnEnumerateHandle matches on this field.
                helper.m_OnEnumerateHandleDelegate = mdelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes one OnEnumerateHandle registration equal to the argument.
        /// </summary>
        public void remove_OnEnumerateHandle ( _LEADRasterAnnotationEvents_OnEnumerateHandleEventHandler mdelegate ) {
            lock (this) {
                if (m_aEventSinkHelpers == null)
                    return;
                int size = m_aEventSinkHelpers.Count;
                for (int i=0; i<size; i++) {
                    _LEADRasterAnnotationEvents_SinkHelper helper =
                        (_LEADRasterAnnotationEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if ((helper.m_OnEnumerateHandleDelegate != null) &&
                        (helper.m_OnEnumerateHandleDelegate.Equals ( mdelegate ))) {
                        m_aEventSinkHelpers.RemoveAt( i );
                        m_ConnectionPoint.Unadvise( helper.m_dwCookie );
                        // The last removal releases the point so a later add reconnects.
                        if (size == 1) {
                            Marshal.ReleaseComObject( m_ConnectionPoint );
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Registers an OnEnumerateTextTokenTable handler, the last event this provider offers, in
        /// the same way as all the others.
        /// </summary>
        public void add_OnEnumerateTextTokenTable ( _LEADRasterAnnotationEvents_OnEnumerateTextTokenTableEventHandler mdelegate ) {
            lock (this) {
                if (m_ConnectionPoint == null)
                    Init();
                _LEADRasterAnnotationEvents_SinkHelper helper = new _LEADRasterAnnotationEvents_SinkHelper();
                int dwCookie = 0;
                m_ConnectionPoint.Advise(helper, out dwCookie);
                helper.m_dwCookie = dwCookie;
                // Only the OnEnumerateTextTokenTable slot of the helper is set.
                helper.m_OnEnumerateTextTokenTableDelegate = mdelegate;
                m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Removes the first helper whose OnEnumerateTextTokenTable delegate equals the argument.
        /// </summary>
        public void remove_OnEnumerateTextTokenTable ( _LEADRasterAnnotationEvents_OnEnumerateTextTokenTableEventHandler mdelegate ) {
            lock (this) {
                if (m_aEventSinkHelpers == null)
                    return;
                int size = m_aEventSinkHelpers.Count;
                for (int i=0; i<size; i++) {
                    _LEADRasterAnnotationEvents_SinkHelper helper =
                        (_LEADRasterAnnotationEvents_SinkHelper)m_aEventSinkHelpers[i];
                    if ((helper.m_OnEnumerateTextTokenTableDelegate != null) &&
                        (helper.m_OnEnumerateTextTokenTableDelegate.Equals ( mdelegate ))) {
                        m_aEventSinkHelpers.RemoveAt( i );
                        m_ConnectionPoint.Unadvise( helper.m_dwCookie );
                        // The removal that empties the list releases the point and clears both
                        // fields.
                        if (size == 1) {
                            Marshal.ReleaseComObject( m_ConnectionPoint );
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Stores the event source without connecting; the first add call makes the connection.
        /// </summary>
        public _LEADRasterAnnotationEvents_EventProvider(object container)
        {
            // Casting a COM object to this interface queries it for the interface and throws
            // InvalidCastException when the object does not support it.
            m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer) container;
        }
        /// <summary>
        /// Unadvises every sink still connected and lets go of the connection point.
        /// </summary>
        private void Finalize() {
            // Nothing is registered when no add has happened or the last remove already released
            // the point, and a second Dispose also stops here.
            if (m_ConnectionPoint == null) return;
            // Every remaining helper of every event is unadvised by its own cookie.
            foreach (_LEADRasterAnnotationEvents_SinkHelper helper in m_aEventSinkHelpers) m_ConnectionPoint.Unadvise(helper.m_dwCookie);
            // Clearing both fields makes a later add start over through Init and makes later
            // removes return at their null check.
            m_ConnectionPoint = null;
            m_aEventSinkHelpers = null;
        }
        /// <summary>
        /// Runs the cleanup, then calls SuppressFinalize so the runtime skips finalization for this
        /// object; calling Dispose again finds the point null and does nothing.
        /// </summary>
        public void Dispose() {
            Finalize();
            System.GC.SuppressFinalize(this);
        }
    }
}
