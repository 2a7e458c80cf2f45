using System;

namespace VelmeTro.Framework
{
    /// <summary>
    ///	Represents the move to States.
    /// </summary>
    public class FocusDriveGUIChangedEventArgs : System.EventArgs
    {
        # region Enums

        /// <summary>
        /// 	Possible states used for focus drive.
        /// </summary>
        public enum State
        {
            /// <summary>
            /// 	Move Drive Up.
            /// </summary>
            Up,
            /// <summary>
            /// 	Move Drive Down.
            /// </summary>
            Down,
            /// <summary>
            /// 	Stop Drive.
            /// </summary>
            Stop
        }

        # endregion Enums

        /// <summary>
        /// Defaults to Stop, but the only constructor always overwrites it with the caller's state.
        /// </summary>
        FocusDriveGUIChangedEventArgs.State driveState = FocusDriveGUIChangedEventArgs.State.Stop;

        /// <summary>
        /// Internal, so only this assembly can raise drive events.
        /// </summary>
        internal FocusDriveGUIChangedEventArgs( FocusDriveGUIChangedEventArgs.State state )
        {
            driveState = state;
        }

        /// <summary>
        ///	DriveState of the focus move to event.
        /// </summary>
        public FocusDriveGUIChangedEventArgs.State DriveState
        {
            get
            {
                return driveState;
            }
        }
    }
}
