/*
 * Abstract entry point through which callers ask a viewer for exclusive interaction control at a
 * given priority, getting back an accessor or null. Callers are told through
 * InteractionControlReleased when the holder gives control back. Adding and removing handlers is
 * synchronized on the instance.
 */
using System;
using System.Runtime.CompilerServices;

namespace VelmeTro.Framework.DisplayEngine
{
    public abstract class ViewerInteractionCoordinator
    {
        /// <summary>
        /// Higher values win, and a request must exceed the active holder's priority to take over.
        /// </summary>
        public const int HighPriority = 9999;
        public const int NormalPriority = 0;
        public const int LowPriority = -9999;

        private EventHandler interactionControlReleased;

        public abstract ViewerInteractionSettingsAccessor RequestInteractionControl(int priority);

        // Sync the event to avoid races between InteractionControlReleased and adding/removing
        // handlers.
        public event EventHandler InteractionControlReleased
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.interactionControlReleased += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.interactionControlReleased -= value;
            }
        }

        protected virtual void OnInteractionControlReleased(EventArgs e)
        {
            if (this.interactionControlReleased != null)
            {
                this.interactionControlReleased(this, e);
            }
        }
    }
}
