using System;
using System.Collections;
using System.Globalization;
using VelmeTro.Framework.FrameworkKernel;
using HwModel = VelmeTro.HardwareModel;

namespace VelmeTro.Framework.MicControl.Discovery
{
    /// <summary>
    /// Implementation of the FilterTurret interface for Discovery.
    /// </summary>
    /// <remarks>
    /// <para>This class contains a static instance of itself allowing access to this instance from the environment</para>
    /// <para>The reason for this is that the same input value has to be returned.</para>
    /// <para>If multiple instances of this class were allowed, it would be impossible to avoid event flow loops.</para>
    /// </remarks>
    public class DiscoveryFilterTurret : FilterTurret
    {
        #region Static Data Members and Functions

        /// <summary>
        /// One shared instance is handed out by GetObject. Hardware events are subscribed to only
        /// once, so a change is never reported twice.
        /// </summary>
        static DiscoveryFilterTurret instance;		// the static instance of this class
        /// <summary>
        /// This records whether Initialise started auto update, so that Destroy stops it only in
        /// that case.
        /// </summary>
        static bool startedAutoUpdate = false;		// need to stop auto update only if it has been called from this instance
        /// <summary>
        /// The count is incremented by every GetObject and decremented by every Destroy. The shared
        /// instance is released only when the count reaches zero.
        /// </summary>
        static int refCount = 0;					// number of instances of (ie references to) this object

        #endregion Static Data Members and Functions

        #region Member Data Members

        MicComponentBaseClass turretComponent;			// the discovery turret component
        MicControlBaseClass turret;						// the discovery filter turret control

        MicroscopeBaseClass m_root;								// root object

        int maxPosition;										// the turret's maximum position
        int minPosition;										// the turret's minimum position
        bool coded;												// is the turret coded?
        bool motorised;											// is the turret motorized?
        int currentPosition;									// the current position of the turret
        ArrayList filtersList;									// the list of filters

        #endregion Member Data Members


        /// <summary>
        /// Initializes a new instance of the Filter Turret class. This
        /// constructor can be used to clear the static instance.
        /// </summary>
#pragma warning disable 169 //intentionally empty default constructor.
        private DiscoveryFilterTurret()
        {
        }
#pragma warning restore 169

        /// <summary>
        /// Initialises the FilterTurret instance.  If updating the filter objects
        /// failed, <code>true</code> is returned, and the objects held by us are
        /// removed (so that no calls can erroneously be made to us).
        /// </summary>
        /// <param name="root">the root of the microscope discovery object model</param>
        /// <returns>Return true while the instance has been initialized, otherwise return false</returns>
        /// <exception cref="ArgumentException"> if root is null
        /// </exception>
        private bool Initialise(MicroscopeBaseClass root)
        {
            bool bOK = false;
            if (root != null)
            {
                // The root is kept so that the parameterless Initialise can run this method again
                // later.
                m_root = root;

                // A microscope without a filter turret main component leaves bOK false. GetObject
                // then discards the instance.
                MicComponentBaseClass mainComponent = root.theMainComponents.GetByTID((int)DiscoveryApi.MicMainComponentType.mctFilterTurret);
                if (mainComponent != null)
                {
                    turretComponent = mainComponent.theSubComponents.GetByTID((int)DiscoveryApi.MicSubComponentType.mctFilterTurret_Filters);
                    if (turretComponent != null)
                    {
                        // Success only needs the sub-component. A turret that is not coded is
                        // still accepted, but it gets no filter list and no position range.
                        bOK = true;

                        this.coded = turretComponent.SupportsControl;
                        this.motorised = turretComponent.IsMotorized;

                        // Position range and filters are read only from coded turrets. Otherwise
                        // min and max stay 0, and the indexer throws for every position except 0.
                        if (this.coded)
                        {
                            this.turret = turretComponent.theControl;
                            this.currentPosition = turret.CurrentValue;
                            this.maxPosition = turret.MaxValue;
                            this.minPosition = turret.MinValue;

                            // There is one slot per position, inclusive. For example, min 1 and
                            // max 6 give a capacity of 6.
                            this.filtersList = new ArrayList(maxPosition - minPosition + 1);

                            // The item data is refreshed from the AHM before it is read, so the
                            // filters below reflect the new data.
                            if (ForceUpdate)
                            {
                                turretComponent.theItems.Update();
                            }
                            // SDK items are zero-based while turret positions are not. Positions
                            // min..max are read from indices min-1 .. max-1; for example, 1..6
                            // reads items 0..5.
                            for (int index = this.minPosition - 1; index < this.maxPosition; ++index)
                            {
                                MicFCubeClass filterCube = (MicFCubeClass)turretComponent.theItems[index];
                                // This constructor throws if the SDK returns a null cube, which
                                // aborts Initialise.
                                DiscoveryFilter discoveryFilter = new DiscoveryFilter(filterCube);
                                this.filtersList.Add(discoveryFilter);
                            }
                        }

                        // Polling and the value-change handlers need the control, which only a
                        // coded turret has, whether motorised or not.
                        if (this.coded)
                        {
                            // The flag is set before polling starts, so Destroy knows it has to
                            // stop polling.
                            startedAutoUpdate = true;
                            turretComponent.StartAutoUpdate();
                            // Both event forms are subscribed to, and they end up in the same
                            // handler. Duplicate values are filtered out there.
                            turret.OnCurrentValueChangedExt += turret_OnCurrentValueChangedExt;
                            turret.OnCurrentValueChanged += turret_OnCurrentValueChanged;

                        }
                    }
                }
            }
            else
            {
                // A null root is an error rather than a failure result, so GetObject lets it
                // propagate as an exception.
                throw new ArgumentException("root must not be null", "root");
            }
            return bOK;
        }

