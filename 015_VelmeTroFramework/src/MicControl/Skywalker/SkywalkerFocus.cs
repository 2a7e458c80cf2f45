#region Using directives


using System;
using System.Globalization;
using System.Threading;

using VelmeTro.HardwareModel;

#endregion

namespace VelmeTro.Framework.MicControl.Skywalker
{
	/// <summary>
	/// Implements HardwareModel-based access with the focus of the microscope.
	/// </summary>
	public class SkywalkerFocus : Focus, IDrive, IMcmTypeVariation
	{
		#region Constants and members

        // AHM-property: Adjust / Z-FOCUS
        private const string ZeroPositionIdString = "Z-FOCUS";
        /// <summary>
        /// Compared with the control value passed to OnFocusValueChangedExt to detect that the
        /// Z-FOCUS adjust value changed.
        /// </summary>
        private const int ZeroPositionIdNumber    = 0x00001001;

        /// <summary>
        /// Used by IsMoving as the smallest position change that counts as movement, in microns.
        /// </summary>
        private const double SkywalkerResolution  = 3.0;
        /// <summary>
        /// Wait between the two position reads in IsMoving when the hardware offers no control
        /// state, which makes that getter block for this long.
        /// </summary>
        private const int FocusMovePausePeriod    = 200;  // milliseconds

        private bool _supportsAsync = false;
		private MicComponentBaseClass focusComponent;
		private MicControlBaseClass focus;
		private bool controllable;

        private double nativeZeroPosition;      // in microns
        private double currentPosition;         // in microns with zero adjustment

        // needed for IDrive
        DirectedControlValueAsync dcva = null;
        HaltControlValue hcv = null;


		#endregion

        private FocusComponentType _componentType;

        /// <summary>
        /// The constructor initializes the object and starts the auto-update of the Hardware Model.
        /// </summary>
        /// <param name="root">The microscope component.</param>
        /// <param name="componentType">the type of the component: Basic, Regular or Fine.</param>
		internal SkywalkerFocus (MicroscopeBaseClass root, FocusComponentType componentType)
		{
            if (root != null)
            {
                // A null component type is treated as Regular, which also selects the ZStage actor
                // below rather than ZFineStage.
                if (componentType == null)
                {
                    this._componentType = new FocusComponentTypeRegular();
                }
                else
                {
                    this._componentType = componentType;
                }

                // Runs before the hardware component is looked up, so the limit enforcer exists
                // even if the constructor later throws.
                this.SetComponentType(this._componentType);

                if (this._componentType is FocusComponentTypeFine)
                {
                    focusComponent = root.theMainComponents.GetByTID( (int) KindOfActors.ZFineStage);
                }
                else
                {
                    focusComponent = root.theMainComponents.GetByTID( (int) KindOfActors.ZStage);
                }
                if (focusComponent != null)
                {
                    // Without both control support and a motor, every member guarded by this flag
                    // does nothing and Position reads 0.
                    controllable = (focusComponent.SupportsControl && focusComponent.IsMotorized);
                    if (this.controllable)
                    {
                        this._supportsAsync = focusComponent.SupportsAsyncControl;
                        focus = focusComponent.theControl;
                        // Selects converter 1 before any position is read, because all later reads
                        // and conversions go through the active converter.
                        this.focus.SetMetricsConverter(1);

                        // The zero offset and the cached position are set together under the same
                        // lock that NativeToUser and UserToNative take.
                        lock (this)
                        {
                            this.nativeZeroPosition = ReadZeroPositionFromAhm();
                            currentPosition = ReadPositionFromAhm();  
                        }
                        // Auto-update starts before the handlers are attached, so changes arriving
                        // in between are not reported.
                        focusComponent.StartAutoUpdate();
                        this.focus.OnCurrentValueChangedExt += new MicControlBaseClass.CurrentValueChangedExt (OnFocusValueChangedExt);
                        this.focus.OnCurrentValueChanged += new MicControlBaseClass.CurrentValueChanged (this.focus_OnCurrentValueChanged); 

                        //Initialize the objects for DriveStart and DriveStop function calls.
                        if (this.focus.SupportDirectedAsyncControl == true)
                        {
                            // The continuous drive is available only when both the directed async
                            // and the halt interfaces are found; DriveStart checks for both.
                            Interfaces interfaces = focusComponent.theUnit.GetInterfaces();
                            if (interfaces != null)
                            {
                                Interface iface = interfaces.FindInterface (0x0000010C);
                                // FindInterface may return null, and this line does not check for
                                // it.
                                dcva = iface.GetObject() as DirectedControlValueAsync;
                            }
               
                            if (this.focus.SupportHaltControl == true)
                            {
                                interfaces = focusComponent.theUnit.GetInterfaces();
                                if (interfaces != null)
                                {
                                    Interface iface = interfaces.FindInterface (0x0000010B);
                                    hcv = iface.GetObject() as HaltControlValue;
                                }
                            }
                        }

                        // check in order to support backward compatibility
                        if (focusComponent.theLimitControlValue == null)
                        {
                            // Without a hardware limit control, the stored limits are seeded from
                            // the hardware min and max, converted to user coordinates.
                            base.UpperLimit = NativeToUser(this.focus.theActiveMetricsConverter.GetMetricsValue(this.focus.MaxValue));
                            base.LowerLimit = NativeToUser(this.focus.theActiveMetricsConverter.GetMetricsValue(this.focus.MinValue));
                        }

                    }
                }
                else
                {
                    throw new HardwareNotSupportedException();
                }
            }
            else
            {
                throw new System.ArgumentException("root must not be null", "root");
            }
        }

