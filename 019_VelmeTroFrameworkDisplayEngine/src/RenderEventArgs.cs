using System;
using Microsoft.DirectX.Direct3D;

namespace VelmeTro.Framework.DisplayEngine
{
    /// <summary>
    /// Rendering also should include current graphic device as it can be used
    /// e.g. for selecting the best shaders for the current hardware.
    /// </summary>
    public class RenderEventArgs : EventArgs
    {

        /// <summary>
        /// The device is required; the coordinate info may be null.
        /// </summary>
        public RenderEventArgs(Device graphicsDevice, ICoordinateInfoProvider coordInfo)
        {
            if (graphicsDevice == null)
            {
                throw new ArgumentNullException("graphicsDevice");
            }
            // Both values are set only here, so they stay fixed for the life of the event.
            GraphicsDevice = graphicsDevice;
            CoordinateInfo = coordInfo;
        }

        public Device GraphicsDevice { get; private set;}

        public ICoordinateInfoProvider CoordinateInfo { get; private set;}
    }
}
