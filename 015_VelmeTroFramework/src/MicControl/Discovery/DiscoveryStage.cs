using System;
using System.Timers;

using VelmeTro.HardwareModel;
using VelmeTro.Framework.Diagnostics;

namespace VelmeTro.Framework.MicControl.Discovery
{
    /// <summary>
    /// Class that implements the xy stage.
    /// </summary>
    public class DiscoveryStage : Stage, IDriveStage, IAsyncStage, IDisposable
    {
        /// <summary>
        /// Period in milliseconds of the timers that poll an async move for completion when result
        /// events are requested.
        /// </summary>
        private const int TimerFrequency = 50;
        /// <summary>
        /// frequency of limits changed timer in implicit-limits mode [ms]
        /// </summary>
        private const int LimitsChangedTimerFreq = 750;

        /// <summary>
        /// xy stage resolution in [microns]
        /// </summary>
        private const double DiscoveryResolution = 0.1;

        /// <summary>
        /// The singleton instance.
        /// </summary>
        private static DiscoveryStage m_instance = null;
        /// <summary>
        /// Lock object for singleton creation.
        /// </summary>
        private static object m_lock = new object();
        /// <summary>
        /// Both async timers exist only when the stage is controllable; otherwise they stay null.
        /// </summary>
        private Timer timerAsyncX;
        private Timer timerAsyncY;
        /// <summary>
        /// Holds the last X move started by MoveToXAsync; it is replaced on each call and set to
        /// null when X cannot move asynchronously.
        /// </summary>
        private MicroscopeAsyncResult micAsyncResultX;
        private MicroscopeAsyncResult micAsyncResultY;

        /// <summary>
        /// Class that represents the generic stage component.
        /// </summary>
        private MicComponentBaseClass stageComponent;
        /// <summary>
        /// Class that represents the generic stage control.
        /// </summary>
        private MicControlBaseClass stageX;
        /// <summary>
        /// The X and Y controls are kept in microns through their metrics converter, so the
        /// positions below are stored in microns.
        /// </summary>
        private MicControlBaseClass stageY;
        /// <summary>
        /// Class that represents the stage component.
        /// </summary>
        private MicComponentBaseClass stageXComponent;
        private MicComponentBaseClass stageYComponent;
        /// <summary>
        /// Class that represents the stand.
        /// </summary>
        private MicroscopeBaseClass stand;
        /// <summary>
        /// Object lock for positionX.
        /// </summary>
        private object positionXLock = new object();
        /// <summary>
        /// Object lock for positionY.
        /// </summary>
        private object positionYLock = new object();
        /// <summary>
        /// Flag if stage may be controlled.
        /// </summary>
        private bool controllable;
        /// <summary>
        /// The actual position of the stage in dimension x.
        /// </summary>
        private double positionX;
        /// <summary>
        /// The actual position of the stage in dimension y.
        /// </summary>
        private double positionY;
        /// <summary>
        /// Class that represents a directed X control value.
        /// </summary>
        private DirectedControlValueAsync dcvaX;
        /// <summary>
        /// Class that represents a halt X control value.
        /// </summary>
        private HaltControlValue hcvX;
        /// <summary>
        /// Class that represents a directed Y control value.
        /// </summary>
        private DirectedControlValueAsync dcvaY;
        /// <summary>
        /// Class that represents a halt Y control value.
        /// </summary>
        private HaltControlValue hcvY;
        /// <summary>
        /// Flag if this instance is already disposed.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// Flag if both stage axes support async control.
        /// </summary>
        private bool _supportsAsync;

        /// <summary>
        /// timer used in implicit-limits-mode to discover changes in limits
        /// </summary>
        private System.Timers.Timer limitsChangedTimer = null;
        // variables to store the minimum and maximum position from the last limitsChangedTimer_Elapsed event
        private double minX = 0;
        /// <summary>
        /// These cached limits are in microns; they are returned instead of the live values while
        /// the limits timer is running.
        /// </summary>
        private double maxX = 0;
        private double minY = 0;
        private double maxY = 0;

