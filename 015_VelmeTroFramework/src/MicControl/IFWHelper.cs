using System;

namespace VelmeTro.Framework.MicControl
{
    /// <summary>
    /// Conversions between internal filter wheel values and colours.
    /// </summary>
	public abstract class IFWHelper
	{
        /// <summary>
        /// Private constructor so the abstract class cannot be derived from or instantiated; only
        /// the static members are usable.
        /// </summary>
        private IFWHelper()
        { /* static helpers only */ }

        /// <summary>
        /// Convert a value containing the letters R, G and/or B to a combination of colours
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static IFWColour ValueToColour(string value)
        {
            IFWColour colour = IFWColour.None;
            // Matching is case-sensitive, and a null value throws. A string with none of the
            // letters yields None; for example "RB" gives Red | Blue.
            if (value.IndexOf('R') != -1)
            {
                colour |= IFWColour.Red;
            }
            if (value.IndexOf('G') != -1)
            {
                colour |= IFWColour.Green;
            }
            if (value.IndexOf('B') != -1)
            {
                colour |= IFWColour.Blue;
            }
            return colour;
        }

        /// <summary>
        /// Convert a filter wheel position (1-3) to a colour
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static IFWColour ValueToColour(int value)
        {
            // Positions are 1 = Blue, 2 = Green, 3 = Red; anything else, including 0, maps to None
            // rather than throwing.
            switch (value)
            {
                case 1:
                    return IFWColour.Blue;
                case 2:
                    return IFWColour.Green;
                case 3:
                    return IFWColour.Red;
                default:
                    return IFWColour.None;
            }
        }

        /// <summary>
        /// Convert a colour to a filter wheel position (1-3)
        /// </summary>
        /// <param name="colour"></param>
        /// <returns></returns>
        public static int ColourToValue(IFWColour colour)
        {
            // Only a single colour maps to a position; None or a combined value such as Red |
            // Green throws. This is not the exact inverse of ValueToColour(int), which returns
            // None for out-of-range input.
            switch (colour)
            {
                case IFWColour.Blue:
                    return 1;
                case IFWColour.Green:
                    return 2;
                case IFWColour.Red:
                    return 3;
                default:
                    throw new ArgumentOutOfRangeException("colour", "must be in the range 1-3.");
            }
        }
	}
}
