/*
 * Converts between a slider index and a gamma value on a base-10 logarithmic scale, and formats
 * gamma to two decimals.
 */
namespace VelmeTro.Framework
{
    using System;
    using System.Globalization;

    public sealed class GammaScaleConvertor : IFormatter
    {
        public GammaScaleConvertor() {

        }

        #region IFormatter Members

        public string Format(double gamma) {
            return string.Format(System.Globalization.NumberFormatInfo.CurrentInfo, "{0:f2}", gamma);
        }

        public static double IndexToGamma(int index, int min, int max)
        {
            double result = 1.0;
            if (max > min)
            {
                if (index > max) index = max;
                if (index < min) index = min;
                // Computes 10^(2·index/(max−min) − 1). With min 0 and max 100, index 0 gives 0.1,
                // 50 gives 1.0 and 100 gives 10. If max is not above min, the result stays 1.0.
                result = index * 2.0;
                result /= (max - min);
                result --;
                result *= Math.Log(10);
                result = Math.Exp(result);
            }
            return result;
        }

        public static int GammaToIndex(double gamma, int min, int max)
        {
            // Inverse of IndexToGamma when min is 0: gamma 10 over the range 0–100 gives 100.
            // Non-positive gamma is treated as 1, and the result is not clamped.
            if (gamma <= 0.0) gamma = 1.0;
            double result = max - min;
            result /= 2.0;
            result *= (Math.Log(gamma) / Math.Log(10.0) + 1.0);
            return Convert.ToInt32(result);
        }
        #endregion
    }
}