        /// <summary>
        /// Get a new instance of our object (ie increase our reference count)
        /// </summary>
        /// <param name="root">the root of the microscope discovery object model</param>
        /// <returns>a new instance of the discoveryFilterTurret object</returns>
        /// <remarks>This method is intenal to prevent accidantial creation by our user.</remarks>
        internal static DiscoveryFilterTurret GetObject(MicroscopeBaseClass root)
        {
            // Only the first caller creates and initialises the instance. Later callers share it,
            // and their root argument is ignored.
            if (refCount == 0)	// we're not in existence yet
            {
                instance = new DiscoveryFilterTurret();
                if (!instance.Initialise(root))	// something went wrong, so clear down our instance
                {
                    // Destroy decrements refCount here, from 0 to -1. The increment below brings
                    // it back to 0, so a failed creation leaves the count unchanged and returns
                    // null.
                    instance.Destroy();
                    instance = null;
                }
            }

            // The count is incremented even when instance is null, so every GetObject call must
            // still be matched by a Destroy call.
            refCount++;

            return instance;
        }


        /// <summary>
        /// Destroy the filter turret instance, and release the underlaying hardware.
        /// </summary>
        /// <remarks>This is for clients who don't want to leave resource lay around.  Once this method has been
        /// called, the client should release the object reference.</remarks>
        public override void Destroy()
        {
            // The shared count is decremented for every caller. Extra Destroy calls drive it
            // negative.
            refCount--;

            // Polling and event handlers are torn down only when the last reference is released.
            if (refCount == 0)		// only remove if we're the only user
            {
                //stop (if started) polling the values from the turret
                if (turretComponent != null && turret != null && startedAutoUpdate)
                {
                    StopAutoUpdate();
                }

                // Clearing the static reference lets the next GetObject build a fresh,
                // re-initialised instance.
                instance = null;
            }
        }

        private void StopAutoUpdate()
        {
            turretComponent.StopAutoUpdate();
            turret.OnCurrentValueChangedExt -= turret_OnCurrentValueChangedExt;
            turret.OnCurrentValueChanged -= turret_OnCurrentValueChanged;
        }

        /// <summary>
        /// Initializes the FilterTurret instance.  If updating the filter
        /// objects failed, a <code>true</code> is returned, and the objects
        /// held by us are removed (so that no calls can erroneously be made to
        /// us).
        /// </summary>
        /// <returns>Return true while the FilterTurret instance has been
        /// initialized, otherwise return false;</returns>
        public override bool Initialise()
        {
            // This reuses the root stored by the first initialisation. If there is none, the
            // private overload throws ArgumentException.
            return this.Initialise(this.m_root);
        }

        /// <summary>
        /// Gets availability to control the turret (ie to Position or Move).
        /// </summary>
        /// <remarks>If this becomes false as the result of plugging/unplugging the turret then this object should
        /// be destroyed and recreated (via controller).</remarks>
        public override Boolean IsMotorized
        {
            // This reflects the state read at initialisation. The remarks require the object to be
            // recreated rather than updated.
            get
            {
                return this.motorised;
            }
        }

