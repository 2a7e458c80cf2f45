using System;
using VelmeTro.Framework.ExtensionMethods;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Utility class for parsing and formatting LineDrawMode enumeration values.
    /// </summary>
    /// <remarks>
    /// Values are parsed either by name, or by "display name".
    /// Display names are read from string resources.
    /// Display names can be localised.
    /// </remarks>
    internal static class LineDrawModeParser
    {
        /// <summary>
        /// Matches an enum member name first, then a localised display name. If neither matches, it
        /// returns the fallback.
        /// </summary>
        public static LineDrawMode Parse(string value, LineDrawMode fallback)
        {
            // A null value makes Enum.IsDefined throw. It is not passed on to the fallback.
            if (Enum.IsDefined(typeof(LineDrawMode), value))
            {
                // Attempt to perform straightforward parsing
                return (LineDrawMode)Enum.Parse(typeof(LineDrawMode), value);
            }

            // Attempt to find a match to display name
            foreach (LineDrawMode option in Enum.GetValues(typeof(LineDrawMode)))
            {
                // The comparison is ordinal and case-sensitive. A member with no resource has an
                // empty display name, so an empty value can match it.
                if (String.Equals(option.GetDisplayName(), value))
                {
                    return option;
                }
            }

            return fallback;
        }
    }
}
