namespace VelmeTro.Framework
{
    /// <summary>
    /// Image Viewer View States
    /// </summary>
    public enum ImageViewerState
    {
        /// <summary>
        /// Values start at 1, so a default-initialised ImageViewerState (0) matches no named state.
        /// </summary>
        Live = 1,
        Still = 2,
        Hidden = 3,
        Paused = 4,
        VideoPlayback = 5
    }

    /// <summary>
    /// Image view state event handler
    /// </summary>
    public delegate void ImageViewerStateChangedEventHandler(object sender, ImageViewerStateChangedEventArgs e);    
}
