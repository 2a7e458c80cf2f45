namespace VelmeTro.Framework
{
   /// <summary>
   ///   Represents the types of end points decorations that can be used with a distance line annotation.
   /// </summary>
   public enum ScaleBarEndStyleOption
   {
      /// <summary>
      /// There is no end styles 
      /// </summary>
      None = 0,
      /// <summary>
      /// End styles used are short 
      /// </summary>
      Short = 1,
      /// <summary>
      /// End styles used are medium 
      /// </summary>
      Medium = 2,
      /// <summary>
      /// End styles used are long 
      /// </summary>
      Long = 3
   }
}