        /// <summary>
        /// Creates an instance of the Discovery stage.
        /// </summary>
        /// <param name="root">
        /// The Microscope root element.
        /// </param>
        /// <returns>
        /// The Discovery stage.
        /// </returns>
        internal static DiscoveryStage Create(MicroscopeBaseClass root)
        {
            // Creation and teardown of the single instance both lock on m_lock, so only one thread
            // can build or clear it.
            lock (m_lock)
            {
                // A null root never creates an instance, but an instance that already exists is
                // still returned.
                if (root != null)
                {
                    if (m_instance == null)
                    {
                        m_instance = new DiscoveryStage();
                        // If initialisation fails, the half-built instance is destroyed and null
                        // is returned, so the next call tries again.
                        if (!m_instance.Initialise(root))
                        {
                            m_instance.Destroy();
                            m_instance = null;
                        }
                    }
                }
                return m_instance;
            }
        }

        /// <summary>
        /// Initialise the Discovery stage.
        /// </summary>
        /// <param name="root">
        /// The Microscope root element.
        /// </param>
        /// <returns>
        /// True if stage can be initialised properly, false otherwise.
        /// </returns>
        private bool Initialise(MicroscopeBaseClass root)
        {
            stand = root;
            // Returns false only when the stand has no XY component; missing axis subcomponents
            // still return true, with the stage not controllable.
            stageComponent = root.theMainComponents.GetByTID((int)TID.TID_XYD);
            if (stageComponent != null)
            {
                stageXComponent = stageComponent.theSubComponents.GetByTID((int)TID.TID_XYD_X);
                stageYComponent = stageComponent.theSubComponents.GetByTID((int)TID.TID_XYD_Y);
                if (stageXComponent != null && stageYComponent != null)
                {
                    // Moves are accepted only when both axes are motorized and controllable; in
                    // every other case the controllable flag stays false.
                    if (stageXComponent.SupportsControl && stageXComponent.IsMotorized
                        && stageYComponent.SupportsControl && stageYComponent.IsMotorized)
                    {
                        _supportsAsync = stageXComponent.SupportsAsyncControl && stageYComponent.SupportsAsyncControl;
                        this.stageX = stageXComponent.theControl;
                        this.stageY = stageYComponent.theControl;
                        if (stageX != null && stageY != null)
                        {
                            controllable = true;

                            stageX.SetMetricsConverter(MetricUnits.MetricsConverter_um);
                            stageY.SetMetricsConverter(MetricUnits.MetricsConverter_um);
                        }
                    }
                    // Auto update and handler wiring need both controls, so a stage that is not
                    // controllable is returned without them.
                    if (!controllable)
                    {
                        return true;
                    }
                    stageXComponent.StartAutoUpdate();
                    stageYComponent.StartAutoUpdate();

                    stageX.OnCurrentValueChanged += new MicControlBaseClass.CurrentValueChanged(stageX_OnCurrentValueChanged);
                    stageY.OnCurrentValueChanged += new MicControlBaseClass.CurrentValueChanged(stageY_OnCurrentValueChanged);

                    // The cached positions start from the hardware value; after that only the
                    // change handlers update them.
                    this.positionX = MachineUnitsToMicronsX(stageX.CurrentValue);
                    this.positionY = MachineUnitsToMicronsY(stageY.CurrentValue);

                    // The async timers serve MoveToXAsync and MoveToYAsync with events turned on,
                    // which need async control only, directed or not.
                    timerAsyncX = new Timer(TimerFrequency);    // timer to constantly refresh the position
                    timerAsyncX.SynchronizingObject = MicControlModel.TimerSynchronizationObject;
                    timerAsyncY = new Timer(TimerFrequency);    // timer to constantly refresh the position
                    timerAsyncY.SynchronizingObject = MicControlModel.TimerSynchronizationObject;

                    if (stageX.SupportDirectedAsyncControl && stageY.SupportDirectedAsyncControl)
                    {
                        Interfaces infs = stageXComponent.theUnit.GetInterfaces();
                        if (infs != null)
                        {
                            // Interface 268 is used for directed motion and 267 for halt.
                            // DriveStartX and DriveStartY need both, so a missing halt interface
                            // also turns off driving.
                            Interface inf = infs.FindInterface(268 /* DirectedControlValueAsync interface */);
                            this.dcvaX = inf.GetObject() as DirectedControlValueAsync;
                        }
                        if (stageX.SupportHaltControl)
                        {
                            infs = stageXComponent.theUnit.GetInterfaces();
                            if (infs != null)
                            {
                                Interface inf = infs.FindInterface(267 /* HaltControlValue interface */);
                                this.hcvX = inf.GetObject() as HaltControlValue;
                            }
                        }
                        infs = stageYComponent.theUnit.GetInterfaces();
                        if (infs != null)
                        {
                            Interface inf = infs.FindInterface(268 /* DirectedControlValueAsync interface */);
                            this.dcvaY = inf.GetObject() as DirectedControlValueAsync;
                        }
                        if (stageY.SupportHaltControl)
                        {
                            infs = stageYComponent.theUnit.GetInterfaces();
                            if (infs != null)
                            {
                                Interface inf = infs.FindInterface(267 /* HaltControlValue interface */);
                                this.hcvY = inf.GetObject() as HaltControlValue;
                            }
                        }
                    }
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Right before destroying, the auto updating has to be stopped and the event binding 
        /// have to be removed, because there is a link root - FWStagediscovery.
        /// </summary>
        public override void Destroy()
        {
            // Unhooking only happens when Initialise hooked up both controls, that is when the
            // stage is controllable; Destroy can run after a failed Initialise.
            if (controllable)
            {
                stageXComponent.StopAutoUpdate();
                stageYComponent.StopAutoUpdate();

                stageX.OnCurrentValueChanged -= new MicControlBaseClass.CurrentValueChanged(stageX_OnCurrentValueChanged);
                stageY.OnCurrentValueChanged -= new MicControlBaseClass.CurrentValueChanged(stageY_OnCurrentValueChanged);
            }

            // The singleton slot is cleared so that a later Create builds a fresh instance.
            lock (m_lock)
            {
                m_instance = null;
            }

            DisposeTimer();

            Dispose();
        }

        /// <summary>
        /// Polling is used because the limits have no change event. The current limits are cached
        /// first, so the first tick only raises MinMaxChanged when they really differ.
        /// </summary>
        protected override void MinMaxChangedAddEventHandler()
        {
            if (limitsChangedTimer == null)
            {
                // remember the actual values
                minX = stageX.theActiveMetricsConverter.GetMetricsValue(stageX.MinValue);
                maxX = stageX.theActiveMetricsConverter.GetMetricsValue(stageX.MaxValue);
                minY = stageY.theActiveMetricsConverter.GetMetricsValue(stageY.MinValue);
                maxY = stageY.theActiveMetricsConverter.GetMetricsValue(stageY.MaxValue);

                limitsChangedTimer = new System.Timers.Timer(LimitsChangedTimerFreq);
                limitsChangedTimer.SynchronizingObject = MicControlModel.TimerSynchronizationObject;
                limitsChangedTimer.Elapsed += new System.Timers.ElapsedEventHandler(limitsChangedTimer_Elapsed);

                // The flag is cleared before Start so the first Elapsed call is not ignored.
                limitsTimerStopped = false;
                limitsChangedTimer.Start();
            }
        }

        protected override void MinMaxChangedRemoveEventHandler()
        {
            // The timer is stopped only once no subscribers remain.
            if (!MinMaxChangedSubscribedTo)     // IMPORTANT: do not use OnMinMaxChanged here!
            {
                DisposeTimer();
            }
        }

        private void DisposeTimer()
        {
            if (limitsChangedTimer != null)
            {
                // The flag is set before Stop because an Elapsed call already queued can still
                // arrive after Stop; the handler checks the flag.
                limitsTimerStopped = true;   // tell limitsChangedTimer_Elapsed to stop doing anything

                limitsChangedTimer.Stop();
                limitsChangedTimer.Elapsed -= new System.Timers.ElapsedEventHandler(limitsChangedTimer_Elapsed);
                limitsChangedTimer.Dispose();
                limitsChangedTimer = null;
            }
        }


        #region IDispose Members

        /// <summary>
        /// Implement IDisposable.
        /// Do not need to remove links to static objects because static objects are not
        /// destroyed and underlaying com object can not be released because fw library lock
        /// in hardware layer after first instance is already returned.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Implement IDisposable.
        /// Do not need to remove links to static objects because static objects are not
        /// destroyed and underlaying com object can not be released because fw library lock
        /// in hardware layer after first instance is already returned.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // The disposed flag makes repeated calls a no-op. Only the async timers are released
            // here; the limits timer is released by DisposeTimer.
            if (disposing)
            {
                if (!disposed)
                {
                    // Do not make further calls to the garbage collector to clean up. 
                    // This instance is no longer managed by the garbage collector.
                    GC.SuppressFinalize(this);

                    disposed = true;
                    if (timerAsyncX != null)
                    {
                        timerAsyncX.Dispose();
                    }
                    if (timerAsyncY != null)
                    {
                        timerAsyncY.Dispose();
                    }
                }
            }
        }

        #endregion

        #region IStage Members

        /// <summary>
        /// The actual position of the stage in dimension x.
        /// </summary>
        public override double PositionX
        {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                double positionX = 0;
                // The getter locks on this, but the change handlers write under positionXLock and
                // positionYLock, so the two do not block each other.
                lock (this)
                {
                    positionX = this.positionX;
                }
                return positionX;
            }
        }

        /// <summary>
        /// The actual position of the stage in dimension y.
        /// </summary>
        public override double PositionY
        {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                double positionY = 0;
                lock (this)
                {
                    positionY = this.positionY;
                }
                return positionY;
            }
        }

