/*
 * Keeps a capped list of live annotations for an image and outputs them in one of two ways:
 * painting them into the raster through GDI+, or writing them out as LEADTOOLS annotation data
 * plus settings stored against the image file. PolylineAnnotation forwards its colour and
 * thickness to a PolylineGraphic and enforces the 1 to 25 pixel thickness range, which the model
 * reuses for its default thickness. LiveAnnotationModel keeps its list private and exposes it
 * read-only, so changes go only through Add, Remove and Clear. Both output paths build the same
 * scaling transform from the image size and draw each annotation's graphic through a drawing
 * context.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using VelmeTro.Framework.DisplayEngine;
using VelmeTro.Framework.DisplayEngine.Drawing;
using VelmeTro.Framework.Geometry;
using VelmeTro.Framework.LeadtoolsAnnotation;
using Leadtools;

namespace VelmeTro.Framework.LiveAnnotation
{
    /// <summary>
    /// A polyline annotation whose colour, thickness and vertices live only on the wrapped
    /// PolylineGraphic, with no copies kept here.
    /// </summary>
    public sealed class PolylineAnnotation : Annotation<PolylineGraphic>
    {
        public const int MinimumLineThickness = 1;
        public const int MaximumLineThickness = 25;

        public PolylineAnnotation(Color lineColour, float lineThickness, PointF[] vertices) :
            base (new PolylineGraphic())
        {
            // Vertices are checked before thickness, so a call with bad vertices and a bad
            // thickness reports the vertices.
            if(vertices == null)
                throw new ArgumentNullException("vertices");
            if(vertices.Length < 2)
                throw new ArgumentException("A polyline annotation must have at least 2 vertices.", "vertices");
            // Validated here as well as in the setter so that the exception names the constructor
            // argument "lineThickness" rather than "value".
            ValidateLineThickness(lineThickness, "lineThickness");
            LineThickness = lineThickness;
            LineColour = lineColour;
            Graphic.SetVertices(vertices);
        }

        /// <summary>
        /// Both bounds are inclusive: 1 and 25 pass, while 0.5 and 25.5 throw
        /// ArgumentOutOfRangeException carrying the offending value.
        /// </summary>
        public static void ValidateLineThickness(float lineThickness, string paramName)
        {
            if(lineThickness < MinimumLineThickness)
                throw new ArgumentOutOfRangeException(paramName, lineThickness, string.Format("Line thickness must be at least {0} pixel.", MinimumLineThickness));
            if(lineThickness > MaximumLineThickness)
                throw new ArgumentOutOfRangeException(paramName, lineThickness, string.Format("Line thickness cannot be greater than {0} pixels.", MaximumLineThickness));
        }

        protected override Color LineColour
        {
            get { return Graphic.LineColour; }
            set { Graphic.LineColour = value; }
        }
        
        protected override float LineThickness
        {
            get { return Graphic.LineThickness; }
            set 
            {
                ValidateLineThickness(value, "value");
                Graphic.LineThickness = value; 
            }
        }
    }

    public class LiveAnnotationModel : ILiveAnnotationModel
    {
        /// <summary>
        /// Created once in the constructor over _annotations, so it reflects later additions and
        /// removals while rejecting changes made through it.
        /// </summary>
        private readonly ReadOnlyCollection<IAnnotation> _annotationsReadOnlyWrapper;
        private readonly List<IAnnotation> _annotations = new List<IAnnotation>();
        /// <summary>
        /// Starts at 3, inside the 1 to 25 range enforced by the setter.
        /// </summary>
        private int _defaultLineThickness = 3;

        #region Constructor

        public LiveAnnotationModel(int maxAnnotationLimit)
        {
            // Zero or a negative limit is refused, so at least one ordinary annotation can always
            // be added.
            if (maxAnnotationLimit <= 0)
                throw new ArgumentOutOfRangeException("maxAnnotationLimit", maxAnnotationLimit, "The limit on the maximum number of annotations must be greater than zero.");
            MaxAnnotationLimit = maxAnnotationLimit;
            _annotationsReadOnlyWrapper = new ReadOnlyCollection<IAnnotation>(_annotations);
            DefaultLineColour = Color.Yellow;
        }

        #endregion

        #region ILiveAnnotationModel Members

        public int MaxAnnotationLimit { get; private set; }

        public ICollection<IAnnotation> Annotations 
        {
            get { return _annotationsReadOnlyWrapper; }
        }

        /// <summary>
        /// Clears the list without regard to the limit; the read-only wrapper shows the empty list
        /// at once.
        /// </summary>
        public void ClearAnnotation()
        {
            _annotations.Clear();
        }

        public void AddAnnotation(IAnnotation annotation)
        {
            if(annotation == null)
                throw new ArgumentNullException("annotation");
            // Uses the list's equality check, so an annotation equal to one already present is
            // refused.
            if(_annotations.Contains(annotation))
                throw new ArgumentException("Cannot add the same annotation twice.", "annotation");
            // Measurement lines (DistanceLineAnnotation) bypass the limit, so the count can exceed
            // MaxAnnotationLimit; ordinary annotations are refused whenever the count is at or
            // above the limit.
            if((_annotations.Count >= MaxAnnotationLimit) && !(annotation is DistanceLineAnnotation))
                throw new InvalidOperationException("The annotation collection already contains the maximum number of annotations allowed [" + MaxAnnotationLimit + "]. See the MaximumAnnotationLimit property.");
            _annotations.Add(annotation);
        }
        
        public void RemoveAnnotation(IAnnotation annotation)
        {
            // Removing an annotation that is not in the list is silently ignored.
            _annotations.Remove(annotation);
        }
        
        public Color DefaultLineColour { get; set; }

        public int DefaultLineThickness 
        { 
            get { return _defaultLineThickness; }
            set
            {
                // Shares the polyline bounds, so setting 0 or 26 throws and leaves the previous
                // default unchanged.
                PolylineAnnotation.ValidateLineThickness(value, "value");
                _defaultLineThickness = value;
            }
        }

        public void BurnAnnotationsIntoImage(IRasterImage image)
        {
            if (image == null)
                throw new ArgumentNullException("image");
            // The compatibility check runs before the empty check, so an incompatible image throws
            // even when there is nothing to draw.
            var isGdipCompatible = image.TestGdiPlusCompatible(true);
            if (isGdipCompatible != RasterGdiPlusIncompatibleReason.None)
                throw new ArgumentException(string.Format("The image is not GdiPlus compatible [{0}].", isGdipCompatible), "image");
            if (Annotations.Count == 0)
                return;
            
            using (RasterImageGdiPlusGraphicsContainer gdipContainer = image.CreateGdiPlusGraphics())
            {
                VectorF imageDimensions = new VectorF(image.Width, image.Height);
                // Divides sqrt(2) by the image diagonal in pixels: for a 300 by 400 image the
                // diagonal is 500, giving about 0.00283.
                float pixelDimension = (float)(Math.Sqrt(2) / imageDimensions.Length);
                SizeF imageSize = new SizeF(image.Width, image.Height);
                CoordinateTransformContext coordContext = CoordinateTransformContext.Scaling(true, imageSize, false, imageSize);
                var drawer = new GdiPlusDrawingContext(gdipContainer.Graphics, coordContext, pixelDimension);
                foreach (var annotation in Annotations)
                {
                    // Graphics are drawn in list order, so later annotations paint over earlier
                    // ones.
                    annotation.Graphic.Draw(drawer);
                }
            }
        }

        public void SaveAnnotationsWithImage(IRasterImage image, string imageFileName, bool annotationsVisible)
        {
            if (image == null)
                throw new ArgumentNullException("image");
            if (string.IsNullOrEmpty(imageFileName))
                throw new ArgumentException("Image file name cannot be null or empty", "imageFileName");

            // These three settings are written even when there are no annotations, so the file
            // always records the colour, width and visibility.
            AnnotationMetadata.SaveSettingToImageInfo("LineColour", DefaultLineColour, imageFileName);
            // The thickness is stored as a decimal value rather than an int.
            AnnotationMetadata.SaveSettingToImageInfo("LineWidth", (decimal)DefaultLineThickness, imageFileName);
            AnnotationMetadata.SaveSettingToImageInfo("ShowLine", annotationsVisible.ToString(), imageFileName);
            
            if (Annotations.Count > 0)
            {
                // The draw mode is recorded only when annotations exist.
                AnnotationMetadata.SaveSettingToImageInfo("LineDrawMode", LineDrawMode.Edit.ToString(), imageFileName);

                // Same pixel size and transform as BurnAnnotationsIntoImage, so saved and burned
                // annotations use matching coordinates.
                VectorF imageDimensions = new VectorF(image.Width, image.Height);
                float pixelDimension = (float)(Math.Sqrt(2) / imageDimensions.Length);

                SizeF imageSize = new SizeF(image.Width, image.Height);
                CoordinateTransformContext transform = CoordinateTransformContext.Scaling(true, imageSize, false, imageSize);
                try
                {
                    using (LeadAnnotationDrawingContext drawingContext = new LeadAnnotationDrawingContext(image, transform, pixelDimension))
                    {
                        try
                        {
                            // Set before the drawing loop so the setting is in place while every
                            // graphic is drawn.
                            drawingContext.AnnotationsVisible = annotationsVisible;
                            foreach (var annotation in Annotations)
                            {
                                annotation.Graphic.Draw(drawingContext);
                            }

                            // We need to grab the annotation container and hand it off to something which knows how to use it to save the file.
                            AnnotationDataFile.SaveAnnotations(drawingContext.AnnotationContainer, AnnotationDataFile.GetAnnotationFileName(imageFileName));
                        }
                        catch (Exception ex)
                        {
                            // Wraps any failure while drawing or saving the annotation file,
                            // keeping the original exception as InnerException.
                            throw new Exception("Error creating annotation file for image " + imageFileName + ".", ex);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Also catches the exception thrown by the inner catch, so a drawing or saving
                    // failure arrives wrapped twice, under this message.
                    throw new Exception("Error creating Lead annotation drawing context.", ex);
                }
            }
        }

        #endregion
    }
}
