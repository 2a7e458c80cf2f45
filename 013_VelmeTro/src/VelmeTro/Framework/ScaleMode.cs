namespace VelmeTro.Framework
{
    /// <summary>
    /// Image scale modes
    /// </summary>
    public enum ScaleMode
    {
        /// <summary>
        /// FitToWindow is 0, the value a default-initialised ScaleMode takes.
        /// </summary>
        FitToWindow = 0,
        OriginalSize = 1
    }
}