        /// <summary>
        /// Reads the stage position from the physical device into the environment.
        /// </summary>
        /// <returns>New X position.</returns>
        public override double ReadPositionX()
        {
            double tVal = 0;
            if (controllable)
            {
                // Returns 0 when the stage is not controllable, so 0 cannot tell a real origin
                // from an unavailable axis.
                tVal = stageX.CurrentMetricsValue;
            }
            return tVal;
        }

        /// <summary>
        /// Reads the stage position from the physical device into the environment.
        /// </summary>
        /// <returns>New Y position.</returns>
        public override double ReadPositionY()
        {
            double tVal = 0;
            if (controllable)
            {
                tVal = stageY.CurrentMetricsValue;
            }
            return tVal;
        }

        /// <summary>
        /// Sets the new xy stage position. Physical device should move to position
        /// specified by this method setter.
        /// </summary>
        /// <param name="positionX">new position of xy stage in dimension x.</param>
        /// <param name="positionY">new position of xy stage in dimension y.</param>
        public override void MoveTo(double positionX, double positionY)
        {
            if (controllable)
            {
                // MoveTo blocks until both axes leave BUSY. It pumps Windows messages while it
                // waits, so UI events and timer callbacks can run again inside this call.
                if (stageXComponent.theControl.SupportAsyncControl && stageYComponent.theControl.SupportAsyncControl)
                {
                    AsyncResult resultX = stageX.MoveAsyncTo(stageX.theActiveMetricsConverter.GetControlValue(positionX));
                    AsyncResult resultY = stageY.MoveAsyncTo(stageY.theActiveMetricsConverter.GetControlValue(positionY));

                    // If no async result comes back, the axis falls back to a direct set of its
                    // position.
                    if (resultX != null)
                    {
                        while (resultX.GetState() == HardwareObjectState.BUSY)
                        {
                            System.Windows.Forms.Application.DoEvents();
                            // Sleep(0) only gives up the rest of the time slice; the wait is a
                            // busy wait.
                            System.Threading.Thread.Sleep(0);
                        }
                    }
                    else
                    {
                        IxleNor.Trace(true, "DiscoveryStage.MoveTo error: resultX is null.");
                        stageX.CurrentMetricsValue = positionX;
                    }
                    if (resultY != null)
                    {
                        while (resultY.GetState() == HardwareObjectState.BUSY)
                        {
                            System.Windows.Forms.Application.DoEvents();
                            System.Threading.Thread.Sleep(0);
                        }
                    }
                    else
                    {
                        IxleNor.Trace(true, "DiscoveryStage.MoveTo error: resultY is null.");
                        stageY.CurrentMetricsValue = positionY;
                    }
                }
                else
                {
                    stageX.CurrentMetricsValue = positionX;
                    stageY.CurrentMetricsValue = positionY;
                }
            }
        }

