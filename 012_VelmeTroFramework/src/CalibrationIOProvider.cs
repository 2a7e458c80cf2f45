namespace VelmeTro.Framework
{
    /// <summary>
    /// Provider implementation of <see cref="ICalibrationIO"/>.
    /// <para>Used by <see cref="UpdateCalibrationController"/> implementation.</para>
    /// </summary>
    public class CalibrationIOProvider : ICalibrationIO
    {
        /// <summary>
        /// Saves the given calibration to a LAS image.
        /// </summary>
        /// <param name="imageFileName">Filename of LAS image.</param>
        /// <param name="calibration">Calibration data to save.</param>
        public void SaveCalibration(string imageFileName, Calibration calibration)
        {
            // Only the file name is checked here. The calibration is passed on to
            // CalibrationIO.SaveCalibration as given, even when it is null.
            if (imageFileName == null) 
            {
                throw new System.ArgumentNullException("imageFileName");
            }

            CalibrationIO.SaveCalibration(imageFileName, calibration);
        }
    }
}
