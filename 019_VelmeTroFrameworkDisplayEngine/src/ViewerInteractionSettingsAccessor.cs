/*
 * A handle granted to one interaction holder: it reads and writes the viewer's overlay interaction
 * flag, and ReleaseInteractionControl gives control back.
 */
using System;
using System.Runtime.CompilerServices;

namespace VelmeTro.Framework.DisplayEngine
{
    public abstract class ViewerInteractionSettingsAccessor
    {
        private EventHandler interactionControlRevoked;

        public abstract bool IsOverlayInteractionEnabled { get; set; }

        // Sync the event to avoid races between InteractionControlRevoked and adding/removing
        // handlers.
        public event EventHandler InteractionControlRevoked
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.interactionControlRevoked += value;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.interactionControlRevoked -= value;
            }
        }

        /// <summary>
        /// Raised when a higher-priority request takes control away; after that, the accessor's
        /// property throws.
        /// </summary>
        protected virtual void OnInteractionControlRevoked(EventArgs e)
        {
            if (this.interactionControlRevoked != null)
            {
                this.interactionControlRevoked(this, e);
            }
        }

        public abstract void ReleaseInteractionControl();
    }
}
