/*
 * Connects .NET event handlers to a COM connection point for the SVG parser control. Each handler
 * added to any event gets its own sink helper object, which is advised on the connection point
 * found in the container passed to the constructor; the returned cookie is kept on that helper.
 * The connection point and the helper list are looked up lazily on the first add and shared by
 * every event, so subscriptions to different events sit together in one list. Removing a handler
 * unadvises the earliest helper holding an equal delegate for that event. When the last helper
 * goes, both shared fields are cleared, so the next add looks the connection point up again.
 */
namespace SVGControl
{
    using System;
    using System.Runtime.InteropServices;
    using System.Collections;

    #pragma warning disable 1591

    /// <summary>
    /// Implements the event interface by hand, with explicit add and remove accessors, rather than
    /// keeping delegate lists itself; every accessor locks on this instance.
    /// </summary>
    internal sealed class __SVGParserCtrl_EventProvider : __SVGParserCtrl_Event, IDisposable
    {           
        /// <summary>
        /// Set once by the constructor and never cleared; Init queries it again each time the
        /// shared state has been reset.
        /// </summary>
        private UCOMIConnectionPointContainer m_ConnectionPointContainer;       
        /// <summary>
        /// Holds one helper per successful add across all events, in the order they were added. It
        /// is null before the first add and again after the last removal, and the remove accessors
        /// treat null as an empty list.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;      
        /// <summary>
        /// Null means not yet looked up or reset. Every add tests this field to decide whether Init
        /// must run first, and it is cleared together with the helper list.
        /// </summary>
        private UCOMIConnectionPoint m_ConnectionPoint;     
 
        /// <summary>
        /// Called only from the add accessors, under the lock, when m_ConnectionPoint is null. It
        /// replaces both shared fields: the connection point from the container, and a new empty
        /// list.
        /// </summary>
        private void Init()     
        {           
            // Receives the connection point through the out parameter of FindConnectionPoint.
            UCOMIConnectionPoint aPoint = null;         
                    
            // Interface ID of the outgoing event interface whose connection point is wanted; it is
            // built inline and passed by ref because FindConnectionPoint takes it that way.
            Guid tmp = new Guid(0x34DB0137, 0xBE76, 0x11D6, 0xA8, 0x80, 0x00, 0x90, 0x27, 0x5B, 0xD4, 0x8A);            
            // The UCOMI interfaces turn a failing HRESULT into a COMException. If the container
            // has no connection point for this ID, the add that triggered Init throws here, before
            // any sink is created, and neither field is assigned.
            m_ConnectionPointContainer.FindConnectionPoint(ref tmp, out aPoint);        
            // From here on, m_ConnectionPoint being non-null is what keeps later adds from calling
            // Init again.
            m_ConnectionPoint = (UCOMIConnectionPoint)aPoint;           
            // The list is created only after the lookup returns, so a failed lookup leaves the
            // previous null list in place.
            m_aEventSinkHelpers = new ArrayList();      
        }     
             
