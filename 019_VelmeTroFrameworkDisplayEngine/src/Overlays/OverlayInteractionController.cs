/*
 * Keeps one OverlayBehaviour for each registered overlay and routes each mouse, focus and
 * end-of-interaction call from an overlay to that overlay's behaviour. The explicit interface
 * methods find the behaviour by reference and pass it to protected virtual methods, which
 * subclasses override to add checks or side effects before or after deferring to the behaviour.
 * Behaviours come from the factory given to the public constructor, or from an override of
 * CreateContext. A call for an overlay that was never registered throws ArgumentException from
 * GetContext.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace VelmeTro.Framework.DisplayEngine.Overlays
{
    /// <summary>
    /// Class <c>OverlayInteractionController</c> provides methods to administrate the state  for 
    /// each item added in ImageOverlay. The item is normally a polyline overlay, which 
    /// can represent a rectangle, cross, line etc. This class keeps a behaviour for each 
    /// registered overlay and forwards the mouse and focus events to it.
    /// </summary>
    public class OverlayInteractionController : IOverlayInteractionController
    {
        #region [Constructors]

        /// <summary>
        /// <para>
        /// Constructor. 
        /// </para>
        /// <para>
        /// Initialises the <c>OverlayInteractionController</c>.
        /// </para>
        /// </summary>
        protected OverlayInteractionController()
        {
            // The wrapper is a view over _overlays, so later additions and removals show through
            // Overlays without rebuilding it.
            _overlaysReadOnlyWrapper = new ReadOnlyCollection<OverlayBehaviour>(_overlays);
        }

        /// <summary>
        /// <para>
        /// Constructor.
        /// </para>
        /// <para>
        /// Initialises the <c>OverlayInteractionController</c> and sets the factory that creates the <see cref="OverlayBehaviour"/> for each overlay.
        ///</para>
        /// </summary>
        public OverlayInteractionController(Func<IOverlayItem, OverlayBehaviour> contextfactory)
            : this()
        {
            // The parameterless constructor leaves the factory null, so a subclass using it must
            // override CreateContext or every registration throws InvalidOperationException.
            if (contextfactory == null)
                throw new ArgumentNullException("contextfactory");

            _contextFactory = contextfactory;
        }

        #endregion

        #region [IOverlayInteractionController implementation]

        /// <summary>
        /// Each interface method goes through GetContext, so an unregistered overlay makes it throw
        /// ArgumentException instead of being ignored.
        /// </summary>
        bool IOverlayInteractionController.HitTest(IOverlayItem overlay, MouseEventArgs e)
        {
            return HitTest(GetContext(overlay), e);
        }

        void IOverlayInteractionController.MouseDown(IOverlayItem overlay, MouseEventArgs e, out bool captureMouse)
        {
            MouseDown(GetContext(overlay), e, out captureMouse);
        }

        void IOverlayInteractionController.MouseMove(IOverlayItem overlay, MouseEventArgs e, out bool releaseMouse)
        {
            MouseMove(GetContext(overlay), e, out releaseMouse);
        }


        void IOverlayInteractionController.MouseUp(IOverlayItem overlay, MouseEventArgs e, out bool releaseMouse)
        {
            MouseUp(GetContext(overlay), e, out releaseMouse);
        }


        void IOverlayInteractionController.MouseWheel(IOverlayItem overlay, MouseEventArgs e)
        {
            MouseWheel(GetContext(overlay), e);
        }

        void IOverlayInteractionController.MouseEnter(IOverlayItem overlay)
        {
            MouseEnter(GetContext(overlay));
        }

        void IOverlayInteractionController.MouseLeave(IOverlayItem overlay)
        {
            MouseLeave(GetContext(overlay));
        }

        bool IOverlayInteractionController.CanSetFocus(IOverlayItem overlay)
        {
            return CanSetFocus(GetContext(overlay));
        }

        void IOverlayInteractionController.SetFocus(IOverlayItem overlay)
        {
            SetFocus(GetContext(overlay));
        }

        void IOverlayInteractionController.RemoveFocus(IOverlayItem overlay)
        {
            RemoveFocus(GetContext(overlay));
        }

        void IOverlayInteractionController.RegisterOverlay(IOverlayItem overlay)
        {
            // Null is rejected here, before any subclass override of RegisterOverlay runs.
            if (overlay == null)
                throw new ArgumentNullException("overlay");
            RegisterOverlay(overlay);
        }

        void IOverlayInteractionController.UnregisterOverlay(IOverlayItem overlay)
        {
            // As with registration, null is rejected before a subclass override sees it.
            if (overlay == null)
                throw new ArgumentNullException("overlay");
            UnregisterOverlay(overlay);
        }


        /// <summary>
        /// The overlay must still be registered; an overlay that was unregistered throws here.
        /// </summary>
        void IOverlayInteractionController.EndInteraction(IOverlayItem overlay)
        {
            EndInteraction(GetContext(overlay));
        }

        #endregion

        #region [Protected methods]

        // Perform the involved checks, defer to context implementation

        protected virtual bool HitTest(OverlayBehaviour ctx, MouseEventArgs e)
        {
            // These defaults do no checks of their own and leave every decision to the behaviour.
            return ctx.HitTest(e);
        }

        protected virtual void MouseDown(OverlayBehaviour ctx, MouseEventArgs e, out bool captureMouse)
        {
            ctx.MouseDown(e, out captureMouse);
        }

        protected virtual void MouseMove(OverlayBehaviour ctx, MouseEventArgs e, out bool releaseMouse)
        {
            ctx.MouseMove(e, out releaseMouse);
        }

        protected virtual void MouseUp(OverlayBehaviour ctx, MouseEventArgs e, out bool releaseMouse)
        {
            ctx.MouseUp(e, out releaseMouse);
        }

        protected virtual void MouseWheel(OverlayBehaviour ctx, MouseEventArgs e)
        {
            ctx.MouseWheel(e);
        }

        protected virtual void MouseEnter(OverlayBehaviour ctx)
        {
            ctx.MouseEnter();
        }

        protected virtual void MouseLeave(OverlayBehaviour ctx)
        {
            ctx.MouseLeave();
        }

        protected virtual bool CanSetFocus(OverlayBehaviour ctx)
        {
            return ctx.CanSetFocus();
        }

        protected virtual void SetFocus(OverlayBehaviour ctx)
        {
            ctx.SetFocus();
        }

        protected virtual void RemoveFocus(OverlayBehaviour ctx)
        {
            ctx.RemoveFocus();
        }

        protected virtual void RegisterOverlay(IOverlayItem overlay)
        {
            // Registering the same overlay twice is ignored: the second call finds the existing
            // behaviour and creates none.
            if (FindContext(overlay) == null)
            {
                OverlayBehaviour ctx = CreateContext(overlay);
                // Behaviours are kept in registration order, which is the order Overlays and
                // GetOverlays return them.
                _overlays.Add(ctx);
            }
        }

        protected virtual void UnregisterOverlay(IOverlayItem overlay)
        {
            // An unknown overlay is ignored silently here, unlike GetContext.
            OverlayBehaviour ctx = FindContext(overlay);
            if (ctx != null)
            {
                // The behaviour is removed from the list before its interaction is ended.
                _overlays.Remove(ctx);
                ctx.EndInteraction();
            }
        }

        protected virtual void EndInteraction(OverlayBehaviour ctx)
        {
            ctx.EndInteraction();
        }

        /// <summary>
        /// Creates the overlay context for an overlay
        /// </summary>
        protected virtual OverlayBehaviour CreateContext(IOverlayItem overlay)
        {
            // Without a factory there is nothing to build a behaviour from, so registration fails.
            if (_contextFactory == null)
                throw new InvalidOperationException("No context factory is set.");

            return _contextFactory(overlay);
        }

        /// <summary>
        /// All currently registered overlays
        /// </summary>
        protected IEnumerable<OverlayBehaviour> Overlays
        {
            get { return _overlaysReadOnlyWrapper; }
        }

        /// <summary>
        /// Returns array of currently registered overlays, cast to some type
        /// </summary>
        protected T[] GetOverlays<T>() where T : OverlayBehaviour
        {
            // Keeps only behaviours whose runtime type is T; for example, a request for
            // PolylineSelectionBehaviour skips a BackgroundBehaviour. The copy into an array stays
            // fixed if overlays are registered or unregistered later.
            List<T> filteredList = new List<T>();
            foreach (OverlayBehaviour overlay in Overlays)
            {
                if (overlay is T) filteredList.Add((T)overlay);
            }

            return filteredList.ToArray();
        }

        protected OverlayBehaviour FindContext(IOverlayItem overlay)
        {
            if (overlay == null)
                throw new ArgumentNullException("overlay");
            // Matches by reference, not Equals; List.Find returns null when no behaviour matches.
            return _overlays.Find(delegate(OverlayBehaviour ctx) { return ReferenceEquals(ctx.Overlay, overlay); });
        }

        protected OverlayBehaviour GetContext(IOverlayItem overlay)
        {
            OverlayBehaviour ctx = FindContext(overlay);
            // Callers that need a registered overlay use this instead of FindContext, turning a
            // missing entry into an ArgumentException.
            if (ctx == null) throw new ArgumentException("Overlay not found.", "overlay");
            return ctx;
        }

        #endregion

        #region [PRIVATE FIELD MEMBERS]
        /// <summary>
        /// Behaviours of the registered overlays, one per overlay.
        /// </summary>
        private List<OverlayBehaviour> _overlays = new List<OverlayBehaviour>();
        private ReadOnlyCollection<OverlayBehaviour> _overlaysReadOnlyWrapper;
        private Func<IOverlayItem, OverlayBehaviour> _contextFactory;
        #endregion
    }
}
