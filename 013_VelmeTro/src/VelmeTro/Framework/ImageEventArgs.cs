using System;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Arguments of ImageSaved: the file the image was saved to.
    /// </summary>
    public class ImageSavedEventArgs : EventArgs
    {
        public ImageSavedEventArgs(string imageFileName)
        {
            this.imageFileName = imageFileName;
        }

        public string ImageFileName
        {
            get { return imageFileName; }
        }

        private readonly string imageFileName;
    }

    /// <summary>
    /// Arguments of ImageViewerStateChanged: the new state of the viewer.
    /// </summary>
    public class ImageViewerStateChangedEventArgs : EventArgs
    {
        public ImageViewerStateChangedEventArgs(ImageViewerState state)
        {
            this.state = state;
        }

        public ImageViewerState State
        {
            get { return state; }
        }

        private readonly ImageViewerState state;
    }

    /// <summary>
    /// Arguments of LiveCalibrationChanged: the new live calibration.
    /// </summary>
    public class LiveCalibrationEventArgs : EventArgs
    {
        public LiveCalibrationEventArgs(Calibration calibration)
        {
            this.calibration = calibration;
        }

        private readonly Calibration calibration;
    }

    /// <summary>
    /// Arguments of the folder events of the browser: the folder concerned.
    /// </summary>
    public class DirectoryBrowserEventArgs : EventArgs
    {
        public DirectoryBrowserEventArgs(string folder)
        {
            this.folder = folder;
        }

        public string Folder
        {
            get { return folder; }
        }

        private readonly string folder;
    }

    /// <summary>
    /// Arguments of ImageStateEventHandler.
    /// </summary>
    public class ImageStateEventArgs : EventArgs
    {
    }
}