        /// <summary>
        /// Dispatch ID 1 pairs this event with the member of the COM event interface that has the
        /// same ID.
        /// </summary>
        [DispId(1)]     
        public new event __SVGParserCtrl_ChangeEventHandler Change
        {           
            // Every add makes a separate COM connection. Two handlers on Change mean two Advise
            // calls, two helpers and two cookies, not one helper with a combined delegate.
            add          
            {              
                // The lock serializes all accessors of all events on this instance, so the null
                // test, Init and the list update cannot interleave with another add or remove.
                // Outside code that locks the provider object takes the same lock.
                lock(this)              
                {                  
                    // True on the very first subscription, and again on the first add after the
                    // last helper was removed.
                    if(m_ConnectionPoint == null)                      
                        Init();                  
        
                    // A helper has a delegate field for each event, but the add accessors set only
                    // one of them, so this helper carries a Change handler and nothing else.
                    __SVGParserCtrl_SinkHelper aSinkHelper = new __SVGParserCtrl_SinkHelper();  
                    // Overwritten by Advise through the out parameter.
                    int iCookie = 0;                  
        
                    // Registers the helper as the sink and returns the cookie that identifies the
                    // connection. If Advise throws, the helper is never stored and the delegate is
                    // never recorded, so nothing here needs undoing apart from a possible Init.
                    m_ConnectionPoint.Advise((object)aSinkHelper, out iCookie);     
                    // The cookie kept on the helper is the only record of this connection;
                    // Unadvise in the remove accessor needs it.
                    aSinkHelper.m_dwCookie = iCookie;                   
                    // The delegate is stored only after Advise has returned. A null value still
                    // gets a connection and a list entry, but no remove can match it, because the
                    // remove test skips null fields.
                    aSinkHelper.m_ChangeDelegate = value;              
                    // Appending keeps the list in add order, which decides which duplicate a
                    // remove finds first.
                    m_aEventSinkHelpers.Add(aSinkHelper);              
                }            
            }            
        
            // Removes at most one helper per call: the earliest-added one whose Change field
            // equals value. An unknown handler or an empty state changes nothing.
            remove          
            {              
                // Same lock as the add accessors, so a remove never sees a helper that is only
                // partly set up.
                lock(this)              
                {                  
                    // A null list, before any add or after the last removal, counts as zero, so
                    // the loop is skipped and the call does nothing.
                    int iCount = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;                 
        
                    // The bound is the count read before any removal; the loop exits right after
                    // RemoveAt, so the bound is never used against the shortened list.
                    for(int iCntr = 0; iCntr < iCount; iCntr++)                 
                    {                      
                        // The list also holds helpers for other events, and their Change field is
                        // null, so the null test below passes over them.
                        __SVGParserCtrl_SinkHelper aSinkHelper = (__SVGParserCtrl_SinkHelper)m_aEventSinkHelpers[iCntr];  
        
                        // Delegate equality compares target and method, so a new delegate made
                        // from the same method and object matches the stored one. If h was added
                        // twice, one remove of h drops only the first helper, and the second stays
                        // connected.
                        if(aSinkHelper.m_ChangeDelegate != null && aSinkHelper.m_ChangeDelegate.Equals(value) == true)  
                        {                        
                            // The helper is taken off the list before Unadvise runs. If Unadvise
                            // throws, the helper is already gone and the shared fields keep their
                            // values.
                            m_aEventSinkHelpers.RemoveAt(iCntr);                            
                            // Ends this helper's COM connection using the cookie that Advise
                            // returned for it.
                            m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);                           
                            // iCount is the size before removal, so 1 means the list is now empty.
                            // For example, with one Change and one Click helper the count is 2:
                            // removing Change leaves the connection point in place, and removing
                            // Click afterwards sees 1 and clears both fields.
                            if(iCount == 1)                           
                            {                               
                                // Clearing this field makes the next add of any event call Init
                                // and look the connection point up again.
                                m_ConnectionPoint = null;                               
                                // Cleared with the connection point, so both fields return to the
                                // state before the first add.
                                m_aEventSinkHelpers = null;                            
                            }                            
                            // Stops after the first match; other helpers holding an equal delegate
                            // stay subscribed.
                            break;                        
                        }                     
                    }                 
                }             
            }         
        }

