using System;
using Microsoft.DirectX.Direct3D;

namespace VelmeTro.Framework.DisplayEngine
{
    /// <summary>
    /// 	<para>
    /// Provides a simple base implementation of the <see cref = "IDisplayItem"/> interface. All display items are
    /// derived from this type.
    /// </para>
    /// </summary>
    /// <remarks>
    /// 	<para>
    /// A <see cref = "DisplayItem"/> is a non-visual component that represents an object to be rendered to a rendering
    /// engine,
    /// for example as provided by the <see cref = "DisplayEngine"/> type.
    /// </para>
    /// 	<para>
    /// <see cref = "DisplayItem"/>s have a specific lifetime tied to the <see cref = "IDisplayEngine"/> in which
    /// they reside.
    /// Changes to the display engine's state which may involve re-initialization of its rendering device will cause
    /// </para>
    /// 	<para>
    /// certain events to occur in the <see cref = "DisplayItem"/>, for example <see cref = "OnSiteChanging"/>. Rendered
    /// pipeline
    /// </para>
    /// 	<para>
    /// state that is native to the <see cref = "DisplayEngine"/> should be made aware to the display manager by raising
    /// one
    /// </para>
    /// 	<para>
    /// of the "render" events (see below.)
    /// </para>
    /// 	<para>
    /// Some services may be directly requested from the <see cref = "DisplayEngine"/> which exposes the
    /// <see cref = "IDisplayEngine.GetService"/>
    /// </para>
    /// 	<para>
    /// method. A <see cref = "DisplayItem"/> can request services through its <see cref = "Site"/> property. For
    /// example:
    /// </para>
    /// 	<code>
    /// 		<para>
    /// ICoordinateInfoProvider coordInfo = (ICoordinateInfoProvider)Site.GetService(typeof(ICoordinateInfoProvider));
    /// 	</para>
    ///     </code>
    /// </remarks>
    public abstract class DisplayItem : IDisplayItem
    {
        /// <summary>
        /// 	<para>
        /// Allows the <see cref = "DisplayItem"/> instance to perform its rendering to the rendering device provided by
        /// <see cref = "RenderEventArgs.Device"/>.
        /// </para>
        /// </summary>
        /// <param name = "re">Event Arguments encapsulating data for rendering.</param>
        /// <remarks>
        /// 	<para>
        /// This method is called by the <see cref = "DisplayEngine"/> on each rendering pass (i.e due to
        /// </para>
        /// 	<para>
        /// <see cref = "DisplayEngine.Invalidate"/>). It provides an opportunity for the derived type to
        /// actually render using Direct3D functions to the
        /// </para>
        /// 	<para>
        /// rendering device provided by the <see cref = "RenderEventArgs.Device"/>.
        /// </para>
        /// </remarks>
        protected abstract void OnRender(RenderEventArgs re);

        /// <summary>
        /// 	<para>
        /// Instructs the display engine in which this item resides to update the display. The display engine will
        /// invalidate any cached rendering state and force this item's
        /// </para>
        /// 	<see cref = "OnRender"/>
        /// 	method to be called.
        /// <para>
        /// If <see cref = "Site"/> is null, no engine hosts this item so this method will have no effect.
        /// </para>
        /// </summary>
        public virtual void Refresh()
        {
            // An item that has no site is not hosted, so refreshing it does nothing.
            if (Site != null)
            {
                Site.Invalidate();
            }
        }

        #region IDisplayItem Explicit Implementations
        // Explicit interface implementations used to make DisplayEngine Framework clearer to client
        void IDisplayItem.SetSite(IDisplayItemSite site)
        {
            // Setting the same site again raises no notifications.
            if (site != Site)
            {
                // Site still holds the old value during OnSiteChanging, so overrides can release
                // resources tied to the old engine.
                OnSiteChanging(Site, site);
                IDisplayItemSite oldSite = Site;
                Site = site;
                // The new site is already in place here, so overrides can call Site.
                OnSiteChanged(oldSite, Site);
            }
        }

        /// <summary>
        /// These explicit implementations route engine calls to protected virtual hooks, so derived
        /// classes override the hooks instead of the interface.
        /// </summary>
        void IDisplayItem.BeginRender(RenderEventArgs re)
        {
            OnBeginRender(re);
        }

        void IDisplayItem.Render(RenderEventArgs re)
        {
            OnRender(re);
        }

        void IDisplayItem.EndRender(RenderEventArgs re)
        {
            OnEndRender(re);
        }

        void IDisplayItem.Reset(ResetEventArgs re)
        {
            OnReset(re);
        }

        void IDisplayItem.DeviceLost()
        {
            OnDeviceLost();
        }
        #endregion // IDisplayItem Explicit Implementations

        /// <summary>
        /// Initializes a new instance of the <see cref="DisplayItem"/> class.
        /// </summary>
        protected DisplayItem()
        {
        }

