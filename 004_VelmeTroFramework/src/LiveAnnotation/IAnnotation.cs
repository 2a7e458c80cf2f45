using System.Drawing;
using VelmeTro.Framework.DisplayEngine.Drawing;

namespace VelmeTro.Framework.LiveAnnotation
{
   /// <summary>
   /// Represents an annotation on an image
   /// </summary>
   /// <remarks>
   /// The properties defined here are common to all annotations. Additional properties specific to an individual annotation types
   /// are defined in each implementation.
   /// </remarks>
   public interface IAnnotation
   {
      /// <summary>
      /// Gets the <see cref="IDrawable"/> graphic for the annotation
      /// </summary>
      IDrawable Graphic { get; }                        

      /// <summary>
      ///    Gets or sets the thickness used to draw a line.
      /// </summary>
      /// <value>
      ///    The thickness used to draw a line.
      /// </value>
      float LineThickness { get; set; }
      /// <summary>
      ///    Gets or sets the <see cref="System.Drawing.Color" /> used to draw a line.
      /// </summary>
      /// <value>
      ///    The <see cref="System.Drawing.Color" /> used to draw a line.
      /// </value>
      Color LineColour { get; set; }

      /// <summary>
      ///    Gets the length of the annotation.
      /// </summary>
      /// <returns>
      ///    The length of the annotation in pixels, or -1 if length cannot be calculated.
      /// </returns>
      /// <remarks>
      ///    For the purpose of this method, single point and text annotations will always return -1.
      /// </remarks>
      double Length { get; }

      /// <summary>
      /// Sets the label text for this annotation
      /// </summary>      
      /// <param name="text">The text to display the label with.</param>
      void SetLabelText(string text);
   }
}
