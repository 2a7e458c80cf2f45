using Microsoft.DirectX.Direct3D;
using System;

namespace VelmeTro.Framework.DisplayEngine
{
    /// <summary>
    /// This class contains all data needed for the reset event.
    /// </summary>
    public class ResetEventArgs : EventArgs
    {
        private readonly Device _graphicsDevice;

        public ResetEventArgs(Device graphicsDevice)
        {
            // The device is stored before the check, but an exception leaves no object behind, so
            // the instance always holds a device.
            _graphicsDevice = graphicsDevice;
            if (_graphicsDevice == null)
            {
                // Throws NullReferenceException rather than ArgumentNullException; callers
                // catching by type must expect this one.
                throw new NullReferenceException();
            }
        }

        /// <summary>
        /// The current graphic device, which should be reset.
        /// </summary>
        public Device GraphicsDevice
        {
            get { return _graphicsDevice; }
        }
    }
}
