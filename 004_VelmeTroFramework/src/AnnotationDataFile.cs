using System;
using LTRASTERLib;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Files functionality for image and annotations.
    /// </summary>
    static class AnnotationDataFile
    {
        // Constant for Intellicam *.lan file extension
        private const string _annotationFileExtension = ".LAN";

        /// <summary>
        /// Calculates the file name for annotations.
        /// </summary>
        /// <param name="imageFileName">The image file name.</param>
        /// <returns>Calculated file name for annotations.</returns>
        public static string GetAnnotationFileName(string imageFileName)
        {
            if (String.IsNullOrEmpty(imageFileName))
            {
                throw new ArgumentException("Filename cannot be null or empty.", "imageFileName");
            }

            // Appending keeps the image extension, so images differing only by extension get
            // separate annotation files.
            return imageFileName + _annotationFileExtension;
        }

        /// <summary>
        /// Calculates the file name for old format annotations.
        /// </summary>
        /// <param name="imageFileName">The image file name.</param>
        /// <returns>Calculated file name for old format annotations.</returns>
        public static string GetOldAnnotationFileName(string imageFileName)
        {
            if (String.IsNullOrEmpty(imageFileName))
            {
                throw new ArgumentException("Filename cannot be null or empty.", "imageFileName");
            }

            // Older scheme replaces the image's extension instead of appending, e.g. "slide.tif"
            // gives "slide.LAN", while the current scheme gives "slide.tif.LAN".
            return Path.ChangeExtension(imageFileName, _annotationFileExtension);
        }

        /// <summary>
        /// Saves the annotations to file.
        /// </summary>
        /// <param name="annotationContainer">The annotation container that holds annotation to save.</param>
        /// <param name="fileName">The name of the LAN file to save annotation to.</param>
        public static void SaveAnnotations(LTANNLib.LEADRasterAnnotationClass annotationContainer, string fileName)
        {
            if (annotationContainer == null)
            {
                throw new ArgumentNullException("annotationContainer");
            }
            // Checked here because AnnSave is given the name unchanged.
            if (String.IsNullOrEmpty(fileName))
            {
                throw new ArgumentException("Annotation filename cannot be null or empty.", "fileName");
            }

            // Stays 0 if AnnSave throws, which the message below reports as "Unknown".
            short resultCode = 0;
            Exception innerException = null;
            try
            {
                // Save annotations
                resultCode = annotationContainer.AnnSave(fileName, LTANNLib.AnnFMTConstants.ANNFMT_NATIVE, false, LTRASTERIOLib.SaveModifyConstants.SAVE_OVERWRITE, 0);
            }
            catch (Exception ex)
            {
                // Ensure this routine always throws exceptions - the below code handles the case 
                // where this exception occurs so save this exception to be passed to the outermost exception.
                innerException = ex;
            }

            // A call that throws leaves resultCode at 0, so the caught exception alone must also
            // count as failure; any nonzero code counts even without an exception.
            if ((resultCode != 0) || (innerException != null))
            {
                // An error occurred saving it
                throw new Exception("Saving annotations failed [Error code: " + (resultCode == 0 ? "Unknown" : resultCode.ToString()) + ", Filename: " + fileName + "].", innerException);
            }
        }
    }
}
