using System;
using VelmeTro.HardwareModel;

namespace VelmeTro.Framework.MicControl
{
    /// <summary>
    /// Base class for the focus drive. Subclasses communicate with the hardware and originate the <c>PositionChanged</c> event.
    /// </summary>
    /// <remarks>This is an abstract class that serves as a base class for a focus implementation.
    /// <c>HardwareCore</c> contains the only implementation currently available, <c>MicControl.Skywalker.SkywalkerFocus</c>.</remarks>
    public abstract class Focus : IMcmTypeVariation
    {
        #region FocusMovingState

        protected enum FocusMovingState
        {
            DontKnow,
            NotMoving,
            Moving,
        }

        #endregion

        public event FocusPositionChangedEventHandler PositionChanged;

        public abstract double Position
        {
            get;
        }

        public abstract double MaxPosition
        {
            get;
        }

        public abstract double MinPosition
        {
            get;
        }

        public abstract bool IsMoving
        {
            get;
        }

        public virtual bool SupportsAsync
        {
            get { return true; }
        }

        private double _lowerLimit = Double.MinValue;
        /// <summary>
        /// The lower bound; the theoretical minimum position.
        /// </summary>
        public virtual double LowerLimit
        {
            get
            {
                // A NaN limit from the enforcer means it sets no bound, so the locally stored
                // value is used instead.
                double result = LimitEnforcer.LowerLimit;
                if (Double.IsNaN(result))
                  result = _lowerLimit;
                return result;
            }
            set
            {
                _lowerLimit = value;
            }
        }

        private double _upperLimit = Double.MaxValue;
        /// <summary>
        /// The upper bound; the theoretical maximum position.
        /// </summary>
        public virtual double UpperLimit
        {
            get
            {
                // A NaN upper limit from the enforcer falls back to the stored value, which
                // defaults to Double.MaxValue and so imposes no bound until set.
                double result = LimitEnforcer.UpperLimit;
                if (Double.IsNaN(result))
                  result = _upperLimit;
                return result;
            }
            set
            {
                _upperLimit = value;
            }
        }

        /// <summary>
        /// The finest increment that the focus can move in microns.
        /// </summary>
        public abstract double Resolution
        {
            get;
        }

        public abstract void MoveTo(double position);

        public abstract void MoveRelative(double difference);

        public abstract void Destroy();

        /// <summary>
        ///  Triggers the PositionChanged event.
        /// </summary>
        protected void OnPositionChanged(object sender, FocusPositionChangedEventArgs e)
        {
            // Raising with no subscribers is skipped, since invoking a null delegate would throw.
            if (PositionChanged != null)
                PositionChanged(sender, e);
        }

        /// <summary>
        /// The default constructor.
        /// </summary>
        protected Focus()
        { }
        
        #region LimitEnforcer

        /// <summary>
        ///   Provides the actual bounds imposed by the hardware.
        /// </summary>
        protected ZPositionLimitEnforcer LimitEnforcer;

        /// <summary>
        /// Off by default, so moves are passed to the hardware unchecked until a caller opts in.
        /// </summary>
        bool _enforceLimits = false;
        /// <summary>
        /// If set to <c>true</c>, then <c>MoveTo</c> and <c>MoveRelative</c> will check the bounds
        /// and throw an exception if the caller tries to move beyond those bounds.
        /// If set to <c>false</c>, then this checking is not performed.
        /// </summary>
        public bool EnforceLimits
        {
            get { return _enforceLimits; }
            set { _enforceLimits = value; }
        }

        #endregion

        #region IMcmTypeVariation Members

        public void SetComponentType(FocusComponentType componentType)
        {
            // Any previous enforcer is shut down first so that only one enforcer at a time
            // observes the device kit.
            if (LimitEnforcer != null)
              {
                LimitEnforcer.Shutdown();
                LimitEnforcer = null;
              }

            // A component type that is neither Fine nor Regular leaves LimitEnforcer null, and the
            // limit getters in this class then dereference a null field.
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
