namespace VelmeTro.Framework
{
    /// <summary>
    /// Options for handling changes on save
    /// </summary>
    public enum SaveChanges
    {
        /// <summary>
        /// Overwrite is 0, so an uninitialised SaveChanges field means overwrite.
        /// </summary>
        Overwrite = 0,
        SaveAsNew = 1,
        Discard = 2
    }
}
