using VelmeTro.Framework;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Eventhandler which is called if an image is taken from the camera. With the event arguments of the <see cref="ImageGrabbedEventArgs"/> class you get access to the grabbed image.
    /// </summary>
    public delegate void ImageGrabbedEventHandler(object sender, ImageGrabbedEventArgs e);

    /// <summary>
    /// Eventhandler which is called if an image has been saved. With the event arguments of the <see cref="ImageSavedEventArgs"/> class you get access to the saved image.
    /// </summary>
    public delegate void ImageSavedEventHandler(object sender, ImageSavedEventArgs e);
}
