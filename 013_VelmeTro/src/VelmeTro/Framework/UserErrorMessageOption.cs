namespace VelmeTro.Framework
{
    /// <summary>
    /// Visibility of user error messages
    /// </summary>
    public enum UserErrorMessageOption
    {
        /// <summary>
        /// Show is 0, so a default option keeps messages visible until Hide is set.
        /// </summary>
        Show = 0,
        Hide = 1
    }
}
