using System;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.Framework.DisplayEngine;
using VelmeTro.Framework.DisplayEngine.Extensions;
using VelmeTro.Framework;

namespace VelmeTro.Framework
{
  /// <summary>
  /// Provides a simple rectangle creator utility for an ImageOverlayViewer
  /// </summary>
  public class GDIRoiCreator
  {
    /// <summary>
    /// RoiCreated events use this delegate signature
    /// </summary>
    public delegate void RoiCreatedEventHandler(object sender, RoiCreatedEventArgs re);

    /// <summary>
    /// Arguments passed with RoiCreated events
    /// </summary>
    public class RoiCreatedEventArgs : EventArgs
    {
      private GDIRectangularRoi theRoi;
      private MouseButtons mouseButton;

      internal RoiCreatedEventArgs(GDIRectangularRoi roi, MouseButtons button)
      {
        theRoi = roi;
        mouseButton = button;
      }

      /// <summary>
      /// The Roi which has been created (and may have been modified)
      /// </summary>
      /// <value>The new <see cref="GDIRectangularRoi"/> - temporarily a member of the viewers <see cref="OverlayItemCollection"/>.</value>
      public GDIRectangularRoi Roi
      {
        get
        {
          return theRoi;
        }
      }

      /// <summary>
      /// The mouse button which was used to create the Roi.
      /// </summary>
      public MouseButtons MouseButton
      {
        get
        {
          return mouseButton;
        }
      }
    }

    /// <summary>
    /// Occurs whenever a new Roi has been created.
    /// </summary>
    public event RoiCreatedEventHandler RoiCreated;

    /// <summary>
    /// Triggers the <see cref="RoiCreated"/> event.
    /// </summary>
    /// <param name="e">The <seealso cref="RoiCreatedEventArgs"/> event argument containing the newly created Roi.</param>
    protected void OnRoiCreated(RoiCreatedEventArgs e)
    {
      if (RoiCreated != null)
      {
        RoiCreated(this, e);
      }
    }

    private ImageOverlayViewer theViewer;
    private GDIRectangularRoi theRoi;
    private PointF mouseStart;
    private Boolean editMode;
    private Boolean enabled = true;
    private Color roiColour = Color.Yellow;
    private CoordinateSystems roiCoordSystem = CoordinateSystems.ModelMapped;

    private Boolean OverlaysEnabled
    {
      get
      {
        // A viewer that is not a LiveImageViewer always counts as having overlays enabled.
        return !(theViewer is VelmeTro.Framework.LiveImageViewer.LiveImageViewer) || !((VelmeTro.Framework.LiveImageViewer.LiveImageViewer)theViewer).OverlaysDisabled;
      }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="GDIRoiCreator"/> class.
    /// </summary>
    /// <param name="viewer">The <see cref="ImageOverlayViewer"/> to which the ROI creator should listen to mouse events.</param>
    public GDIRoiCreator(ImageOverlayViewer viewer)
    {
      // Set up the event handlers
      theViewer = viewer;
      // The handlers stay attached for the life of the viewer. Enabled only gates what they do.
      theViewer.MouseDown += new MouseEventHandler(theViewer_MouseDown);
      theViewer.MouseMove += new MouseEventHandler(theViewer_MouseMove);
      theViewer.MouseUp += new MouseEventHandler(theViewer_MouseUp);
    }

    #region Implementation control

    /// <summary>
    /// Gets a value indicating whether this <see cref="GDIRoiCreator"/> is enabled.
    /// </summary>
    /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
    public Boolean Enabled
    {
      get
      {
        return enabled;
      }

      set
      {
        enabled = value;
      }
    }

    /// <summary>
    /// Gets or sets the colour of the created ROIs.
    /// </summary>
    /// <value>The color of the new ROIs.</value>
    public Color RoiColour
    {
      get
      {
        return roiColour;
      }

      set
      {
        roiColour = value;
      }
    }

    /// <summary>
    /// Gets or sets the coordinate system used for the newly created ROIs.
    /// </summary>
    /// <value>The coordinate system used by new ROIs.</value>
    public CoordinateSystems RoiCoordinateSystem
    {
      get
      {
        return roiCoordSystem;
      }

      set
      {
        roiCoordSystem = value;
      }
    }
    #endregion

    // Handle the mouse events
    private void theViewer_MouseDown(object sender, MouseEventArgs e)
    {
      if (enabled && OverlaysEnabled && e.Button == MouseButtons.Left)
      {
        // Start of the mouse move
        float x = e.X;
        float y = e.Y;
        // The start point is converted into the ROI's own coordinate system, so later widths and
        // heights are in those units.
        OverlayUtils.TransformPoint(theViewer.DisplayEngine, ref x, ref y, CoordinateSystems.Display, roiCoordSystem);

        mouseStart = new PointF(x, y);

        // Create the Roi
        theRoi = new GDIRectangularRoi();

        // Set the coordinate system
        theRoi.CoordinateSystem = roiCoordSystem;

        // Set the new Roi bounds to the mouse start position, we will make it
        // bigger as we move the mouse
        RectangleF rect = new RectangleF(x, y, 0, 0);
        // The BoundingBox setter clamps the zero-size start rectangle to the limits and raises
        // BoundingBoxChanged.
        theRoi.BoundingBox = rect;
        theRoi.OutlineColour = roiColour;

        // Add it to the viewer overlay collection
        theViewer.Overlays.Add(theRoi);

        // If we get here we can edit the ROI
        editMode = true;
      }
    }

    private void theViewer_MouseMove(object sender, MouseEventArgs e)
    {
      if (enabled && OverlaysEnabled && editMode)
      {
        // Convert the screen into the viewer coordinates
        float x = e.X;
        float y = e.Y;
        OverlayUtils.TransformPoint(theViewer.DisplayEngine, ref x, ref y, CoordinateSystems.Display, roiCoordSystem);

        // Adjust the new Roi size to be between theRoi.X, theRoi.Y and the mouse.X, mouse.Y
        RectangleF rect = theRoi.BoundingBox;
        // The clamp to 0..1 assumes normalised coordinates, which a mapped system such as the
        // ModelMapped default has. It is applied only when RoiCoordinateSystem is mapped.
        if (roiCoordSystem.IsMapped())
        {
          ValidateXY(ref x, ref y);
        }
        // Width and height are measured from the fixed start point and may be negative when
        // dragging up or left. NormalisedBoundingBox is there for consumers that need a positive
        // size.
        rect.Width = x - mouseStart.X;
        rect.Height = y - mouseStart.Y;
        theRoi.BoundingBox = rect;
      }
    }

    private void ValidateXY(ref float x, ref float y)
    {
      if (x < 0)
      {
        x = 0;
      }

      if (x > 1)
      {
        x = 1;
      }

      if (y < 0)
      {
        y = 0;
      }

      if (y > 1)
      {
        y = 1;
      }
    }

    private void theViewer_MouseUp(object sender, MouseEventArgs e)
    {
      if (enabled && OverlaysEnabled && editMode)
      {
        // Remove it from the viewer so it doesn't get painted twice
        theViewer.Overlays.Remove(theRoi);

        // Trigger the RoiCreated event
        RoiCreatedEventArgs args = new RoiCreatedEventArgs(theRoi, e.Button);
        OnRoiCreated(args);

        theViewer.Cursor = Cursors.Default;
        // All done
        theRoi = null;
        // Clearing editMode makes later moves without a new left-button press do nothing.
        editMode = false;
      }
    }
  }
}
