/*
 * Base for overlays that own a fixed list of display items, built once in the constructor through
 * the virtual CreateDisplayItems. When the engine assigned through IOverlayItem changes, those
 * items move from the old engine's display list to the new one. Mouse, focus and hit-test calls
 * from the engine go to protected virtual hooks, which by default pass them to an optional
 * designer. Alpha-blending settings are stored here and copied to every item that supports them.
 * Render events from hooked items are raised again as the overlay's own events, but only for the
 * last item and only while the overlay is visible. The protected helpers convert points between
 * coordinate systems through OverlayUtils, using whichever engine is currently attached.
 */
using System;
using Microsoft.DirectX.Direct3D;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

namespace VelmeTro.Framework.DisplayEngine {
  public class OverlayItemBase :
    IDesignableOverlayItem,
    IOverlayItem,
    IMouseEventConsumer,
    IAlphaBlending,
    IOverlayItemEvents
  {
      /// <summary>
      /// This is the only way to set the engine. A switch first removes every display item from the
      /// old engine's list, then adds them to the new one. Assigning the same engine again does
      /// nothing, and assigning null only detaches.
      /// </summary>
      IDisplayEngine IOverlayItem.DisplayEngine {
                get {
                      return _displayEngine;
                }
                set {
                if(_displayEngine != value) {
                    Detach(_displayEngine);
                    _displayEngine = value;
          Attach(_displayEngine);
        }
        }
    }
    
    /// <summary>
    /// Reads go through the virtual GetCoordinateSystem, so a subclass may report a system other
    /// than the stored one. The setter compares against the stored field and calls
    /// OnCoordinateSystemChanged only when the value actually changes. Every Local conversion
    /// helper below uses this property.
    /// </summary>
    public CoordinateSystems CoordinateSystem {
                get {
          return GetCoordinateSystem();
        }
        set {
                    if (coordSystem != value) {
            coordSystem = value;
            OnCoordinateSystemChanged(coordSystem);
          }
        }
    }
    
    /// <summary>
    /// Defaults to true. A change asks the engine to redraw. While the value is false,
    /// OnBeginRender, OnRender and OnEndRender raise nothing.
    /// </summary>
    public bool Visible {
      get {
        return isVisible;
      }
      set {
        if (isVisible != value) {
          isVisible = value;
          Invalidate();
        }
      }
    }

    /// <summary>
    /// Both accessors throw NotSupportedException, so callers must not read or write this property.
    /// </summary>
    public bool UseMappedCoordinates {
      get {
        throw new NotSupportedException();
      }
        set {
        throw new NotSupportedException();
      }
    }

    /// <summary>
    /// Free slot for caller data; nothing in this class reads it.
    /// </summary>
    public object UserInfo {
                get;
                set;
    }

    #region IOverlayItem Members
    
    /// <summary>
    /// Does nothing when no engine is attached. Otherwise it passes each display item to the
    /// engine's display list in the order the items were created.
    /// </summary>
    void IOverlayItem.BringDisplayItemsToFront() {
      if (_displayEngine != null) {
        foreach (IDisplayItem theItem in _displayItems)
          this.DisplayEngine.DisplayList.BringToFront(theItem);
      }
    }

    #endregion

    #region IDesignableOverlayItem Members
    
    /// <summary>
    /// Plain stored value, virtual so subclasses can compute it instead; nothing here reads it.
    /// </summary>
    public virtual int VertexCount {
                get;
                set;
    }
    
    /// <summary>
    /// Holds the designer that receives forwarded mouse and focus calls. If the new designer's
    /// Overlay is not this item, the setter points it back here so both sides agree. Setting null
    /// turns forwarding off.
    /// </summary>
    public IOverlayDesigner Designer {
      get {
        return theDesigner;
      }
      set {
        theDesigner = value;
        if (theDesigner != null && theDesigner.Overlay != this)
          theDesigner.Overlay = this;
      }
    }
    
    /// <summary>
    /// Bounds and rotation are handed to virtual hooks. By default the bounds read as an empty
    /// rectangle at the origin and writes to them are ignored, while the angle is simply stored.
    /// </summary>
    public RectangleF BoundingBox {
      get {
        return OnGetBoundingBox();
      }
      set {
        OnSetBoundingBox(value);
      }
    }
    
    public double RotationAngle {
      get {
        return OnGetRotationAngle();
      }
      set {
        OnSetRotationAngle(value);
      }
    }
    
    /// <summary>
    /// Returns false when there is no designer, unless a subclass overrides OnHitTest.
    /// </summary>
    bool IMouseEventConsumer.HitTest(System.Windows.Forms.MouseEventArgs e) {
      return OnHitTest(e);
    }

    /// <summary>
    /// Each IMouseEventConsumer member forwards to a protected virtual On hook. Subclasses change
    /// mouse behaviour by overriding those hooks, not these explicit implementations.
    /// </summary>
    void IMouseEventConsumer.MouseDown(System.Windows.Forms.MouseEventArgs e,
                                       out bool captureMouse) {
      OnMouseDown(e, out captureMouse);
    }

    void IMouseEventConsumer.MouseMove(System.Windows.Forms.MouseEventArgs e, 
                                       out bool releaseMouse) {
      OnMouseMove(e, out releaseMouse);
    }

    void IMouseEventConsumer.MouseUp(System.Windows.Forms.MouseEventArgs e, 
                                     out bool releaseMouse) {
      OnMouseUp(e, out releaseMouse);
    }

    void IMouseEventConsumer.MouseWheel(MouseEventArgs e) {
      OnMouseWheel(e);
    }

    void IMouseEventConsumer.MouseEnter() {
      OnMouseEnter();
    }
    
    void IMouseEventConsumer.MouseLeave() {
      OnMouseLeave();
    }

    bool IMouseEventConsumer.CanFocus {
      get {
        return CanSetFocus();
      }
    }

    void IMouseEventConsumer.SetFocus() {
      OnSetFocus();
    }
    
    void IMouseEventConsumer.RemoveFocus() {
      OnLoseFocus();
    }

    #endregion

    #region IAlphaBlending Members
    
    /// <summary>
    /// Each blend setter stores the value and then copies it to every display item that implements
    /// IAlphaBlending. Items that do not implement it are skipped.
    /// </summary>
    public Blend SourceBlendFactor {
                get {
                      return theSourceBlendFactor;
                }
                set {
                      theSourceBlendFactor = value;
                      foreach (IDisplayItem theItem in _displayItems) {
                            IAlphaBlending theAB = theItem as IAlphaBlending;
                                if (theAB != null)
                                      theAB.SourceBlendFactor = theSourceBlendFactor;
                      }
                }
    }

    public Blend DestinationBlendFactor {
                get {
                      return theDestinationBlendFactor;
                }
                set {
                      theDestinationBlendFactor = value;
                      foreach (IDisplayItem theItem in _displayItems) {
                            IAlphaBlending theAB = theItem as IAlphaBlending;
                                if (theAB != null)
                                      theAB.DestinationBlendFactor = theDestinationBlendFactor;
                      }
                }
    }

    public bool AlphaBlendingEnabled {
                get {
                      return alphaBlendingEnabled;
                }
                set {
                      alphaBlendingEnabled = value;
                      foreach (IDisplayItem theItem in _displayItems) {
                            IAlphaBlending theAB = theItem as IAlphaBlending;
                                if (theAB != null)
                                      theAB.AlphaBlendingEnabled = alphaBlendingEnabled;
                      }
                }
    }
    
    #endregion
    #region IOverlayItemEvents Members
    
    /// <summary>
    /// These three events describe the overlay as a whole and are relayed from the last display
    /// item's events. Subscribers see this overlay as the sender.
    /// </summary>
    public event EventHandler<RenderEventArgs> BeginRender;
    
    public event EventHandler<RenderEventArgs> Render;
    
    public event EventHandler<RenderEventArgs> EndRender;

    #endregion
    
    /// <summary>
    /// Visibility is checked here, so a hidden overlay raises none of the three events. An override
    /// that does not call base loses both the check and the event.
    /// </summary>
    protected virtual void OnBeginRender(RenderEventArgs e) {
      if (isVisible && BeginRender != null)
        BeginRender(this, e);
    }

    protected virtual void OnRender(RenderEventArgs e) {
      if (isVisible && Render != null)
        Render(this, e);
    }

    protected virtual void OnEndRender(RenderEventArgs e) {
      if (isVisible && EndRender != null)
        EndRender(this, e);
    }
    #region Private members
    bool isVisible = true;
    private IDisplayEngine _displayEngine;
    
    /// <summary>
    /// The defaults give ordinary source-over blending, result = src*alpha + dst*(1-alpha). For
    /// example, with alpha 0.25, src 200 and dst 100: 0.25*200 + 0.75*100 = 125.
    /// </summary>
    Blend theSourceBlendFactor = Blend.SourceAlpha;
    Blend theDestinationBlendFactor = Blend.InvSourceAlpha;
    bool alphaBlendingEnabled = true;
      private CoordinateSystems coordSystem;
    private IOverlayDesigner theDesigner;
    /// <summary>
    /// Only the last item in the list reaches the overlay event. If each of three items raises
    /// BeginRender, only the third one's call gets to OnBeginRender. The Count check guards an
    /// empty list.
    /// </summary>
    private void OnBeginRenderDisplayItem(object displayItem, RenderEventArgs e) {
      if (_displayItems.Count > 0 && 
          displayItem == _displayItems[_displayItems.Count - 1])
        OnBeginRender(e);
    }
    private void OnRenderDisplayItem(object displayItem, RenderEventArgs e) {
      if (_displayItems.Count > 0 && 
          displayItem == _displayItems[_displayItems.Count - 1])
        OnRender(e);
    }
    private void OnEndRenderDisplayItem(object displayItem, RenderEventArgs e) {
      if (_displayItems.Count > 0 && 
          displayItem == _displayItems[_displayItems.Count - 1])
        OnEndRender(e);
    }
    /// <summary>
    /// Empty by default. Unlike the render relays, these two run for every hooked item and receive
    /// that item as the sender.
    /// </summary>
    protected virtual void OnResetDisplayItem(object displayItem, ResetEventArgs e) {}
    
    protected virtual void OnDeviceLost(object displayItem, EventArgs e) {}
    
    /// <summary>
    /// Filled only by the constructor and never changed afterwards. Attach, Detach,
    /// BringDisplayItemsToFront and the blend setters therefore all walk the same set.
    /// </summary>
    private readonly List<IDisplayItem> _displayItems = new List<IDisplayItem>();

    #endregion
    
    double _rotationAngle;
    
    /// <summary>
    /// Calls the virtual CreateDisplayItems, which runs the most derived override before that
    /// subclass's constructor body has run. An override must not depend on state that body sets. A
    /// null or empty array leaves the overlay with no items, null entries are skipped, and
    /// wantEvents applies to the whole array.
    /// </summary>
    protected OverlayItemBase() {
      bool wantEvents;
      IDisplayItem[] items = CreateDisplayItems(out wantEvents);
      if (items != null && items.Length > 0) {
        foreach (IDisplayItem theItem in items) {
          if (theItem != null) {
            _displayItems.Add(theItem);
            if (wantEvents)
              HookDisplayItemEvents(theItem);
          }
        }
      }
    }
    
    /// <summary>
    /// Items that do not implement IDisplayItemEvents stay unhooked. Calling this twice for one
    /// item subscribes every handler twice, so each relay would then run twice.
    /// </summary>
    protected void HookDisplayItemEvents(IDisplayItem item) {
      IDisplayItemEvents ev = item as IDisplayItemEvents;
      if (ev != null) {
        ev.BeginRender += new RenderEventHandler(OnBeginRenderDisplayItem);
        ev.Render += new RenderEventHandler(OnRenderDisplayItem);
        ev.EndRender += new RenderEventHandler(OnEndRenderDisplayItem);
        ev.Reset += new ResetEventHandler(OnResetDisplayItem);
        ev.DeviceLost += new EventHandler(OnDeviceLost);
      }
    }
    
    protected virtual CoordinateSystems GetCoordinateSystem() { 
      return coordSystem;
    }
    
    protected virtual void OnCoordinateSystemChanged(CoordinateSystems newCoords) {}

    protected virtual bool OnHitTest(System.Windows.Forms.MouseEventArgs e) {
      return theDesigner != null && theDesigner.HitTest(e);
    }

    /// <summary>
    /// With no designer, pressing the button never captures the mouse and moving never releases it.
    /// </summary>
    protected virtual void OnMouseDown(System.Windows.Forms.MouseEventArgs e, out bool captureMouse) {
      if (theDesigner != null)
        theDesigner.MouseDown(e, out captureMouse);
      else
        captureMouse = false;
    }

    protected virtual void OnMouseMove(System.Windows.Forms.MouseEventArgs e, out bool releaseMouse) {
      if (theDesigner != null)
        theDesigner.MouseMove(e, out releaseMouse);
      else
        releaseMouse = false;
    }

    /// <summary>
    /// Unlike press and move, the default with no designer is true, so any capture ends when the
    /// button is released.
    /// </summary>
    protected virtual void OnMouseUp(System.Windows.Forms.MouseEventArgs e, out bool releaseMouse) {
      if (theDesigner != null)
        theDesigner.MouseUp(e, out releaseMouse);
      else
        releaseMouse = true;
    }

    protected virtual void OnMouseWheel(MouseEventArgs e) {
      if (theDesigner != null)
        theDesigner.MouseWheel(e);
    }
    
    protected virtual void OnMouseEnter() {
      if (theDesigner != null)
        theDesigner.MouseEnter();
    }

    protected virtual void OnMouseLeave() {
      if (theDesigner != null)
        theDesigner.MouseLeave();
    }

    /// <summary>
    /// Focus is allowed when there is no designer; when there is one, the designer decides.
    /// </summary>
    protected virtual bool CanSetFocus() {
      return theDesigner == null || theDesigner.CanFocus;
    }   

    protected virtual void OnSetFocus() {
      if (theDesigner != null)
        theDesigner.SetFocus();
    }

    protected virtual void OnLoseFocus() {
      if (theDesigner != null)
        theDesigner.RemoveFocus();
    }

    /// <summary>
    /// Read-only view for subclasses; the engine is assigned only through
    /// IOverlayItem.DisplayEngine. It is null until attached, and Invalidate does nothing in that
    /// case.
    /// </summary>
    protected IDisplayEngine DisplayEngine {
      get {
        return _displayEngine;
      }
    }

    /// <summary>
    /// By default no items are created and nothing is hooked. Overrides return the items to
    /// display, plus whether their render, reset and device-lost events should be relayed here.
    /// </summary>
    protected virtual IDisplayItem[] CreateDisplayItems(out bool wantEvents) {
      wantEvents = false;
      return null;
    }

    protected void Invalidate() {
      if (_displayEngine != null)
        _displayEngine.Invalidate();
    }

    protected virtual RectangleF OnGetBoundingBox() {
      return new RectangleF(0, 0, 0, 0);
    }

    protected virtual void OnSetBoundingBox(RectangleF bounds) {}

    protected virtual double OnGetRotationAngle() {
      return _rotationAngle;
    }

    protected virtual void OnSetRotationAngle(double angle) {
      _rotationAngle = angle;
    }

    #region Protected functions for derived classes to use

    /// <summary>
    /// Each helper below passes the current engine to OverlayUtils, so results depend on which
    /// engine is attached at the moment of the call.
    /// </summary>
    protected ICoordinateInfoProvider GetCoordinateInfo() {
      return OverlayUtils.GetCoordinateInfo(_displayEngine);
    }

    protected CoordinateTransforms GetCoordinateTransforms() { 
      return OverlayUtils.GetCoordinateTransforms(_displayEngine);
    }

    protected Control GetDisplayWindow() {
      return OverlayUtils.GetDisplayWindow(_displayEngine);
    }

    protected Cursor SetMouseCursor(Cursor cursor) { 
      return OverlayUtils.SetMouseCursor(_displayEngine, cursor);
    }

    /// <summary>
    /// Converts the point in place, with x and y serving as both input and output.
    /// </summary>
    protected void DisplayToLogical(ref float x, ref float y) {
      OverlayUtils.TransformPoint(_displayEngine,
                                  ref x, ref y,
                                  CoordinateSystems.Display, 
                                  CoordinateSystems.Logical);
    }

    protected void LogicalToDisplay(ref float x, ref float y) {
      OverlayUtils.TransformPoint(_displayEngine,
                                  ref x, ref y,
                                  CoordinateSystems.Logical, 
                                  CoordinateSystems.Display);
    }


    protected void LogicalToWorld(ref float x, ref float y) {
      OverlayUtils.TransformPoint(_displayEngine,
                                  ref x, ref y,
                                  CoordinateSystems.Logical, 
                                  CoordinateSystems.World);
    }

    protected void WorldToLogical(ref float x, ref float y) {
      OverlayUtils.TransformPoint(_displayEngine,
                                  ref x, ref y,
                                  CoordinateSystems.World, 
                                  CoordinateSystems.Logical);
    }

    /// <summary>
    /// Uses the CoordinateSystem property, so a subclass that overrides GetCoordinateSystem changes
    /// the local space for this helper and for all the Local conversions.
    /// </summary>
    protected PointF MouseCoordsToLocal(MouseEventArgs e) {
      return OverlayUtils.MouseCoordsToLocal(_displayEngine, CoordinateSystem, e);
    }

    protected void LocalToLogical(ref float x, ref float y) {
      OverlayUtils.TransformPoint(_displayEngine, ref x, ref y, 
                                  CoordinateSystem, CoordinateSystems.Logical);
    }
    
    protected void LogicalToLocal(ref float x, ref float y) {
      OverlayUtils.TransformPoint(_displayEngine, ref x, ref y, 
                                  CoordinateSystems.Logical, CoordinateSystem);
    }

    protected void DisplayToLocal(ref float x, ref float y) {
      OverlayUtils.TransformPoint(_displayEngine, ref x, ref y, 
                                  CoordinateSystems.Display, CoordinateSystem);
    }

    protected void LocalToDisplay(ref float x, ref float y) {
      OverlayUtils.TransformPoint(_displayEngine, ref x, ref y, 
                                  CoordinateSystem, CoordinateSystems.Display);
    }

    /// <summary>
    /// Unlike the Local helpers, this one takes the coordinate system explicitly instead of reading
    /// CoordinateSystem.
    /// </summary>
    protected void MappedToAbsolute(ref float x, ref float y, CoordinateSystems coordSys) {
      OverlayUtils.MappedToAbsolute(_displayEngine, ref x, ref y, coordSys);
    }

    protected void AbsoluteToMapped(ref float x, ref float y, CoordinateSystems coordSys) {
      OverlayUtils.AbsoluteToMapped(_displayEngine, ref x, ref y, coordSys);
    }

    #endregion

    #region Private functions

    /// <summary>
    /// Adds every item in creation order; a null engine is ignored.
    /// </summary>
    void Attach(IDisplayEngine displayEngine) {
      if (displayEngine != null)
        foreach (IDisplayItem theItem in _displayItems)
          displayEngine.DisplayList.Add(theItem);
    }

    void Detach(IDisplayEngine displayEngine) {
      if (displayEngine == null)
        return; // Nothing to remove it from...
      foreach (IDisplayItem theItem in _displayItems)
        displayEngine.DisplayList.Remove(theItem);
    }

    #endregion
  }
  
}