        /// <summary>
        /// Indicates whether the stage supports async methods.
        /// </summary>
        /// <value>
        /// <code>true</code> if the stage supports async methods; otherwise, <code>false</code>.
        /// </value>
        public override bool SupportsAsync
        {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                return _supportsAsync;
            }
        }

        /// <summary>
        /// Moves the xy-stage to specified position using an async method.
        /// </summary>
        /// <param name="xPosition">Destination position of the stage in dimension x in microns.</param>
        /// <param name="receiveAsyncResultEvents">If set to <see langword="true"/>, the results will be reported through events, otherwise no events are created.</param>
        /// <returns>
        /// The async result of the movement, or null if the stage cannot move asynchronously.
        /// </returns>
        public MicroscopeAsyncResult MoveToXAsync(double xPosition, Boolean receiveAsyncResultEvents)
        {
            AsyncResult tResult = null;
            if (controllable && this.stageX.SupportAsyncControl)
            {
                int positionX = this.stageX.theActiveMetricsConverter.GetControlValue(xPosition);
                tResult = this.stageX.MoveAsyncTo(positionX);
                if (receiveAsyncResultEvents)
                {
                    // The handler is detached before it is attached, so overlapping calls with
                    // events turned on keep a single subscription; it is removed once the move
                    // finishes.
                    this.timerAsyncX.Elapsed -= new ElapsedEventHandler(timerX_Elapsed);
                    this.timerAsyncX.Elapsed += new ElapsedEventHandler(timerX_Elapsed);
                    this.timerAsyncX.Start();
                }
                // The wrapper is created after the move is started, so the first tick only checks
                // it after at least TimerFrequency ms have passed.
                this.micAsyncResultX = new MicroscopeAsyncResult(tResult);
            }
            else
            {
                this.micAsyncResultX = null;
            }
            return this.micAsyncResultX;
        }

