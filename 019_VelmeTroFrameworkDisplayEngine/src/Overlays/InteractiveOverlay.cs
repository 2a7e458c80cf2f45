using System;
using System.Windows.Forms;
using VelmeTro.Framework.DisplayEngine.Drawing;

namespace VelmeTro.Framework.DisplayEngine.Overlays
{
    /// <summary>
    /// <para>
    /// Class <c>InteractiveOverlay</c> implements <c>IOverlayItem</c>
    /// and forwards mouse and focus events to its interaction controller, it is usually 
    /// used in combination with an implementation of
    /// </para>
    /// <list type="table">
    /// <listheader>
    ///     <term>Interaction Controller</term>
    ///     <description>Role</description>
    /// </listheader>
    ///  <item>
    ///    <term>
    ///        <c>PolylineSelectionController</c>
    ///    </term>
    ///    <description>
    ///         This controller manages the selection among its overlays and 
    ///         shows grab handles on the selected polylines.
    ///    </description>
    /// </item>
    /// <item>
    ///   <term>
    ///       <c>PolylineCreationController</c>
    ///   </term>
    ///   <description>
    ///        This controller creates a new polyline overlay in the viewer 
    ///        and lets the user draw it with the mouse.
    ///   </description>
    /// </item>
    /// </list>
    /// </summary>
    public abstract class InteractiveOverlay : IOverlayItem, ISupportOverlayBehaviour, IMouseEventConsumer
    {
        #region [Properties]

        /// <summary>
        /// Gets or sets the interaction controller. Setting it unregisters the overlay from the
        /// previous controller and registers it with the new one.
        /// For example it is <c>PolylineCreationController</c>.
        /// </summary>
        public IOverlayInteractionController InteractionController
        {
            get { return _interactiveBehaviour; }
            set
            {
                if (!ReferenceEquals(value, _interactiveBehaviour))
                {
                    // The old controller is told first so it can end any interaction and drop its
                    // behaviour before this overlay joins the new one.
                    if (_interactiveBehaviour != null) _interactiveBehaviour.UnregisterOverlay(this);
                    _interactiveBehaviour = value;
                    // Registering after the field is set means the new controller already sees
                    // this overlay as its own when it builds the behaviour.
                    if (_interactiveBehaviour != null) _interactiveBehaviour.RegisterOverlay(this);
                }
            }
        }

        /// <summary>
        /// The display engine that the item is displayed in.
        /// </summary>
        IDisplayEngine IOverlayItem.DisplayEngine
        {
            get
            {
                return _displayEngine;
            }

            set
            {
                // Assigning the same engine again does nothing, so display items are never
                // published twice or revoked by mistake.
                if (!ReferenceEquals(value, _displayEngine))
                {
                    // Items are revoked from the old engine before the switch; revoking also ends
                    // any interaction in progress.
                    if (_displayEngine != null) RevokeDisplayItems(_displayEngine);
                    _displayEngine = value;
                    // A null engine only detaches; nothing is published until a real engine is
                    // set.
                    if (_displayEngine != null && _visible) PublishDisplayItems(_displayEngine);
                }
            }
        }

        /// <summary>
        /// Coordinate system used to display this item.
        /// </summary>
        public virtual CoordinateSystems CoordinateSystem { get; set; }

