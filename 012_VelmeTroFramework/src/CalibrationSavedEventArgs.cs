using System;

namespace VelmeTro.Framework
{
    /// <summary>
    /// EventArgs containing the filename of image having calibration saved.
    /// </summary>
    public class CalibrationSavedEventArgs : EventArgs
    {
        /// <summary>
        /// Instantiates a new instance of <see cref="CalibrationSavedEventArgs"/>.
        /// </summary>
        /// <param name="imageFilename">Filename of image having calibration saved.</param>
        /// <exception cref="ArgumentNullException">Thrown if <paramref name="imageFilename"/> is <see langword="null"/> or is an empty <see langword="string"/>.</exception>
        public CalibrationSavedEventArgs(string imageFilename)
        {
            // An empty name is rejected as well as null. Both cases throw ArgumentNullException
            // rather than ArgumentException, so callers must catch that type.
            if (string.IsNullOrEmpty(imageFilename))
            {
                throw new ArgumentNullException("imageFilename");
            }

            ImageFilename = imageFilename;
        }

        /// <summary>
        /// Gets image filename.
        /// </summary>
        public string ImageFilename { get; private set; }
    }
}
