using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using VelmeTro.Framework.Geometry;

namespace VelmeTro.Framework.DisplayEngine.Overlays
{
    /// <summary>
    /// Common base class for overlay behaviour classes.
    /// </summary>
    public abstract class OverlayBehaviour
    {
        #region Events

        /// <summary>
        /// An interaction has been requested. Set Cancel in the event arguments to cancel the interaction.
        /// </summary>
        public event CancelEventHandler InteractionStarted;

        /// <summary>
        /// A successful interaction has been concluded.
        /// Unsuccessful interactions should raise the InteractionCancelled event.
        /// </summary>
        public event EventHandler InteractionComplete;

        /// <summary>
        /// The interaction was abandoned.
        /// </summary>
        public event EventHandler InteractionCancelled;

        #endregion Events

        #region Fields

        /// <summary>
        /// The default cursor used by an overlay when the mouse hovers over it.
        /// </summary>
        protected static readonly Cursor DefaultMouseOverCursor;

        /// <summary>
        /// Flag indicating whether the mouse is currently over the overlay.
        /// Mouse enter and mouse leave methods set this flag.
        /// </summary>
        private bool _mouseOver;

        /// <summary>
        /// Cursor to be restored when the mouse leaves the overlay.
        /// </summary>
        private Cursor _restoreCursor;
        #endregion Fields

        #region Static methods

        /// <summary>
        /// The cursor is loaded once for every overlay behaviour type.
        /// </summary>
        static OverlayBehaviour()
        {
            DefaultMouseOverCursor = LoadDefaultMouseOverCursor();
        }

        private static Cursor LoadDefaultMouseOverCursor()
        {
            Assembly thisAssembly = Assembly.GetExecutingAssembly();
            // If the embedded cursor resource is missing, the stream is null and the standard
            // cross cursor is used instead.
            using (Stream csr = thisAssembly.GetManifestResourceStream("VelmeTro.Framework.Resources.RifleSight.cur"))
            {
                if (csr != null)
                    return new Cursor(csr);
            }
            return Cursors.Cross;
        }

        #endregion Static methods

        #region Construction

