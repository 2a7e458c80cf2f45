using System;

namespace VelmeTro.Framework.DisplayEngine.Overlays
{
    /// <summary>
    /// Common interface for overlay item classes that support auto-generated controls.
    /// </summary>
    /// <remarks>
    /// NOTE: This interface is subject to change!
    /// <para>
    /// Support for auto-generated controls classes consists of three parts
    /// <list type="bullet">
    /// <item>
    /// <description>
    /// A Behaviour property that is linked to an event handler in order to notify
    /// a control when a certain behaviour has been executed.
    /// </description>
    /// </item>
    /// <item>
    /// <description>
    /// A set of public properties that are set by the control in order to
    /// influence behaviour.
    /// </description>
    /// </item>
    /// <item>
    /// <description>
    /// Object-specific methods, that are executed to achieve certain behaviours.
    /// </description>
    /// </item>
    /// </list>
    /// </para>
    /// </remarks>
    public interface ISupportOverlayBehaviour
    {
        /// <summary>
        /// The controller that overlay interaction is routed through. The controller in turn takes
        /// the overlay as a parameter on each call, so one controller can serve many items.
        /// </summary>
        IOverlayInteractionController InteractionController { get; set; }
    }
}
