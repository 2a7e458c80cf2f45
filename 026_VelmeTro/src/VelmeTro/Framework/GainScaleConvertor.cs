/*
 * Formats a gain factor to one decimal in the current culture, optionally followed by " x", and
 * shows -1 as "?".
 */
using System.Globalization;

namespace VelmeTro.Framework
{
    public sealed class GainScaleConvertor : IFormatter
    {
        public GainScaleConvertor()
        {

        }

        #region IFormatter Members

        public string Format(double gain)
        {
            return Format(gain, true);
        }

        public static string Format(double gain, bool showUnit)
        {
            if(gain != -1)
            {
                // For example, 2 gives "2.0 x", or "2.0" when showUnit is false.
                return string.Format(System.Globalization.NumberFormatInfo.CurrentInfo,
                    "{0:f1}{1}",
                    gain,
                    showUnit ? " x" : "");
            }
            return "?";
        }

        #endregion
    }
}
