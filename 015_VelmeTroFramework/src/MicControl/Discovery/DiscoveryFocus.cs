using System;
using System.Globalization;
using System.Timers;
using System.Threading;
using ALRINOR = VelmeTro.HardwareModel;
using Microsoft.Win32;
using ControlModel = VelmeTro.HardwareModel.ControlModel;

using Lmd;

namespace VelmeTro.Framework.MicControl.Discovery
{
	/// <summary>
	/// Implementation of the 'Focus' interface for Discovery.
	/// </summary>
	public class DiscoveryFocus : Focus, IDrive, IAsyncFocus, IDisposable
	{
		#region Constants of Discovery Focus

		/// <summary>
		/// This is the key of the zero-position entry in the defined control values. The same key
		/// is used for reading, writing and the hardware upper limit.
		/// </summary>
		private const string ZeroPositionIdString = "Z-FOCUS";
		/// <summary>
		/// A zero-interface callback carrying this value means that the zero position was
		/// redefined.
		/// </summary>
		private const int ZeroPositionIdNumber = 4097;

		/// <summary>
		/// This is a fixed resolution in microns. IsMoving also uses it as the threshold for
		/// movement while polling.
		/// </summary>
		private const double DiscoveryResolution = 0.5;

		/// <summary>
		/// The pause between the two position readings taken by IsMoving while polling. It blocks
		/// the caller for this long.
		/// </summary>
		private const int FocusMovePausePeriod = 200; //milliseconds

		#endregion Constants of Discovery Focus

		#region Inner Types of Discovery Focus

		/// <summary>
		/// This type defines the focus position status under the given position value.
		/// </summary>
		protected enum PositionStatus
		{
			/// <summary>
			/// The position is within the limts between the upper limit and the lower limit
			/// </summary>
			WithinLimits,
			/// <summary>
			/// The position exceeds the upper limt.
			/// </summary>
			UpperLimitExceeded,
			/// <summary>
			/// The position is smaller than the lower limt which exceed the lower limit
			/// </summary>
			LowerLimitExceeded
		};

		#endregion Inner Types of Discovery Focus

		/// <summary>
		/// The single focus object. It is created and cleared only while m_lock is held.
		/// </summary>
		private static DiscoveryFocus m_instance = null;	// the singleton focus object

		private bool _supportsAsync = false; //Whether this focus implementation supports asynchronous operation or not

		private MicComponentBaseClass focusComponent; 	//The Discovery focus component
		private MicControlBaseClass focus; 				// the discovery focus control

		// the position of the focus at zero position, which means the relative position
		// relative to the original position of physics device.
		// It is a private member variable to allow spontaneous change from somewhere
		// inside this class
		private bool controllable;              		// is the focus controllable?
		/// <summary>
		/// All positions exposed by this class are native microns minus this value.
		/// </summary>
		private double nativeZeroPosition;				// native zero - exposed position is relative to this
		private double currentPosition;					// current focus position


		/// <summary>
		/// This is obtained only when directed async control is supported. Otherwise it stays null,
		/// and DriveStart does nothing.
		/// </summary>
		private ALRINOR.DirectedControlValueAsync dcva;
		private ALRINOR.HaltControlValue hcv;

		private MicroscopeAsyncResult micAsyncResult;

		private bool disposed;


		/// <summary>
		/// This method is internal to this assembly and can only creates an instance of this class
		/// if the focus is controlable.
		/// </summary>
		/// <param name="root">The microscope root object</param>
		/// <param name="componentType">The component type which is used to investigate if an instance of this component type is allowed</param>
		/// <returns>An instance of the focus class if it is controllable, otherwise returns null.</returns>
		internal static DiscoveryFocus Create(MicroscopeBaseClass root, FocusComponentType componentType)
		{
			DiscoveryFocus returnValue;
			// The lock keeps two concurrent callers from both building an instance.
			lock (m_lock)
			{
				// This is an exact type comparison. Only FocusComponentTypeFine itself is refused;
				// other types, including null, take the normal path.
				if (componentType != null && componentType.GetType() == typeof(FocusComponentTypeFine))
				{
					//This component is only allowed to be created via an affiliate factory
					returnValue = null;
				}
				else
				{
					// If an instance already exists, it is returned whatever componentType is
					// passed. A null root returns the existing instance or null.
					if (root != null && m_instance == null)
					{
						m_instance = new DiscoveryFocus();

						// A failed initialisation is torn down at once, so no half-built singleton
						// is ever returned.
						if (!m_instance.Initialise(root))
						{
							m_instance.Destroy();
							m_instance = null;
						}
					}
					returnValue = m_instance;
				}
			}
			return returnValue;
		}