        /// <summary>
        /// Deinitializes the object.
        /// </summary>
        public override void Destroy ()
        {
            // Unsubscribing with a new delegate instance works because delegate equality compares
            // target and method.
            if (this.controllable)
            {
                focusComponent.StopAutoUpdate();

                this.focus.OnCurrentValueChangedExt -= new MicControlBaseClass.CurrentValueChangedExt (OnFocusValueChangedExt);
                this.focus.OnCurrentValueChanged -= new MicControlBaseClass.CurrentValueChanged (this.focus_OnCurrentValueChanged);
            }
        }

        /// <summary>
        /// Provides the current focus position.
        /// </summary>
        public override double Position
        {
            get
            {
                double focusPosition = 0;

                if (this.controllable)
                {
                    // This always validates the initial 0, so the exception branch cannot be
                    // reached and the cached position is returned without being checked.
                    if (ValidateDouble(focusPosition))
                    {
                        lock (this)
                        {
                            focusPosition = this.currentPosition;
                        }
                    }
                    else
                    {
                        throw new System.ArgumentException(Resources.GetString("invalidFloat") + focusPosition.ToString(CultureInfo.CurrentCulture));
                    }
                }
                return focusPosition; 
            }
        }

        /// <summary>
        /// Makes sure no NaN values are being returned.
        /// </summary>
        /// <returns><c>true</c>, if all is okay; <c>false</c>, otherwise.</returns>
        static private bool ValidateDouble(double doubleValue)
        {
            return (!double.IsNaN(doubleValue) && !double.IsInfinity(doubleValue));
        }

        /// <summary>
        /// Moves the focus to the absolute position. It is relative to the position that was set after calling <c>SetZeroPosition</c>.
        /// </summary>
        public override void MoveTo (double position)
        {
            if (this.controllable)
            {
                if (this.EnforceLimits)
                {
                    // Both bounds are inclusive, so a position exactly on a limit is accepted.
                    if (position < LowerLimit || position > UpperLimit)
                    {
                        string message = Resources.GetString("compromiseLimits") + position.ToString(CultureInfo.CurrentCulture);
                        throw new ArgumentOutOfRangeException(message);
                    }
                }

                focus.CurrentMetricsValue = UserToNative(position); // position is in microns
            }
        }

        /// <summary>
        /// Moves the relative amount specified by the <c>difference</c> parameter, which is a floating point value 
        /// expressed in the same units as all other GUILibrary positions and distances (that is, microns).
        /// </summary>
        /// <param name="difference">Amount that controlls the difference of the movement.</param>
        public override void MoveRelative(double difference)
        {
            if (this.controllable)
            {
                // A NaN or infinite difference skips the limit check and is passed on to the
                // hardware.
                if (this.EnforceLimits && ValidateDouble(difference))
                {
                    double currentPos = this.Position;

                    if ((currentPos + difference < LowerLimit) || (currentPos + difference > UpperLimit))
                    {
                        double moveToPos = currentPos + difference;
                        string message = Resources.GetString("compromiseLimits") + moveToPos.ToString(CultureInfo.CurrentCulture);
                        throw new ArgumentOutOfRangeException(message);
                    }
                }

                // A delta move sends the difference in machine units; otherwise the absolute
                // target is computed from the cached position.
                if (focus.SupportDeltaControl)
                {
                    focus.DeltaValue = MicronsToMachineUnits(difference);
                }
                else
                {
                    focus.CurrentMetricsValue = UserToNative(this.Position + difference);
                }
            }
        }

		/// <summary>
		/// Returns if the focus is allowed to run asynchronously. Typically, an MtPlan would run the focus following other 
        /// foregrounded components in order to obtain parfocality, and then foreground the focus. However,
        /// when the  focus does not support an asynchronous move this is not allowed.
		/// </summary>
		/// <returns>if the focus is able to run asynchronously.</returns>
		public override bool SupportsAsync
		{
			get
			{
				return _supportsAsync;
			}
		}

