namespace VelmeTro.Framework
{    
    /// <summary>
    /// image collection
    /// </summary>
    public class LasImageCollection : NotifierKeyedCollection<string, ILasImage>
    {
        /// <summary>
        /// Extraction of key
        /// </summary>
        /// <param name="item">Item to extract key from</param>
        /// <returns>Key as string</returns>
        protected override string GetKeyForItem(ILasImage item)
        {
            // Keyed by name. Renaming an image while it is stored does not update its key.
            return item.Name;
        }
    }
}
