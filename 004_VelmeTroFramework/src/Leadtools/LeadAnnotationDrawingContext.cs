/*
 * Carries out drawing calls by turning open polylines into LEADTOOLS freehand line annotations
 * held in an annotation container. The constructor loads the image into a LEADTOOLS raster view
 * control hosted on a hidden, off-screen form, then attaches a new annotation container to that
 * view. Each polyline goes through the render transform and the line scaling, and is added with
 * the current visibility and a tag from a per-instance tag manager. The container reference
 * doubles as the disposed flag: members that use it check it first, and Dispose clears it after
 * detaching it from the view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AxLTRASTERVIEWLib;
using Leadtools;
using LTANNLib;
using LTRASTERLib;
using LTRASTERVARIANTLib;
using LTRASTERVIEWLib;
using VelmeTro.Framework.DisplayEngine;
using VelmeTro.Framework.DisplayEngine.Drawing;
using VelmeTro.Framework.ExtensionMethods.Leadtools;

namespace VelmeTro.Framework.LeadtoolsAnnotation
{
    internal class LeadAnnotationDrawingContext : IDrawingContext, IDisposable
    {
        private const short FreehandLineAnnotationType = 5;
        /// <summary>
        /// Variant item type set on both coordinate arrays built in CreateFreehandLineAnnotation.
        /// </summary>
        private const LTRASTERVARIANTLib.ValueType FloatArrayValueType = (LTRASTERVARIANTLib.ValueType)20;

        /// <summary>
        /// ActiveX raster view that holds the image the annotation container draws on; set during
        /// initialisation and nulled by Dispose.
        /// </summary>
        private AxLEADRasterView _viewer;
        /// <summary>
        /// Hidden form that only gives the viewer a window; closed and disposed first in Dispose.
        /// </summary>
        private Form _viewerHost;
        /// <summary>
        /// Non-null from construction until Dispose; IsDisposed is defined by this field being
        /// null.
        /// </summary>
        private LEADRasterAnnotationClass _annotationContainer;
        /// <summary>
        /// Visibility given to each new annotation at creation and pushed to the container whenever
        /// it changes.
        /// </summary>
        private bool _annotationsVisible = true;
        /// <summary>
        /// Built with the default constructor, so each context numbers its annotations from 2
        /// regardless of tags already on the image.
        /// </summary>
        private readonly AnnotationTagManager _tagGenerator = new AnnotationTagManager();

        /// <summary>
        /// All arguments are checked before any control is created, so a rejected call leaves
        /// nothing to dispose; lineScaling multiplies every line thickness and must be positive.
        /// </summary>
        public LeadAnnotationDrawingContext(IRasterImage image, CoordinateTransformContext renderTransform, float lineScaling)
        {
            if (image == null)
            {
                throw new System.ArgumentNullException("image");
            }

            if (renderTransform == null)
            {
                throw new System.ArgumentNullException("renderTransform");
            }

            if (lineScaling <= 0)
            {
                throw new System.ArgumentOutOfRangeException("lineScaling", lineScaling, "Line scaling must be greater than zero.");
            }

            this.RenderTransform = renderTransform;
            this.LineScaling = lineScaling;
            InitialiseAnnotationContainer(image);
        }

        public LEADRasterAnnotationClass AnnotationContainer
        {
            get
            {
                this.VerifyNotDisposed();

                return _annotationContainer;
            }
        }

        public bool AnnotationsVisible
        {
            get
            {
                this.VerifyNotDisposed();

                return _annotationsVisible;
            }
            set
            {
                this.VerifyNotDisposed();

                // Setting the same value does nothing. When AnnContainer is 0 only the flag
                // changes, and annotations created later still receive it through AnnCreate.
                if (value != _annotationsVisible)
                {
                    _annotationsVisible = value;

                    if (this.AnnotationContainer.AnnContainer != 0)
                    {
                        this.AnnotationContainer.AnnSetVisible(AnnotationContainer.AnnContainer, _annotationsVisible, 10, null);
                    }
                }
            }
        }

        /// <summary>
        /// Draws a filled and outlined rectangle.
        /// </summary>
        public virtual void DrawRectangle(RectangleF rect, Color fillColour, Color borderColour, float borderThickness)
        {
            this.VerifyNotDisposed();

            throw new NotImplementedException();
        }

        /// <summary>
        /// Draws a filled rectangle.
        /// </summary>
        public virtual void FillRectangle(RectangleF rect, Color fillColour)
        {
            this.VerifyNotDisposed();

            throw new NotImplementedException();
        }

        public virtual void DrawGrabHandles(ICollection<PointF> handleLocations, GrabHandleSettings handleSettings)
        {
            if (handleLocations == null)
            {
                throw new ArgumentNullException("handleLocations");
            }

            this.VerifyNotDisposed();

            throw new NotImplementedException();
        }

        public virtual void DrawPolyline(IList<PointF> vertices, Color lineColour, float lineThickness)
        {
            // Draws an open polyline by delegating with isClosed false.
            this.DrawPolyline(vertices, lineColour, lineThickness, false);
        }

        public virtual void DrawPolyline(IList<PointF> vertices, Color lineColour, float lineThickness, bool isClosed)
        {
            // The null check runs before the closed check, so null vertices report
            // ArgumentNullException even when isClosed is true.
            if (vertices == null)
            {
                throw new ArgumentNullException("vertices");
            }
            if (isClosed)
            {
                // Closed polyline drawing is difficult with LEAD
                // It is not supported for line drawing, and only supported for closed-region drawing by annotations:
                // For annotations, you can't draw closed regions with freehand tools.  You need to draw closed areas with the closed region tool
                // (RegionCreateMode = POLYGON, but that just draws a line between the points)
                throw new NotImplementedException("Drawing closed polylines (isClosed = true) is not implemented.");
            }

            // Use annotations to draw the polyline, because annotations are saved with the images.
            this.CreateFreehandLineAnnotation(vertices, lineColour, lineThickness);
        }

        public void DrawDistanceLine(IList<PointF> vertices, Color lineColor, float lineThickness)
        {
            throw new NotImplementedException();
        }

        public void DrawLabel(PointF[] vertices, PointF center, string text)
        {
            throw new NotImplementedException();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the disposing path releases anything and there is no finalizer here, so the
        /// controls are freed only by an explicit Dispose; each step checks for null, so a second
        /// call does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_viewerHost != null)
                {
                    _viewerHost.Close();
                    // Detaching the viewer keeps the form's disposal from taking its child control
                    // with it; the viewer is disposed separately once the container no longer
                    // references it.
                    _viewer.Parent = null;
                    _viewerHost.Dispose();
                    _viewerHost = null;
                }

                if (this._annotationContainer != null)
                {
                    // The container is detached from the view before the view is disposed;
                    // clearing the field also makes IsDisposed true, so later calls throw
                    // ObjectDisposedException.
                    this._annotationContainer.AnnParentRasterView = null;
                    this._annotationContainer = null;
                }

                if (_viewer != null)
                {
                    _viewer.Dispose();
                    _viewer = null;
                }
            }
        }

        /// <summary>
        /// Throws with the runtime type name, so subclasses report their own name.
        /// </summary>
        protected void VerifyNotDisposed()
        {
            if (this.IsDisposed)
            {
                throw new System.ObjectDisposedException(this.GetType().Name);
            }
        }

        protected bool IsDisposed
        {
            get { return _annotationContainer == null; }
        }

        /// <summary>
        /// Callers must pass a non-null list; fewer than two vertices returns with nothing drawn,
        /// since a line needs two points.
        /// </summary>
        protected void CreateFreehandLineAnnotation(IList<PointF> vertices, Color lineColour, float lineThickness)
        {
            VerifyNotDisposed();

            if (vertices.Count < 2)
            {
                return;
            }

            // Make the vertices appear in the correct location when drawn using the coordinates of the current image.
            this.RenderTransform.Transform(vertices);

            // Make the line width correct after scaling to the original image size.
            lineThickness = (float)(System.Math.Round(this.RenderTransform.Transform(lineThickness * this.LineScaling)));

            // Example: if thickness times scaling transforms to 0.4, Math.Round gives 0 and the
            // line is drawn 1 wide; Math.Round rounds halves to even, so 2.5 becomes 2.
            if (lineThickness <= 0)
            {
                lineThickness = 1;
            }

            // The new annotation starts with the context's current visibility.
            this.AnnotationContainer.AnnCreate(FreehandLineAnnotationType, true, this.AnnotationsVisible);
            // The handle of the annotation just created is read from AnnObject and used for every
            // setter below, so no other annotation may be created between these calls.
            int hAnnObject = this.AnnotationContainer.AnnObject;
            this.AnnotationContainer.AnnSetAutoDefaults(hAnnObject, 0);
            this.AnnotationContainer.AnnSetLineWidth(hAnnObject, lineThickness, false);
            // ColorTranslator.ToOle packs the colour as an OLE BGR integer without alpha, which is
            // passed on as unsigned.
            this.AnnotationContainer.AnnSetForeColor(hAnnObject, (uint)ColorTranslator.ToOle(lineColour), false);
            // Tags come from this context's own manager, so two contexts on the same image can
            // hand out equal tags.
            this.AnnotationContainer.AnnSetTag(hAnnObject, _tagGenerator.GetNextTag());

            // X and Y go into two parallel float arrays of the same length, one item per vertex.
            var hArrayxv = new LEADRasterVariant();
            var hArrayyv = new LEADRasterVariant();
            ((ILEADRasterVariant)hArrayxv).Type = FloatArrayValueType;
            ((ILEADRasterVariant)hArrayxv).ItemCount = vertices.Count;
            ((ILEADRasterVariant)hArrayyv).Type = FloatArrayValueType;
            ((ILEADRasterVariant)hArrayyv).ItemCount = vertices.Count;
            for (int i = 0; i < vertices.Count; i++)
            {
                ((ILEADRasterVariant)hArrayxv).set_FloatItemValue(i, vertices[i].X);
                ((ILEADRasterVariant)hArrayyv).set_FloatItemValue(i, vertices[i].Y);
            }
            
            // The count passed matches the item count set on both arrays.
            this.AnnotationContainer.AnnSetPoints(hAnnObject, hArrayxv, hArrayyv, vertices.Count);
        }

        /// <summary>
        /// Set once by the constructor, as is LineScaling.
        /// </summary>
        protected CoordinateTransformContext RenderTransform { get; private set; }

        protected float LineScaling { get; private set; }

        /// <summary>
        /// Sets the image in the current LEADTOOLS Raster View Control
        /// </summary>
        /// <param name="image">Image to view</param>
        private void SetImage(IRasterImage image)
        {
            // The image is converted to a DIB and handed to the viewer by handle; the DIB is freed
            // as soon as SetDIB returns, so the viewer must not rely on that memory afterwards.
            IntPtr hDIB = image.ToDib(RasterConvertToDibType.BitmapInfoHeader);
            _viewer.Raster.SetDIB(hDIB.ToInt32());

            Marshal.FreeHGlobal(hDIB);
        }

        private void InitialiseAnnotationContainer(IRasterImage image)
        {
            // Assigned first, so the object counts as not disposed from here on.
            _annotationContainer = new LEADRasterAnnotationClass();

            _viewer = new AxLEADRasterView();
            _viewerHost = new Form();

            _viewerHost.ShowInTaskbar = false;
            _viewerHost.StartPosition = FormStartPosition.Manual;
            // Placed off-screen and kept out of the taskbar, so showing the form below is not
            // visible to the user.
            _viewerHost.Location = new Point(-1000, -1000);

            // BeginInit and EndInit bracket the ActiveX setup, and the licence is applied before
            // EndInit.
            _viewer.BeginInit();
            _viewer.Parent = _viewerHost;
            _viewer.Dock = DockStyle.Fill;
            _viewer.ApplyOcxLicenseFile();
            _viewer.EndInit();

            // The image is set only after EndInit, once the control is initialised.
            this.SetImage(image);

            // Show creates the form's window and with it the hosted control; Hide takes the form
            // off screen again while both stay created.
            _viewerHost.Show();
            _viewerHost.Hide();

            // The container is attached to the viewer's underlying control only once that control
            // exists.
            _annotationContainer.AnnParentRasterView = _viewer.GetOcx();
            _annotationContainer.EnableMethodErrors = true;
        }
    }
}