        /// <summary>
        /// True / false if the overlay is visible in the image overlay.
        /// </summary>
        public virtual bool Visible
        {
            get { return _visible; }
            set
            {
                // Repeating the current value does nothing, so publish and revoke stay paired.
                if (value != _visible)
                {
                    _visible = value;
                    // This uses the current engine, which may be null; the overrides shown treat a
                    // null engine as a no-op, and the flag is still updated.
                    if (_visible) PublishDisplayItems(DisplayEngine);
                    else RevokeDisplayItems(DisplayEngine);
                }
            }
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        /// <exception cref="NotSupportedException">Getting or setting this property is not supported.</exception>
        public bool UseMappedCoordinates
        {
            get { throw new NotSupportedException(); }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets or sets the user info. Using the <c>UserInfo</c> you can store additional information
        /// related to your implementation.
        /// </summary>
        public object UserInfo { get; set; }


        /// <summary>
        /// Brings the entities, that represent the display primitive, to the front of the display list. 
        /// In the display list, an entitity appearing at the front is drawn on top of all the other entities.
        /// </summary>
        void IOverlayItem.BringDisplayItemsToFront()
        {
            BringDisplayItemsToFront();
        }


         /// <summary>
        /// Gets or sets a number of the vertices for the overlay graphic.
        /// </summary>
        public virtual int VertexCount { get; set; }
        /// <summary>
        /// Hidden overlays and overlays without a controller never report a hit, so they never
        /// receive the later mouse events.
        /// </summary>
        bool IMouseEventConsumer.HitTest(MouseEventArgs e)
        {
            return (InteractionController != null) && Visible &&
                   InteractionController.HitTest(this, e);
        }

        void IMouseEventConsumer.MouseDown(MouseEventArgs e, out bool captureMouse)
        {
            // The out value must be set on every path; without a controller or when hidden the
            // mouse is never captured.
            captureMouse = false;
            if (InteractionController != null && Visible)
            {
                InteractionController.MouseDown(this, e, out captureMouse);
            }
        }

        void IMouseEventConsumer.MouseMove(MouseEventArgs e, out bool releaseMouse)
        {
            // Defaults to keeping the capture when the event is not forwarded.
            releaseMouse = false;
            if (InteractionController != null && Visible)
            {
                InteractionController.MouseMove(this, e, out releaseMouse);
            }
        }

        void IMouseEventConsumer.MouseUp(MouseEventArgs e, out bool releaseMouse)
        {
            releaseMouse = false;
            if (InteractionController != null && Visible)
            {
                InteractionController.MouseUp(this, e, out releaseMouse);
            }
        }

        void IMouseEventConsumer.MouseWheel(MouseEventArgs e)
        {
            if (InteractionController != null && Visible)
            {
                InteractionController.MouseWheel(this, e);
            }
        }

        void IMouseEventConsumer.MouseEnter()
        {
            if (InteractionController != null && Visible)
            {
                InteractionController.MouseEnter(this);
            }
        }

        void IMouseEventConsumer.MouseLeave()
        {
            if (InteractionController != null && Visible)
            {
                InteractionController.MouseLeave(this);
            }
        }

        /// <summary>
        /// Unlike the other members this does not check Visible, so a hidden overlay can still
        /// report that it accepts focus.
        /// </summary>
        bool IMouseEventConsumer.CanFocus
        {
            get
            {
                return InteractionController != null && InteractionController.CanSetFocus(this);
              
            }
        }

        void IMouseEventConsumer.SetFocus()
        {
            if (InteractionController != null && Visible)
            {
                InteractionController.SetFocus(this);
            }
        }

        void IMouseEventConsumer.RemoveFocus()
        {
            if (InteractionController != null && Visible)
            {
                InteractionController.RemoveFocus(this);
            }
        }
        #endregion

        #region [Protected Methods]

        protected IDisplayEngine DisplayEngine
        {
            get { return _displayEngine; }
        }

        #endregion

        #region [Protected Methods]

        /// <summary>
        /// Lets subclasses cancel an interaction in progress, for example when their items leave
        /// the display.
        /// </summary>
        protected void EndInteraction()
        {
            if (InteractionController != null) InteractionController.EndInteraction(this);
        }

        protected abstract void BringDisplayItemsToFront();
        #endregion

        #region [Protected abstract methods]
        /// <summary>
        /// Publish assembled display items (associated with the display primitive).
        /// </summary>
        protected abstract void PublishDisplayItems(IDisplayEngine displayEngine);

        /// <summary>
        /// Revoke assembled display items (associated with the display primitive).
        /// </summary>
        /// <param name="displayEngine"></param>
        protected abstract void RevokeDisplayItems(IDisplayEngine displayEngine);
        #endregion
        #region [Private field members]
        private IDisplayEngine _displayEngine;
        private IOverlayInteractionController _interactiveBehaviour;
        private bool _visible = true;
        #endregion
    }
}