        /// <summary>
        /// Gets the maximum position of the filter turret.
        /// </summary>
        /// <exception cref="InvalidOperationException">When the Destroy() has been called previously. i.e. It was
        /// called when the instance of the turret is not initialized.
        /// </exception>
        public override int MaxPosition
        {
            get
            {
                return this.maxPosition;
            }
        }

        /// <summary>
        /// Gets the minimum position of the filter turret
        /// </summary>
        /// <exception cref="InvalidOperationException">When the Destroy() has been called previously. i.e. It was
        /// called when the instance of the turret is not initialized.
        /// </exception>
        public override int MinPosition
        {
            get
            {
                return this.minPosition;
            }
        }

        /// <summary>
        /// Set or Get the filter turret to/from a specified position.
        /// </summary>
        /// <value>An Int32 value that represents the filter turret position.</value>
        /// <exception cref="InvalidOperationException">When the Destroy() has been called previously. i.e. It was
        /// called when the instance of the turret is not initialized.
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">When the filter turret is set to a position that is greater
        /// than the
        /// max position.
        /// </exception>
        public override int Position
        {
            get
            {
                int position = 0;

                // With a subscriber present, a coded turret's value is read live from the
                // hardware. Otherwise the value cached from the last set or hardware event is
                // returned.
                if (PositionChangedEventSubscribedTo && this.coded)
                    position = this.turret.CurrentValue;
                else
                    position = this.currentPosition;

                return position;
            }
            set
            {
                // The cache is updated before the hardware command is sent. The event that follows
                // for the same value is then suppressed as a duplicate. A turret that is not coded
                // has no control to send it to, and only keeps the value.
                this.currentPosition = value;
                if (this.coded)
                    this.turret.CurrentValue = value;
            }
        }

        /// <summary>
        /// indexer that allow the filter turret modle serve like a filter collection.
        /// </summary>
        /// <param name="position">the fillter positon.</param>
        /// <returns>return the filter at given position it exist. Otherwise,
        /// return empty filter.</returns>
        public override Filter this[int position]
        {
            get
            {
                // The range is checked against the bounds read at initialisation, including
                // MinPosition.
                if (filtersList == null || position < MinPosition || position > MaxPosition)
                {
                    string message = Resources.GetString("positionOutOfRange") + position.ToString(CultureInfo.CurrentCulture);
                    throw new ArgumentOutOfRangeException(message);
                }

                // This uses the same offset as Initialise, assuming MinPosition is 1. For example,
                // position 3 returns list entry 2.
                return filtersList[position - 1] as DiscoveryFilter;
            }
        }

        /// <summary>
        /// Sets the contrast method's look ahead position.
        /// </summary>
        /// <param name="position">The position that where the look ahead is about to set.</param>
        /// <param name="methodName">The name of the method that the look ahead is about to set.</param>
        /// <returns>Return true while the look ahead has been set, otherwise return false;</returns>
        public override bool SetContrastMethodLookAhead(int position, String methodName)
        {
            // Without look-ahead support, the method returns false without touching the SDK.
            if (turretComponent.SupportsMethodsLookAheadControl)
            {
                int methodID = this.turretComponent.theMicroscope.theContrastControl.GetMethodIDByName(methodName);
                // A negative ID means the contrast control does not know the method name.
                if (methodID >= 0)
                {
                    this.turretComponent.theMethodsLookAheadControl.SetLookAheadMethod(methodID, position);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The extended callback drops the interface id. Every value it carries is treated as a
        /// turret position.
        /// </summary>
        private void turret_OnCurrentValueChangedExt(object sender, int iid, int iNewControlValue)
        {
            this.turret_OnCurrentValueChanged(sender, iNewControlValue);
        }

        private void turret_OnCurrentValueChanged(object sender, int iNewControlValue)
        {
            // The lock makes the compare and the store one step. Two callbacks with the same value
            // therefore raise at most one event.
            lock (this)
            {
                if (this.currentPosition == iNewControlValue)
                {
                    return;
                }
                this.currentPosition = iNewControlValue;
            }

            // The event is raised outside the lock, so handlers that read Position or call back
            // into this object do not run while it is held.
            this.OnPositionChanged(this, new FilterTurretPositionChangedEventArgs(this.currentPosition));
        }
    }
}
