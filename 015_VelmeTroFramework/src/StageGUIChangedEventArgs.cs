using System;

namespace VelmeTro.Framework
{
    /// <summary>
    ///	Represents the Stage Changed events.
    /// </summary>
    public class StageGUIChangedEventArgs : System.EventArgs
    {
        double			position;

        /// <summary>
        /// Internal, so only this assembly can create stage events; the position is fixed once
        /// constructed.
        /// </summary>
        internal StageGUIChangedEventArgs( double pos )
        {
            position = pos;
        }

        /// <summary>
        ///	Position of the stage.
        /// </summary>
        public double Position
        {
            get
            {
                return position;
            }
        }
    }
}
