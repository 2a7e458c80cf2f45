using System;
using VelmeTro.Framework.FrameworkKernel;

namespace VelmeTro.Framework.MicControl
{
    /// <summary>
    /// Focus. Allows the client to either move to an absolute position or by
    /// a relative difference. The client may also check the current position and
    /// the position boundaries. Note: this class is atill virtual so that it can
    /// serve as a base class for classes such as IX81F which may differ from the normal.
    /// </summary>
    /// <remarks>This class is still virtual so that it can serve as a base class for
    /// classes such as IX81F which may differ from the normal. Expected implementations of
    /// this class should be one per microscope type</remarks>
    public abstract partial class Focus : IMcmComponent, IMcmTypeVariation
    {
        #region Member Data Members

        /// <summary>
        /// These are the software limits in user microns, relative to the zero position. They are 0
        /// until set.
        /// </summary>
        double upperLimit;		// upper software limit
        double lowerLimit;		// lower software limit
        /// <summary>
        /// Enforcement is off by default, so moves are not checked against the software limits
        /// until this is set.
        /// </summary>
        bool enforceLimits;		// should limits be enforced?
        /// <summary>
        /// This stays false unless an implementation reports HardwareLimitsSupported. See the
        /// UseHardwareLimits setter.
        /// </summary>
        bool useHardwareLimits = false;	// should hardware limits be used?

        #endregion

        #region Events

        /// <summary>
        /// See <seealso cref="PositionChanged"/>
        /// </summary>
        public delegate void PositionChangedEventHandler(object sender, FocusPositionChangedEventArgs e);

        /// <summary>
        /// Event that is raised when the focus position has changed.
        /// </summary>
        public static event PositionChangedEventHandler PositionChanged;

        /// <summary>
        /// Invokes a position changed event.
        /// </summary>
        /// <param name="sender">The MicroscopeControl object that is sending the event.</param>
        /// <param name="e">The details of the position change.</param>
        protected void OnPositionChanged(object sender, FocusPositionChangedEventArgs e)
        {
            // The event is static, so one subscription receives focus changes from every Focus
            // instance. It is raised on the calling thread.
            if (PositionChanged != null)
                PositionChanged(sender, e);
        }


        #region LimitChanged

        /// <summary>
        /// Event raised when the value in software focus limit is changed.
        /// </summary>
        public static event EventHandler LimitChanged;

        /// <summary>
        /// Raises the limit changed event
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="LimitChangedEventArgs"/> instance
        /// containing the event data.</param>
        protected void OnLimitChanged(object sender, LimitChangedEventArgs e)
        {
            // The event is declared as EventHandler but raised with LimitChangedEventArgs, so
            // handlers must cast e to read the data.
            if (LimitChanged != null)
            {
                LimitChanged(sender, e);
            }
        }

        #endregion

        #endregion

        #region Static Data Members and Functions
        /// <summary>
        /// Contains a well-known, stable ASCII identifier for this component
        /// type.
        /// </summary>
        public const string Identifier = "focus";

        /// <summary>
        /// A single shared Regular type object is used as the default for every focus that does not
        /// call SetComponentType.
        /// </summary>
        private static FocusComponentType defaultComponentType = new FocusComponentTypeRegular();
        #endregion Static Data Members and Functions

        #region Instance Data Members
		/// <summary>Component type of the focus controller</summary>
		private FocusComponentType _componentType;
        #endregion Instance Data Members

        #region Abstract Members

        #region Behavior

        /// <summary>
        /// Shutdown/destroy this object cleanly. This may be called by the
        /// client explicitly(for completeness) or by the controller class.
        /// This function releases any resources/file handles/memory held
        /// by it prior to the client releasing its object reference.
        /// </summary>
        public abstract void Destroy();

        #endregion Behavior

        #region Properties

        /// <summary>
        /// The current position. This returns a double representing the current
        /// position in microns, in the range held in the AHM. The value returned
        /// is relative to the zero position.
        /// </summary>
        public abstract double Position { get; }

        /// <summary>
        /// Go to an absolute position at the current slew rate
        /// </summary>
        /// <param name="position">target position in microns</param>
        public abstract void MoveTo(double position);

        /// <summary>
        /// Go to a relative position at the current slew rate.
        /// </summary>
        /// <param name="difference">difference to current position in microns</param>
        public abstract void MoveRelative(double difference);

