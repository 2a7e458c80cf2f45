namespace VelmeTro.Imaging
{
    /// <summary>
    ///    Specifies the internal type of image data stored in an image.
    /// </summary>
    public enum ImageType
    {
        /// <summary>
        /// Standard buffer; deprecated value which corresponds to RGB image types.
        /// </summary>
        IMAGE_TYPE_STANDARD_BUFFER = 0x00,   // Standard buffer; deprecated value
                                             // which corresponds to RGB image types
        
        ///<summary> RGB 24 bit colour image type. </summary>
        IMAGE_TYPE_RGB24,                    // RGB 24 bit colour image type
        
        ///<summary> BGR 24 bit colour image type. </summary>
        IMAGE_TYPE_BGR24,                    // BGR 24 bit colour image type
        
        ///<summary> RGB 48 bit colour image type. </summary>
        IMAGE_TYPE_RGB48,                    // RGB 48 bit colour image type
        
        ///<summary> BGR 48 bit colour image type. </summary>
        IMAGE_TYPE_BGR48,                    // BGR 48 bit colour image type
        
        ///<summary> Monochrome 8 bit image type. </summary>
        IMAGE_TYPE_MONO8,                    // Monochrome 8 bit image type
        
        ///<summary> Monochrome 16 bit image type. </summary>
        IMAGE_TYPE_MONO16,                    // Monochrome 16 bit image type
        
        ///<summary> Maximum number of supported colour types. </summary>
        __IMAGE_TYPE_MAX,                    // Maximum number of supported colour types
        
        ///<summary> Start image type value. </summary>
        __IMAGE_TYPE_START = 0               // Start image type value
    }
}
