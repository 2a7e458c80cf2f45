/*
 * Tracks which DistanceLineOverlays in an ImageOverlayViewer are selected and raises
 * SelectionChanged and LengthChanged for them. CreateContext gives each line a
 * DistanceLineSelectionBehaviour, which holds its IsSelected flag, and gives the background
 * placeholder a BackgroundBehaviour. Each behaviour's IsSelectedChanged goes through one swappable
 * handler. That handler normally raises SelectionChanged, but during UnSelectAll it only records
 * that something changed. Mouse down clears the selection and then selects the hit line; mouse up
 * always raises LengthChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VelmeTro.Framework.DisplayEngine.Extensions;
using VelmeTro.Framework.DisplayEngine;
using VelmeTro.Framework.DisplayEngine.Drawing;

namespace VelmeTro.Framework.DisplayEngine.Overlays
{
  public class DistanceLineSelectionController : OverlayInteractionController
  {
    /// <summary>
    /// Invoked by ctx_IsSelectedChanged. It is either OnSelectionChanged or, while
    /// CausedSelectionChange runs, a lambda that only sets a local flag.
    /// </summary>
    private Action _scalebarSelectionChangedHandler;
    private ImageOverlayViewer _viewer;
    private readonly NullOverlay _backgroundPlaceholder;

    public DistanceLineSelectionController(ImageOverlayViewer viewer)
    {
      // Assigned first so the handler field is non-null from construction on.
      SetDefaultSelectionChangedHandler();

      // Background item to catch clicks outside the area that the Viewer covers (Display system overlays)
      _backgroundPlaceholder = new NullOverlay();

      Viewer = viewer;
    }


    public event EventHandler SelectionChanged;

    public ImageOverlayViewer Viewer
    {
      get
      {
        return _viewer;
      }
      // Assigning the current viewer again does nothing. Otherwise the placeholder leaves the old
      // viewer's overlays, and if the new viewer is not null it is bound to this controller and
      // inserted there. Null simply detaches.
      set
      {
        if (value != _viewer)
        {
          if (_viewer != null)
          {
            _viewer.Overlays.Remove(_backgroundPlaceholder);
          }

          _viewer = value;

          if (_viewer != null)
          {
            _backgroundPlaceholder.InteractionController = this;
            // Index 0 puts the placeholder ahead of every overlay already in the list.
            _viewer.Overlays.Insert(0, _backgroundPlaceholder);
          }
        }
      }
    }

    /// <summary>
    /// Returns an empty array when no line is selected; contexts whose Overlay is not a
    /// DistanceLineOverlay are skipped.
    /// </summary>
    public DistanceLineOverlay[] GetSelectedOverlays()
    {
      var overlays = new List<DistanceLineOverlay>();

      foreach (var ctx in GetOverlays<DistanceLineSelectionBehaviour>())
      {
        if (ctx.IsSelected)
        {
          var overlay = ctx.Overlay as DistanceLineOverlay;

          if (overlay != null)
          {
            overlays.Add(overlay);
          }
        }
      }
      return overlays.ToArray();
    }

    public void SetSelected(DistanceLineOverlay overlay, bool isSelected)
    {
      if (overlay == null)
      {
        throw new ArgumentNullException("overlay");
      }

      // An overlay that has no DistanceLineSelectionBehaviour context is ignored without error.
      var ctx = GetContext(overlay) as DistanceLineSelectionBehaviour;

      if (ctx != null)
      {
        ctx.IsSelected = isSelected;
      }
    }

    protected override void RegisterOverlay(IOverlayItem overlay)
    {
      base.RegisterOverlay(overlay);

      // Hooked after base registration and unhooked in UnregisterOverlay before base removal, so
      // the subscription lasts as long as the registration.
      var ctx = GetContext(overlay) as DistanceLineSelectionBehaviour;

      if (ctx != null)
      {
        ctx.IsSelectedChanged += new EventHandler(ctx_IsSelectedChanged);
      }
    }

    protected override void UnregisterOverlay(IOverlayItem overlay)
    {
      var ctx = FindContext(overlay) as DistanceLineSelectionBehaviour;

      if (ctx != null)
      {
        ctx.IsSelectedChanged -= new EventHandler(ctx_IsSelectedChanged);
      }

      base.UnregisterOverlay(overlay);
    }

    /// <summary>
    /// A click selects only the hit line. Everything else is cleared silently first, and the event
    /// then comes from the hit line's IsSelectedChanged. A click that hits no line notifies directly.
    /// </summary>
    protected override void MouseDown(OverlayBehaviour ctx, MouseEventArgs e, out bool captureMouse)
    {
      base.MouseDown(ctx, e, out captureMouse);

      // Clicks outside the bounds have to be supported with a special overlay that is a child of the viewer overlays
      UnSelectAll(ctx is DistanceLineSelectionBehaviour);

      var orbCtx = ctx as DistanceLineSelectionBehaviour;

      if (orbCtx != null)
      {
        orbCtx.IsSelected = true;
      }
    }

    public void UnSelectAll()
    {
      UnSelectAll(false);
    }

    /// <summary>
    /// With silent false, SelectionChanged fires at most once, and only if some line actually
    /// changed. For example, three selected lines give three IsSelectedChanged calls but a single
    /// event.
    /// </summary>
    public void UnSelectAll(bool silent)
    {
      // Check if there is really something to unselect
      bool doNotify = CausedSelectionChange(() =>
      {
        foreach (var ctx in GetOverlays<DistanceLineSelectionBehaviour>())
        {
          ctx.IsSelected = false;
        }
      });

      if (doNotify && !silent)
      {
        OnSelectionChanged();
      }
    }

    protected override OverlayBehaviour CreateContext(IOverlayItem overlay)
    {
      var layoutOverlay = overlay as DistanceLineOverlay;

      if (layoutOverlay != null)
      {
        // Any overlay that is neither a distance line nor the placeholder makes this method throw
        // ArgumentException.
        return new DistanceLineSelectionBehaviour(layoutOverlay);
      }
      else if (overlay == _backgroundPlaceholder)
      {
        return new BackgroundBehaviour(overlay);
      }
      else
        throw new ArgumentException("Unsupported overlay type [" + overlay.GetType().FullName + "].");
    }

    void ctx_IsSelectedChanged(object sender, EventArgs e)
    {
      _scalebarSelectionChangedHandler();
    }

    private void SetDefaultSelectionChangedHandler()
    {
      _scalebarSelectionChangedHandler = OnSelectionChanged;
    }

    public void OnSelectionChanged()
    {
      var evt = SelectionChanged;

      if (evt != null)
      {
        evt(this, EventArgs.Empty);
      }
    }

    protected override void MouseUp(OverlayBehaviour ctx, MouseEventArgs e, out bool releaseMouse)
    {
      // LengthChanged is raised on every mouse up, whether or not a line was moved.
      base.MouseUp(ctx, e, out releaseMouse);

      // trigger LengthChanged when the mouse up event occured
      OnLengthChanged();
    }

    private bool CausedSelectionChange(Action action)
    {
      bool selectionChanged = false;

      // The lambda captures the local, so any IsSelectedChanged raised inside action only flips it
      // to true.
      _scalebarSelectionChangedHandler = () => { selectionChanged = true; }; // Detect if selection has changed

      action();

      // Restores normal notification once action returns.
      SetDefaultSelectionChangedHandler();

      return selectionChanged;
    }

    public event EventHandler LengthChanged;

    private void OnLengthChanged()
    {
      var evt = LengthChanged;

      if (evt != null)
      {
        evt(this, EventArgs.Empty);
      }
    }
  }
}
