/*
 * Defines the event data for focus changes and a set of marker types for focus components.
 * FocusPositionChangedEventArgs carries a new focus position, and LimitChangedEventArgs a new
 * limit position together with which limit it is, both in microns. Their constructors are
 * internal, so only this assembly creates them. The FocusComponentType classes hold no members and
 * serve only to tell fine from regular focus components by type.
 */
using System;

using VelmeTro.HardwareModel;
using VelmeTro.Framework.Diagnostics;

namespace VelmeTro.Framework.MicControl
{
    public class FocusPositionChangedEventArgs : EventArgs
    {
        private double position;

        internal FocusPositionChangedEventArgs(double pos)
        {
            position = pos;
        }

        /// <summary>
        /// Provides new focus position in microns.
        /// </summary>
        public double Position
        {
            get
            {
                return position;
            }
        }

    }

    public class LimitChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The explicit values fix Upper as 0 and Lower as 1 for any code that stores or compares
        /// the number.
        /// </summary>
        public enum Limit
        {
            Upper = 0,
            Lower = 1
        }

        private double position;
        private Limit activeLimit;

        internal LimitChangedEventArgs(double pos, Limit limit)
        {
            position = pos;
            activeLimit = limit;
        }

        /// <summary>
        /// Provides new focus position (limit) in microns.
        /// </summary>
        public double NewLimitPosition
        {
            get
            {
                return position;
            }
        }

        /// <summary>
        /// Unlike the position, the limit kind can still be changed after construction by any
        /// receiver.
        /// </summary>
        public Limit ActiveLimit
        {
            get
            {
                return activeLimit;
            }
            set
            {
                activeLimit = value;
            }
        }
    }

    #region FocusComponentType classes
    public class FocusComponentType : IMcmComponentType
    {
        public FocusComponentType()
        {
        }
    }

    public class FocusComponentTypeFine : FocusComponentType
    {
        public FocusComponentTypeFine()
        {
        }
    }

    public class FocusComponentTypeRegular : FocusComponentType
    {
        public FocusComponentTypeRegular()
        {
        }
    }
    #endregion

}
