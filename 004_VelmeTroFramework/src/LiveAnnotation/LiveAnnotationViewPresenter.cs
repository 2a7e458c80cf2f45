/*
 * Connects the annotation view to the annotation model: changes the user makes in the view are
 * pushed into the model defaults and the selected annotations, and after each model change the
 * view is handed the current annotations. A snapshot of the annotations can be taken with
 * ClearCurrentAnnotations and put back later with RestoreAnnotations. Creating a scale bar first
 * clears every other annotation.
 */
using System;
using VelmeTro.Framework.LinqEmulation;
using System.Linq.Expressions;
using System.Drawing;

namespace VelmeTro.Framework.LiveAnnotation
{
   internal class LiveAnnotationViewPresenter
   {
      private readonly ILiveAnnotationModel _model;
      private readonly ILiveAnnotationView _view;
      /// <summary>
      /// Snapshot taken by ClearCurrentAnnotations; null means there is nothing to restore.
      /// </summary>
      private IAnnotation[] _tempAnnotations;

      public LiveAnnotationViewPresenter(ILiveAnnotationView view, ILiveAnnotationModel model)
      {
         if(view == null)
         {
            throw new ArgumentNullException("view");
         }

         if(model == null)
         {
            throw new ArgumentNullException("model");
         }
         _view = view;
         _model = model;
      }

      public void Initialise()
      {
         _view.SelectedColour = _model.DefaultLineColour;
         _view.SelectedLineThickness = _model.DefaultLineThickness;
         _view.MinimumLineThickness = PolylineAnnotation.MinimumLineThickness;
         _view.MaximumLineThickness = PolylineAnnotation.MaximumLineThickness;
         // Annotations start hidden; this flag also decides whether they are saved visible with a
         // grabbed image.
         _view.IsAnnotationDisplayEnabled = false;

         UpdateAnnotationsOnView();
      }

      public void NotifySelectedColourChanged()
      {
         // Updating the model default makes new annotations use the colour, and the loop also
         // recolours the annotations already selected.
         _model.DefaultLineColour = _view.SelectedColour;

         foreach(var annotation in _view.GetSelectedAnnotations())
         {
            annotation.LineColour = _view.SelectedColour;
         }         
      }

      public void NotifySelectedLineThicknessChanged()
      {
         _model.DefaultLineThickness = _view.SelectedLineThickness;

         foreach(var annotation in _view.GetSelectedAnnotations())
         {
            annotation.LineThickness = _view.SelectedLineThickness;
         }
      }

      public void NotifyImageGrabbed(Leadtools.IRasterImage image, string fileName)
      {
         _model.SaveAnnotationsWithImage(image, fileName, _view.IsAnnotationDisplayEnabled);
      }

      public void DeleteAnnotations(IAnnotation[] deleteList)
      {      
         if(deleteList == null)
         {
            throw new ArgumentNullException("deleteList");
         }

         // An empty list returns early, so the view is not refreshed.
         if(deleteList.Length == 0)
         {
            return;
         }

         foreach(var annotation in deleteList)
         {
            _model.RemoveAnnotation(annotation);
         }

         UpdateAnnotationsOnView();      
      }

      public PolylineAnnotation CreatePolylineAnnotation(System.Drawing.Color lineColour, int lineThickness, System.Drawing.PointF[] vertices)
      {
         var annotation = new PolylineAnnotation(lineColour, lineThickness, vertices);
         _model.AddAnnotation(annotation);
         UpdateAnnotationsOnView();
         return annotation;
      }
      /// <summary>
      /// Only copies the model's annotations into _tempAnnotations; the model itself is left
      /// unchanged.
      /// </summary>
      public void ClearCurrentAnnotations()
      {         
         if(_model.Annotations != null)
         {             
            _tempAnnotations = _model.Annotations.ToArray();          
         }
      }

      public void RestoreAnnotations()
      {
         // The model is emptied first, so with no snapshot it stays empty and the view shows no
         // annotations.
         _model.ClearAnnotation();
         if(_tempAnnotations == null)
         {
            if(_model.Annotations!=null)
               _view.SetAnnotations(_model.Annotations.ToArray());
            return;
         }
         foreach(var annotation in _tempAnnotations)
         {
            _model.AddAnnotation(annotation);     
         }
         if(_model.Annotations!=null)
            _view.SetAnnotations(_model.Annotations.ToArray());
         // The snapshot is dropped, so a second restore without a new snapshot leaves the model
         // empty.
         _tempAnnotations = null;
      }

      public IAnnotation CreateScalebarAnnotation(System.Drawing.PointF[] vertices, System.Drawing.Color lineColor, int lineThickness)
      {
         // Clearing first leaves the scale bar as the only annotation; fewer than two vertices
         // throws in the constructor after this clear has already run.
         _model.ClearAnnotation();
         IAnnotation annotation = new DistanceLineAnnotation(vertices);
         annotation.LineColour = lineColor;
         annotation.LineThickness = lineThickness;
         _model.AddAnnotation(annotation);
         if(_model.Annotations != null)
            _view.SetAnnotations(_model.Annotations.ToArray());
         return annotation;
      }

      public IAnnotation DistanceLineAnnotation
      {
         get
         {
            if(_model.Annotations != null)
            {
               // Returns the first distance line found, or null when there is none.
               return _model.Annotations.FirstOrDefault(p => p is DistanceLineAnnotation);
            }
            return null;
         }
      }

      public void RemoveDistanceLineOverlay()
      {
         if(_model.Annotations == null)
            return;
         // Only the first distance line is removed, and the view is not refreshed here.
         var annotation = _model.Annotations.FirstOrDefault(p => p is DistanceLineAnnotation);
         if(annotation != null)
            _model.RemoveAnnotation(annotation);
      }

      private void UpdateAnnotationsOnView()
      {
         _view.SetAnnotations(_model.Annotations.ToArray());
         // Creation stays enabled while the count is below the limit; with a limit of 5, a fifth
         // annotation turns it off.
         _view.IsAnnotationCreationEnabled = _model.Annotations.Count < _model.MaxAnnotationLimit;
      }
   }
}
