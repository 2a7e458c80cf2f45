using System;
namespace VelmeTro.Imaging
{
    /// <summary>
    ///   A structure to hold tick counts as a 64 bit value and which associates the tick count with its
    ///   corresponding tick frequency.
    /// </summary>
    public struct TickCount
    {
        #region Private Data Members
        double m_ticksPerSecond;
        ulong m_tickCount;
        #endregion
        #region Create/Destroy
        /// <summary>Creates a new TickCount instance.</summary>
        public TickCount(ulong tickCount, uint ticksToSeconds)
        {
            // The rate is stored as a double so ToSeconds divides in floating point and keeps
            // fractional seconds.
            m_ticksPerSecond = ticksToSeconds;
            m_tickCount = tickCount;
        }
        #endregion
        #region Public Properties

        /// <summary>
        ///   Gets or sets the value of the tick count in ticks.
        /// </summary>
        public ulong Ticks
        {
            get
            {
                return m_tickCount;
            }
            set
            {
                m_tickCount = value;
            }
        }

        /// <summary>
        ///   Gets the number of ticks per second e.g., 1000 for millisecond resolution.
        /// </summary>
        public double TicksPerSecond
        {
            get
            {
                return m_ticksPerSecond;
            }
        }
        #endregion

        #region Conversion Methods

        /// <summary> Converts the tick count to a .NET managed TimeSpan value. </summary>
        /// <returns>Returns a TimeSpan representing the tick count.</returns>
        public TimeSpan ToTimeSpan()
        {
            // Goes through ToSeconds, so a zero rate yields TimeSpan.Zero, and
            // TimeSpan.FromSeconds keeps only whole milliseconds.
            return TimeSpan.FromSeconds(this.ToSeconds());
        }

        /// <summary> Converts the tick count to milliseconds. </summary>
        public double ToMilliseconds()
        {
            return this.ToSeconds() * 1000.0;
        }

        /// <summary> Converts the tick count to seconds. </summary>
        public double ToSeconds()
        {
            // Check for divide by zero error.
            if (this.TicksPerSecond > 0)
            {
                // Ticks is a ulong, so precision is lost past 2^53 ticks; e.g. 1500 ticks at 1000
                // ticks per second gives 1.5 seconds.
                return (Convert.ToDouble(this.Ticks) / this.TicksPerSecond);
            }
            // A zero rate, including a default-constructed struct, reads as zero seconds rather
            // than infinity or NaN.
            return 0.0;
        }

        #endregion

        /// <summary> Provides a TickCount value of zero with a tick rate of 1 Hz. </summary>
        public static TickCount Zero
        {
            get
            {
                // A rate of 1 rather than 0 keeps the value a valid tick count for conversions.
                return new TickCount(0, 1);
            }
        }
    }
}
