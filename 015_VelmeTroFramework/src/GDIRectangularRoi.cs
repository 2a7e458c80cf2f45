using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using VelmeTro.Framework.DisplayEngine;

namespace VelmeTro.Framework
{
  /// <summary>
  /// Provide a GDIOverlayItem that draws a rectangular ROI (Region of Interest) that can be
  /// modified by the user.
  /// </summary>
  public class GDIRectangularRoi : GDIOverlayItem
  {
    #region Implementation of events

    /// <summary>
    /// Event handler delegate.
    /// </summary>
    /// <remarks>Allows SPC to receive events triggered after the bounding box position and/or size is changed.</remarks>
    public event EventHandler BoundingBoxChanged;

    /// <summary>
    /// This method will be triggered (by <see cref="OnMouseUp"/> and the <see cref="BoundingBox"/> setter) whenever
    /// the bounding box position and/or size is changed.
    /// </summary>
    /// <param name="e">Simple EventArgs class</param>
    protected virtual void OnBoundingBoxChanged(EventArgs e)
    {
      if (BoundingBoxChanged != null)
      {
        // Call the user event handler
        BoundingBoxChanged(this, e);
      }
    }

    #endregion

    #region Implementation of Internal

    /// <summary>
    /// Return the limits to which the ROI coordinates should be set.
    /// </summary>
    /// <remarks>
    /// <para>
    /// If the ImageOverlayViewer has been scrolled, you may not see the entire scan limits. These will however be
    /// returned here, to allow you to choose your ROI from the entire set of available coordinates.
    /// </para>
    /// </remarks>
    /// <returns>The coordinate limits, normalized to have positive width/height components</returns>
    protected RectangleF GetCoordinateLimits()
    {
      // With no coordinate info provider the limits fall back to the unit square, 0..1 on both
      // axes.
      RectangleF limits = new RectangleF(0, 0, 1, 1);

      ICoordinateInfoProvider cip = GetCoordinateInfo();
      if (cip != null)
      {
        limits = cip.GetMappingRegion(CoordinateSystem);
      }

      // Callers rely on the limits having positive width and height, since Contains and the edge
      // checks below assume Left <= Right and Top <= Bottom.
      NormaliseRectangle(ref limits);
      return limits;
    }

    /// <summary>
    /// Adjust the supplied rectangle to ensure that it is totally enclosed by limits.
    /// If this is not possible, the supplied rectangle is adjusted to fit with limits as exactly as possible.
    /// </summary>
    /// <param name="rect">The rectangle to be adjusted</param>
    /// <param name="limits">The rectangle to which the rect must conform</param>
    protected void AdjustToLimits(ref RectangleF rect, RectangleF limits)
    {
      // Remember the original sign of each axis so the rectangle can be flipped back after
      // clamping; the clamping itself only works on a normalised rectangle.
      Boolean swapX = rect.Width < 0;
      Boolean swapY = rect.Height < 0;

      NormaliseRectangle(ref rect);
      if (!limits.Contains(rect))
      {
        // A move keeps the size and just slides the rectangle back inside; any resize trims the
        // overhanging part instead. Example: with limits 0..1, a move to X = -0.2 with Width 0.5
        // gives X = 0 and Width 0.5, while a resize gives X = 0 and Width 0.3.
        Boolean squashWidthHeight = !(editState == EditStates.Position);
        if (rect.X < limits.Left)
        {
          if (squashWidthHeight)
          {
            rect.Width -= (limits.Left - rect.X);
          }

          rect.X = limits.Left;
        }

        if (rect.Y < limits.Top)
        {
          if (squashWidthHeight)
          {
            rect.Height -= (limits.Top - rect.Y);
          }

          rect.Y = limits.Top;
        }

        // The right and bottom checks run after the left and top ones. A rectangle wider than the
        // limits during a move therefore ends up flush with the right edge, not the left.
        if (rect.Right > limits.Right)
        {
          if (squashWidthHeight)
          {
            rect.Width -= (rect.Right - limits.Right);
          }

          rect.X = limits.Right - rect.Width;
        }

        if (rect.Bottom > limits.Bottom)
        {
          if (squashWidthHeight)
          {
            rect.Height -= (rect.Bottom - limits.Bottom);
          }

          rect.Y = limits.Bottom - rect.Height;
        }
      }

      // Restore the negative width so the origin stays at the corner the user is dragging from;
      // the later delta maths depend on that.
      if (swapX)
      {
        rect.X += rect.Width;
        rect.Width = -rect.Width;
      }

      if (swapY)
      {
        rect.Y += rect.Height;
        rect.Height = -rect.Height;
      }
    }
    #endregion

