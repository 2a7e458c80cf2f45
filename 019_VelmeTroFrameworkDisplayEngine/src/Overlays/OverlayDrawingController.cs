/*
 * Manages a single overlay while it is being drawn. BeginDrawing creates a new TOverlay, makes
 * this controller its interaction controller and adds it to the viewer; EndDrawing takes it out of
 * the viewer, detaches the controller and hands it back. Only that current overlay may register,
 * and the InteractionStarted and InteractionComplete events of the behaviour built for it by the
 * context factory are re-raised as DrawingStarted and DrawingComplete.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace VelmeTro.Framework.DisplayEngine.Overlays
{
    public class OverlayDrawingController<TOverlay> : OverlayInteractionController
        where TOverlay : class, ISupportOverlayBehaviour, IOverlayItem, new()
    {
        #region [Constructors/Destructors]

        public OverlayDrawingController(ImageOverlayViewer viewer, Func<IOverlayItem, OverlayBehaviour> contextInitialiser)
            : base(contextInitialiser)
        {
            // BeginDrawing and EndDrawing use the viewer without checking it, so a null viewer is
            // rejected here.
            if (viewer == null)
                throw new ArgumentNullException("viewer");

            Viewer = viewer;
        }

        #endregion

        #region [Properties]

        /// <summary>
        /// The active overlay that is being drawn
        /// </summary>
        public TOverlay Overlay { get; private set; }

        #endregion

        #region [Events]

      
        /// <summary>
        /// The accessors forward to the private event fields, which OnDrawingStarted and
        /// OnDrawingComplete raise.
        /// </summary>
        public event CancelEventHandler DrawingStarted
        {
            add { _drawingStarted += value; } 
            remove { _drawingStarted -= value; } }
     
        public event EventHandler DrawingComplete
        {
            add { _drawingComplete += value; }
            remove { _drawingComplete -= value; } }

        #endregion

        #region [Public methods]

        /// <summary>
        /// Prepares a new instance of TOverlay and attaches it to the viewer.
        /// Drawing can be completed be calling <see cref="EndDrawing"/>
        /// </summary>
        public virtual void BeginDrawing()
        {
            // Overlay is assigned before InteractionController because assigning the controller
            // (as InteractiveOverlay's setter does) calls RegisterOverlay, which rejects any
            // overlay other than the current Overlay.
            Overlay = new TOverlay();
            Overlay.InteractionController = this;
            Viewer.Overlays.Add(Overlay);
        }

        /// <summary>
        /// Completes a drawing, removes the overlay from the viewer and refreshes the viewer display.
        /// </summary>
        /// <returns>The overlay item that was being drawn</returns>
        public virtual TOverlay EndDrawing()
        {
            // Overlay is cleared first, so a second EndDrawing with no BeginDrawing in between
            // returns null and does nothing else.
            TOverlay overlay = Overlay;
            Overlay = null;

            if (overlay != null)
            {
                Viewer.Overlays.Remove(overlay);
                // Clearing the controller unregisters the overlay, which unhooks the behaviour's
                // events and ends its interaction.
                overlay.InteractionController = null;
                Viewer.Refresh();
            }

            return overlay;
        }

        #endregion

        #region [Protected methods]

        /// <summary>
        /// Registration is accepted only for the overlay that BeginDrawing created, so assigning
        /// this controller to an overlay by hand throws.
        /// </summary>
        protected override void RegisterOverlay(IOverlayItem overlay)
        {
            if (!ReferenceEquals(overlay, Overlay))
                throw new InvalidOperationException("Drawing controllers cannot be explicitly attached to overlays.");

            base.RegisterOverlay(overlay);
            // The base call has just created the behaviour if it was missing, so GetContext finds
            // it here.
            OverlayBehaviour ctx = GetContext(overlay);

            ctx.InteractionStarted += _behaviour_InteractionStarted;
            ctx.InteractionComplete += _behaviour_InteractionComplete;
        }

        protected override void UnregisterOverlay(IOverlayItem overlay)
        {
            // Handlers are detached before the base call removes the behaviour and ends its
            // interaction.
            OverlayBehaviour behaviour = GetContext(overlay);
            if (behaviour != null)
            {
                behaviour.InteractionStarted -= _behaviour_InteractionStarted;
                behaviour.InteractionComplete -= _behaviour_InteractionComplete;
            }

            base.UnregisterOverlay(overlay);
        }

        protected virtual void OnDrawingStarted(CancelEventArgs e)
        {
            if (_drawingStarted != null) _drawingStarted(this, e);
        }

        protected virtual void OnDrawingComplete(EventArgs e)
        {
            if (_drawingComplete != null) _drawingComplete(this, e);
        }

        /// <summary>
        /// The same CancelEventArgs is passed on, so a DrawingStarted subscriber that sets Cancel
        /// is seen by the behaviour that raised InteractionStarted.
        /// </summary>
        private void _behaviour_InteractionStarted(object sender, CancelEventArgs e)
        {
            OnDrawingStarted(e);
        }

        private void _behaviour_InteractionComplete(object sender, EventArgs e)
        {
            OnDrawingComplete(e);
        }

        #endregion

        #region [Private properties]

        private ImageOverlayViewer Viewer { get; set; }

        #endregion

        #region [Private fields]
        private event CancelEventHandler _drawingStarted;
        private event EventHandler _drawingComplete;
        #endregion
    }
}