        /// <summary>
        /// Gets the <see cref="IDisplayItemSite"/> providing access to the display engine
        /// in which this <see cref="DisplayItem"/> resides.
        /// </summary>
        /// <remarks>
        /// This property is initialized after the <see cref="OnSiteChanging"/> method internal event
        /// has fired. It is set to <b>null</b> when this item is removed from a display engine.
        /// </remarks>
        protected IDisplayItemSite Site
        {
            // Only SetSite can change this. It stays null until the item is sited.
            get; private set;
        }

        /// <summary>
        /// Called to inform a display engine of a problem with this display item during
        /// its rendering cycle.
        /// </summary>
        /// <param name="error">A reference to the error (usually an exception) that occurred.</param>
        /// <param name="methodName">
        /// The name of the method in which the error occurred (for diagnostics purposes.)
        /// </param>
        /// <remarks>
        /// Informing an error gets routed to the <see cref="DisplayEngine"/> used to host this
        /// display item and applies to DirectX and exceptions.
        /// </remarks>
        /// <code>
        ///  try {
        ///      Matrix matrix = Matrix.RotationY((float)(y * Math.PI / 180));
        ///	     GraphicsDevice.Transform.World = matrix;
        ///   }
        ///   catch (DirectXException ex) {
        ///      // send a fatal display problem to the display engine
        ///      ReportError(ex, "RenderMouseArrowTexturedQuad");
        ///   }
        ///   catch (Exception ex) {
        ///      // send a fatal display problem to the display engine
        ///      ReportError(ex, "RenderMouseArrowTexturedQuad");
        ///   }
        /// </code>
        protected void ReportError(Exception error, string methodName)
        {
            // An unsited item's errors are dropped.
            if (Site != null)
            {
                Site.ReportError(error, methodName);
            }
        }

        /// <summary>
        /// Called when the hosting site of this display item has changed.
        /// </summary>
        /// <param name="oldSite">The site the display item had.</param>
        /// <param name="newSite">The site the display items has now.</param>
        protected virtual void OnSiteChanging(IDisplayItemSite oldSite, IDisplayItemSite newSite)
        {
        }

        /// <summary>
        /// Called when the hosting site of this display item has changed.
        /// </summary>
        /// <param name="oldSite">The site the item had</param>
        /// <param name="newSite">The site the display items has now</param>
        protected virtual void OnSiteChanged(IDisplayItemSite oldSite, IDisplayItemSite newSite)
        { }

        /// <summary>
        /// Called to provide notification that this display item should prepare itself
        /// for its rendering cycle.
        /// </summary>
        /// <param name="re">Data that can be used in preparing for rendering</param>
        /// <remarks>
        /// 	<para>
        /// <seealso cref="OnBeginRender(RenderEventArgs)"/>
        /// 	will typically be called
        /// when this <see cref="DisplayEngine"/> is about to transition occur.
        /// </para>
        /// 	<para>
        /// Note that <see cref="OnRender(RenderEventArgs)"/> gets called by the rendering device when its time to
        /// refresh or invalidate.
        /// <c>BeginRender(RenderEventArgs)</c> allows preparation of the item to occur in the non-rendering phase.
        /// <seealso cref="OnEndRender(RenderEventArgs)"/>
        /// 	is called once all rendering objects are rendered for that rendering cycle.
        /// </para>
        /// </remarks>
        protected virtual void OnBeginRender(RenderEventArgs re)
        { }

        /// <summary>
        /// Called to provide notification that this display item has finished rendering.
        /// </summary>
        /// <param name="re">The event arguments to use for this rendering state.</param>
        /// <remarks>
        /// This method gets called once all rendering objects are rendered for that rendering cycle.
        /// </remarks>
        protected virtual void OnEndRender(RenderEventArgs re)
        { }

        /// <summary>
        /// Called when the <see cref="DisplayEngine"/> that created this <see cref="DisplayItem"/>
        /// instance is reset (usually after a device is lost).
        /// </summary>
        /// <param name="re">Data can be used to perform reset operations.</param>
        /// <remarks>
        /// This method will be called each time the <see cref="DisplayEngine"/> has performed a
        /// successful reset from the lost state. The display engine is the only object capable of
        /// causing the device to be reset.
        /// </remarks>
        protected virtual void OnReset(ResetEventArgs re)
        { }

        /// <summary>
        /// Called when the <see cref="DisplayEngine"/> that created this <see cref="DisplayItem"/>
        /// is lost due to a critical error (such as the user changing screen resolution or color depth.)
        /// </summary>
        /// <remarks>
        /// This method is invoked when the <see cref="DisplayEngine"/> has been lost. You don't need
        /// to do any action. Once the device is in a lost state it won't leave that state.
        /// It is imperative that you not attempt to use DirectX 3D device to render if your item is
        /// notified of this event.
        /// </remarks>
        protected virtual void OnDeviceLost()
        { }
    }
}
