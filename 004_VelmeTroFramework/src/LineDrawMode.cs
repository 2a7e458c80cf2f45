namespace VelmeTro.Framework
{      
   /// <summary>
   /// Represents the mode to draw line
   /// </summary>
   public enum LineDrawMode
   {
      /// <summary>
      /// These values are numeric, so renumbering them changes the meaning of any mode value
      /// already stored.
      /// </summary>
      Edit = 0,
      LineOnly = 1,
      LineWithArrow = 2,
      DistanceLine = 3,
      FreehandLine = 4
   }
}
