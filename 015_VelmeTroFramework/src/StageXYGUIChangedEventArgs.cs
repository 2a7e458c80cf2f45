using System;

namespace VelmeTro.Framework
{
    /// <summary>
    ///	Represents the XY Stage Changed events.
    /// </summary>
    public class StageXYGUIChangedEventArgs : System.EventArgs
    {
        double			positionX;
        double			positionY;

        /// <summary>
        /// One event carries both coordinates of the stage position, so a handler reads X and Y as
        /// a pair. Both are read-only after construction.
        /// </summary>
        internal StageXYGUIChangedEventArgs( double posX, double posY )
        {
            positionX = posX;
            positionY = posY;
        }

        /// <summary>
        ///	Position X of the stage.
        /// </summary>
        public double PositionX
        {
            get
            {
                return positionX;
            }
        }

        /// <summary>
        ///	Position Y of the stage.
        /// </summary>
        public double PositionY
        {
            get
            {
                return positionY;
            }
        }
    }
}
