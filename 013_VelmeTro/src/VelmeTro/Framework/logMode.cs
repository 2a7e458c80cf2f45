namespace VelmeTro.Framework
{
    /// <summary>
    /// Log modes
    /// </summary>
    public enum logMode
    {
        /// <summary>
        /// Unknown is 0 and differs from Off, so an unset mode does not mean logging disabled.
        /// </summary>
        Unknown = 0,
        Off = 1,
        User = 2,
        Developer = 3
    }
}
