using System.Windows.Forms;

namespace VelmeTro.Framework.DisplayEngine
{
    /// <summary>
    /// Defines the interface to mouse event handlers.
    /// Classes that want to consume mouse events should implement this
    /// interface. Typically overlay objects, as well as designers/
    /// controllers for overlay objects should implement it.
    /// </summary>
    public interface IMouseEventConsumer
    {
        /// <summary>
        /// This method is used to test if the overlay gets hit by the mouse
        /// pointer. For example a simple line overlay will only respond true
        /// if the mouse pointer is over the line but not if it is anywhere else.
        /// A simple containment check that responds positive anywhere inside the
        /// rectangle contaning the overlay is possible with out-of-the-box overlay
        /// items such as overlay lines or overlay shapes.
        /// </summary>
        /// <param name="e">Mouse event args containing information about the mouse pointer. The Location property is already mapped into design space, but the mouse button is never valid in the HitTest.</param>
        /// <returns>true if the mouse pointer is considered inside the overlay during hit testing, false if not.</returns>
        bool HitTest(MouseEventArgs e);
        /// <summary>
        /// Mouse event handler for the mouse down event.
        /// </summary>
        /// <param name="e">Mouse event args containing information about the mouse pointer and button. The Location property is already mapped into design space.</param>
        /// <param name="captureMouse">If set to true on exit the implementor auto-captures the mouse and will be called from now on until
        /// a mouse up event occurs regardless if the mouse pointer is inside its bounding rectangle.</param>
        void MouseDown(MouseEventArgs e, out bool captureMouse);
        /// <summary>
        /// Mouse event handler for the mouse move event.
        /// </summary>
        /// <param name="e">Mouse event args containing information about the mouse pointer. The Location property is already mapped into design space, but the mouse button is never valid.</param>
        /// <param name="releaseMouse">If set to true on exit the implementor auto-releases the mouse and will not be called from now on until
        /// another MouseMove or MouseDown event occurs.</param>
        void MouseMove(MouseEventArgs e, out bool releaseMouse);
        /// <summary>
        /// Mouse event handler for the mouse up event.
        /// </summary>
        /// <param name="e">Mouse event args containing information about the mouse pointer and button. The Location property is already mapped into design space.</param>
        /// <param name="releaseMouse">If set to true on exit the implementor auto-releases the mouse and will not be called from now on until
        /// another MouseMove or MouseDown event occurs.</param>
        void MouseUp(MouseEventArgs e, out bool releaseMouse);
        /// <summary>
        /// Mouse event handler for the mouse wheel event.
        /// </summary>
        /// <param name="e">Mouse event args containing information about the mouse wheel. The Location property is already mapped into design space, but the mouse button is not valid.</param>
        void MouseWheel(MouseEventArgs e);
        /// <summary>
        /// Mouse event handler for the mouse enter event.
        /// </summary>
        void MouseEnter();
        /// <summary>
        /// Mouse event handler for the mouse leave event.
        /// </summary>
        void MouseLeave();

        /// <summary>
        /// Should indicate whether the mouse event consumer can accept input focus
        /// </summary>
        bool CanFocus { get; }

        /// <summary>
        /// Should set the input focus for the mouse event consumer
        /// </summary>
        void SetFocus();

        /// <summary>
        /// Should remove the input focus for the mouse event consumer
        /// </summary>
        void RemoveFocus();
    }
}
