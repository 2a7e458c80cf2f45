using System;

namespace VelmeTro.Framework
{
    /// <summary>
    ///	Represents the Focus Changed events.
    /// </summary>
    public class FocusGUIChangedEventArgs : System.EventArgs
    {
        double			position;

        /// <summary>
        /// Internal, so only this assembly can create focus events; the position is fixed once
        /// constructed.
        /// </summary>
        internal FocusGUIChangedEventArgs( double pos )
        {
            position		= pos;
        }

        /// <summary>
        ///	Position of the focus.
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
