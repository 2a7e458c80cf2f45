using System;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Arguments for thumbnail selection event.
    /// </summary>
    public class ThumbnailSelectionEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="selectedThumbnailCount">Number of selected thumbnail(s).</param>
        public ThumbnailSelectionEventArgs(int selectedThumbnailCount)
        {
            // Not range-checked. UpdateCalibrationController enables the calibration panel only
            // when this equals exactly 1.
            SelectedThumbnailCount = selectedThumbnailCount;
        }

        /// <summary>
        /// Number of selected thumbnail(s).
        /// </summary>
        public int SelectedThumbnailCount { get; private set; }
    }
}
