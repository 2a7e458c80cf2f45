namespace VelmeTro.Imaging
{
    /// <summary>
    ///    Specifies from where a display input module is required to source images.
    /// </summary>
    public enum InputSelector
    {
        /// <summary>
        ///   Source images from a frame grabber.
        /// </summary>
        Stream = 0x00,
        
        ///<summary>
        /// Source images from a movie file.</summary>
        VideoFile = 1,

        ///<summary>
        /// Source images from a frame grabber while they are recorded to a movie file.</summary>
        Record = 2
    }
}
