using System;
using VelmeTro.HardwareModel;

namespace VelmeTro.Framework.MicControl
{
    /// <summary>
    /// Base class for the focus drive. Subclasses communicate with the hardware and originate the <c>PositionChanged</c> event.
    /// </summary>
    /// <remarks>This is an abstract class that serves as a base class for a focus implementation.
    /// <c>HardwareCore</c> contains the only implementation currently available, <c>MicControl.Skywalker.SkywalkerFocus</c>.</remarks>
    public abstract partial class Focus : IMcmTypeVariation
    {
        #region FocusMovingState

        protected enum FocusMovingState
        {
            DontKnow,
            NotMoving,
            Moving,
        }

        #endregion

        #region LimitEnforcer

        /// <summary>
        ///   Provides the actual bounds imposed by the hardware.
        /// </summary>
        protected ZPositionLimitEnforcer LimitEnforcer;

        #endregion

        #region IMcmTypeVariation Members

        private void SetLimitEnforcer(FocusComponentType componentType)
        {
            // Any previous enforcer is shut down first so that only one enforcer at a time
            // observes the device kit.
            if (LimitEnforcer != null)
              {
                LimitEnforcer.Shutdown();
                LimitEnforcer = null;
              }

            // A component type that is neither Fine nor Regular leaves LimitEnforcer null; the
            // limit getters then use the stored limits.
            if (componentType is FocusComponentTypeFine)
              {
                LimitEnforcer = new ZFineStageLimitEnforcer();
              }
            else if (componentType is FocusComponentTypeRegular)
              {
                LimitEnforcer = new ZRegularStageLimitEnforcer();
              }

            if (LimitEnforcer != null)
              {
                LimitEnforcer.ObserveDeviceKit();
              }
        }
        #endregion
    }
}