    #region Implementation of GDIOverlayItem
    /// <summary>
    /// Paint the ROI.
    /// </summary>
    /// <param name="pe">PaintEvent arguments, including reference to a Graphics object</param>
    protected override void OnPaint(PaintEventArgs pe)
    {
      RectangleF displayRect = GetDisplayRect();
      NormaliseRectangle(ref displayRect);

      Graphics g = pe.Graphics;
      // Outline and grab handles are drawn on the normalised display rectangle, so a rectangle
      // dragged "backwards" still paints correctly.
      g.DrawRectangle(new Pen(new SolidBrush(outlineColour), outlineWidth), displayRect.X, displayRect.Y, displayRect.Width, displayRect.Height);
      DrawGrabHandles(g, displayRect);
    }

    /// <summary>
    /// Determine whether the point is actually on the polygon (the <see cref="OnMouseEnter"/> events are based on
    /// the bounding box and require this first)
    /// </summary>
    /// <param name="e"></param>
    protected override bool OnHitTest(MouseEventArgs e)
    {
      // Always call the base
      base.OnHitTest(e);

      // Get the rectangle
      RectangleF displayRect = GetDisplayRect();

      // The hit area is a band of about grabHandleSize around the outline, not the whole interior.
      // Clicks inside the rectangle therefore fall through to whatever lies beneath it.
      RectangleF adjustedRect = displayRect;
      NormaliseRectangle(ref adjustedRect);
      RectangleF innerHotspot = adjustedRect;

      // Calculate hotspots
      //define a hotspot of grabHandleSize around the outline
      adjustedRect.Inflate(grabHandleSize, grabHandleSize);
      // Inflate grows each side by grabHandleSize, and the half-size offset then shifts the band.
      // Example: with size 10 the band reaches about 5 px inside and 15 px outside the top-left
      // edges.
      adjustedRect.Offset(-grabHandleSize / 2, -grabHandleSize / 2);

      innerHotspot.Inflate(-grabHandleSize, -grabHandleSize);
      innerHotspot.Offset(grabHandleSize / 2, grabHandleSize / 2);

      // The Position handle rect is always at (0,0) with grabHandleSize sides, because
      // GetGrabHandleRect leaves Position unplaced.
      Boolean hit = (adjustedRect.Contains(e.X, e.Y) && !innerHotspot.Contains(e.X, e.Y)) || GetGrabHandleRect(HandleType.Position, displayRect).Contains(e.X, e.Y);
      return hit;
    }

    /// <summary>
    /// None and Selected are negative so that "&gt; Selected" means an active drag. The values from
    /// Position upward match HandleType, so the two enums can be cast to each other and used as
    /// indexes into the handle array.
    /// </summary>
    private enum EditStates
    {
      None = -2,
      Selected = -1,
      Position,
      SizeNW,
      SizeN,
      SizeNE,
      SizeE,
      SizeSE,
      SizeS,
      SizeSW,
      SizeW
    }

    private enum HandleType
    {
      Position,
      SizeNW,
      SizeN,
      SizeNE,
      SizeE,
      SizeSE,
      SizeS,
      SizeSW,
      SizeW
    }

    private EditStates editState = EditStates.None;
    private PointF mouseDownOffset = new PointF(0, 0);
    private PointF mouseDownPosition = new PointF(0, 0);
    private RectangleF editLimits;

    private EditStates EditState
    {
      get
      {
        return editState;
      }

      set
      {
        Boolean stateChanged = !(editState == value);
        editState = value;
        if (stateChanged)
        {
          Invalidate();
        }
      }
    }

    /// <summary>
    /// Called when the mouse has just been moved into the bounding area of the ROI.
    /// </summary>
    protected override void OnMouseEnter()
    {
      // Always call the base
      base.OnMouseEnter();
      EditState = EditStates.Selected;
    }

