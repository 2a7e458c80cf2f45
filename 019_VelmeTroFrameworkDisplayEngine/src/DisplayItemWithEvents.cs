/*
 * Turns the DisplayItem callbacks for the render pass, reset and device loss into public events,
 * so other code can react to a display item without subclassing it. Each event has its own
 * delegate field, changed under a lock on the instance. Each overridden On method invokes its
 * field with this item as the sender.
 */
using System;

namespace VelmeTro.Framework.DisplayEngine
{
    /// <summary>
    /// An IDisplayItem implementation that raises events when DisplayItem methods are called.
    /// </summary>
    public class DisplayItemWithEvents : DisplayItem, IDisplayItemEvents
    {
        /// <summary>
        /// These fields back the five events. Each is null while no handler is attached, which is
        /// why every raise checks for null first.
        /// </summary>
        private RenderEventHandler m_eventBeginRender;
        private RenderEventHandler m_eventRender;
        private RenderEventHandler m_eventEndRender;
        private ResetEventHandler m_eventReset;
        private EventHandler m_eventDeviceLost;

        public event RenderEventHandler BeginRender
        {
            // Adding and removing a handler take the same lock on the instance. This stops two
            // concurrent subscriptions from losing a handler while the combined delegate is
            // rebuilt.
            add { lock (this) { this.m_eventBeginRender += value; } }
            remove { lock (this) { this.m_eventBeginRender -= value; } }
        }

        public event RenderEventHandler Render
        {
            add { lock (this) { this.m_eventRender += value; } }
            remove { lock (this) { this.m_eventRender -= value; } }
        }

        public event RenderEventHandler EndRender
        {
            add { lock (this) { this.m_eventEndRender += value; } }
            remove { lock (this) { this.m_eventEndRender -= value; } }
        }

        public event ResetEventHandler Reset
        {
            add { lock (this) { this.m_eventReset += value; } }
            remove { lock (this) { this.m_eventReset -= value; } }
        }

        public event EventHandler DeviceLost
        {
            add { lock (this) { this.m_eventDeviceLost += value; } }
            remove { lock (this) { this.m_eventDeviceLost -= value; } }
        }

        /// <summary>
        /// Raises the BeginRender event.
        /// </summary>
        protected override void OnBeginRender(RenderEventArgs re)
        {
            // The base behaviour runs before subscribers are notified, so handlers see the item
            // after its own begin-render work.
            base.OnBeginRender(re);

            if (this.m_eventBeginRender != null)
                this.m_eventBeginRender(this, re);
        }

        /// <summary>
        /// Raises the Render event.
        /// </summary>
        protected override void OnRender(RenderEventArgs re)
        {
            if (this.m_eventRender != null)
                this.m_eventRender(this, re);
        }

        /// <summary>
        /// Raises the EndRender event.
        /// </summary>
        protected override void OnEndRender(RenderEventArgs re)
        {
            base.OnEndRender(re);

            if (this.m_eventEndRender != null)
                this.m_eventEndRender(this, re);
        }

        /// <summary>
        /// Raises the Reset event.
        /// </summary>
        protected override void OnReset(ResetEventArgs re)
        {
            base.OnReset(re);

            if (this.m_eventReset != null)
                this.m_eventReset(this, re);
        }

        /// <summary>
        /// Raises the DeviceLost event.
        /// </summary>
        protected override void OnDeviceLost()
        {
            base.OnDeviceLost();

            // DeviceLost carries no data, so each raise sends a fresh, empty EventArgs.
            if (this.m_eventDeviceLost != null)
                this.m_eventDeviceLost(this, new EventArgs());
        }
    }
}
