namespace VelmeTro.Framework
{
    /// <summary>
    /// Create modes
    /// </summary>
    public enum createMode
    {
        /// <summary>
        /// Unknown is 0, so an unset createMode differs from Single and Multiple.
        /// </summary>
        Unknown = 0,
        Single = 1,
        Multiple = 2
    }
}