    /// <summary>
    /// Called when the mouse has just been moved away from over the ROI.
    /// </summary>
    protected override void OnMouseLeave()
    {
      // Always call the base
      base.OnMouseLeave();
      EditState = EditStates.None;
      SetMouseCursor(Cursors.Default);
    }

    /// <summary>
    /// Called when the ROI has the focus.
    /// </summary>
    protected override void OnSetFocus()
    {
      // Always call the base
      base.OnSetFocus();
      EditState = EditStates.Selected;
    }

    /// <summary>
    /// Called when the ROI has lost the focus.
    /// </summary>
    protected override void OnLoseFocus()
    {
      // Always call the base
      base.OnLoseFocus();
      EditState = EditStates.None;
    }

    /// <summary>
    /// Handle a mouse down event
    /// </summary>
    /// <param name="e">Mouse event arguments</param>
    /// <param name="captureMouse">Should mouse be captured by this ROI?</param>
    protected override void OnMouseDown(MouseEventArgs e, out bool captureMouse)
    {
      // Always call the base
      base.OnMouseDown(e, out captureMouse);
      captureMouse = false;

      // A drag only starts once the mouse is already hovering over the ROI, which is when
      // OnMouseEnter sets Selected.
      if (e.Button == MouseButtons.Left && editState == EditStates.Selected)
      {
        mouseDownPosition = MouseCoordsToLocal(e);
        // The offset keeps the grab point fixed relative to the corner during a move, so the ROI
        // does not jump to the cursor.
        mouseDownOffset.X = mouseDownPosition.X - bounds.Location.X;
        mouseDownOffset.Y = mouseDownPosition.Y - bounds.Location.Y;

        // Resizes are computed from the bounds at mouse-down plus the total delta, not by adding
        // up each move step. This avoids drift once clamping has trimmed a step.
        originalBounds = bounds;

        EditState = GetPositionSizeMode(e.X, e.Y);
        SetMouseCursor(EditState);
        captureMouse = true;

        // Limits are read once per drag and reused on every move.
        editLimits = GetCoordinateLimits();
      }
    }

    /// <summary>
    /// Handle a mouse move event
    /// </summary>
    /// <param name="e">Event arguments</param>
    /// <param name="captureMouse">Should mouse be captured by this ROI?</param>
    protected override void OnMouseMove(MouseEventArgs e, out bool captureMouse)
    {
      // Always call the base
      base.OnMouseMove(e, out captureMouse);
      PointF mousePos = MouseCoordsToLocal(e);
      float deltaX = mousePos.X - mouseDownPosition.X;
      float deltaY = mousePos.Y - mouseDownPosition.Y;

      RectangleF newBounds = bounds;
      Boolean changed = false;

      // In the Selected state no drag is in progress, so only the hover cursor is updated.
      switch (EditState)
      {
        case EditStates.Selected:
          SetMouseCursor(GetPositionSizeMode(e.X, e.Y));
          break;
        case EditStates.Position:
          newBounds.X = mousePos.X - mouseDownOffset.X;
          newBounds.Y = mousePos.Y - mouseDownOffset.Y;
          changed = true;
          break;
        case EditStates.SizeNW:
          // For edges on the west or north side, the origin moves with the mouse and the size
          // changes by the opposite amount, which keeps the far edge fixed. Dragging past that
          // edge gives a negative size, and that is allowed.
          newBounds.Width = originalBounds.Width - deltaX;
          newBounds.X = originalBounds.X + deltaX;
          newBounds.Height = originalBounds.Height - deltaY;
          newBounds.Y = originalBounds.Y + deltaY;
          changed = true;
          break;
        case EditStates.SizeN:
          newBounds.Height = originalBounds.Height - deltaY;
          newBounds.Y = originalBounds.Y + deltaY;
          changed = true;
          break;
        case EditStates.SizeNE:
          newBounds.Width = originalBounds.Width + deltaX;
          newBounds.Height = originalBounds.Height - deltaY;
          newBounds.Y = originalBounds.Y + deltaY;
          changed = true;
          break;
        case EditStates.SizeE:
          newBounds.Width = originalBounds.Width + deltaX;
          changed = true;
          break;
        case EditStates.SizeSE:
          newBounds.Width = originalBounds.Width + deltaX;
          newBounds.Height = originalBounds.Height + deltaY;
          changed = true;
          break;
        case EditStates.SizeS:
          newBounds.Height = originalBounds.Height + deltaY;
          changed = true;
          break;
        case EditStates.SizeSW:
          newBounds.Width = originalBounds.Width - deltaX;
          newBounds.X = originalBounds.X + deltaX;
          newBounds.Height = originalBounds.Height + deltaY;
          changed = true;
          break;
        case EditStates.SizeW:
          newBounds.Width = originalBounds.Width - deltaX;
          newBounds.X = originalBounds.X + deltaX;
          changed = true;
          break;
        default:
          // Do nothing
          break;
      }

      if (changed)
      {
        // Each new rectangle is clamped to the limits captured at mouse-down before it is stored.
        AdjustToLimits(ref newBounds, editLimits);
        bounds = newBounds;
        Invalidate();
      }
    }