        /// <summary>
        /// Moves the xy-stage to specified position using an async method.
        /// </summary>
        /// <param name="yPosition">Destination position of the stage in dimension y in microns.</param>
        /// <param name="receiveAsyncResultEvents">If set to <see langword="true"/>, the results will be reported through events, otherwise no events are created.</param>
        /// <returns>
        /// The async result of the movement, or null if the stage cannot move asynchronously.
        /// </returns>
        public MicroscopeAsyncResult MoveToYAsync(double yPosition, Boolean receiveAsyncResultEvents)
        {
            AsyncResult tResult = null;
            if (controllable && this.stageY.SupportAsyncControl)
            {
                int positionY = this.stageY.theActiveMetricsConverter.GetControlValue(yPosition);
                tResult = this.stageY.MoveAsyncTo(positionY);
                if (receiveAsyncResultEvents)
                {
                    this.timerAsyncY.Elapsed -= new ElapsedEventHandler(timerY_Elapsed);
                    this.timerAsyncY.Elapsed += new ElapsedEventHandler(timerY_Elapsed);
                    this.timerAsyncY.Start();
                }
                this.micAsyncResultY = new MicroscopeAsyncResult(tResult);
            }
            else
            {
                this.micAsyncResultY = null;
            }
            return this.micAsyncResultY;
        }

