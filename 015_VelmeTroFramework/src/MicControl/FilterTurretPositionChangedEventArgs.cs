using System;

namespace VelmeTro.Framework.MicControl
{
    // <summary>
    // Defines the event data for a change of the filter turret position.
    // </summary>

    public class FilterTurretPositionChangedEventArgs : EventArgs
    {
	    /// <summary>
	    /// Defaults to 1, but the only constructor always overwrites it.
	    /// </summary>
	    private int position = 1;
	
        /// <summary>
        /// Internal, so only this assembly raises turret position changes.
        /// </summary>
        internal FilterTurretPositionChangedEventArgs(int pos)
	        {
                position = pos;
	        }
	
        public int Position
	        {
                get
                {
                    return position;
                }
            }
        }
}