    /// <summary>
    /// Handle a mouse up event
    /// </summary>
    /// <param name="e">Event arguments</param>
    /// <param name="releaseMouse">Should mouse be released by this ROI?</param>
    protected override void OnMouseUp(MouseEventArgs e, out bool releaseMouse)
    {
      // Always call the base
      base.OnMouseUp(e, out releaseMouse);
      releaseMouse = true;

      // Only change the state if it's valid
      if (editState > EditStates.Selected)
      {
        // Reset the edit state
        EditState = EditStates.None;
        OnBoundingBoxChanged(new EventArgs());
      }

      // Set the cursor to ensure it's appropriate for the new location
      SetMouseCursor(EditStates.None);
      OverlayUtils.SetMouseCursor(this.DisplayEngine, Cursors.Default);
    }

    private void SetMouseCursor(EditStates state)
    {
      // A negative width or height flips which screen corner a handle sits on, so the diagonal
      // cursors swap to match.
      Boolean swapX = bounds.Width < 0;
      Boolean swapY = bounds.Height < 0;

      switch (state)
      {
        case EditStates.Position:
          SetMouseCursor(Cursors.Hand);
          break;

        case EditStates.SizeNW:
          SetMouseCursor((swapX == swapY) ? Cursors.SizeNWSE : Cursors.SizeNESW);
          break;

        case EditStates.SizeN:
          SetMouseCursor(Cursors.SizeNS);
          break;

        case EditStates.SizeNE:
          SetMouseCursor((swapX == swapY) ? Cursors.SizeNESW : Cursors.SizeNWSE);
          break;

        case EditStates.SizeE:
          SetMouseCursor(Cursors.SizeWE);
          break;

        case EditStates.SizeSE:
          SetMouseCursor((swapX == swapY) ? Cursors.SizeNWSE : Cursors.SizeNESW);
          break;

        case EditStates.SizeS:
          SetMouseCursor(Cursors.SizeNS);
          break;

        case EditStates.SizeSW:
          SetMouseCursor((swapX == swapY) ? Cursors.SizeNESW : Cursors.SizeNWSE);
          break;

        case EditStates.SizeW:
          SetMouseCursor(Cursors.SizeWE);
          break;

        default:
          SetMouseCursor(Cursors.Default);
          break;
      }
    }

    private EditStates GetPositionSizeMode(int x, int y)
    {
      EditStates newState = EditStates.Selected;

      RectangleF[] grabHandleRects = CreateGrabHandleRects(GetDisplayRect());
      Boolean hit = false;
      // Position (index 0) is skipped here and tested below as the outline band. When handles
      // overlap on a tiny rectangle, the highest index wins.
      for (int i = (int)EditStates.Position + 1; i <= (int)EditStates.SizeW; i++)
      {
        if (grabHandleRects[i].Contains(x, y))
        {
          newState = (EditStates)i;
          hit = true;
        }
      }

      if (!hit)
      {
        RectangleF displayRect = GetDisplayRect();
        RectangleF adjustedRect = displayRect;
        NormaliseRectangle(ref adjustedRect);
        RectangleF innerHotspot = adjustedRect;
        adjustedRect.Inflate(grabHandleSize, grabHandleSize);
        adjustedRect.Offset(-grabHandleSize / 2, -grabHandleSize / 2);
        innerHotspot.Inflate(-grabHandleSize, -grabHandleSize);
        innerHotspot.Offset(grabHandleSize / 2, grabHandleSize / 2);
        Boolean inside = adjustedRect.Contains(x, y) && !innerHotspot.Contains(x, y);
        if (inside)
        {
          newState = EditStates.Position;
        }
      }

      return newState;
    }