        /// <summary>
        /// Runs on the synchronizing object's thread. When the move leaves Running, it reports
        /// completion once and unhooks itself.
        /// </summary>
        private void timerX_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (micAsyncResultX != null)
            {
                if (micAsyncResultX.CurrentState != MicroscopeAsyncResult.State.InProgress)
                {
                    micAsyncResultX.OnMovementFinished();
                    timerAsyncX.Stop();
                    this.timerAsyncX.Elapsed -= new ElapsedEventHandler(timerX_Elapsed);
                }
            }
            else
            {
                // This branch runs only when micAsyncResultX is null, so the call here throws
                // NullReferenceException.
                micAsyncResultX.OnMovementFinished();
                micAsyncResultX = null;
                timerAsyncX.Stop();
                this.timerAsyncX.Elapsed -= new ElapsedEventHandler(timerX_Elapsed);
            }
        }

        private void timerY_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (micAsyncResultY != null)
            {
                if (micAsyncResultY.CurrentState != MicroscopeAsyncResult.State.InProgress)
                {
                    micAsyncResultY.OnMovementFinished();
                    timerAsyncY.Stop();
                    this.timerAsyncY.Elapsed -= new ElapsedEventHandler(timerY_Elapsed);
                }
            }
            else
            {
                micAsyncResultY.OnMovementFinished();
                micAsyncResultY = null;
                timerAsyncY.Stop();
                this.timerAsyncY.Elapsed -= new ElapsedEventHandler(timerY_Elapsed);
            }
        }

        /// <summary>
        /// Stops an async movement in x.
        /// </summary>
        public void StopMoveToXAsync()
        {
            if (this.stageX != null)
            {
                this.stageX.Stop();
            }
        }

        /// <summary>
        /// Stops an async movement in y.
        /// </summary>
        public void StopMoveToYAsync()
        {
            if (this.stageY != null)
            {
                this.stageY.Stop();
            }
        }

        /// <summary>
        /// Stops all async movements.
        /// </summary>
        public void StopAllAsync()
        {
            this.StopMoveToXAsync();
            this.StopMoveToYAsync();
        }

        /// <summary>
        /// Sets the new xy stage position in the x dimension. Physical device should move to position
        /// specified by this method setter.
        /// </summary>
        /// <param name="positionX">new position of xy stage in dimension x.</param>
        public override void MoveToX(double positionX)
        {
            if (controllable)
            {
                stageX.CurrentMetricsValue = positionX;
            }
        }

        /// <summary>
        /// Sets the new xy stage position in the y dimension. Physical device should move to position
        /// specified by this method setter.
        /// </summary>
        /// <param name="positionY">new position of xy stage in dimension y.</param>
        public override void MoveToY(double positionY)
        {
            if (controllable)
            {
                stageY.CurrentMetricsValue = positionY;
            }
        }

        /// <summary>
        /// Moves the xy-stage to a position delta to the current position.
        /// </summary>
        /// <param name="differenceX">xDelta</param>
        /// <param name="differenceY">yDelta</param>
        public override void MoveRelative(double differenceX, double differenceY)
        {
            if (controllable)
            {
                // With async support the relative move becomes an absolute MoveTo from the cached
                // position. Otherwise delta control is used in machine increments, and failing
                // that a direct absolute set.
                if (stageXComponent.theControl.SupportAsyncControl && stageYComponent.theControl.SupportAsyncControl)
                {
                    this.MoveTo(this.PositionX + differenceX, this.PositionY + differenceY);
                }
                else if (stageX.SupportDeltaControl && stageY.SupportDeltaControl)
                {
                    // Example: a 10 µm delta becomes the converter's increment count, rounded to
                    // an int by GetControlValue.
                    stageX.DeltaValue = MicronsToMachineUnitsX(differenceX);
                    stageY.DeltaValue = MicronsToMachineUnitsY(differenceY);
                }
                else
                {
                    stageX.CurrentMetricsValue = this.PositionX + differenceX;
                    stageY.CurrentMetricsValue = this.PositionY + differenceY;
                }
            }
        }

        /// <summary>
        /// The maximum stage position in x dimension.
        /// Use this method to get the maximum value.
        /// </summary>
        /// <returns></returns>
        public override double MaxPositionX
        {
            get {
                // While polling is active, the limits seen by callers can be up to
                // LimitsChangedTimerFreq ms old. A stage that is not controllable has no
                // controls to ask, and its limits stay 0.
                if (!controllable || (limitsChangedTimer != null && limitsChangedTimer.Enabled))
                {
                    return maxX;
                }

                return stageX.theActiveMetricsConverter.GetMetricsValue(stageX.MaxValue);
                        }
                    }

        /// <summary>
        /// The minimum stage position in x dimension.
        /// Use this method to get the minimum value.
        /// </summary>
        /// <returns></returns>
        public override double MinPositionX
        {
            get {
                if (!controllable || (limitsChangedTimer != null && limitsChangedTimer.Enabled))
                {
                    return minX;
                }

                return stageX.theActiveMetricsConverter.GetMetricsValue(stageX.MinValue);
                        }
                    }

        /// <summary>
        /// The maximum stage position in y dimension.
        /// Use this method to get the maximum value.
        /// </summary>
        /// <returns></returns>
        public override double MaxPositionY
        {
            get {
                if (!controllable || (limitsChangedTimer != null && limitsChangedTimer.Enabled))
                {
                    return maxY;
                }

                return stageY.theActiveMetricsConverter.GetMetricsValue(stageY.MaxValue);
                        }
                    }

        /// <summary>
        /// The minimum stage position in y dimension.
        /// Use this method to get the minimum value.
        /// </summary>
        /// <returns></returns>
        public override double MinPositionY
        {
            get {
                if (!controllable || (limitsChangedTimer != null && limitsChangedTimer.Enabled))
                {
                    return minY;
                }

                return stageY.theActiveMetricsConverter.GetMetricsValue(stageY.MinValue);
                        }
                    }

        /// <summary>
        /// Gets the stage resolution specified in [microns]
        /// </summary>
        public override double Resolution
        {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                return DiscoveryResolution;
            }
        }

        /// <summary>
        /// Determines the width of the current field of view. Please note that the
        /// microscope must be calibrated that this property returns a reasonable value.
        /// </summary>
        /// <value>Width of the field view in um.</value>
        [Obsolete("Use Stand.CurrentFieldWidth instead.")]
        public override double CurrentFieldWidth
        {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                // determine the current total magnification of the camera port
                ImagingInterfaces.IDisplaySource source = MicControlModel.ImageSource;
                // Returns -1 when there is no image source, no stand, no camera or a non-positive
                // magnification.
                double fieldWidth = -1;

                if (source != null && stand != null)
                {
                    source.InitialiseImageSource();
                    double totalMag = stand.dTMCameraport;
                    if (totalMag > 0 && source.HasCamera)
                    {
                        // the size of one camera pixel in microns
                        double sizePixel = source.CapturePixelSize.Width;
                        //...adjust for magnification
                        double imageMag = (sizePixel / totalMag);
                        // and multiply with the number of pixels of the capture resolution
                        double resolutionRatio = source.CaptureXResolution;
                        // Example: 6.45 µm pixels at total magnification 10 give 0.645 µm per
                        // pixel; times 1392 pixels, the field is about 898 µm wide.
                        fieldWidth = resolutionRatio * imageMag;
                    }
                }

                return fieldWidth;
            }
        }

        /// <summary>
        /// Determines the height of the current field of view. Please note that the
        /// microscope must be calibrated that this property returns a reasonable value.
        /// </summary>
        /// <value>Height of the field view in um.</value>
        [Obsolete("Use Stand.CurrentFieldHeight instead.")]
        public override double CurrentFieldHeight
        {
            [System.Diagnostics.DebuggerStepThrough]
            get {
                // determine the current total magnification of the camera port
                ImagingInterfaces.IDisplaySource source = MicControlModel.ImageSource;
                double fieldHeight = -1;

                if (source != null && stand != null)
                {
                    source.InitialiseImageSource();
                    double totalMag = stand.dTMCameraport;
                    if (totalMag > 0 && source.HasCamera)
                    {
                        // the size of one camera pixel in microns
                        double sizePixel = source.CapturePixelSize.Height;
                        //...adjust for magnification
                        double imageMag = (sizePixel / totalMag);
                        // and multiply with the number of pixels of the capture resolution
                        double resolutionRatio = source.CaptureYResolution;
                        fieldHeight = resolutionRatio * imageMag;
                    }
                }

                return fieldHeight;
            }
        }

        #endregion //IStage Members

        #region IDriveStage Members

        /// <summary>
        /// Starts one drive in x dimension.
        /// </summary>
        /// <param name="driveDirection">The drive direction.</param>
        public void DriveStartX(DriveDirection driveDirection)
        {
            // Driving starts only when the halt interface is also present, so a started drive can
            // always be stopped.
            if (this.dcvaX != null && this.hcvX != null)
            {
                if (driveDirection == DriveDirection.Up)
                {
                    this.dcvaX.StartTowardsMax();
                }
                else
                {
                    this.dcvaX.StartTowardsMin();
                }
            }
        }

        /// <summary>
        /// Stops one drive in x dimension.
        /// </summary>
        public void DriveStopX()
        {
            if (this.hcvX != null)
            {
                this.hcvX.Halt();
            }
        }

        /// <summary>
        /// Starts one drive in y dimension.
        /// </summary>
        /// <param name="driveDirection">The drive direction.</param>
        public void DriveStartY(DriveDirection driveDirection)
        {
            if (this.dcvaY != null && this.hcvY != null)
            {
                if (driveDirection == DriveDirection.Up)
                {
                    this.dcvaY.StartTowardsMax();
                }
                else
                {
                    this.dcvaY.StartTowardsMin();
                }
            }
        }

        /// <summary>
        /// Stops one drive in y dimension.
        /// </summary>
        public void DriveStopY()
        {
            if (this.hcvY != null)
            {
                this.hcvY.Halt();
            }
        }

        #endregion //IDriveStage Members

        /// <summary>
        /// convert micronsValue into machine units [increments] specific for X
        /// </summary>
        private int MicronsToMachineUnitsX(double micronsValue)
        {
            return stageX.theActiveMetricsConverter.GetControlValue(micronsValue);
        }

        /// <summary>
        /// convert micronsValue into machine units [increments] specific for Y
        /// </summary>
        private int MicronsToMachineUnitsY(double micronsValue)
        {
            return stageY.theActiveMetricsConverter.GetControlValue(micronsValue);
        }

        /// <summary>
        /// convert machineValue [increments] into microns specific for X
        /// </summary>
        private double MachineUnitsToMicronsX(int machineValue)
        {
            return stageX.theActiveMetricsConverter.GetMetricsValue(machineValue);
        }

        /// <summary>
        /// convert machineValue [increments] into microns specific for Y
        /// </summary>
        private double MachineUnitsToMicronsY(int machineValue)
        {
            return stageY.theActiveMetricsConverter.GetMetricsValue(machineValue);
        }

        private void stageX_OnCurrentValueChanged(object sender, int iNewControlValue)
        {
            // The event is raised while the lock is held, so handlers run under positionXLock. The
            // Y value passed with it is read without Y's lock.
            lock (this.positionXLock)
            {
                positionX = MachineUnitsToMicronsX(iNewControlValue);
                OnPositionXChanged(this, new EventArgs());
                OnPositionChanged(this, new StagePositionChangedEventArgs(positionX, positionY));
            }
        }

        private void stageY_OnCurrentValueChanged(object sender, int iNewControlValue)
        {
            lock (this.positionYLock)
            {
                positionY = MachineUnitsToMicronsY(iNewControlValue);
                OnPositionYChanged(this, new EventArgs());
                OnPositionChanged(this, new StagePositionChangedEventArgs(positionX, positionY));
            }
        }

        // can be used to stop the timer by external methods
        private volatile bool limitsTimerStopped = true;

        /// <summary>
        /// Runs every LimitsChangedTimerFreq ms. It returns at once after DisposeTimer has set the
        /// stop flag.
        /// </summary>
        private void limitsChangedTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (!limitsTimerStopped && limitsChangedTimer != null)
            {
                double newMinX = stageX.theActiveMetricsConverter.GetMetricsValue(stageX.MinValue);
                double newMaxX = stageX.theActiveMetricsConverter.GetMetricsValue(stageX.MaxValue);
                double newMinY = stageY.theActiveMetricsConverter.GetMetricsValue(stageY.MinValue);
                double newMaxY = stageY.theActiveMetricsConverter.GetMetricsValue(stageY.MaxValue);

                // only change variables and call MinMaxChanged if we really have changed the values
                if (!AreApproxEqual(newMinX, minX) ||
                    !AreApproxEqual(newMaxX, maxX) ||
                    !AreApproxEqual(newMinY, minY) ||
                    !AreApproxEqual(newMaxY, maxY)
                    )
                {
                    // update variables
                    maxX = newMaxX;
                    minX = newMinX;
                    maxY = newMaxY;
                    minY = newMinY;

                    OnMinMaxChanged(this, EventArgs.Empty);
                }
                else
                {
                    // update variables
                    maxX = newMaxX;
                    minX = newMinX;
                    maxY = newMaxY;
                    minY = newMinY;
                }
            }
        }

        // determines whether the two values are approximately equal
        private bool AreApproxEqual(double value1, double value2)
        {
            // Differences smaller than the stage resolution of 0.1 µm count as equal; for example,
            // 100.05 and 100.0 are equal.
            return Math.Abs(value1 - value2) < this.Resolution;
        }
    }
}
