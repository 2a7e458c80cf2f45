using System.Collections.Generic;
using System.Drawing;
using Leadtools;

namespace VelmeTro.Framework.LiveAnnotation
{
   /// <summary>
   /// Contains data and application logic related to the live annotation
   /// </summary>
   public interface ILiveAnnotationModel
   {
      /// <summary>
      /// Gets the upper limit of manipulation for annotations
      /// </summary>
      int MaxAnnotationLimit { get; }

      /// <summary>
      /// Gets the annotations collection
      /// </summary>
      ICollection<IAnnotation> Annotations { get; }

      /// <summary>
      /// Adds an annotation to the collection
      /// </summary>
      /// <param name="annotation">The annotation to add</param>
      void AddAnnotation(IAnnotation annotation);

      /// <summary>
      /// Removes an annotation from the collection
      /// </summary>
      /// <param name="annotation">The annotation to remove</param>
      void RemoveAnnotation(IAnnotation annotation);

      /// <summary>
      ///    Gets or sets the default <see cref="System.Drawing.Color" />
      ///    used to draw a line graphic.
      /// </summary>
      /// <value>
      ///    The default <see cref="System.Drawing.Color" /> used for a line graphic.
      /// </value>
      Color DefaultLineColour { get; set; }

      /// <summary>
      ///    Gets or sets the default thickness of the line for all graphic.
      /// </summary>
      /// <value>
      ///    The default thickness of the line for all graphic.
      /// </value>
      /// <remarks>
      ///    Defines the thickness of the line for all graphic .
      /// </remarks>
      int DefaultLineThickness { get; set; }

      /// <summary>
      /// Burns all the annotations into the given image
      /// </summary>
      /// <param name="image">The image to burn the annotations into</param>
      void BurnAnnotationsIntoImage(IRasterImage image);

      /// <summary>
      /// Saves the annotations with the given image to a file
      /// </summary>
      /// <param name="image">The image to save the annotation with</param>
      /// <param name="imageFileName">The file name of this image</param>
      /// <param name="annotationsVisible">Flag indicating if the annotation visible while saving with the given image</param>
      void SaveAnnotationsWithImage(IRasterImage image, string imageFileName, bool annotationsVisible);

      /// <summary>
      /// Removes all the annotations
      /// </summary>
      void ClearAnnotation();

   }
}
