/*
 * Looks up a localised display name for a LineDrawMode value in the AnnotationViewStrings
 * resources, using the key made of the enum type name, an underscore and the value name (e.g.
 * LineDrawMode_FreehandLine); a missing entry yields an empty string.
 */
using System;
using System.Reflection;
using System.Resources;

namespace VelmeTro.Framework.ExtensionMethods
{
    /// <summary>
    /// Provides localised display names for LineDrawMode values.
    /// </summary>
    internal static class LineDrawModeExtensions
    {
        public static string GetDisplayName(this LineDrawMode option)
        {
            string displayName = _resources.GetString(LineDrawModeOptionStringResourcePrefix + option.ToString());
            return displayName ?? String.Empty;
        }

        private static readonly string LineDrawModeOptionStringResourcePrefix = typeof(LineDrawMode).Name + "_";

        private static readonly ResourceManager _resources = new ResourceManager("VelmeTro.Framework.Resources.AnnotationViewStrings", Assembly.GetExecutingAssembly());
    }
}
