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
        VideoPlayback = 5,
        // Other names callers use for the states above.
        LiveImage = Live,
        PictureLive = Live,
        OptimalSize = Live,
        Grabbing = Paused,
        StillImage = Still,
        Browse = Still,
        // States some callers test for that this viewer never enters.
        Acquire = 6,
        Off = 7,
        Snap = 8,
        Scanning = 9,
        Configuration = 10,
        Loaded = 11,
        NoConfiguration = 12,
        OverlaysCalibration = 13,
        ImageGallery = 14
    }

    /// <summary>
    /// Image view state event handler
    /// </summary>
    public delegate void ImageViewerStateChangedEventHandler(object sender, ImageViewerStateChangedEventArgs e);    
}
