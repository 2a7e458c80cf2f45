using System;
using System.Drawing;
using VelmeTro.Framework.DisplayEngine.Drawing;

namespace VelmeTro.Framework.LiveAnnotation
{

   /// <summary>
   /// Represents the live annotation for distance line overlay
   /// </summary>
   public sealed class DistanceLineAnnotation : Annotation<DistanceLineGraphic>
   {
      /// <summary>
      /// Creates a distance line annotation.
      /// </summary>
      /// <param name="vertices">An array of points defining the vertices of the line annotation.</param>
      public DistanceLineAnnotation(PointF[] vertices)
         : base(new DistanceLineGraphic())
      {
         // The vertex count is checked before the graphic receives the points, so fewer than two
         // throws and the object is never built. A null array throws NullReferenceException here
         // instead.
         if(vertices.Length < 2)
         {            
            throw new ArgumentException("A polyline annotation must have at least 2 vertices.","vertices");
         }

         Graphic.SetVertices(vertices);
      }

      /// <inheritdoc/>
      protected override Color LineColour
      {
         get
         {
            return Graphic.LineColour;
         }
         set
         {
            Graphic.LineColour = value;
         }
      }

      /// <inheritdoc/>
      protected override float LineThickness
      {
         get
         {
            return Graphic.LineThickness;
         }
         set
         {
            Graphic.LineThickness = value;
         }
      }
   }
}