    private void DrawGrabHandles(Graphics g, RectangleF displayRect)
    {
      // Grab handles only show while the ROI is hovered, focused or being dragged.
      if (EditState == EditStates.None)
      {
        return;
      }

      Brush brush = new SolidBrush(Color.Black);

      RectangleF[] grabHandleRects = CreateGrabHandleRects(displayRect);
      for (int handle = (int)HandleType.SizeNW; handle <= (int)HandleType.SizeW; handle++)
      {
        g.FillRectangle(brush, grabHandleRects[handle]);
        GraphicsPath path = new GraphicsPath();
        path.AddRectangle(grabHandleRects[handle]);
        Pen pen = new Pen(Color.White);
        g.DrawPath(pen, path);
        pen.Dispose();
      }
    }

    private RectangleF GetGrabHandleRect(HandleType handleType, RectangleF displayRect)
    {
      RectangleF rect = new RectangleF(0, 0, grabHandleSize, grabHandleSize);
      switch (handleType)
      {
        case HandleType.SizeNW:
          rect.Location = new PointF(displayRect.X - grabHandleSize / 2, displayRect.Y - grabHandleSize / 2);
          break;

        case HandleType.SizeN:
          // The edge-midpoint handles are centred on the edge. The corner handles are centred on
          // the corner point.
          rect.Location = new PointF(displayRect.X + (displayRect.Width - grabHandleSize) / 2, displayRect.Y - grabHandleSize / 2);
          break;

        case HandleType.SizeNE:
          rect.Location = new PointF(displayRect.Right - grabHandleSize / 2, displayRect.Y - grabHandleSize / 2);
          break;

        case HandleType.SizeE:
          rect.Location = new PointF(displayRect.Right - grabHandleSize / 2, displayRect.Y + (displayRect.Height - grabHandleSize) / 2);
          break;

        case HandleType.SizeSE:
          rect.Location = new PointF(displayRect.Right - grabHandleSize / 2, displayRect.Bottom - grabHandleSize / 2);
          break;

        case HandleType.SizeS:
          rect.Location = new PointF(displayRect.X + (displayRect.Width - grabHandleSize) / 2, displayRect.Bottom - grabHandleSize / 2);
          break;

        case HandleType.SizeSW:
          rect.Location = new PointF(displayRect.X - grabHandleSize / 2, displayRect.Bottom - grabHandleSize / 2);
          break;

        case HandleType.SizeW:
          rect.Location = new PointF(displayRect.X - grabHandleSize / 2, displayRect.Y + (displayRect.Height - grabHandleSize) / 2);
          break;

        case HandleType.Position:
        default:
          break;
      }

      return rect;
    }

    private RectangleF[] CreateGrabHandleRects(RectangleF displayRect)
    {
      // The array is indexed by HandleType value, and index 0 is the unplaced Position handle.
      RectangleF[] grabHandleRects = new RectangleF[(int)HandleType.SizeW + 1];
      for (int handle = (int)HandleType.Position; handle <= (int)HandleType.SizeW; handle++)
      {
        grabHandleRects[handle] = GetGrabHandleRect((HandleType)handle, displayRect);
      }

      return grabHandleRects;
    }

    #endregion

    private Color outlineColour = Color.Yellow;
    private int outlineWidth = 1;
    private int grabHandleSize = 10;

