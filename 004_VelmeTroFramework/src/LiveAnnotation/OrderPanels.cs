namespace VelmeTro.Framework.LiveAnnotation
{
   /// <summary>
   /// Positions of this module's panels on the pages it adds them to.
   /// </summary>
   internal static class OrderPanels
   {
      /// <summary>
      /// The live annotation panel goes below the Acquire page's own panels (positions 0 to 7).
      /// </summary>
      public const int LiveAnnotation = 8;
   }
}
