using System;

namespace VelmeTro.Framework
{
    /// <summary>
    ///	Represents the move to event args.
    /// </summary>
    public class StageDriveGUIChangedEventArgs : System.EventArgs
    {
        # region Enums

        /// <summary>
        /// 	Possible axes used for stage drive.
        /// </summary>
        public enum StageAxis
        {
            /// <summary>
            /// 	X Axis
            /// </summary>
            X,
            /// <summary>
            /// 	Y Axis.
            /// </summary>
            Y
        }

        /// <summary>
        /// 	Possible states used for stage drive.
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
        /// Has no initialiser; the only constructor always sets it, so the enum default is never
        /// seen.
        /// </summary>
        StageDriveGUIChangedEventArgs.StageAxis		axis;
        /// <summary>
        /// Defaults to Stop, but the constructor always overwrites it with the caller's state.
        /// </summary>
        StageDriveGUIChangedEventArgs.State		driveState = StageDriveGUIChangedEventArgs.State.Stop;

        /// <summary>
        /// Each event names exactly one axis together with the drive state for that axis.
        /// </summary>
        internal StageDriveGUIChangedEventArgs( StageDriveGUIChangedEventArgs.StageAxis axis, StageDriveGUIChangedEventArgs.State state )
        {
            // The field needs this. because the parameter shadows it; driveState below has no
            // parameter of the same name.
            this.axis		= axis;
            driveState		= state;
        }

        /// <summary>
        ///	DriveState of the stage move to event.
        /// </summary>
        public StageDriveGUIChangedEventArgs.State DriveState
        {
            get
            {
                return driveState;
            }
        }

        /// <summary>
        ///	Axis the event is referred to.
        /// </summary>
        public StageDriveGUIChangedEventArgs.StageAxis Axis
        {
            get
            {
                return axis;
            }
        }
    }
}
