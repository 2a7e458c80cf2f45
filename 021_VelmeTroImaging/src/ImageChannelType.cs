namespace VelmeTro.Imaging
{
    /// <summary>
    ///    Specifies the optional data types for individual channels of an image.
    /// </summary>
    public enum ImageChannelType
    {
        /// <summary> Grayscale image data type. </summary>
        CHANNEL_TYPE_GRAYSCALE = 0x00,                    // Grayscale image data type
         
        /// <summary> Binary image data type. </summary>
        CHANNEL_TYPE_BINARY,                              // Binary image data type
        
        /// <summary> Red channel of an RGB image. </summary>
        CHANNEL_TYPE_RED,                                 // Red channel of an RGB image
        
        /// <summary> Green channel of an RGB image. </summary>
        CHANNEL_TYPE_GREEN,                               // Green channel of an RGB image
        
        /// <summary> Blue channel of an RGB image. </summary>
        CHANNEL_TYPE_BLUE,                                // Blue channel of an RGB image
        
        /// <summary> Luminance channel of a YUV image. </summary>
        CHANNEL_TYPE_Y,                                   // Luminance channel of a YUV image
        
        /// <summary> U colour channel of a YUV image. </summary>
        CHANNEL_TYPE_U,                                   // U colour channel of a YUV image
        
        /// <summary> V colour channel of a YUV image. </summary>
        CHANNEL_TYPE_V,                                   // V colour channel of a YUV image
        
        /// @private      Unsupported channel data type. 
        __CHANNEL_TYPE_MAX,                               // Unsupported channel data type
        
        /// @private      Start value for this enumeration.
        __CHANNEL_TYPE_START = CHANNEL_TYPE_GRAYSCALE     // Start value for this enumeration
    }
}