		/// <summary>
		/// The maximum position of the focus.
		/// </summary>
		public override double MaxPosition
		{
			get
            {
                double maxPosition = 0;
                if (this.controllable)
                {
                    maxPosition = NativeToUser(this.focus.theActiveMetricsConverter.GetMetricsValue(this.focus.MaxValue));
                }
                return maxPosition;
            }
		}

		/// <summary>
		/// The minimum position of the focus.
		/// </summary>
		public override double MinPosition
		{
			get
            {
                double minPosition = 0;
                if (this.controllable)
                {
                    minPosition = NativeToUser(this.focus.theActiveMetricsConverter.GetMetricsValue(this.focus.MinValue));
                }
                return minPosition;
            }
		}


		/// <summary>
		/// Checks whether focus is currently moving.
		/// </summary>
		/// <returns>If the focus is currently moving.</returns>
		public override bool IsMoving
		{
			get
			{
				bool focusMoving = false;

                const int basicControlState = 0x0000010A;

                // GetInterfaces() is dereferenced without a null check, unlike the constructor.
                HardwareModel.Interface iface = focusComponent.theUnit.GetInterfaces().FindInterface(basicControlState);
                BasicControlState controlState = null;
                if (iface != null)
                    {
                        controlState = iface.GetObject() as BasicControlState;

                        if (controlState != null)
                        {
                            focusMoving = controlState.IsChanging();
                        }
                    }

                if (controlState == null && this.controllable)
                {
                    // Test if the focus position changes:
                    double positionAtStart = this.ReadPositionFromAhm();
                    System.Threading.Thread.Sleep(FocusMovePausePeriod);
                    double positionLater = this.ReadPositionFromAhm();
                    // Moving is reported only when the two reads differ by more than Resolution;
                    // for example, 0.0 and 3.5 differ by 3.5, more than 3.0.
                    focusMoving = Math.Abs(positionAtStart - positionLater) > this.Resolution;
                }
                return focusMoving;
			}
		}

		/// <summary>
        /// The minimum increment by which the focus can be changed. <c>Move</c> can manage
        /// increments smaller than the resolution, but the position won't change.
		/// </summary>
		/// <returns>The minimum focus change possible.</returns>
		public override double Resolution
		{
			get
            {
                return SkywalkerResolution;
            }
		}

		/// <summary>
		/// The highest focus position allowed.
		/// </summary>
		public override double UpperLimit
		{
			get
			{
                double upperLimit = 0;
                // When the hardware provides a limit control, it is authoritative, and the value
                // stored in the base class is neither read nor written.
                if (this.focusComponent.theLimitControlValue != null)
                {
                    upperLimit = NativeToUser(MachineUnitsToMicrons(this.focusComponent.theLimitControlValue.MaxControlValue()));
                }
                else
                {
                    upperLimit = base.UpperLimit;
                }
                return upperLimit;
			}
            set
            {
                if (this.focusComponent.theLimitControlValue != null)
                {
                    // Converted in order user to native to machine units, the reverse of the
                    // getter.
                    this.focusComponent.theLimitControlValue.SetMaxControlValue(MicronsToMachineUnits(UserToNative(value)));
                }
                else
                {
                    base.UpperLimit = value;
                }
            }
		}

		/// <summary>
		/// The lowest focus position allowed.
		/// </summary>
		public override double LowerLimit
		{
			get
            {
                double lowerLimit = 0;
                if (this.focusComponent.theLimitControlValue != null)
                {
                    lowerLimit = NativeToUser(MachineUnitsToMicrons(this.focusComponent.theLimitControlValue.MinControlValue()));
                }
                else
                {
                    lowerLimit = base.LowerLimit;
                }
                return lowerLimit;
            }
            set
            {
                if (this.focusComponent.theLimitControlValue != null)
                {
                    this.focusComponent.theLimitControlValue.SetMinControlValue(MicronsToMachineUnits(UserToNative(value)));
                }
                else
                {
                    base.LowerLimit = value;
                }
            }
		}

        #region Converting position

        /// <summary>
        /// Converts the position from the hardware to the user position and stores its zero position offset.
        /// </summary>
        /// <param name="position">Hardware position.</param>
        /// <returns>Native position.</returns>
        protected double NativeToUser(double position)
        {
            lock (this)
            {
                // Native 10 with a zero offset of 4 gives a user position of 6; UserToNative adds
                // the offset back.
                position = position - this.nativeZeroPosition;   // so the next higher position, but still below zero position, returns a small negative value
                return position;
            }
        }

        /// <summary>
        /// Converts the position from the user position to the hardware position and stores its zero position offset.
        /// </summary>
        /// <param name="position">User position.</param>
        /// <returns>Hardware position.</returns>
        protected double UserToNative(double position)
        {
            lock (this)
            {
                position = position + this.nativeZeroPosition;
                return position;
            }
        }