        /// <summary>
        /// Upper limit of the focus. This is a hard limit which will never be breached regardless of the setting of EnforceLimits
        /// </summary>
        public abstract double MaxPosition { get; }

        /// <summary>
        /// Lower limit of the focus. This is a hard limit which will never be breached regardless of the setting of EnforceLimits
        /// </summary>
        public abstract double MinPosition { get; }

        /// <summary>
        /// Returns the drive moving state.
        /// </summary>
        /// <returns>true if the drive is still running; false otherwise</returns>
        public abstract bool IsMoving { get; }

        /// <summary>
        /// Get the resolution of the focus drive.
        /// </summary>
        /// <returns>resolution in microns</returns>
        public abstract double Resolution { get; }

        /// <summary>
        /// Whether this Focus  implementation supports asynchronously moving the drive.
        /// </summary>
        /// <returns>True if the implementation supports asynchronous operation, or False
        /// if it does not</returns>
        public abstract bool SupportsAsync { get; }
        #endregion Properties

        #endregion Abstract Members

        #region Virtual Members
        /// <summary>
        /// Regular private constructor that initialises the <see cref="ComponentType"/> to the
        /// <see cref="Focus.DefaultComponentType"/>
        /// </summary>
        protected Focus()
        {
            // Every focus starts as the Regular type. Factories that need another type replace it
            // through SetComponentType.
            _componentType = Focus.DefaultComponentType;
        }

        /// <summary>
        /// Gets the default component type
        /// </summary>
        /// <remarks>This is held as a separate property because a static constructor could not be used.</remarks>
        public static FocusComponentType DefaultComponentType
        {
            get
            {
                return defaultComponentType;
            }
        }

        /// <summary>
        /// Overrides the type of the focus controller, and should only be used by factory
        /// implementations. Once the Component is constructed it should not change
        /// </summary>
        /// <param name="componentType"></param>
        protected void SetComponentType(FocusComponentType componentType)
        {
            // Nothing stops a later call. The rule that the type stays fixed after construction is
            // kept only by convention.
            _componentType = componentType;
            SetLimitEnforcer(componentType);
        }

        /// <summary>
        /// The component type
        /// </summary>
        /// <value>A reference to the corresponding <see cref="FocusComponentType"/> singleton instance.</value>
        public VelmeTro.Framework.MicControl.IMcmComponentType ComponentType
        {
            get
            {
                return _componentType;
            }
        }
        #region Behaviour

        /// <summary>
        /// Define the software upper limit
        /// </summary>
        virtual public double UpperLimit
        {
            get
            {
                // A NaN limit from the enforcer (or no enforcer) sets no bound, so the stored value is used.
                double result = LimitEnforcer != null ? LimitEnforcer.UpperLimit : Double.NaN;
                return Double.IsNaN(result) ? this.upperLimit : result;
            }
            set
            {
                this.upperLimit = value;
            }
        }

        /// <summary>
        /// Define the lower software limit
        /// </summary>
        virtual public double LowerLimit
        {
            get
            {
                // A NaN limit from the enforcer (or no enforcer) sets no bound, so the stored value is used.
                double result = LimitEnforcer != null ? LimitEnforcer.LowerLimit : Double.NaN;
                return Double.IsNaN(result) ? this.lowerLimit : result;
            }
            set
            {
                this.lowerLimit = value;
            }
        }

        /// <summary>
        /// Whether or not to use hardware limits.  The default value is false.
        /// </summary>
        public virtual bool UseHardwareLimits
        {
            get
            {
                return this.useHardwareLimits;
            }
            set
            {
                // A request is silently ignored when the implementation does not support hardware
                // limits, so the flag stays false.
                if (HardwareLimitsSupported == true)
                {
                    this.useHardwareLimits = value;
                }
            }
        }

        /// <summary>
        /// If true then we are able to support hardware limits
        /// </summary>
        public virtual bool HardwareLimitsSupported
        {
            get
            {
                // By default there is no hardware limit support, so UseHardwareLimits cannot be
                // switched on.
                return false;
            }
        }

        /// <summary>
        /// Whether or not limits should be obeyed
        /// </summary>
        virtual public bool EnforceLimits
        {
            get
            {
                return this.enforceLimits;
            }
            set
            {
                this.enforceLimits = value;
            }
        }
        #endregion

        #endregion Virtual Members

        #region Static Methods
        #endregion Static Methods
    }
}