        /// <summary>
        /// Initialise a new instance of the OverlayBehaviour class.
        /// </summary>
        protected OverlayBehaviour(IOverlayItem overlay)
        {
            if (overlay == null)
                throw new ArgumentNullException("overlay");

            Overlay = overlay;
            // Derived classes can replace this cursor in their constructors.
            MouseOverCursor = DefaultMouseOverCursor;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the overlay item associated with this behaviour.
        /// </summary>
        public IOverlayItem Overlay { get; private set; }

        #endregion Properties

        #region Mouse and Keyboard event handling

        /// <summary>
        /// Process the mouse down event.
        /// </summary>
        public virtual void MouseDown(MouseEventArgs e, out bool captureMouse)
        {
            TraceMethodCall();

            // By default a mouse down does not capture the mouse.
            captureMouse = false;
        }

        /// <summary>
        /// Process the mouse move event.
        /// </summary>
        public virtual void MouseMove(MouseEventArgs e, out bool releaseMouse)
        {
            // By default this overlay does not require the mouse cursor to be captured.
            releaseMouse = true;
        }

        /// <summary>
        /// Process the mouse up event.
        /// </summary>
        public virtual void MouseUp(MouseEventArgs e, out bool releaseMouse)
        {
            TraceMethodCall();

            // By default this overlay does not require the mouse cursor to be captured.
            releaseMouse = true;
        }

        /// <summary>
        /// Process the mouse wheel event.
        /// </summary>
        public virtual void MouseWheel(MouseEventArgs e)
        {
            TraceMethodCall();
        }

        /// <summary>
        /// Process the mouse entering the overlay's hit area.
        /// </summary>
        public virtual void MouseEnter()
        {
            TraceMethodCall();
            MouseOver = true;
        }

        /// <summary> 
        /// Process the mouse leaving the overlay's hit area.
        /// </summary>
        public virtual void MouseLeave()
        {
            TraceMethodCall();
            MouseOver = false;
        }

        #endregion Mouse event handling

        #region Focus

        /// <summary>
        /// Check whether the overlay can receive focus.
        /// </summary>
        public virtual bool CanSetFocus()
        {
            TraceMethodCall();

            return true;
        }

        /// <summary>
        /// Set focus to the target. Override to attach keyboard messages.
        /// </summary>
        public virtual void SetFocus()
        {
            TraceMethodCall();
        }

        /// <summary>
        /// Remove focus and detach from keyboard messages.
        /// </summary>
        public virtual void RemoveFocus()
        {
            TraceMethodCall();
        }

        /// <summary>
        /// Signals that the target should terminate interaction and return to idle mode.
        /// Sets the MouseOver property to false.
        /// </summary>
        public virtual void EndInteraction()
        {
            TraceMethodCall();
            MouseOver = false;
        }

        #endregion Focus

        #region Utility methods

        /// <summary>
        /// Gets a flag indicating whether the mouse is currently over the overlay.
        /// Set the flag in your MouseEnter and MouseLeave handlers.
        /// </summary>
        protected bool MouseOver
        {
            get
            {
                return _mouseOver;
            }
            set
            {
                // Only a real change swaps the cursor. Setting the same value twice would
                // otherwise save the overlay cursor as the one to restore.
                if (value != _mouseOver)
                {
                    _mouseOver = value;
                    if (_mouseOver)
                    {
                        // The cursor in use on entry is remembered so it can be put back on leave.
                        _restoreCursor = MouseCursor;
                        MouseCursor = MouseOverCursor;
                    }
                    else
                    {
                        MouseCursor = _restoreCursor;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the cursor that will be switched to when the mouse is over the overlay area.
        /// </summary>
        protected Cursor MouseOverCursor { get; set; }

        /// <summary>
        /// Convenience method for providing type safety for OverlayBehaviour concrete types.
        /// Throws exception if the concrete type of the overlay doesn't match the overlay type accepted by this behaviour.
        /// </summary>
        protected static void ValidateOverlayType<TOverlay, TBehaviour>(IOverlayItem overlay)
            where TOverlay : IOverlayItem
            where TBehaviour : OverlayBehaviour
        {
            // A null overlay fails this check and throws as well.
            if (!(overlay is TOverlay))
                throw new ArgumentException("Incompatible overlay type: "
                    + typeof(TBehaviour).Name + " can be used with overlays of type "
                    + typeof(TOverlay).Name + "or a derived type.", "overlay");
        }

        /// <summary>
        /// Raises the InteractionStarted event.
        /// </summary>
        protected virtual void OnInteractionStarted(CancelEventArgs e)
        {
            if (InteractionStarted != null)
                this.InteractionStarted(this, e);
        }

        /// <summary>
        /// Raises the InteractionComplete event.
        /// </summary>
        protected virtual void OnInteractionComplete(EventArgs e)
        {
            if (this.InteractionComplete != null)
                this.InteractionComplete(this, e);
        }

        /// <summary>
        /// Raises the InteractionCancelled event.
        /// </summary>
        protected virtual void OnInteractionCancelled(EventArgs e)
        {
            if (InteractionCancelled != null)
                InteractionCancelled(this, e);
        }

        /// <summary>
        /// Gets or sets the cursor currently displayed on the display window displaying this overlay.
        /// </summary>
        protected Cursor MouseCursor
        {
            // Without a viewer the getter reports the current system cursor and the setter does
            // nothing.
            get { return (Viewer != null) ? Viewer.Cursor : Cursor.Current; }
            set { if (Viewer != null) Viewer.Cursor = value; }
        }

        /// <summary>
        /// Tests whether the mouse event hits the overlay.
        /// </summary>
        public abstract bool HitTest(MouseEventArgs e);

        /// <summary>
        /// Convenience method returning the DisplayEngine containing this overlay.
        /// </summary>
        protected IDisplayEngine DisplayEngine
        {
            get
            {
                if (Overlay != null)
                    return Overlay.DisplayEngine;
                return null;
            }
        }

        protected ImageOverlayViewer Viewer
        {
            get
            {
                IDisplayEngine displayEngine = this.DisplayEngine;
                if (displayEngine != null)
                    return displayEngine.DisplayWindow as ImageOverlayViewer;
                return null;
            }
        }

        /// <summary>
        /// Bring the overlay item associated with this behaviour object to the top of the Z-order.
        /// </summary>
        protected void BringOverlayToFront()
        {
            if (Overlay != null)
            {
                ImageOverlayViewer viewer = Viewer;
                if (viewer != null)
                {
                    // Checking Contains first avoids the exception BringToFront throws for an
                    // overlay that is not in the list.
                    if (viewer.Overlays.Contains(Overlay))
                    {
                        viewer.Overlays.BringToFront(Overlay);
                    }
                }
            }
        }

        /// <summary>
        /// Convert a point from mouse coordinates to the coordinate system where the overlay
        /// decoration is drawn and sized.
        /// </summary>
        protected PointF MouseToLocal(MouseEventArgs e)
        {
            // The mouse point is converted to the overlay's coordinate system and then limited to
            // the display bounds.
            return OverlayUtils.AdjustToLimits(OverlayUtils.MouseCoordsToLocal(this.DisplayEngine, this.CoordinateSystem, e), this.DisplayEngine, this.CoordinateSystem);
        }

        /// <summary>
        /// Convert a point from the coordinate system where the overlay decoration is drawn
        /// and sized to display coordinates.
        /// </summary>
        protected PointF LocalToMouse(PointF point)
        {
            return OverlayUtils.LocalToDisplayCoords(point, DisplayEngine, CoordinateSystem);
        }

        /// <summary>
        /// Returns the rounded display distance between the first two points.
        /// </summary>
        protected double GetLength(PointF[] points)
        {
            // Fewer than two points gives zero. Only the first two points are measured, in display
            // units, and the result is rounded; for example, 3,4 apart gives 5.
            if (points.Length > 1)
            {
                DxPoint p1 = new DxPoint(this.LocalToMouse(points[0]));
                DxPoint p2 = new DxPoint(this.LocalToMouse(points[1]));
                double refDist = (p1 - p2).Magnitude;
                return (Math.Round(refDist));
            }
            return 0.0;
        }

        /// <summary>
        /// Transforms a length in the display coordinate system to the overlay's coordinate system.
        /// </summary>
        protected float DisplayToLocal(float length)
        {
            return OverlayUtils.CreateTransformContext(DisplayEngine, CoordinateSystems.Display, CoordinateSystem).Transform(length);
        }

        /// <summary>
        /// The coordinate system where the overlay is drawn and sized.
        /// </summary>
        protected CoordinateSystems CoordinateSystem
        {
            get
            {
                // Without an overlay the logical coordinate system is used.
                return Overlay != null
                    ? Overlay.CoordinateSystem
                    : CoordinateSystems.Logical;
            }
        }

        protected void TraceMethodCall()
        {
        }

        #endregion
    }
}
