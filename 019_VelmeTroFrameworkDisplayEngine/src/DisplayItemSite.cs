using System;
using Microsoft.DirectX.Direct3D;
using System.Windows.Forms;

namespace VelmeTro.Framework.DisplayEngine
{
    /// <summary>
    /// Implements a rendition of a <see cref="IDisplayItemSite"/>, the site in which the <see cref="IDisplayItem"/>s live in.
    /// </summary>
    internal class DisplayItemSite : IDisplayItemSite, IServiceProvider
    {
        private IDisplayItem theItem;
        private DisplayEngine theDisplayEngine;

        /// <summary>
        /// Constructor which will instantiate a site with specific <see cref="IDisplayItem"/> and the <see cref="DisplayEngine"/>.
        /// </summary>
        /// <param name="item">The display item</param>
        /// <param name="owner">The display engine</param>
        public DisplayItemSite(IDisplayItem item, DisplayEngine owner) : base()
        {
            theItem = item;
            theDisplayEngine = owner;
        }

        public IDisplayItem DisplayItem
        {
            get { return theItem; }
        }

        public object GetService(Type serviceType)
        {
            // Every service request from an item goes to the engine's registry. The site adds no
            // services of its own.
            return theDisplayEngine.InternalGetService(serviceType);
        }

        public Device GraphicsDevice
        {
            // This returns the engine's current device, which is null after shutdown and changes
            // on reinitialisation. Items should read it each time rather than cache it.
            get { return theDisplayEngine.GraphicsDevice; }
        }

        public void ReportError(Exception error, string methodName)
        {
            // Errors are attributed to this site's item, so the engine's Error event names it as
            // the source.
            theDisplayEngine.InternalReportDisplayItemError(theItem, error, methodName);
        }

        public void Invalidate()
        {
            // Invalidation redraws the whole engine synchronously, not only this item.
            theDisplayEngine.InternalInvalidateDisplayItem(theItem);
        }

        public Control DisplayWindow
        {
            get { return theDisplayEngine.DisplayWindow; }
        }
    }
}
