using System;

namespace VelmeTro.Framework.DisplayEngine
{
    /// <summary>
    /// Generic Overlay Item Events
    /// </summary>
    public interface IOverlayItemEvents
    {
        /// <summary>
        /// Event indicating that the overlay item will be rendered by calling Begin().
        /// This allows the sender to perform neccessary rendering related preparation.
        /// </summary>
        event EventHandler<RenderEventArgs> BeginRender;

        /// <summary>
        /// Event indicating that the overlay item will be rendered by calling Render().
        /// </summary>
        event EventHandler<RenderEventArgs> Render;

        /// <summary>
        /// Event indicating that the overlay item will be rendered by calling End().
        /// This allows the sender to perform neccessary rendering related cleanup.
        /// </summary>
        event EventHandler<RenderEventArgs> EndRender;
    }

    /// <summary>
    /// Handles rendering of any overlay object.
    /// </summary>
    /// <param name="re">The event parameters.</param>
    public delegate void RenderEventHandler(object sender, RenderEventArgs re);

    /// <summary>
    /// Handles resetting of drawing properties, which are used as basis for all overlay object
    /// rendering.
    /// </summary>
    /// <param name="re">The event parameters.</param>
    public delegate void ResetEventHandler(object sender, ResetEventArgs re);

    /// <summary>
    /// Transform Callback
    /// </summary>
    public delegate CoordinateTransformContext TransformCallback(ICoordinateInfoProvider coordInfo);
}
