/*
 * Implements IImageStream with no behaviour. Start and stop do nothing, the stream always reports
 * that it is not running, and GetImageControl returns null, so callers must handle a null control.
 */
using VelmeTro.Imaging;

namespace VelmeTro.Framework.CameraHelpers
{
    internal class NullImageStream : IImageStream
    {
        #region IImageStream Members

        public void StopStream()
        {
            // Nothing to do
        }

        public IImageControl GetImageControl()
        {
            // No image control
            return null;
        }

        public bool IsStreamRunning()
        {
            return false;
        }

        public void StartStream()
        {
            // Nothing to do
        }

        #endregion
    }
}
