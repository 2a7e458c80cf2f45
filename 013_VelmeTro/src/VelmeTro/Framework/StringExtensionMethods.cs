using System.Globalization;

namespace VelmeTro.Framework
{
    internal static class StringExtensionMethods
    {
        /// <summary>
        /// string.Format on this format text, in the current culture.
        /// </summary>
        public static string FormatEx(this string format, params object[] args)
        {
            return string.Format(CultureInfo.CurrentCulture, format, args);
        }
    }
}