		/// <summary>
		/// Initialises the focus object.
		/// </summary>
		/// <param name="root">The root object of the microscope.</param>
		/// <returns>True if the focus was successfully initalised, otherwise false.</returns>
		private bool Initialise(MicroscopeBaseClass root)
		{
			// Without a focus component, false is returned and Create discards the instance.
			focusComponent = root.theMainComponents.GetByTID((int)DiscoveryApi.MicMainComponentType.mctFocus);
			if (focusComponent == null) //the focus is not available
				return false;
			// Both control support and a motor are needed. Otherwise the instance still counts as
			// initialised, but Position returns 0 and the move methods do nothing.
			controllable = this.focusComponent.SupportsControl && this.focusComponent.IsMotorized;

			if (controllable)
			{
				this._supportsAsync = this.focusComponent.SupportsAsyncControl;

				this.focus = this.focusComponent.theControl;

				// The metrics converter is set to microns, so every CurrentMetricsValue read or
				// write below is in microns.
				focus.SetMetricsConverter(DiscoveryApi.MicStdMetricsConvType.stdmetrUm);

				// The zero must be read before the position, because ReadPositionFromAhm subtracts
				// nativeZeroPosition.
				this.nativeZeroPosition = this.ReadZeroPositionFromAhm();
				this.currentPosition = this.ReadPositionFromAhm();

				// Hardware polling and the value-change handler are started here. Destroy stops
				// both only when the focus is controllable.
				this.focusComponent.StartAutoUpdate();
				this.focus.OnCurrentValueChangedExt += OnFocusValueChanged;

				if (this.focus.SupportDirectedAsyncControl)
				{
					ALRINOR.Interfaces interfaces = this.focusComponent.theUnit.GetInterfaces();
					if (interfaces != null)
					{
						ALRINOR.Interface i = interfaces.FindInterface((UInt32)ControlModel.InterfaceID.I_DCVA);
                        // A missing interface lookup is not checked here. The cast yields null
                        // when the object is not a DirectedControlValueAsync.
                        dcva = i.GetObject() as ALRINOR.DirectedControlValueAsync;
					}

					// The halt interface is requested only inside the directed-async branch. A
					// drive without directed async therefore gets no halt control either.
					if (this.focus.SupportHaltControl)
					{
						interfaces = focusComponent.theUnit.GetInterfaces();
						if (interfaces != null)
						{
							ALRINOR.Interface i = interfaces.FindInterface((UInt32) ControlModel.InterfaceID.I_HCV);
							hcv = i.GetObject() as ALRINOR.HaltControlValue;
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Destroy the focus instance, and release the underlaying hardware.
		/// </summary>
		public override void Destroy()
		{
			// Polling and the handler were started only for controllable focuses, so they are
			// stopped only for those.
			if (this.controllable)
			{
				this.focusComponent.StopAutoUpdate();
				this.focus.OnCurrentValueChangedExt -= OnFocusValueChanged;
			}
			lock (m_lock)
			{
				// The singleton is cleared under the same lock as Create, so a following Create
				// builds a fresh instance.
				m_instance = null;
			}
			this.Dispose();
		}


		/// <summary>
		/// Dispose releases the resources allocated by this object
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Protected Dispose is inteded to help fellow developers in future.
		/// </summary>
		/// <param name="disposing">true if the object gets disposed, otherwise false</param>
		protected virtual void Dispose(bool disposing)
		{
			// The disposed flag makes repeated Dispose and Destroy calls harmless. Only the timer
			// is released.
			if (disposing && !disposed)
			{
				GC.SuppressFinalize(this);
				disposed = true;
				if (timerAsync != null)
				{
					timerAsync.Dispose();
				}
			}
		}


		#region Properties

		/// <summary>
		/// The current position. This returns a double representing the current
		/// position in microns, in the range held in the AHM. The value returned
		/// is relative to the zero position.
		/// </summary>
		/// <exception cref="ArgumentException">If the Microscope.theFocus.Position value gets set to an
		/// invalid floating value.
		/// </exception>
		public override double Position
		{
			get
			{
				double position = 0;
				// A focus that is not controllable always reports 0.
				if (this.controllable)
				{
					if (ValidateDouble(position))
					{
						// The lock pairs with the writers in OnFocusValueChanged, so a position is
						// never read while it is half-updated.
						lock (this)
						{
							position = this.currentPosition;
						}
					}
					else
					{
						throw new ArgumentException(Resources.GetString("invalidFloat")
						                            + position.ToString(CultureInfo.CurrentCulture));
					}
				}
				return position;
			}
		}

		/// <summary>
		/// Whether this Focus implementation supports asynchronously moving the drive.
		/// </summary>
		/// <returns>True if the implementation supports asynchronous operation, or False
		/// if it does not</returns>
		public override bool SupportsAsync
		{
			get
			{
				return this._supportsAsync;
			}
		}

		/// <summary>
		/// Validates the double.
		/// </summary>
		/// <param name="doubleValue">The double value.</param>
		/// <returns>True if the value is a valid double, otherwise false.</returns>
		private static bool ValidateDouble(double doubleValue)
		{
			return ((!Double.IsNaN(doubleValue)) && (!Double.IsInfinity(doubleValue)));
		}

		/// <summary>
		/// Sets the focus to an absolute position using the currently defined slew rate.
		/// </summary>
		/// <param name="position">target position in micron</param>
		/// <exceptions>
		/// <exception cref="InvalidOperationException">if the object has not been initalised</exception>
		/// <exception cref="ArgumentException">if the given value is not valid</exception>
		/// <exception cref="DriveNotAvailableException">The Focus is non-motorized</exception>
		/// <exception cref="ArgumentOutOfRangeException">When target position is
		/// out of the Focus range
		/// </exception>
		public override void MoveTo(double position)
		{
			if (this.controllable)
			{
				// Targets are checked against the software limits only when enforcement is on.
				// Otherwise any value goes to the hardware.
				if (this.EnforceLimits)
				{
					// The limits are inclusive. A target exactly on LowerLimit or UpperLimit is
					// allowed.
					if ((position < this.LowerLimit) || (position > this.UpperLimit))
					{
						string message = Resources.GetString("compromiseLimits") + position.ToString(CultureInfo.CurrentCulture);
						throw new ArgumentOutOfRangeException(message);
					}
				}
				// The user position is shifted back to native microns before it is written. For
				// example, user 50 with zero 1000 writes 1050.
				this.focus.CurrentMetricsValue = UserToNative(position);
			}
		}

		/// <summary>
		/// Moves the focus by a relative amount (in supplied units relative to current position).
		/// </summary>
		/// <param name="difference">The distance to move in micron.</param>
		/// <exceptions>
		/// <exception cref="InvalidOperationException">If the initial zero position has not been set yet.</exception>
		/// <exception cref="ArgumentException">If the given value is not valid.</exception>
		/// <exception cref="DriveNotAvailableException">The Focus is non-motorized.</exception>
		/// <exception cref="ArgumentOutOfRangeException">When the current position plus the given difference
		/// exceeds the range of the Focus.
		/// </exception>
		public override void MoveRelative(double difference)
		{
			if (this.controllable)
			{
				// The limit check runs only for a finite difference. NaN or infinity skip it and
				// go on to the drive unchecked.
				if (this.EnforceLimits && ValidateDouble(difference))
				{
					// The target is the cached current position plus the difference. For example,
					// 120 + 30 = 150 is checked against the limits.
					double newPosition = this.Position;
					if (newPosition + difference < this.LowerLimit || newPosition + difference > this.UpperLimit)
					{
						double destPos = newPosition + difference;
						string message = Resources.GetString("compromiseLimits") + destPos.ToString(CultureInfo.CurrentCulture);
						throw new ArgumentOutOfRangeException(message);
					}
				}

				// Drives that support delta control take the step in machine units. Others are
				// sent the absolute native target instead.
				if (this.focus.SupportDeltaControl)
				{
					this.focus.DeltaValue = MicronsToMachineUnits(difference);
				}
				else
				{
					this.focus.CurrentMetricsValue = UserToNative(Position + difference);
				}
			}
		}

		/// <summary>
		/// Gets the maximum position the focus can move to.
		/// </summary>
		public override double MaxPosition
		{
			get
			{
				// The raw hardware range is converted to microns and made relative to the zero, so
				// it lines up with Position.
				return NativeToUser(this.focus.theActiveMetricsConverter.GetMetricsValue(this.focus.MaxValue));
			}
		}

		/// <summary>
		/// Gets the minimum position the focus can move to.
		/// </summary>
		public override double MinPosition
		{
			get
			{
				return NativeToUser(this.focus.theActiveMetricsConverter.GetMetricsValue(this.focus.MinValue));
			}
		}

		/// <summary>
		/// remember, since we're using polling (using a Discovery system), then this implementation will not be
		/// 100% reliable.  If the focus movement were less than the <code>DiscoveryResolution</code> times the poll period,
		/// then this will simply return false.
		/// This overridable function avoids the need to implement IDrive in MicroscopeFocus
		/// Remember, any change made to this class must also be applied to non-motorized classes. These can be
		/// derived from this classe.
		/// </summary>
		/// <returns>An indication of whether the microscope is still moving, or not</returns>
		public override bool IsMoving
		{
			get
			{
				bool isMoving = false;

				// A null return from GetInterfaces is not guarded here. A missing I_BCS interface
				// leads to the polling fallback below.
				ALRINOR.Interface i = focusComponent.theUnit.GetInterfaces().FindInterface((UInt32) ControlModel.InterfaceID.I_BCS);
				ALRINOR.BasicControlState bcs = null;

				if (i != null)
				{
					bcs = i.GetObject() as ALRINOR.BasicControlState;
					if (bcs != null)
					{
						isMoving = bcs.IsChanging();
					}
				}
				// if the above interface wasn't available, then fall back to polling the position.
				if (bcs == null)
				{
					// two consecutive readings
					double first = ReadPositionFromAhm();
					// sleep some time
					Thread.Sleep(FocusMovePausePeriod);
					double second = ReadPositionFromAhm();
					// the difference
					isMoving = (Math.Abs(first - second) > Resolution);
				}
				return isMoving;
			}
		}

		/// <summary>
		/// Get the resolution of the focus drive.
		/// </summary>
		/// <remarks>
		/// Currently, this query returns a hard coded value because the AHM
		/// does not provide the possibility to ask for the focus resolution.
		/// </remarks>
		public override double Resolution
		{
			get
			{
				return DiscoveryResolution;
			}
		}

		/// <summary>
		/// If true then we are able to support hardware limits
		/// </summary>
		public override bool HardwareLimitsSupported
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Gets or sets the upper software limit to the focus.
		/// </summary>
		/// <remarks>
		/// <para>The property is still virtual because in cases such as the one for the IX81F it seems to be a better solution to manipulate this property outside of the
		/// specific implementation.</para>
		/// </remarks>
		/// <value>The upper limit.</value>
		public override double UpperLimit
		{
			get
			{
				double returnValue = 0;

				// With hardware limits switched on, the stored software value is ignored but kept
				// for when the flag is switched off.
				if (UseHardwareLimits)
				{
					returnValue = HardwareUpperLimit;
				}
				else
				{
					returnValue = base.UpperLimit;
				}

				return returnValue;
			}
			set
			{
				// While hardware limits are in use, assignments are dropped. The software value
				// does not change.
				if (!UseHardwareLimits)
				{
					base.UpperLimit = value;
				}
			}
		}

		/// <summary>
		/// Gets the value of the hardware upper limit.
		/// </summary>
		/// <value>The value of the hardware upper limit.</value>
		private double HardwareUpperLimit
		{
			get
			{
				// The value stored under the zero-position key is converted to user microns here.
				return (focusComponent.theDefinedControlValues != null) ? NativeToUser(MachineUnitsToMicrons(focusComponent.theDefinedControlValues[ZeroPositionIdString].Value)) : base.UpperLimit;
			}
		}

		/// <summary>
		/// Gets or sets the lower software limit to the focus.
		/// </summary>
		/// <value>The lower limit.</value>
		public override double LowerLimit
		{
			get
			{
				double returnValue = 0;

				if (UseHardwareLimits)
				{
					returnValue = HardwareLowerLimit;
				}
				else
				{
					returnValue = base.LowerLimit;
				}
				return returnValue;
			}
			set
			{
				if (!UseHardwareLimits)
				{
					base.LowerLimit = value;
				}
			}
		}

		/// <summary>
		/// Gets the value of the hardware lower limit.
		/// </summary>
		/// <value>The value of the hardware lower limit.</value>
		private double HardwareLowerLimit
		{
			get
			{
				// The lower hardware limit is read from the "Z-LOWER" entry and converted to user
				// microns.
				return (focusComponent.theDefinedControlValues != null) ? NativeToUser(MachineUnitsToMicrons(focusComponent.theDefinedControlValues["Z-LOWER"].Value)) : base.LowerLimit;
			}
		}

		#endregion Properties

		#region Protected Properties and Methods

		/// <summary>
		/// Converts a position from the native value to the exposed official value.
		/// </summary>
		/// <param name="position">The position.</param>
		/// <returns>The value of the corresponding exposed official position</returns>
		protected double NativeToUser(double position)
		{
			lock (this)
			{
				// For example, a native 1200 µm with the zero at 1000 µm gives a user position of
				// 200 µm.
				return position -= this.nativeZeroPosition;
			}
		}

		/// <summary>
		/// Converts a position from the exposed official value to a native value.
		/// </summary>
		/// <param name="position">The user position.</param>
		/// <returns>The value of the corresponding native position</returns>
		protected double UserToNative(double position)
		{
			lock (this)
			{
				// This is the inverse of NativeToUser. For example, user 200 µm with the zero at
				// 1000 µm gives a native 1200 µm.
				return position += this.nativeZeroPosition;
			}
		}

		/// <summary>
		/// Converts Discovery machine units to Microns as held in the AHM.
		/// </summary>
		/// <param name="machineValue">A value in machine units</param>
		/// <returns>A value in microns</returns>
		/// <remarks>
		/// There is no direct conversion call made here in case the calcs need
		/// to be overridden, because the resolution is different, for example.
		/// </remarks>
		protected double MachineUnitsToMicrons(int machineValue)
		{
			// The conversion goes through the control's active converter, which Initialise set to
			// microns.
			return this.focusComponent.theControl.theActiveMetricsConverter.GetMetricsValue(machineValue);
		}

		/// <summary>
		/// Converts Microns to Discovery machine units for use in the AHM.
		/// </summary>
		/// <param name="micronsValue">A value in microns</param>
		/// <returns>A value in machine units</returns>
		/// <remarks>
		/// There is no direct conversion call made here in case the calcs need
		/// to be overridden, because the resolution is different, for example.
		/// </remarks>
		protected int MicronsToMachineUnits(double micronsValue)
		{
			return this.focus.theActiveMetricsConverter.GetControlValue(micronsValue);
		}

		/// <summary>
		/// Queries the AHM for the current value of the zero position.
		/// </summary>
		/// <returns>The current value of the zero position</returns>
		protected double ReadZeroPositionFromAhm()
		{
			// An indexer lookup on this key fails if the AHM does not define it. Initialise
			// depends on it being present.
			int machineValue = this.focusComponent.theDefinedControlValues[ZeroPositionIdString].Value;
			return MachineUnitsToMicrons(machineValue);
		}

		/// <summary>
		/// Queries the AHM for the current value of the position.
		/// </summary>
		/// <returns>The current value of the position</returns>
		protected double ReadPositionFromAhm()
		{
			return (NativeToUser(this.focus.CurrentMetricsValue));
		}

		/// <summary>
		/// Sets a new zero position in the AHM
		/// </summary>
		/// <param name="position">The new zero position</param>
		/// <exception cref="ArgumentException">The new position is invalid</exception>
		protected void ApplyZeroPositionToAhm(double position)
		{
			// The input is a user position. It is made native before being converted to machine
			// units and stored.
			position = UserToNative(position);
			int machineValue = this.MicronsToMachineUnits(position);
			this.focusComponent.theDefinedControlValues[ZeroPositionIdString].Value = machineValue;
		}


		/// <summary>
		/// Determines whether the position is within the limits of the focus
		/// </summary>
		/// <param name="position">The position.</param>
		/// <param name="status">
		///	Indicates whether the position is within the limits,
		///	       			or if it exceeds the upper or lower limits.
		///	</param>
		/// <returns>
		/// 	<c>true</c> if [is position in range] [the specified position];
		///	  		otherwise, <c>false</c>.
		/// </returns>
		protected bool PositionWithinLimits(double position, PositionStatus status)
		{
			// The status parameter is passed by value, so the caller never sees it. Only the
			// returned bool reports the result.
			status = PositionStatus.WithinLimits;

			// Positions exactly on a limit count as within limits.
			if (position > this.UpperLimit)
			{
				status = PositionStatus.UpperLimitExceeded;
			}
			else if (position < this.LowerLimit)
			{
				status = PositionStatus.LowerLimitExceeded;
			}

			return (status == PositionStatus.WithinLimits);
		}
		#endregion Protected Properties and Methods

		#region Event Handling

		/// <summary>
		/// Called when the value of the interface changes.
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="interfaceId">The interface ID.</param>
		/// <param name="newControlValue">New value of the control.</param>
		protected void OnFocusValueChanged(object sender, int interfaceId, int newControlValue)
		{
			// Drive callbacks carry the new position in machine units. It is converted to user
			// microns before it is cached.
			if (interfaceId == (int)DiscoveryApi.MicSubComponentType.mctFocus_Drive)
			{
				lock (this)
				{
					this.currentPosition = NativeToUser(MachineUnitsToMicrons(newControlValue));
				}
				// The event is raised outside the lock, so handlers can read Position without
				// blocking the update.
				this.OnPositionChanged(this, new FocusPositionChangedEventArgs(this.currentPosition));
			}
			else if (interfaceId == (int)DiscoveryApi.MicSubComponentType.mctFocus_Zero)
			{
				// A zero-interface callback with any other value is ignored.
				if (newControlValue == ZeroPositionIdNumber)
				{
					lock (this)
					{
						// The zero must be reloaded before the position, so that the new position
						// is relative to the new zero.
						this.nativeZeroPosition = this.ReadZeroPositionFromAhm();
						this.currentPosition = this.ReadPositionFromAhm();
					}
					this.OnPositionChanged(this, new FocusPositionChangedEventArgs(this.currentPosition));
				}
			}
		}

		#endregion Event Handling

		#region IDrive Members

		/// <summary>
		/// Starts moving using the current slew rate.
		/// </summary>
		/// <param name="driveDirection">The drive direction.</param>
		public void DriveStart(DriveDirection driveDirection)
		{
			// Driving starts only if the halt interface is also present, so every drive started
			// here can be stopped by DriveStop.
			if (this.dcva != null && this.hcv != null)
			{
				// Any direction other than Up drives towards the minimum.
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
		/// Stops driving the microscope
		/// </summary>
		public void DriveStop()
		{
			if (this.hcv != null)
			{
				hcv.Halt();
			}
		}

		#endregion

		#region IAsyncFocus Members

		/// <summary>
		/// Asynchronously move focus to an absolute position.
		/// </summary>
		/// <param name="position">The position to move to</param>
		/// <param name="receiveAsyncResultEvents">Determines whether to receive asynchronous events</param>
		/// <returns>The result of the asynchronous move completion</returns>
		public MicroscopeAsyncResult MoveToAsync(double position, bool receiveAsyncResultEvents)
		{
			VelmeTro.HardwareModel.AsyncResult asyncResult = null;
			// This returns null when the focus is not controllable or the control lacks async
			// support. Callers must check the result.
			if (this.controllable && this.focus.SupportAsyncControl)
			{
				double nativePosition = UserToNative(position);
				// The target is converted from native microns to a control value through the
				// active converter.
				int controlPosition = this.focus.theActiveMetricsConverter.GetControlValue(nativePosition);
				asyncResult = this.focus.MoveAsyncTo(controlPosition);

				if (receiveAsyncResultEvents)
				{
					// The handler is detached before it is attached, so overlapping async moves
					// with events enabled keep a single subscription.
					timerAsync.Elapsed -= timer_Elapsed;
					timerAsync.Elapsed += timer_Elapsed;
					timerAsync.Start();
				}
				// micAsyncResult is replaced for each move. The timer only watches the most recent
				// move.
				micAsyncResult = new MicroscopeAsyncResult(asyncResult);
			}
			else
			{
				micAsyncResult = null;
			}
			return micAsyncResult;
		}

		/// <summary>
		/// Stops the asynchronous move to an absolute position.
		/// </summary>
		public void StopMoveToAsync()
		{
			if (this.focus != null)
			{
				this.focus.Stop();
			}
		}

		#endregion

		/// <summary>
		/// The timer polls the async move state every 200 ms, and it runs on a thread-pool thread.
		/// </summary>
		private System.Timers.Timer timerAsync = new System.Timers.Timer(200);	// interval between two polls of the asynchronous move state
		
		void timer_Elapsed(object sender, ElapsedEventArgs e)
		{
			if (micAsyncResult != null)
			{
				// Any state other than Changing counts as finished. The completion is raised once,
				// and then polling stops.
				if (micAsyncResult.CurrentState != MicroscopeAsyncResult.State.InProgress)
				{
					micAsyncResult.OnMovementFinished();
					this.timerAsync.Stop();
					this.timerAsync.Elapsed -= timer_Elapsed;
				}
			}
			else
			{
				// If no result exists, the timer simply stops and detaches itself.
				micAsyncResult = null;
				this.timerAsync.Stop();
				this.timerAsync.Elapsed -= timer_Elapsed;
			}
		}

		// guards the creation and release of the singleton instance
		private static object m_lock = new Object();
	}
}
