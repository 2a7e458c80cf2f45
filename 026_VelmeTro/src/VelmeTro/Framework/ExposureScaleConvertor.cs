/*
 * Formats an exposure value, read as seconds, with a unit chosen by its size, and returns "?" for
 * the marker value -1.
 */
using System.Globalization;

namespace VelmeTro.Framework
{
    public sealed class ExposureScaleConvertor : IFormatter
    {
        public ExposureScaleConvertor()
        {

        }

        #region IFormatter Members

        public string Format(double exposure)
        {
            string fmtstr = "{0:f1} s";

            if (exposure != -1)
            {
                // For example, 0.0005 gives "500 µs", 0.005 gives "5.00 ms", 0.25 gives "250.0 ms"
                // and 2 gives "2.0 s"; negative values other than -1 also take this µs branch.
                if (exposure < 0.001)
                {
                    fmtstr = "{0:f0} µs";
                    exposure *= 1000000;
                }
                else if (exposure < 0.01)
                {
                    fmtstr = "{0:f2} ms";
                    exposure *= 1000;
                }
                else if (exposure < 1.0)
                {
                    fmtstr = "{0:f1} ms";
                    exposure *= 1000;
                }
                return string.Format(System.Globalization.NumberFormatInfo.CurrentInfo, fmtstr, exposure);
            }
            return "?";
        }

        #endregion
    }
}
