using System;
using VelmeTro.Framework.FrameworkKernel;

namespace VelmeTro.Framework.MicControl
{
    /// <summary>
    /// The filter turret interface.
    /// </summary>
    public abstract class FilterTurret : IMcmComponent
    {
        #region Static Data Members and Functions

        /// <summary>
        /// Contains a well-known, stable ASCII identifier for this component
        /// type.
        /// </summary>
        public const string Identifier = "filter_turret";

        #endregion Static Data Members and Functions

        #region Member Data Members

        // if true, force an update of items from AHM
        bool m_forceUpdate = false;

        #endregion Member Data Members

        #region Abstract Members

        #region Behavior

        /// <summary>
        /// Destroy the filter turret instance, and release the underlaying hardware.
        /// </summary>
        public abstract void Destroy();

        #endregion Behavior

        #region Properties

        /// <summary>
        /// Gets the maximum position of the filter turret.
        /// </summary>
        /// <exception cref="InvalidOperationException">When the Destroy() has been called previously. i.e. It was
        /// called when the instance of the turret is not initialized.
        /// </exception>
        public abstract int MaxPosition { get; }

        /// <summary>
        /// Gets the minimum position of the filter turret
        /// </summary>
        /// <exception cref="InvalidOperationException">When the Destroy() has been called previously.i.e. It was
        /// called when the instance of the turret is not initialized.
        /// </exception>
        public abstract int MinPosition { get; }

        /// <summary>
        /// Set or Get the filter turret to/from a specified position.
        /// </summary>
        /// <value>An int32 value that represents the filter turret position.</value>
        /// <exception cref="InvalidOperationException">When the Destroy() has been called previously. i.e. It was
        /// called when the instance of the turret is not initialized.
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">When the filter turret is set to a position that is greater
        /// than the
        /// max position.
        /// </exception>
        public abstract int Position { get; set; }

        /// <summary>
        /// indexer that allow the filter turret modle serve like a filter collection.
        /// </summary>
        public abstract Filter this[int position] { get; }

        /// <summary>
        /// Sets the contrast method's look ahead position.
        /// </summary>
        /// <param name="position">The position that where the look ahead is about to set.</param>
        /// <param name="methodName">The name of the method that the look ahead is about to set.</param>
        /// <returns>Return true while the look ahead has been set, otherwise return false;</returns>
        public virtual bool SetContrastMethodLookAhead(int position, String methodName)
        {
            // By default a turret has no look-ahead support and reports false, so callers must
            // check the result.
            return false;
        }

        #endregion Properties



        #endregion Abstract Members

        #region Virtual Members

        #region Behaviour

        /// <summary>
        /// Initializes the FilterTurret instance.  If updating the filter
        /// objects failed, a <code>true</code> is returned, and the objects
        /// held by us are removed (so that no calls can erroneously be made to
        /// us).
        /// </summary>
        /// <returns>Return true while the FilterTurret instance has been
        /// initialized, otherwise return false;</returns>
        /// <exception cref="ArgumentException"> if root is null
        /// </exception>
        public virtual bool Initialise()
        {
            // The base turret has nothing to set up and always reports success.
            return true;
        }

        #endregion Behaviour

        #region Properties

        /// <summary>
        /// Gets/Sets the ForceUpdate state. If true, then filters will be
        /// updated from the AHM.
        /// </summary>
        /// <value>true if the the force update takes place, otherwise returns
        /// false.</value>
        public bool ForceUpdate
        {
            // Implementations read this during Initialise. Set it before initialising if the item
            // data should be refreshed from the AHM first.
            get { return m_forceUpdate; }
            set { m_forceUpdate = value; }
        }

        /// <summary>
        /// Gets availability to control the turret (ie to Position or Move).
        /// </summary>
        public virtual Boolean IsMotorized
        {
            get
            {
                // The default is not motorised. A turret that can be positioned must override
                // this.
                return false;
            }
        }

        #endregion Properties

        #endregion Virtual Members

        #region Events

        /// <summary>
        /// PositionChangedEventHandler
        /// </summary>
        public delegate void PositionChangedEventHandler(object sender, FilterTurretPositionChangedEventArgs e);

        /// <summary>
        ///  The event of PositionChanged.
        /// </summary>
        public static event FilterTurret.PositionChangedEventHandler PositionChanged;

        /// <summary>
        /// Invokes sender, Filter Position.
        /// </summary>
        /// <param name="sender">The Microsystems.Framework.Framework.MicControl.Discovery.FilterTturret.</param>
        /// <param name="e">Filter turret position.</param>
        protected void OnPositionChanged(object sender, FilterTurretPositionChangedEventArgs e)
        {
            // The event is raised synchronously on whatever thread called this, which can be a
            // hardware callback thread.
            if (PositionChanged != null)
                PositionChanged(sender, e);
        }

        /// <summary>
        /// Property to check the subscriber of the PositionChangedEvent.
        /// </summary>
        protected Boolean PositionChangedEventSubscribedTo
        {
            get
            {
                // Implementations use this to decide between reading the hardware directly and
                // returning a cached value.
                return (PositionChanged != null);
            }
        }

        #endregion Events
    }
}