        /// <summary>
        /// Dispatch ID 5; add and remove follow the same scheme as Change, keyed on the helper's
        /// Hide delegate field.
        /// </summary>
        [DispId(5)] 
        public new event __SVGParserCtrl_HideEventHandler Hide
        {
            add 
			{
                // Shares the one lock with every other event accessor of this provider.
                lock(this)  
                {
                    // If a handler on any other event has already run Init, Hide reuses that
                    // connection point and appends to the same list.
                    if(m_ConnectionPoint == null)
                        Init();               
        
                    __SVGParserCtrl_SinkHelper aSinkHelper = new __SVGParserCtrl_SinkHelper();
                    int iCookie = 0;

                    // Each Hide subscriber gets its own cookie, and cookies from different events
                    // end up side by side in the shared list.
                    m_ConnectionPoint.Advise((object)aSinkHelper, out iCookie);                   
                    aSinkHelper.m_dwCookie = iCookie;           
                    // Only the Hide field is filled, so this helper is found only by Hide's remove
                    // accessor.
                    aSinkHelper.m_HideDelegate = value;           
                    m_aEventSinkHelpers.Add(aSinkHelper);          
                }        
            }       
        
            remove      
            {            
                lock(this)             
                {                   
                    // Counts every helper in the shared list, not just Hide helpers, which is why
                    // the reset below depends on all subscriptions being gone.
                    int iCount = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;               
        
                    for(int iCntr = 0; iCntr < iCount; iCntr++)              
                    {                  
                        __SVGParserCtrl_SinkHelper aSinkHelper = (__SVGParserCtrl_SinkHelper)m_aEventSinkHelpers[iCntr];          
        
                        // Helpers added for other events have a null Hide field and are skipped
                        // here.
                        if(aSinkHelper.m_HideDelegate != null && aSinkHelper.m_HideDelegate.Equals(value) == true)  
                        {                   
                            m_aEventSinkHelpers.RemoveAt(iCntr);                   
                            m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);                   
                            // For example, a lone Hide handler added and then removed reads a
                            // count of 1 here, so the next add on any event looks the connection
                            // point up again.
                            if(iCount == 1)                               
                            {                       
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
        /// Dispatch ID 2, handled like Change through the helper's HitTest delegate field.
        /// </summary>
        [DispId(2)] 
        public new event __SVGParserCtrl_HitTestEventHandler HitTest
        {
            add 
			{
                lock(this)  
                {
                    // Lazy setup again: no COM call reaches the container until some event gets
                    // its first handler.
                    if(m_ConnectionPoint == null)
                        Init();               
        
                    __SVGParserCtrl_SinkHelper aSinkHelper = new __SVGParserCtrl_SinkHelper();
                    int iCookie = 0;

                    // A new connection is opened even if the same handler is already subscribed to
                    // HitTest.
                    m_ConnectionPoint.Advise((object)aSinkHelper, out iCookie);                   
                    aSinkHelper.m_dwCookie = iCookie;           
                    // The delegate is set after the cookie, in the same order as the other events.
                    aSinkHelper.m_HitTestDelegate = value;           
                    m_aEventSinkHelpers.Add(aSinkHelper);          
                }        
            }       
        
            remove      
            {            
                lock(this)             
                {                   
                    // Read once, before the scan, so the reset test below compares against the
                    // size the list had on entry.
                    int iCount = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;               
        
                    for(int iCntr = 0; iCntr < iCount; iCntr++)              
                    {                  
                        __SVGParserCtrl_SinkHelper aSinkHelper = (__SVGParserCtrl_SinkHelper)m_aEventSinkHelpers[iCntr];          
        
                        // Matching goes by delegate equality on the HitTest field only.
                        if(aSinkHelper.m_HitTestDelegate != null && aSinkHelper.m_HitTestDelegate.Equals(value) == true)  
                        {                   
                            m_aEventSinkHelpers.RemoveAt(iCntr);                   
                            // Uses the cookie saved when this helper was advised, so the
                            // connection dropped is the one belonging to this entry.
                            m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);                   
                            if(iCount == 1)                               
                            {                       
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
        /// Dispatch ID 7, following the same per-subscriber connection scheme through the NodeClick
        /// field.
        /// </summary>
        [DispId(7)] 
        public new event __SVGParserCtrl_NodeClickEventHandler NodeClick
        {
            add 
			{
                lock(this)  
                {
                    // Re-entered only after a full reset or on first use; otherwise the stored
                    // connection point is reused.
                    if(m_ConnectionPoint == null)
                        Init();               
        
                    __SVGParserCtrl_SinkHelper aSinkHelper = new __SVGParserCtrl_SinkHelper();
                    int iCookie = 0;

                    m_ConnectionPoint.Advise((object)aSinkHelper, out iCookie);                   
                    aSinkHelper.m_dwCookie = iCookie;           
                    // The NodeClick field is the only delegate stored on this helper.
                    aSinkHelper.m_NodeClickDelegate = value;           
                    // The helper stays referenced by this list for as long as its connection is
                    // open.
                    m_aEventSinkHelpers.Add(aSinkHelper);          
                }        
            }       
        
            remove      
            {            
                lock(this)             
                {                   
                    // Zero when nothing has been subscribed since the last reset, so removing an
                    // unknown NodeClick handler is a no-op.
                    int iCount = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;               
        
                    for(int iCntr = 0; iCntr < iCount; iCntr++)              
                    {                  
                        __SVGParserCtrl_SinkHelper aSinkHelper = (__SVGParserCtrl_SinkHelper)m_aEventSinkHelpers[iCntr];          
        
                        // If the same NodeClick handler was added three times, three removes are
                        // needed to unadvise all three helpers.
                        if(aSinkHelper.m_NodeClickDelegate != null && aSinkHelper.m_NodeClickDelegate.Equals(value) == true)  
                        {                   
                            m_aEventSinkHelpers.RemoveAt(iCntr);                   
                            m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);                   
                            // Resets only when this was the last helper of any event, not merely
                            // the last NodeClick helper.
                            if(iCount == 1)                               
                            {                       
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
        /// Dispatch ID 10, wired the same way with the OLEStartDrag delegate field.
        /// </summary>
        [DispId(10)] 
        public new event __SVGParserCtrl_OLEStartDragEventHandler OLEStartDrag
        {
            add 
			{
                lock(this)  
                {
                    if(m_ConnectionPoint == null)
                        Init();               
        
                    __SVGParserCtrl_SinkHelper aSinkHelper = new __SVGParserCtrl_SinkHelper();
                    int iCookie = 0;

                    // Advise can throw, for example when the connection point refuses another
                    // sink; the list is then left as it was.
                    m_ConnectionPoint.Advise((object)aSinkHelper, out iCookie);                   
                    aSinkHelper.m_dwCookie = iCookie;           
                    // Stored on a fresh helper, never merged into an existing one.
                    aSinkHelper.m_OLEStartDragDelegate = value;           
                    m_aEventSinkHelpers.Add(aSinkHelper);          
                }        
            }       
        
            remove      
            {            
                lock(this)             
                {                   
                    int iCount = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;               
        
                    for(int iCntr = 0; iCntr < iCount; iCntr++)              
                    {                  
                        __SVGParserCtrl_SinkHelper aSinkHelper = (__SVGParserCtrl_SinkHelper)m_aEventSinkHelpers[iCntr];          
        
                        // Earliest match in add order wins when the same OLEStartDrag handler
                        // appears more than once.
                        if(aSinkHelper.m_OLEStartDragDelegate != null && aSinkHelper.m_OLEStartDragDelegate.Equals(value) == true)  
                        {                   
                            m_aEventSinkHelpers.RemoveAt(iCntr);                   
                            // Runs inside the lock, so no add can advise a new helper between the
                            // removal and this call.
                            m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);                   
                            if(iCount == 1)                               
                            {                       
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
        /// Dispatch ID 11, handled the same way through the OLESetData field.
        /// </summary>
        [DispId(11)] 
        public new event __SVGParserCtrl_OLESetDataEventHandler OLESetData
        {
            add 
			{
                lock(this)  
                {
                    // Init also replaces the list, which is why it is reached only while the
                    // connection point is null.
                    if(m_ConnectionPoint == null)
                        Init();               
        
                    __SVGParserCtrl_SinkHelper aSinkHelper = new __SVGParserCtrl_SinkHelper();
                    int iCookie = 0;

                    // Each subscriber gets its own COM connection identified by the cookie written
                    // to iCookie.
                    m_ConnectionPoint.Advise((object)aSinkHelper, out iCookie);                   
                    aSinkHelper.m_dwCookie = iCookie;           
                    aSinkHelper.m_OLESetDataDelegate = value;           
                    m_aEventSinkHelpers.Add(aSinkHelper);          
                }        
            }       
        
            remove      
            {            
                lock(this)             
                {                   
                    int iCount = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;               
        
                    for(int iCntr = 0; iCntr < iCount; iCntr++)              
                    {                  
                        __SVGParserCtrl_SinkHelper aSinkHelper = (__SVGParserCtrl_SinkHelper)m_aEventSinkHelpers[iCntr];          
        
                        // Helpers for other events are skipped because their OLESetData field is
                        // null.
                        if(aSinkHelper.m_OLESetDataDelegate != null && aSinkHelper.m_OLESetDataDelegate.Equals(value) == true)  
                        {                   
                            m_aEventSinkHelpers.RemoveAt(iCntr);                   
                            m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);                   
                            // The size before removal decides the reset, so 1 here means the
                            // shared list has just become empty.
                            if(iCount == 1)                               
                            {                       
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
        /// Dispatch ID 12, same scheme, keyed on the OLEGiveFeedback field.
        /// </summary>
        [DispId(12)] 
        public new event __SVGParserCtrl_OLEGiveFeedbackEventHandler OLEGiveFeedback
        {
            add 
			{
                lock(this)  
                {
                    if(m_ConnectionPoint == null)
                        Init();               
        
                    __SVGParserCtrl_SinkHelper aSinkHelper = new __SVGParserCtrl_SinkHelper();
                    int iCookie = 0;

                    // The helper is passed as a plain object; Advise receives it as the sink for
                    // the event interface.
                    m_ConnectionPoint.Advise((object)aSinkHelper, out iCookie);                   
                    aSinkHelper.m_dwCookie = iCookie;           
                    // Exactly one delegate field is set per helper, so the helper count equals the
                    // total number of adds still in place.
                    aSinkHelper.m_OLEGiveFeedbackDelegate = value;           
                    m_aEventSinkHelpers.Add(aSinkHelper);          
                }        
            }       
        
            remove      
            {            
                lock(this)             
                {                   
                    int iCount = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;               
        
                    for(int iCntr = 0; iCntr < iCount; iCntr++)              
                    {                  
                        __SVGParserCtrl_SinkHelper aSinkHelper = (__SVGParserCtrl_SinkHelper)m_aEventSinkHelpers[iCntr];          
        
                        // A delegate equal by target and method matches even if it is a different
                        // delegate instance.
                        if(aSinkHelper.m_OLEGiveFeedbackDelegate != null && aSinkHelper.m_OLEGiveFeedbackDelegate.Equals(value) == true)  
                        {                   
                            m_aEventSinkHelpers.RemoveAt(iCntr);                   
                            m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);                   
                            // Example: two OLEGiveFeedback handlers give a count of 2; the first
                            // remove keeps the connection point, and the second, seeing 1, clears
                            // it.
                            if(iCount == 1)                               
                            {                       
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
        /// Dispatch ID 13, using the OLEDragOver delegate field.
        /// </summary>
        [DispId(13)] 
        public new event __SVGParserCtrl_OLEDragOverEventHandler OLEDragOver
        {
            add 
			{
                lock(this)  
                {
                    if(m_ConnectionPoint == null)
                        Init();               
        
                    __SVGParserCtrl_SinkHelper aSinkHelper = new __SVGParserCtrl_SinkHelper();
                    int iCookie = 0;

                    // The cookie from this call is the only handle that can later end the
                    // connection.
                    m_ConnectionPoint.Advise((object)aSinkHelper, out iCookie);                   
                    aSinkHelper.m_dwCookie = iCookie;           
                    // Set on the helper that was just advised, so cookie and delegate travel
                    // together in one entry.
                    aSinkHelper.m_OLEDragOverDelegate = value;           
                    m_aEventSinkHelpers.Add(aSinkHelper);          
                }        
            }       
        
            remove      
            {            
                lock(this)             
                {                   
                    int iCount = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;               
        
                    for(int iCntr = 0; iCntr < iCount; iCntr++)              
                    {                  
                        __SVGParserCtrl_SinkHelper aSinkHelper = (__SVGParserCtrl_SinkHelper)m_aEventSinkHelpers[iCntr];          
        
                        // Null fields fail the first test, so && never calls Equals on them.
                        if(aSinkHelper.m_OLEDragOverDelegate != null && aSinkHelper.m_OLEDragOverDelegate.Equals(value) == true)  
                        {                   
                            m_aEventSinkHelpers.RemoveAt(iCntr);                   
                            // Unadvise runs only for a helper actually found; an unmatched remove
                            // makes no COM call at all.
                            m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);                   
                            if(iCount == 1)                               
                            {                       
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
        /// Dispatch ID 14, handled through the OLEDragDrop field.
        /// </summary>
        [DispId(14)] 
        public new event __SVGParserCtrl_OLEDragDropEventHandler OLEDragDrop
        {
            add 
			{
                lock(this)  
                {
                    if(m_ConnectionPoint == null)
                        Init();               
        
                    __SVGParserCtrl_SinkHelper aSinkHelper = new __SVGParserCtrl_SinkHelper();
                    int iCookie = 0;

                    // Called with the lock held, so two threads adding at once create two
                    // separate, ordered connections.
                    m_ConnectionPoint.Advise((object)aSinkHelper, out iCookie);                   
                    aSinkHelper.m_dwCookie = iCookie;           
                    // Only the OLEDragDrop field is filled; the helper's other delegate fields
                    // stay null.
                    aSinkHelper.m_OLEDragDropDelegate = value;           
                    m_aEventSinkHelpers.Add(aSinkHelper);          
                }        
            }       
        
            remove      
            {            
                lock(this)             
                {                   
                    int iCount = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;               
        
                    for(int iCntr = 0; iCntr < iCount; iCntr++)              
                    {                  
                        __SVGParserCtrl_SinkHelper aSinkHelper = (__SVGParserCtrl_SinkHelper)m_aEventSinkHelpers[iCntr];          
        
                        // The comparison is on this event's field alone, so the same list holds
                        // many event kinds without confusing them.
                        if(aSinkHelper.m_OLEDragDropDelegate != null && aSinkHelper.m_OLEDragDropDelegate.Equals(value) == true)  
                        {                   
                            m_aEventSinkHelpers.RemoveAt(iCntr);                   
                            m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);                   
                            // The other fields are kept until this check finds no helper left.
                            if(iCount == 1)                               
                            {                       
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
        /// Dispatch ID 15, handled through the OLECompleteDrag field.
        /// </summary>
        [DispId(15)] 
        public new event __SVGParserCtrl_OLECompleteDragEventHandler OLECompleteDrag
        {
            add 
			{
                lock(this)  
                {
                    if(m_ConnectionPoint == null)
                        Init();               
        
                    __SVGParserCtrl_SinkHelper aSinkHelper = new __SVGParserCtrl_SinkHelper();
                    int iCookie = 0;

                    // Another independent connection, even if OLEDragDrop or OLEDragOver handlers
                    // already exist.
                    m_ConnectionPoint.Advise((object)aSinkHelper, out iCookie);                   
                    aSinkHelper.m_dwCookie = iCookie;           
                    // One delegate per helper, as for every other event.
                    aSinkHelper.m_OLECompleteDragDelegate = value;           
                    m_aEventSinkHelpers.Add(aSinkHelper);          
                }        
            }       
        
            remove      
            {            
                lock(this)             
                {                   
                    int iCount = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;               
        
                    for(int iCntr = 0; iCntr < iCount; iCntr++)              
                    {                  
                        __SVGParserCtrl_SinkHelper aSinkHelper = (__SVGParserCtrl_SinkHelper)m_aEventSinkHelpers[iCntr];          
        
                        // The first helper in list order with an equal OLECompleteDrag delegate is
                        // the one removed.
                        if(aSinkHelper.m_OLECompleteDragDelegate != null && aSinkHelper.m_OLECompleteDragDelegate.Equals(value) == true)  
                        {                   
                            m_aEventSinkHelpers.RemoveAt(iCntr);                   
                            m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);                   
                            // After the reset, m_ConnectionPointContainer is still held, so the
                            // next add can look the connection point up again.
                            if(iCount == 1)                               
                            {                       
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
        /// The negative IDs -600 to -607 used from here on are the OLE stock event dispatch IDs;
        /// -607 is the stock MouseUp.
        /// </summary>
        [DispId(-607)]
        public new event __SVGParserCtrl_MouseUpEventHandler MouseUp 
        {           
            add          
            {              
                lock(this)              
                {                  
                    if(m_ConnectionPoint == null)                      
                        Init();                  
        
                    __SVGParserCtrl_SinkHelper aSinkHelper = new __SVGParserCtrl_SinkHelper();  
                    int iCookie = 0;                  
        
                    // The same per-handler Advise as for the custom events; stock events share the
                    // one connection point and list.
                    m_ConnectionPoint.Advise((object)aSinkHelper, out iCookie);     
                    aSinkHelper.m_dwCookie = iCookie;                   
                    // Only the MouseUp field is set, so removing a MouseMove or MouseDown handler
                    // never touches this helper.
                    aSinkHelper.m_MouseUpDelegate = value;              
                    m_aEventSinkHelpers.Add(aSinkHelper);              
                }            
            }            
        
            remove          
            {              
                lock(this)              
                {                  
                    int iCount = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;                 
        
                    for(int iCntr = 0; iCntr < iCount; iCntr++)                 
                    {                      
                        __SVGParserCtrl_SinkHelper aSinkHelper = (__SVGParserCtrl_SinkHelper)m_aEventSinkHelpers[iCntr];  
        
                        // Matches only MouseUp entries, and only by delegate equality.
                        if(aSinkHelper.m_MouseUpDelegate != null && aSinkHelper.m_MouseUpDelegate.Equals(value) == true)  
                        {                        
                            m_aEventSinkHelpers.RemoveAt(iCntr);                            
                            m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);                           
                            // Reset happens when the shared list had exactly one entry before this
                            // removal.
                            if(iCount == 1)                           
                            {                               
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
        /// Stock dispatch ID -606, the MouseMove event, handled through the helper's MouseMove
        /// field.
        /// </summary>
        [DispId(-606)]
        public new event __SVGParserCtrl_MouseMoveEventHandler MouseMove 
        {           
            add          
            {              
                lock(this)              
                {                  
                    if(m_ConnectionPoint == null)                      
                        Init();                  
        
                    __SVGParserCtrl_SinkHelper aSinkHelper = new __SVGParserCtrl_SinkHelper();  
                    int iCookie = 0;                  
        
                    // Each MouseMove subscriber has its own connection, so the number of open
                    // connections grows with the number of handlers.
                    m_ConnectionPoint.Advise((object)aSinkHelper, out iCookie);     
                    aSinkHelper.m_dwCookie = iCookie;                   
                    // The delegate is paired with the cookie from this Advise on the same helper.
                    aSinkHelper.m_MouseMoveDelegate = value;              
                    m_aEventSinkHelpers.Add(aSinkHelper);              
                }            
            }            
        
            remove          
            {              
                lock(this)              
                {                  
                    int iCount = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;                 
        
                    for(int iCntr = 0; iCntr < iCount; iCntr++)                 
                    {                      
                        __SVGParserCtrl_SinkHelper aSinkHelper = (__SVGParserCtrl_SinkHelper)m_aEventSinkHelpers[iCntr];  
        
                        // Because the scan starts at index 0, the oldest matching MouseMove
                        // handler is removed first.
                        if(aSinkHelper.m_MouseMoveDelegate != null && aSinkHelper.m_MouseMoveDelegate.Equals(value) == true)  
                        {                        
                            m_aEventSinkHelpers.RemoveAt(iCntr);                            
                            m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);                           
                            // The count covers helpers of every event, so a remaining MouseUp
                            // handler keeps the connection point alive.
                            if(iCount == 1)                           
                            {                               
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
        /// Stock dispatch ID -605, the MouseDown event, handled through the MouseDown field.
        /// </summary>
        [DispId(-605)] 
        public new event __SVGParserCtrl_MouseDownEventHandler MouseDown
        {
            add 
			{
                lock(this)  
                {
                    if(m_ConnectionPoint == null)
                        Init();               
        
                    __SVGParserCtrl_SinkHelper aSinkHelper = new __SVGParserCtrl_SinkHelper();
                    int iCookie = 0;

                    // If this throws, the lazily created list stays empty but in place, and the
                    // next add skips Init.
                    m_ConnectionPoint.Advise((object)aSinkHelper, out iCookie);                   
                    aSinkHelper.m_dwCookie = iCookie;           
                    // Field chosen per event, which is the only difference between these add
                    // accessors.
                    aSinkHelper.m_MouseDownDelegate = value;           
                    m_aEventSinkHelpers.Add(aSinkHelper);          
                }        
            }       
        
            remove      
            {            
                lock(this)             
                {                   
                    int iCount = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;               
        
                    for(int iCntr = 0; iCntr < iCount; iCntr++)              
                    {                  
                        __SVGParserCtrl_SinkHelper aSinkHelper = (__SVGParserCtrl_SinkHelper)m_aEventSinkHelpers[iCntr];          
        
                        // An empty list or a MouseDown handler that was never added produces no
                        // match and no COM call.
                        if(aSinkHelper.m_MouseDownDelegate != null && aSinkHelper.m_MouseDownDelegate.Equals(value) == true)  
                        {                   
                            m_aEventSinkHelpers.RemoveAt(iCntr);                   
                            m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);                   
                            if(iCount == 1)                               
                            {                       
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
        /// Stock dispatch ID -604, the KeyUp event, handled through the KeyUp field.
        /// </summary>
        [DispId(-604)]
        public new event __SVGParserCtrl_KeyUpEventHandler KeyUp 
        {           
            add          
            {              
                lock(this)              
                {                  
                    if(m_ConnectionPoint == null)                      
                        Init();                  
        
                    __SVGParserCtrl_SinkHelper aSinkHelper = new __SVGParserCtrl_SinkHelper();  
                    int iCookie = 0;                  
        
                    // Registers a further sink on the shared connection point and receives its
                    // cookie.
                    m_ConnectionPoint.Advise((object)aSinkHelper, out iCookie);     
                    aSinkHelper.m_dwCookie = iCookie;                   
                    // Stored after Advise, so a failed Advise leaves no KeyUp entry behind.
                    aSinkHelper.m_KeyUpDelegate = value;              
                    m_aEventSinkHelpers.Add(aSinkHelper);              
                }            
            }            
        
            remove          
            {              
                lock(this)              
                {                  
                    int iCount = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;                 
        
                    for(int iCntr = 0; iCntr < iCount; iCntr++)                 
                    {                      
                        __SVGParserCtrl_SinkHelper aSinkHelper = (__SVGParserCtrl_SinkHelper)m_aEventSinkHelpers[iCntr];  
        
                        // Helpers registered for KeyDown or KeyPress are skipped, because their
                        // KeyUp field is null.
                        if(aSinkHelper.m_KeyUpDelegate != null && aSinkHelper.m_KeyUpDelegate.Equals(value) == true)  
                        {                        
                            m_aEventSinkHelpers.RemoveAt(iCntr);                            
                            m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);                           
                            // When this was the final subscription of any kind, the connection
                            // point and list are both dropped.
                            if(iCount == 1)                           
                            {                               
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
        /// Stock dispatch ID -603, the KeyPress event, handled through the KeyPress field.
        /// </summary>
        [DispId(-603)] 
        public new event __SVGParserCtrl_KeyPressEventHandler KeyPress
        {
            add 
			{
                lock(this)  
                {
                    if(m_ConnectionPoint == null)
                        Init();               
        
                    __SVGParserCtrl_SinkHelper aSinkHelper = new __SVGParserCtrl_SinkHelper();
                    int iCookie = 0;

                    // The same handler added twice to KeyPress results in two cookies and two list
                    // entries.
                    m_ConnectionPoint.Advise((object)aSinkHelper, out iCookie);                   
                    aSinkHelper.m_dwCookie = iCookie;           
                    aSinkHelper.m_KeyPressDelegate = value;           
                    m_aEventSinkHelpers.Add(aSinkHelper);          
                }        
            }       
        
            remove      
            {            
                lock(this)             
                {                   
                    int iCount = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;               
        
                    for(int iCntr = 0; iCntr < iCount; iCntr++)              
                    {                  
                        __SVGParserCtrl_SinkHelper aSinkHelper = (__SVGParserCtrl_SinkHelper)m_aEventSinkHelpers[iCntr];          
        
                        // Equality on the KeyPress field decides the match; the first equal entry
                        // is removed.
                        if(aSinkHelper.m_KeyPressDelegate != null && aSinkHelper.m_KeyPressDelegate.Equals(value) == true)  
                        {                   
                            m_aEventSinkHelpers.RemoveAt(iCntr);                   
                            m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);                   
                            // Example: one KeyPress and one Click handler give a count of 2, so
                            // removing KeyPress leaves the connection point in place.
                            if(iCount == 1)                               
                            {                       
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
        /// Stock dispatch ID -602, the KeyDown event, handled through the KeyDown field.
        /// </summary>
        [DispId(-602)]
        public new event __SVGParserCtrl_KeyDownEventHandler KeyDown 
        {           
            add          
            {              
                lock(this)              
                {                  
                    if(m_ConnectionPoint == null)                      
                        Init();                  
        
                    __SVGParserCtrl_SinkHelper aSinkHelper = new __SVGParserCtrl_SinkHelper();  
                    int iCookie = 0;                  
        
                    // Uses the shared connection point, which Init set up just above if it was
                    // missing.
                    m_ConnectionPoint.Advise((object)aSinkHelper, out iCookie);     
                    aSinkHelper.m_dwCookie = iCookie;                   
                    // The KeyDown field is the only delegate stored on this helper.
                    aSinkHelper.m_KeyDownDelegate = value;              
                    m_aEventSinkHelpers.Add(aSinkHelper);              
                }            
            }            
        
            remove          
            {              
                lock(this)              
                {                  
                    int iCount = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;                 
        
                    for(int iCntr = 0; iCntr < iCount; iCntr++)                 
                    {                      
                        __SVGParserCtrl_SinkHelper aSinkHelper = (__SVGParserCtrl_SinkHelper)m_aEventSinkHelpers[iCntr];  
        
                        // The null test keeps entries for other events from being compared.
                        if(aSinkHelper.m_KeyDownDelegate != null && aSinkHelper.m_KeyDownDelegate.Equals(value) == true)  
                        {                        
                            m_aEventSinkHelpers.RemoveAt(iCntr);                            
                            m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);                           
                            // After this reset, a later add on any event repeats the container
                            // lookup.
                            if(iCount == 1)                           
                            {                               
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
        /// Stock dispatch ID -601, the DblClick event, handled through the DblClick field.
        /// </summary>
        [DispId(-601)] 
        public new event __SVGParserCtrl_DblClickEventHandler DblClick
        {
            add 
			{
                lock(this)  
                {
                    if(m_ConnectionPoint == null)
                        Init();               
        
                    __SVGParserCtrl_SinkHelper aSinkHelper = new __SVGParserCtrl_SinkHelper();
                    int iCookie = 0;

                    // Opens one more connection for this DblClick subscriber.
                    m_ConnectionPoint.Advise((object)aSinkHelper, out iCookie);                   
                    aSinkHelper.m_dwCookie = iCookie;           
                    // Kept alongside the cookie so that remove can find the entry by delegate and
                    // unadvise it by cookie.
                    aSinkHelper.m_DblClickDelegate = value;           
                    m_aEventSinkHelpers.Add(aSinkHelper);          
                }        
            }       
        
            remove      
            {            
                lock(this)             
                {                   
                    int iCount = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;               
        
                    for(int iCntr = 0; iCntr < iCount; iCntr++)              
                    {                  
                        __SVGParserCtrl_SinkHelper aSinkHelper = (__SVGParserCtrl_SinkHelper)m_aEventSinkHelpers[iCntr];          
        
                        // Only a DblClick entry with an equal delegate is removed; anything else
                        // leaves the list untouched.
                        if(aSinkHelper.m_DblClickDelegate != null && aSinkHelper.m_DblClickDelegate.Equals(value) == true)  
                        {                   
                            m_aEventSinkHelpers.RemoveAt(iCntr);                   
                            m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);                   
                            if(iCount == 1)                               
                            {                       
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
        /// Stock dispatch ID -600, the Click event, handled through the Click field.
        /// </summary>
        [DispId(-600)] 
        public new event __SVGParserCtrl_ClickEventHandler Click
        {
            add 
			{
                lock(this)  
                {
                    if(m_ConnectionPoint == null)
                        Init();               
        
                    __SVGParserCtrl_SinkHelper aSinkHelper = new __SVGParserCtrl_SinkHelper();
                    int iCookie = 0;

                    // Like every add, this creates a connection per handler rather than per event.
                    m_ConnectionPoint.Advise((object)aSinkHelper, out iCookie);                   
                    aSinkHelper.m_dwCookie = iCookie;           
                    // Only the Click field is filled on this helper.
                    aSinkHelper.m_ClickDelegate = value;           
                    m_aEventSinkHelpers.Add(aSinkHelper);          
                }        
            }       
        
            remove      
            {            
                lock(this)             
                {                   
                    int iCount = m_aEventSinkHelpers == null ? 0 : m_aEventSinkHelpers.Count;               
        
                    for(int iCntr = 0; iCntr < iCount; iCntr++)              
                    {                  
                        __SVGParserCtrl_SinkHelper aSinkHelper = (__SVGParserCtrl_SinkHelper)m_aEventSinkHelpers[iCntr];          
        
                        // The earliest equal Click handler in the list is the one that is
                        // unadvised.
                        if(aSinkHelper.m_ClickDelegate != null && aSinkHelper.m_ClickDelegate.Equals(value) == true)  
                        {                   
                            m_aEventSinkHelpers.RemoveAt(iCntr);                   
                            m_ConnectionPoint.Unadvise(aSinkHelper.m_dwCookie);                   
                            // A count of 1 read before removal means no helper of any event
                            // remains.
                            if(iCount == 1)                               
                            {                       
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
        /// Only stores the container; no COM call happens here, so Init and Advise are deferred
        /// until the first handler is added.
        /// </summary>
        public __SVGParserCtrl_EventProvider(object objConnectionPointContainer)       
        {               
            // The cast throws InvalidCastException if the object does not support the connection
            // point container interface; for a COM object the runtime queries the object for that
            // interface.
            m_ConnectionPointContainer = (UCOMIConnectionPointContainer)objConnectionPointContainer;     
        }        
		
        /// <summary>
        /// Invokes Finalize through reflection and then suppresses finalization; it neither
        /// unadvises the helpers in the list nor clears the shared fields.
        /// </summary>
        public void Dispose()       
        {               
            // The MethodInfo is object's non-public instance Finalize; invoking a virtual method
            // through reflection runs the most derived override for this instance.
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);             
            // Tells the runtime not to call the finalizer for this instance later.
            GC.SuppressFinalize(this);      
        }     
    } 
     
    #pragma warning restore 1591
}
