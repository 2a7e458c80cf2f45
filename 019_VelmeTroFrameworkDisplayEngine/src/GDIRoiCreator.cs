/*
 * Lets the user draw a rectangular Roi by listening to the viewer's mouse events. A left press,
 * while Enabled, converts the point from display coordinates into the chosen coordinate system and
 * adds a zero-sized GDIRectangularRoi there as a live preview. Each move stretches its width and
 * height from the start point, and the release removes the preview from the overlays and passes it
 * to the RoiCreated handlers. The creator then drops its reference, so a handler must keep the Roi
 * itself if it is wanted.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VelmeTro.Framework.DisplayEngine
{
	/// <summary>
	/// Lets the user draw a rectangular Roi on an overlay viewer with the mouse.
	/// </summary>
	public class GDIRoiCreator
	{
		/// <summary>
		/// The viewer's mouse events are subscribed at construction; Enabled only gates what the
		/// handlers do.
		/// </summary>
		public GDIRoiCreator(ImageOverlayViewer viewer)
		{
			theViewer = viewer;
			theViewer.MouseDown += new MouseEventHandler(theViewer_MouseDown);
			theViewer.MouseMove += new MouseEventHandler(theViewer_MouseMove);
			theViewer.MouseUp += new MouseEventHandler(theViewer_MouseUp);
		}

		#region Properties
		
		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}
		
		public Color RoiColour
		{
			get { return roiColour; }
			set { roiColour = value; }
		}
		
		public CoordinateSystems RoiCoordinateSystem
		{
			get { return roiCoordSystem; }
			set { roiCoordSystem = value; }
		}
		
		#endregion
		
		#region Events
		
		public class RoiCreatedEventArgs : System.EventArgs
		{
			private GDIRectangularRoi theRoi;
			
			internal RoiCreatedEventArgs(GDIRectangularRoi roi)
			{
				theRoi = roi;
			}
			
			public GDIRectangularRoi Roi
			{
				get { return theRoi; }
			}
		}
		
		public delegate void RoiCreatedEventHandler(object sender, RoiCreatedEventArgs re);
		public event RoiCreatedEventHandler RoiCreated;

		public event EventHandler DrawingStarted;
		
		protected virtual void OnRoiCreated(RoiCreatedEventArgs e)
		{
			if (RoiCreated != null)
			{
				RoiCreated(this, e);
			}
		}
		
		protected virtual void OnDrawingStarted(EventArgs e)
		{
			if (DrawingStarted != null)
			{
				DrawingStarted(this, e);
			}
		}
		
		#endregion
		
		#region Drawing code
		
		void theViewer_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (enabled && e.Button == MouseButtons.Left)
			{
				float x = e.X;
				float y = e.Y;
				
				OverlayUtils.TransformPoint(theViewer.DisplayEngine, ref x, ref y,
					CoordinateSystems.Display, roiCoordSystem);
				
				// The start point is kept in Roi coordinates so that later moves can give the size
				// directly.
				mouseStart = new PointF(x, y);
				
				theRoi = new GDIRectangularRoi();
				theRoi.CoordinateSystem = roiCoordSystem;
				
				RectangleF bounds = new RectangleF(x, y, 0.0f, 0.0f);
				theRoi.BoundingBox = bounds;
				theRoi.OutlineColour = roiColour;
				theViewer.Overlays.Add(theRoi);
	
				editMode = true;

				OnDrawingStarted(new EventArgs());
			}
		}
		
		/// <summary>
		/// The size is the current point minus the start and goes negative when the drag runs left
		/// or up. For example, start (50,40) and mouse (30,60) give width -20 and height 20, and
		/// the setter clamps each update.
		/// </summary>
		void theViewer_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (enabled && editMode)
			{
				float x = e.X;
				float y = e.Y;
				
				OverlayUtils.TransformPoint(theViewer.DisplayEngine, ref x, ref y,
					CoordinateSystems.Display, roiCoordSystem);
				
				RectangleF bounds = theRoi.BoundingBox;
				
				bounds.Width = x - mouseStart.X;
				bounds.Height = y - mouseStart.Y;
					
				theRoi.BoundingBox = bounds;
			}
		}
		
		/// <summary>
		/// The Roi is removed before the event is raised, so handlers decide whether to add it to
		/// the overlays again. A release with any button ends the drag.
		/// </summary>
		void theViewer_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (enabled && editMode)
			{
				theViewer.Overlays.Remove(theRoi);
				
				RoiCreatedEventArgs ee = new RoiCreatedEventArgs(theRoi);
				OnRoiCreated(ee);
				
				theRoi = null;
				
				editMode = false;
			}
		}

		#endregion

		private ImageOverlayViewer theViewer;

		private Color roiColour = Color.Yellow;
		private CoordinateSystems roiCoordSystem = CoordinateSystems.Model;
		
		private bool enabled = true;
		
		private GDIRectangularRoi theRoi;

		private PointF mouseStart;
		private bool editMode = false;
	}
}
