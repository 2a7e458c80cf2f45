using System.Drawing;


namespace VelmeTro.Framework.LiveAnnotation
{
   /// <summary>
   /// Display and allows live annotaion
   /// </summary>
   internal interface ILiveAnnotationView
   {
      /// <summary>
      /// Gets or sets the flag indicating whether the creation of annotations is enabled
      /// </summary>
      bool IsAnnotationCreationEnabled { get; set; }

      /// <summary>
      /// Gets or sets the flag indicating whethe the annotations are displayed over the image
      /// </summary>
      bool IsAnnotationDisplayEnabled { get; set; }

      /// <summary>
      /// Displays the given annotations
      /// </summary>
      /// <param name="annotations">The annotations to display</param>
      void SetAnnotations(IAnnotation[] annotations);

      /// <summary>
      /// Gets the currently selected annotations
      /// </summary>
      /// <returns>An array containing the currently selected annotations</returns>
      IAnnotation[] GetSelectedAnnotations();

      /// <summary>
      /// Gets or sets the selected colour from the drop down
      /// </summary>
      Color SelectedColour { get; set; }

      /// <summary>
      /// Gets or sets the selected line thickness from the drop down
      /// </summary>
      int SelectedLineThickness { get; set; }

      /// <summary>
      /// Gets or sets the minimum value for the line thickness in drop down
      /// </summary>
      int MinimumLineThickness { get; set; }

      /// <summary>
      /// Gets or sets the maximum value for the line thickness in drop down
      /// </summary>
      int MaximumLineThickness { get; set; }
   }
}