        /// <summary>
        /// Converts machine units to micron.
        /// </summary>
        /// <param name="machineValue">value in machine units.</param>
        /// <returns>value in micron.</returns>
        protected double MachineUnitsToMicrons(int machineValue)
        {
            return this.focusComponent.theControl.theActiveMetricsConverter.GetMetricsValue(machineValue);
        }

        /// <summary>
        /// Converts micron to machine units.
        /// </summary>
        /// <param name="micronsValue">value in micron.</param>
        /// <returns>value in machine units.</returns>
        protected int MicronsToMachineUnits(double micronsValue)
        {
            return this.focus.theActiveMetricsConverter.GetControlValue(micronsValue);
        }

        /// <summary>
        /// Determines the native zero position
        /// </summary>
        /// <returns>zero position in microns</returns>
        protected double ReadZeroPositionFromAhm()
        {
            // in microns:
            return 0.0;
        }

        /// <summary>
        /// Reads the current focus position from AHM
        /// </summary>
        /// <returns>The current focus position in microns.</returns>
        protected double ReadPositionFromAhm()
        {
            return NativeToUser(this.focus.CurrentMetricsValue);
        }

        /// <summary>
        /// Sets a new zero position in AHM
        /// </summary>
        /// <param name="position"></param>
        protected void ApplyZeroPositionToAhm(double position)
        {
            position = UserToNative(position);
            int AhmZeroValue = this.MicronsToMachineUnits(position);

            // Writes the zero position to the hardware's Z-FOCUS defined control value; the change
            // comes back through OnFocusValueChangedExt.
            focusComponent.theDefinedControlValues[ZeroPositionIdString].Value = AhmZeroValue;
        }

        protected enum PositionStatus
        {
            WithinLimits = 0,
            UpperLimitExceeded,
            LowerLimitExceeded,
        }

        /// <summary>
        /// Checks whether input position is within limits defined in AHM
        /// </summary>
        /// <param name="position">position to check in microns</param>
        /// <param name="status">The kind of limit exceeded</param>
        /// <returns>true if within limits</returns>
        protected bool PositionWithinLimits(double position, PositionStatus status)
        {
            // The status parameter is passed by value, so the caller sees only the returned bool
            // and not the limit that was exceeded.
            status = PositionStatus.WithinLimits;

            if (position > UpperLimit)
            {
                status = PositionStatus.UpperLimitExceeded;
            }
            else if (position < LowerLimit)
            {
                status = PositionStatus.LowerLimitExceeded;
            }
            return (status == PositionStatus.WithinLimits);
        }

        #endregion

        /// <summary>
        ///  Called when any value is changed in AHM.
        /// </summary>
        protected void OnFocusValueChangedExt (object sender, int interfaceId, int newControlValue)
        {
            // Reacts only to the Z-FOCUS adjust value; other defined-value changes are ignored.
            if (interfaceId == 0x00000110 && // interfaceID for DefinedControlValue [Adjust]
                newControlValue == ZeroPositionIdNumber)
            {
                // The zero offset must be re-read before the position, because ReadPositionFromAhm
                // subtracts that offset.
                this.nativeZeroPosition = this.ReadZeroPositionFromAhm();
                this.currentPosition = this.ReadPositionFromAhm();
                OnPositionChanged(this, new FocusPositionChangedEventArgs( this.currentPosition));
            }
        }

        /// <summary>
        /// Called when the focus value is changed in the Hardware Model.
        /// </summary>
        private void focus_OnCurrentValueChanged (object sender, int newFocusPosition)
        {
            // This handler writes the cached position without the lock that the Position getter
            // takes.
            this.currentPosition = NativeToUser(MachineUnitsToMicrons(newFocusPosition));
            OnPositionChanged(this, new FocusPositionChangedEventArgs(this.currentPosition));
        }

        #region Implementation of IDrive interface

        /// <summary>
        /// Drives the focus in a given direction.
        /// </summary>
        /// <param name="driveDirection">Specifies the direction: Up or Down.</param>
        public void DriveStart (MicControl.DriveDirection driveDirection)
        {
            if ((this.dcva != null) && (this.hcv != null))
            {
                // Up drives towards the maximum control value and Down towards the minimum.
                if (driveDirection == DriveDirection.Up)
                {
                    this.dcva.StartTowardsMax();
                }
                else
                {
                    this.dcva.StartTowardsMin();
                }
            }
        }

        /// <summary>
        /// Stops the focus drive.
        /// </summary>
        public void DriveStop ()
        {
            if (this.hcv != null)
            {
                this.hcv.Halt();
            }
        }

        #endregion
	}
}