    /// <summary>
    /// Initializes a new instance of the <see cref="GDIRectangularRoi"/> class.
    /// </summary>
    /// <param name="rect">The initial bounds of the ROI</param>
    public GDIRectangularRoi(RectangleF rect)
    {
      // The default is screen coordinates. GDIRoiCreator overrides this right after it constructs
      // an ROI.
      CoordinateSystem = CoordinateSystems.Display;
      bounds = rect;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="GDIRectangularRoi"/> class.
    /// </summary>
    public GDIRectangularRoi()
      : this(new RectangleF(25, 25, 50, 50))
    {
    }

    /// <summary>
    /// Set the bounding box (without calling back to SPC)
    /// </summary>
    /// <param name="rect">New bounding box</param>
    public void ChangeBounds(RectangleF rect)
    {
      // This bypasses clamping, invalidation and the change event, unlike the BoundingBox setter.
      bounds = rect;
    }

    /// <summary>
    /// Gets the current bounds of the ROI.  This is the total bounding area of the
    /// item, accessed in the current coordinate space (being ImageCoordinates by default)
    /// The current position will likely reflect any zoom and pan position.
    /// </summary>
    /// <remarks>
    /// The bounds could be -ve width/height i.e. the origin may be the opposite corner.
    /// <para>Use the rather magically named <see cref="NormalisedBoundingBox"/> (or in C++ "NormalisedBoundingBox()")
    /// to get a rectangle with positive width/height and the origin in the top left corner.</para>
    /// <para>See also <seealso cref="BoundingBox"/> and <seealso cref="CameraBoundingBox"/>which return
    /// coordinates which may have -ve width/height.</para>
    /// </remarks>
    /// <value>
    /// The new bounds of the ROI.
    /// </value>
    public RectangleF BoundingBox
    {
      get
      {
        return bounds;
      }

      set
      {
        // A value equal to the current bounds changes nothing and raises no event. Other values
        // are clamped to the current limits before the event fires.
        if (!bounds.Equals(value))
        {
          AdjustToLimits(ref value, GetCoordinateLimits());
          bounds = value;
          Invalidate();
          OnBoundingBoxChanged(new EventArgs());
        }
      }
    }

    /// <summary>
    /// Gets the normalized bounds of the ROI.  This will always return a region with
    /// a positive width/height.
    /// </summary>
    /// <value>The ROI bounding box, normalized to have positive width and height</value>
    public RectangleF NormalisedBoundingBox
    {
      get
      {
        RectangleF bbox = BoundingBox;
        NormaliseRectangle(ref bbox);
        return bbox;
      }
    }

    /// <summary>
    /// Gets the bounding box for the ROI normalized to have a
    /// positive width/height.  Also, unlike <see cref="BoundingBox"/> and
    /// <see cref="NormalisedBoundingBox" />, the coordinates will be in 
    /// camera units thereby being suitable for direct use with AF-AI
    /// </summary>
    /// <value>The ROI bounding box, normalized to have positive width and height,
    /// with a unit of measurement of a camera</value>
    public RectangleF CameraBoundingBox
    {
      get
      {
        RectangleF bbox = BoundingBox;
        NormaliseRectangle(ref bbox);
        // The bounds are scaled by 100. Example: a normalised (0.1, 0.2, 0.5, 0.25) becomes (10,
        // 20, 50, 25).
        GdiToHwm(ref bbox);
        return bbox;
      }
    }


    /// <summary>
    /// Gets or sets the colour of ROI outline.
    /// </summary>
    /// <value>The outline colour.</value>
    public Color OutlineColour
    {
      get
      {
        return outlineColour;
      }

      set
      {
        if (outlineColour != value)
        {
          outlineColour = value;
          Invalidate();
        }
      }
    }

    private RectangleF GetDisplayRect()
    {
      float top = bounds.Top;
      float left = bounds.Left;
      float right = bounds.Right;
      float bottom = bounds.Bottom;

      // Opposite corners are converted separately, so the sign of the width and height survives
      // the transform.
      LocalToDisplay(ref left, ref top);
      LocalToDisplay(ref right, ref bottom);

      return new RectangleF(left, top, right - left, bottom - top);
    }

    private void GdiToHwm(ref RectangleF roi)
    {
      roi.X *= 100;
      roi.Y *= 100;
      roi.Width *= 100;
      roi.Height *= 100;
    }

    /// <summary>
    /// Coordinates are sometimes -ve width/height, to simplify operations we can use
    /// "normalized" coordinates which are always positive on both.
    /// </summary>
    /// <param name="rect">The rectangle to normalize</param>
    private static void NormaliseRectangle(ref RectangleF rect)
    {
      // The origin moves to the lower edge and the size becomes positive. Example: X = 10, Width =
      // -4 becomes X = 6, Width = 4.
      if (rect.Width < 0)
      {
        rect.X += rect.Width;
        rect.Width = -rect.Width;
      }

      if (rect.Height < 0)
      {
        rect.Y += rect.Height;
        rect.Height = -rect.Height;
      }
    }

    private RectangleF bounds;

    /// <summary>
    /// Need the original bounds to enable the resize operations
    /// </summary>
    private RectangleF originalBounds;
  }
}
