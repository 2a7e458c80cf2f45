/*
 * A Windows Forms control that shows a background still image and an ordered collection of overlay
 * items through a DirectX-backed DisplayEngine, and routes mouse input to those overlays. The
 * engine is created when the window handle is created, and is disposed when it is recreated and on
 * Dispose. Paint and resize are handed to the engine, and if creation failed a text message is
 * painted instead. Mouse events go to a captured target first, then to the overlay under the
 * cursor, and stale references are checked against Overlays before each dispatch. Routing runs
 * only while overlay interaction is enabled, a flag set solely through the accessor granted by the
 * priority-based interaction coordinator.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.Framework.DisplayEngine.Overlays;

namespace VelmeTro.Framework.DisplayEngine
{
	public class ImageOverlayViewer : Control
	{
        /// <summary>
        /// Kept across engine recreations, inserted at index 0 of each new engine's display list,
        /// and registered as that engine's coordinate info provider.
        /// </summary>
        private readonly StillImageRenderer theBackgroundRenderer;
        private readonly ImageDisplaySettings theBackgroundSettings;
        private readonly OverlayItemCollection theOverlays;

        /// <summary>
        /// The accessor currently holding interaction control, or null; at most one exists at a
        /// time, and a higher-priority request replaces it.
        /// </summary>
        private _InteractionSettingsAccessor _activeInteractionSettings;

        /// <summary>
        /// Mouse routing targets: _capturedMouseTarget receives events ahead of hit testing until
        /// it releases, _mouseOverTarget is the last hit-test result, and _focusTarget is the last
        /// focusable target clicked. Any of them may still point at an overlay removed from
        /// Overlays until VerifyMouseTargets clears it.
        /// </summary>
        private IMouseEventConsumer _focusTarget;
        private IMouseEventConsumer _capturedMouseTarget;
        private IMouseEventConsumer _mouseOverTarget;

        /// <summary>
        /// Set when engine creation throws, and appended by OnPaint to the no-device message.
        /// </summary>
        private Exception initialisationError;
        /// <summary>
        /// Null before the first successful creation, after Dispose, and when the DisplayEngine
        /// constructor throws.
        /// </summary>
        private DisplayEngine theDisplayEngine;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

		public ImageOverlayViewer()
		{
            // OnPaint clears the control with this colour when no engine can draw.
            this.BackColor = Color.FromArgb(127, 128, 128);
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // Opaque stops Windows Forms from painting the background, so OnPaint must clear it
            // itself when the engine is unavailable; ResizeRedraw repaints on every size change.
            SetStyle(ControlStyles.Opaque|ControlStyles.ResizeRedraw|ControlStyles.AllPaintingInWmPaint, true);

			this.theOverlays = new OverlayItemCollection();
			this.theBackgroundRenderer = new StillImageRenderer();
			this.theBackgroundSettings = new ImageDisplaySettings(this.theBackgroundRenderer);

            // The setter is private, so the coordinator is the only public way to obtain an
            // interaction accessor.
            this.InteractionCoordinator = new _InteractionCoordinator(this);
        }

        public OverlayItemCollection Overlays
        {
            get
            {
                return this.theOverlays;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ImageDisplaySettings BackgroundImageSettings
        {
            get
            {
                return this.theBackgroundSettings;
            }
        }

        [Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DisplayEngine DisplayEngine
		{
			get
			{
				return this.theDisplayEngine;
			}
		}

        public ViewerInteractionCoordinator InteractionCoordinator { get; private set; } 

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
                    components = null;
                }
				if(this.theDisplayEngine != null)
				{
					this.theDisplayEngine.Dispose();
					this.theDisplayEngine = null;
				}
                // Revoking raises InteractionControlRevoked on the holder and makes its accessor
                // throw on further use.
                if (this._activeInteractionSettings != null)
                {
                    this._activeInteractionSettings.RevokeInteractionControl();
                    this._activeInteractionSettings = null;
                }
            }
			base.Dispose( disposing );
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override string Text
        {
            get
            {
                return base.Text;
            }

            set
            {
                base.Text = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }

            set
            {
                base.ForeColor = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Font Font
        {
            get
            {
                return base.Font;
            }

            set
            {
                base.Font = value;
            }
        }

        /// <summary>
        /// Fixed at 1 here; derived viewers may override it.
        /// </summary>
        public virtual double ZoomFactor
        {
            get
            {
                return 1d;
            }
        }

        protected StillImageRenderer BackgroundRenderer
        {
            get
            {
                return this.theBackgroundRenderer;
            }
        }

        /// <summary>
        /// Derived classes can set Cancel to skip creation, in which case an existing engine is
        /// kept.
        /// </summary>
        protected virtual void OnCreateDisplayEngine(CancelEventArgs e)
        {
            // to be overwritten in derived classes.
        }

		protected virtual void OnDisplayEngineCreated(DisplayEngineCreatedEventArgs e)
		{
			// to be overwritten in derived classes.
		}

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            try
            {
                // Any failure has already been stored in initialisationError, so OnPaint can still
                // show why there is no engine.
                CreateDisplayEngine();
            }
            catch
            {
                // ignore errors. In the design-time ui, we don't need the dipslay engine.
                // in runtime, the exception is thrown in createDisplayEngine
                // so we recover auotmatically when the window is re-Created.
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            try 
            {
                base.OnPaint(pe);

                DisplayEngine.RenderingDeviceStatus status;
                // A missing engine is painted the same way as a device that failed to create.
                if (this.theDisplayEngine == null)
                {
                    status = DisplayEngine.RenderingDeviceStatus.NoDevice;
                }
                else
                {
                    status = this.theDisplayEngine.RenderStatus;
                }

                switch (status)
                {
                    case DisplayEngine.RenderingDeviceStatus.Ok:
                        if (this.theDisplayEngine != null)
                        {
                            // Painting is passed to the engine; the control itself draws nothing
                            // in this case.
                            this.theDisplayEngine.Invalidate();
                        }
                        break;
                    case DisplayEngine.RenderingDeviceStatus.NoDevice:
                    case DisplayEngine.RenderingDeviceStatus.CannotReset:
                        {
                            // Because the control is Opaque, the background must be cleared here
                            // before the text is drawn.
                            Graphics gfx = pe.Graphics;
                            gfx.Clear(this.BackColor);

                            RectangleF rect = new RectangleF(0, 0, Width, Height);
                            String message;
                            if (status == DisplayEngine.RenderingDeviceStatus.NoDevice)
                            {
                                message = "DirectX display engine creation failed!";
                                if (this.initialisationError != null)
                                {
                                    message += "\n";
                                    message += this.initialisationError.Message;
                                }
                            }
                            else
                            {
                                message = "Cannot reset the DirectX Graphics device!";
                            }
                            gfx.DrawString(
                                message,
                                new Font("Microsoft Sans Serif", 10),
                                new SolidBrush(this.ForeColor),
                                rect);
                            break;
                        }
                }
            }
            catch(Exception ex)
            {
                // Exceptions during painting go to OnError instead of propagating out of the paint
                // message.
                OnError("OnPaint", ex);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            try
            {
                // StartResize and ResizeComplete are paired: the finally block calls
                // ResizeComplete even when StartResize or base.OnResize throws, while the inner
                // catch passes the error to OnError.
                try
                {
                    if (this.theDisplayEngine != null)
                    {
                        this.theDisplayEngine.StartResize();
                    }
                    
                    base.OnResize(e);
                }
                catch (Exception ex)
                {
                    OnError("OnResize", ex);
                }
            }
            finally
            {
                if (this.theDisplayEngine != null)
                {
                    this.theDisplayEngine.ResizeComplete();
                }
            }
        }

        /// <summary>
        /// Uses a fixed context string; derived classes may override this to change reporting.
        /// </summary>
        protected virtual void OnError(string methodName, Exception error)
        {
            this.ReportError("DisplayEngine.UI.ImageViewer", methodName, error);
        }

        /// <summary>
        /// Builds the text "Error in &lt;context&gt;", then a "Method name:" line when methodName
        /// is non-empty, then "Error description:" with the exception message.
        /// </summary>
        protected virtual void ReportError(string context, string methodName, Exception error)
        {
            string message = String.Format("Error in {0}\n", context);

            if (methodName.Length > 0)
            {
                message += "Method name: ";
                message += methodName;
                message += "\n";
            }

            message += "Error description: ";
            message += error.Message;
        }

        protected override void OnBackgroundImageChanged(EventArgs e)
        {
            // Keeps the background renderer's image in step with the inherited BackgroundImage
            // property.
            this.theBackgroundRenderer.Image = this.BackgroundImage;
            base.OnBackgroundImageChanged (e);
        }

        protected void SetCoordinateInfoProvider(ICoordinateInfoProvider provider)
        {
            // Does nothing when no engine exists, so it only takes effect after the engine field
            // is assigned.
            if (this.theDisplayEngine != null)
            {
                this.theDisplayEngine.SetServiceProvider(
                    provider,
                    typeof(ICoordinateInfoProvider));
            }
        }

        /// <summary>
        /// Order matters: the old engine is disposed before a new one binds to the control, the new
        /// engine is given to the overlays and coordinate provider before the derived hook runs,
        /// and the background renderer is inserted last. Any exception is stored and rethrown; if
        /// the constructor fails the field stays null, and OnPaint shows the NoDevice message.
        /// </summary>
        protected void CreateDisplayEngine()
        {
            CancelEventArgs cancelArgs = new CancelEventArgs();
            OnCreateDisplayEngine(cancelArgs);
            if (cancelArgs.Cancel)
            {
                return;
            }
            
            try
            {
                if (this.theDisplayEngine != null)
                {
                    this.theDisplayEngine.Dispose();
                    this.theDisplayEngine = null;
                }
                this.theDisplayEngine = new DisplayEngine(this, new DisplayParameters());

                this.theOverlays.DisplayEngine = this.theDisplayEngine;

                this.SetCoordinateInfoProvider(this.theBackgroundRenderer);

                this.OnDisplayEngineCreated(
                    new DisplayEngineCreatedEventArgs(this.theDisplayEngine));

                // Insert the background rendere into the first spot on the display list
                this.theDisplayEngine.DisplayList.Insert(0, this.theBackgroundRenderer);
            }
            catch (Exception e)
            {
                this.initialisationError = e;
                throw;
            }
        }

        protected override void OnMouseDown(MouseEventArgs me)
        {
            base.OnMouseDown(me);
            // Takes keyboard focus on every click, even when overlay interaction is disabled.
            Focus();

            // Interaction stays disabled until an accessor holder enables it, so by default no
            // overlay receives mouse events.
            if (!this.IsOverlayInteractionEnabled)
            {
                return;
            }
            
            bool captured = false;

            // Drops references to removed overlays before any of them is called.
            this.VerifyMouseTargets();

            // A captured target takes the press without hit testing and without any change of
            // focus.
            if (_capturedMouseTarget != null)
            {
                this._capturedMouseTarget.MouseDown(me, out captured);
            }
            else if (_mouseOverTarget != null)
            {
                this._mouseOverTarget.MouseDown(me, out captured);
                this.SetFocusTarget(_mouseOverTarget);
            }
            else
            {
                // Clicking where no target is clears overlay focus.
                this.SetFocusTarget(null);
            }

            // Capture goes to the mouse-over target only when the consumer reports it as captured;
            // with no target, captured stays false and capture is dropped.
            _capturedMouseTarget = captured ? _mouseOverTarget : null;
        }

        protected override void OnMouseUp(MouseEventArgs me)
        {
            base.OnMouseUp(me);

            if (!this.IsOverlayInteractionEnabled)
            {
                return;
            }

            // Defaults to true so that capture is cleared when no target takes the release.
            bool release = true;

            VerifyMouseTargets();

            IMouseEventConsumer mouseTarget;
            if (_capturedMouseTarget != null)
            {
                mouseTarget = _capturedMouseTarget;
            }
            else
            {
                mouseTarget = this._mouseOverTarget;
            }

            if (mouseTarget != null)
            {
                mouseTarget.MouseUp(me, out release);
            }

            if (release)
            {
                _capturedMouseTarget = null;
            }

        }

        protected override void OnMouseMove(MouseEventArgs me)
        {
            base.OnMouseMove(me);

            if (!this.IsOverlayInteractionEnabled)
            {
                return;
            }

            this.VerifyMouseTargets();

            // The captured target alone receives the move; if it releases, the same move falls
            // through to hit testing so hover updates at once.
            if (_capturedMouseTarget != null)
            {
                bool release;
                _capturedMouseTarget.MouseMove(me, out release);

                if (release)
                {
                    _capturedMouseTarget = null;
                }
            }

            if (_capturedMouseTarget == null)
            {
                SetMouseOverTarget(this.FindTargetUnderMouse(me));

                if (_mouseOverTarget != null)
                {
                    bool dummy;
                    // The release flag is ignored for targets that do not hold capture.
                    _mouseOverTarget.MouseMove(me, out dummy);
                }
            }
        }

        /// <summary>
        /// Only a real change of target triggers MouseLeave on the old one and then MouseEnter on
        /// the new one.
        /// </summary>
        private void SetMouseOverTarget(IMouseEventConsumer target)
        {
            if (target != _mouseOverTarget)
            {
                if (_mouseOverTarget != null)
                {
                    _mouseOverTarget.MouseLeave();
                }

                _mouseOverTarget = target;

                if (_mouseOverTarget != null)
                {
                    _mouseOverTarget.MouseEnter();
                }
            }
        }

        /// <summary>
        /// Hit tests from the end of Overlays backwards, so a later item beats an earlier one at
        /// the same point; for Count 3, i takes 2, 1, 0. Items without vertices are skipped, and if
        /// nothing is hit the first PolylineOverlay with zero vertices is returned, or null if
        /// there is none.
        /// </summary>
        private IMouseEventConsumer FindTargetUnderMouse(MouseEventArgs me)
        {
            IMouseEventConsumer polyline = GetNewPolylineOverlay();

            for (int i = Overlays.Count; --i >= 0; )
            {
                IOverlayItem item = Overlays[i];
                // Only overlays with vertices are hit tested.
                if (!IsExcludedFromHitTest(item) && item.VertexCount > 0)
                {
                    // The cast holds because IsExcludedFromHitTest already rejected items that are
                    // not mouse consumers.
                    IMouseEventConsumer mouseTarget = (IMouseEventConsumer)item;
                    if (mouseTarget.HitTest(me))
                    {
                        return mouseTarget;
                    }
                }
            }
            return polyline;
        }

        /// <summary>
        /// Unlike hit testing, visibility is not checked here.
        /// </summary>
        private IMouseEventConsumer GetNewPolylineOverlay()
        {
            foreach (IOverlayItem item in Overlays)
            {
                if (item is PolylineOverlay && item.VertexCount == 0)
                {
                    return (IMouseEventConsumer)item;
                }
            }
            return null;
        }

        /// <summary>
        /// True for invisible items, for items that are not mouse consumers and for NullOverlay;
        /// callers skip these items.
        /// </summary>
        private static bool IsExcludedFromHitTest(IOverlayItem item)
        {
            return (!item.Visible || !(item is IMouseEventConsumer))
                   || item is NullOverlay;
        }

        protected override void OnMouseWheel(MouseEventArgs me)
        {
            base.OnMouseWheel(me);

            if (!this.IsOverlayInteractionEnabled)
            {
                return;
            }

            VerifyMouseTargets();

            // The wheel goes to the captured target, else the last hovered target; no new hit test
            // is made, so it uses the hover from the latest move.
            IMouseEventConsumer mouseTarget;
            if (_capturedMouseTarget != null)
            {
                mouseTarget = _capturedMouseTarget;
            }
            else
            {
                mouseTarget = this._mouseOverTarget;
            }

            if (mouseTarget != null)
            {
                mouseTarget.MouseWheel(me);
            }
        }

        protected override void OnMouseLeave(EventArgs me)
        {
            base.OnMouseLeave(me);

            if (!this.IsOverlayInteractionEnabled)
            {
                return;
            }

            this.VerifyMouseTargets();
            
            // A target holding capture keeps its hover state and keeps receiving events when the
            // cursor leaves the control.
            if (_capturedMouseTarget == null && _mouseOverTarget != null)
            {
                _mouseOverTarget.MouseLeave();
                _mouseOverTarget = null;
            }
        }

        /// <summary>
        /// A reference counts as valid when it is null or when the same instance is still in
        /// theOverlays; invalid ones are set to null without MouseLeave or RemoveFocus calls. The
        /// focus target is checked only while a captured or mouse-over target is set, and the scan
        /// stops once all three are confirmed.
        /// </summary>
        private void VerifyMouseTargets()
        {
            if (_capturedMouseTarget != null || _mouseOverTarget != null)
            {
                bool capturedIsValid = _capturedMouseTarget == null;
                bool mouseOverIsValid = _mouseOverTarget == null;
                bool focusTargetIsValid = _focusTarget == null;

                if (capturedIsValid && mouseOverIsValid && focusTargetIsValid)
                {
                    return;
                }

                foreach (IOverlayItem item in theOverlays)
                {
                    if (ReferenceEquals(item, _capturedMouseTarget))
                    {
                        capturedIsValid = true;
                    }

                    if (ReferenceEquals(item, _mouseOverTarget))
                    {
                        mouseOverIsValid = true;
                    }

                    if (ReferenceEquals(item, _focusTarget))
                    {
                        focusTargetIsValid = true;
                    }

                    if (capturedIsValid && mouseOverIsValid && focusTargetIsValid)
                    {
                        return;
                    }
                }

                if (!capturedIsValid)
                {
                    _capturedMouseTarget = null;
                }

                if (!mouseOverIsValid)
                {
                    _mouseOverTarget = null;
                }

                if (!focusTargetIsValid)
                {
                    _focusTarget = null;
                }
            }
        }

        private void SetFocusTarget(IMouseEventConsumer focusTarget)
        {
            // A non-null target that cannot take focus is ignored and the current focus stays;
            // null clears focus.
            if ((focusTarget != null) && (!focusTarget.CanFocus))
            {
                return;
            }

            if (!ReferenceEquals(_focusTarget, focusTarget))
            {
                // The old target loses focus before the new one gains it.
                if (_focusTarget != null)
                {
                    _focusTarget.RemoveFocus();
                }

                _focusTarget = focusTarget;

                if (_focusTarget != null)
                {
                    _focusTarget.SetFocus();
                }
            }
        }

        private void InitializeComponent()
        {
        }

        #region Overlay Interaction

        /// <summary>
        /// Defaults to false; only _InteractionSettingsAccessor sets it, and a handover of control
        /// leaves its value unchanged.
        /// </summary>
        private bool IsOverlayInteractionEnabled { get; set; }

        /// <summary>
        /// A priority equal to or lower than the active holder's gets null: with Normal (0) active,
        /// a request at 0 fails while HighPriority (9999) succeeds. The new accessor is stored
        /// before the old one is revoked, so a revoked holder that asks again from its handler is
        /// compared against the new priority.
        /// </summary>
        private ViewerInteractionSettingsAccessor RequestInteractionControl(int priority)
        {
            _InteractionSettingsAccessor oldInteractionSettings = null;

            if (this._activeInteractionSettings != null)
            {
                if (this._activeInteractionSettings.Priority >= priority)
                {
                    return null;
                }

                oldInteractionSettings = this._activeInteractionSettings;
            }
            
            this._activeInteractionSettings = new _InteractionSettingsAccessor(this, priority);

            if (oldInteractionSettings != null)
            {
                oldInteractionSettings.RevokeInteractionControl();
            }

            return this._activeInteractionSettings;
        }

        private void ReleaseInteractionControl(_InteractionSettingsAccessor _InteractionSettings)
        {
            // Clears the active holder and raises InteractionControlReleased; the cast relies on
            // the constructor having assigned an _InteractionCoordinator.
            this._activeInteractionSettings = null;
            ((_InteractionCoordinator)this.InteractionCoordinator).NotifyInteractionControlReleased();
        }

        /// <summary>
        /// Exposes the viewer's private request method through the public base, and raises the
        /// protected released event on the viewer's behalf.
        /// </summary>
        private class _InteractionCoordinator : ViewerInteractionCoordinator
        {
            private readonly ImageOverlayViewer _viewer;
            
            public _InteractionCoordinator(ImageOverlayViewer viewer)
            {
                this._viewer = viewer;
            }

            public void NotifyInteractionControlReleased()
            {
                this.OnInteractionControlReleased(EventArgs.Empty);
            }

            public override ViewerInteractionSettingsAccessor RequestInteractionControl(int priority)
            {
                return this._viewer.RequestInteractionControl(priority);
            }
        }

        /// <summary>
        /// A null _viewer marks the accessor as revoked or released; after that, reading or writing
        /// IsOverlayInteractionEnabled throws.
        /// </summary>
        private class _InteractionSettingsAccessor : ViewerInteractionSettingsAccessor
        {
            private ImageOverlayViewer _viewer;

            public _InteractionSettingsAccessor(ImageOverlayViewer viewer, int priority)
            {
                this._viewer = viewer;
                this.Priority = priority;
            }

            public int Priority { get; private set; }

            public override bool IsOverlayInteractionEnabled
            {
                get
                {
                    this.CheckNotRevokedOrReleased();
                    return this._viewer.IsOverlayInteractionEnabled;
                }

                set
                {
                    this.CheckNotRevokedOrReleased();
                    this._viewer.IsOverlayInteractionEnabled = value;
                }
            }

            public void RevokeInteractionControl()
            {
                // _viewer is cleared before the event is raised, so handlers already find the
                // accessor unusable.
                this._viewer = null;
                this.OnInteractionControlRevoked(EventArgs.Empty);
            }

            /// <summary>
            /// Releasing twice, or after revocation, does nothing and raises no released event.
            /// </summary>
            public override void ReleaseInteractionControl()
            {
                if (this._viewer != null)
                {
                    this._viewer.ReleaseInteractionControl(this);
                    this._viewer = null;
                }
            }

            private void CheckNotRevokedOrReleased()
            {
                if (this._viewer == null)
                {
                    throw new InvalidOperationException("Interaction control was revoked or released.");
                }
            }
        }

        #endregion

    }
}
