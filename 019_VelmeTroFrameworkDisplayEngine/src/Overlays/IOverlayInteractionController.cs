using System.Windows.Forms;

namespace VelmeTro.Framework.DisplayEngine.Overlays
{
    /// <summary>
    /// Provides overlay edit capabilities for the overlay manager.
    /// </summary>
    /// <remarks>
    /// NOTE: This interface is subject to change!
    /// </remarks>
    public interface IOverlayInteractionController
    {
        /// <summary>
        /// Registers an overlay item with the overlay manager.
        /// </summary>
        /// <param name="overlay"></param>
        void RegisterOverlay(IOverlayItem overlay);

        /// <summary>
        /// Unregisters an overlay item from the overlay manager.
        /// </summary>
        /// <param name="overlay"></param>
        void UnregisterOverlay(IOverlayItem overlay);

        /// <summary>
        /// These mirror IMouseEventConsumer, with the overlay passed in so one controller can serve
        /// every registered overlay. Locations are already mapped into design space.
        /// </summary>
        bool HitTest(IOverlayItem overlay, MouseEventArgs e);
        /// <summary>
        /// Setting captureMouse routes later events to this overlay until mouse up.
        /// </summary>
        void MouseDown(IOverlayItem overlay, MouseEventArgs e, out bool captureMouse);
        void MouseMove(IOverlayItem overlay, MouseEventArgs e, out bool releaseMouse);
        void MouseUp(IOverlayItem overlay, MouseEventArgs e, out bool releaseMouse);
        void MouseWheel(IOverlayItem overlay, MouseEventArgs e);
        void MouseEnter(IOverlayItem overlay);
        void MouseLeave(IOverlayItem overlay);

        /// <summary>
        /// Checked before SetFocus, like IMouseEventConsumer.CanFocus.
        /// </summary>
        bool CanSetFocus(IOverlayItem overlay);
        void SetFocus(IOverlayItem overlay);
        void RemoveFocus(IOverlayItem overlay);

        void EndInteraction(IOverlayItem overlay);
    }
}
