using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace VelmeTro.Framework.DisplayEngine.Overlays
{
    /// <summary>
    /// <para>Overlays tend to operate independently and are usually considered to be the foreground over another image, therefore
    /// you may need to provide multiple overlays within a single portal.</para>
    /// <para>It is also useful to have overlays that can be selected and moved, i.e. a selection process amongst the overlays 
    /// is sometimes required.</para>
    /// <para>When provided with an <see cref="ImageOverlayViewer"/> using the <code>Viewer</code> setter, the <c>PolylineSelectionController</c> manages a selection between any overlays
    /// that it has assigned as interaction controllers via the <code> IOverlayItem.InteractionController</code> property (assuming the overlays are
    /// <see cref="PolylineOverlay"/> instances, for which a <see cref="PolylineSelectionBehaviour"/> is created).
    /// i.e. The <c>Controller</c> manages an overlay selection within the overlays whose <code> IOverlayItem.InteractionController </code> property points to the same controller object.
    /// </para>
    /// <para>
    /// Multiple instances of <c>PolylineSelectionController</c> can be used simultaneously if desired.
    /// </para>
    /// </summary>
    public class PolylineSelectionController : OverlayInteractionController
    {
        #region [Constructors/Destructors]

        /// <summary>
        /// The handler must be set before Viewer, because adding the placeholder registers it.
        /// </summary>
        public PolylineSelectionController(ImageOverlayViewer viewer)
        {
            SetDefaultSelectionChangedHandler();
            Viewer = viewer;
        }

        #endregion

        #region [Properties]
        /// <summary>
        /// The viewer to display the overlays in.
        /// </summary>
        public ImageOverlayViewer Viewer
        {
            get { return _viewer; }
            set
            {
                if (ReferenceEquals(value, _viewer)) return;

                // The placeholder is removed from the old viewer so it is not shared by two
                // viewers.
                if (_viewer != null) _viewer.Overlays.Remove(_backgroundPlaceholder);

                _viewer = value;

                if (_viewer != null)
                {
                    _backgroundPlaceholder.InteractionController = this;
                    // At index 0 the placeholder sits behind all other overlays, so clicks on
                    // empty background reach this controller.
                    _viewer.Overlays.Insert(0, _backgroundPlaceholder);
                }
            }
        }
        #endregion

        #region [Events]

        public event EventHandler SelectionChanged;

        #endregion

        #region [Public Methods]

        /// <summary>
        /// Gets the items of type <see cref="PolylineOverlay" /> that are currently selected in the 
        /// registered overlays collection.
        /// </summary>
        /// <returns>Selected polyline overlays</returns>
        public PolylineOverlay[] GetSelectedOverlays()
        {
            List<PolylineOverlay> selected = new List<PolylineOverlay>();

            foreach (PolylineSelectionBehaviour ctx in GetOverlays<PolylineSelectionBehaviour>())
                if (ctx.IsSelected) selected.Add((PolylineOverlay)ctx.Overlay);

            return selected.ToArray();
        }

        /// <summary>
        /// Selects all ImageOverlays registered using the RegisterOverlay method
        /// whose <see cref="InteractiveOverlay.InteractionController" /> is set the same instance of
        /// <see cref="PolylineSelectionController" />.
        /// </summary> 
        public void SelectAll()
        {
            // Per-item change events are collected so SelectionChanged is raised at most once for
            // the whole batch.
            bool changed = CausedSelectionChange(() =>
            {
                foreach (PolylineSelectionBehaviour ctx in GetOverlays<PolylineSelectionBehaviour>())
                    ctx.IsSelected = true;
            });

            if (changed) OnSelectionChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Unselects all <c>Overlays</c> whose interaction controller is set to the same instance of
        /// <c>PolylineSelectionController</c>
        /// </summary>
        public void UnSelectAll()
        {
            UnSelectAll(false);
        }

        /// <summary>
        /// Unselects all items in ImageOverlays collection, raising the 
        /// <c>SelectionChanged</c> event unless the parameter is true.
        /// </summary>
        ///  <param name="silent">passing this parameter as true will suppress the SelectionChanged event</param>
        public void UnSelectAll(bool silent)
        {
            bool changed = CausedSelectionChange(() =>
            {
                foreach (PolylineSelectionBehaviour ctx in GetOverlays<PolylineSelectionBehaviour>()) ctx.IsSelected = false;
            }) && (!silent);

            if (changed) OnSelectionChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Sets the selected state of the overlay provided.
        /// </summary>
        /// <param name="overlay">The overlay device to select</param>
        /// <param name="isSelected">Whether or not to set the overlay overlay selected state to "selected"</param>
        public void SetSelected(PolylineOverlay overlay, bool isSelected)
        {
            // Throws ArgumentException if the overlay is not registered here; unlike SelectAll
            // this raises one SelectionChanged per actual change.
            PolylineSelectionBehaviour ctx = (PolylineSelectionBehaviour)GetContext(overlay);
            ctx.IsSelected = isSelected;
        }

        #endregion

        #region [Protected Methods]

        protected override void RegisterOverlay(IOverlayItem overlay)
        {
            base.RegisterOverlay(overlay);
            // The background placeholder gets a BackgroundBehaviour and so no selection handler.
            PolylineSelectionBehaviour context = GetContext(overlay) as PolylineSelectionBehaviour;

            if (context != null)
                context.IsSelectedChanged += ctx_IsSelectedChanged;
        }

        protected override void UnregisterOverlay(IOverlayItem overlay)
        {
            PolylineSelectionBehaviour ctx = FindContext(overlay) as PolylineSelectionBehaviour;

            if (ctx != null)
                ctx.IsSelectedChanged -= ctx_IsSelectedChanged;

            base.UnregisterOverlay(overlay);
        }

        protected override void MouseDown(OverlayBehaviour ctx, MouseEventArgs e, out bool captureMouse)
        {
            base.MouseDown(ctx, e, out captureMouse);
            // A click first clears all selections quietly and then selects the clicked polyline,
            // so only the final change raises SelectionChanged; a click on the background leaves
            // nothing selected and raises SelectionChanged if anything was deselected.
            UnSelectAll(ctx is PolylineSelectionBehaviour);
            if (ctx is PolylineSelectionBehaviour)
                ((PolylineSelectionBehaviour)ctx).IsSelected = true;
        }

        protected override OverlayBehaviour CreateContext(IOverlayItem overlay)
        {
            // only support for polylines for now
            if (overlay is PolylineOverlay)
                return new PolylineSelectionBehaviour((PolylineOverlay)overlay);
            else if (overlay == _backgroundPlaceholder)
                return new BackgroundBehaviour(overlay);

            // Any overlay that is neither a polyline nor this controller's placeholder cannot be
            // registered.
            throw new ArgumentException("Unsupported overlay type [" + overlay.GetType().FullName + "].");
        }

        protected virtual void OnSelectionChanged(EventArgs e)
        {
            if (SelectionChanged != null) SelectionChanged(this, e);
        }

        #endregion

        #region [Private methods]

        private void ctx_IsSelectedChanged(object sender, EventArgs e)
        {
            // Goes through a replaceable delegate so batch operations can intercept per-item
            // changes.
            _polylineSelectionChangedHandler(EventArgs.Empty);
        }

        /// <summary>
        /// Sets the local <see cref="_polylineSelectionChangedHandler"/> delegate to invoke the
        /// <see cref="OnSelectionChanged"/> method.
        /// </summary>
        private void SetDefaultSelectionChangedHandler()
        {
            _polylineSelectionChangedHandler = OnSelectionChanged;
        }

        /// <summary>
        /// Sets the local <see cref="_polylineSelectionChangedHandler"/> delegate to a method
        /// just assigning <code>true</code> to a capturing variable. Then invokes the
        /// <paramref name="action"/>.
        /// 
        /// In the end restores <see cref="_polylineSelectionChangedHandler"/> to default.
        /// Returns whether or not the action caused selection change.
        /// </summary>
        private bool CausedSelectionChange(Action action)
        {
            bool selectionChanged = false;
            // While the action runs, per-item changes only set the flag instead of raising
            // SelectionChanged.
            _polylineSelectionChangedHandler = e => { selectionChanged = true; };
            action();
            // This is not in a finally block; an exception in the action leaves the capturing
            // handler in place.
            SetDefaultSelectionChangedHandler();
            return selectionChanged;
        }

        #endregion

        #region [Private fields]
        private ImageOverlayViewer _viewer;

        private readonly NullOverlay _backgroundPlaceholder = new NullOverlay();

        private Action<EventArgs> _polylineSelectionChangedHandler;
        #endregion
    }
}
