using System;
using Leadtools;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Arguments of GrabbedImageSaved: the file a captured image was saved to and the image.
    /// </summary>
    public class GrabbedImageSavedEventArgs : EventArgs
    {
        public GrabbedImageSavedEventArgs(string filename, IRasterImage image)
        {
            this.filename = filename;
            this.image = image;
        }

        public string Filename
        {
            get { return filename; }
        }

        public IRasterImage Image
        {
            get { return image; }
        }

        private readonly string filename;
        private readonly IRasterImage image;
    }

    /// <summary>
    /// Arguments of SavingImage and SavingGrabbedImage: the file about to be written and the image.
    /// </summary>
    public class SavingImageEventArgs : EventArgs
    {
        public SavingImageEventArgs(string filename, IRasterImage image)
        {
            this.filename = filename;
            this.image = image;
        }

        private readonly string filename;
        private readonly IRasterImage image;
    }

    /// <summary>
    /// Arguments of GrabbedImage: the image taken from the camera.
    /// </summary>
    public class ImageGrabbedEventArgs : EventArgs
    {
        public ImageGrabbedEventArgs(IRasterImage image)
        {
            this.image = image;
        }

        private readonly IRasterImage image;
    }
}
