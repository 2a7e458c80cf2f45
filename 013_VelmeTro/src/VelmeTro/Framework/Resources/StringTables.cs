/*
 * Gives localised text to three views, each class holding one ResourceManager bound to the
 * embedded resource of its own name in this assembly. Each property looks its key up in
 * CurrentUICulture on every read, so a change of UI culture takes effect on the next read. The
 * manager caches the resource sets it loads.
 */
using System.Globalization;
using System.Resources;

namespace VelmeTro.Framework.Resources
{
    /// <summary>
    /// Strings of ImageViewerView and its file-management context menu.
    /// </summary>
    internal static class ImageViewerViewStrings
    {
        /// <summary>
        /// The base name must match the embedded resource name; a wrong name throws
        /// MissingManifestResourceException on the first read, not when the class loads.
        /// </summary>
        private static readonly ResourceManager resourceManager = new ResourceManager("VelmeTro.Framework.Resources.ImageViewerViewStrings", typeof(ImageViewerViewStrings).Assembly);

        /// <summary>
        /// For a key absent from the resources, GetString returns null, so callers get null rather
        /// than an exception.
        /// </summary>
        internal static string ChooseProgram { get { return resourceManager.GetString("ChooseProgram", CultureInfo.CurrentUICulture); } }
        internal static string NoSpaceMessage { get { return resourceManager.GetString("NoSpaceMessage", CultureInfo.CurrentUICulture); } }
        internal static string Open { get { return resourceManager.GetString("Open", CultureInfo.CurrentUICulture); } }
        internal static string OpenDefaultApplicationError { get { return resourceManager.GetString("OpenDefaultApplicationError", CultureInfo.CurrentUICulture); } }
        internal static string OpenWith { get { return resourceManager.GetString("OpenWith", CultureInfo.CurrentUICulture); } }
        internal static string SendTo { get { return resourceManager.GetString("SendTo", CultureInfo.CurrentUICulture); } }
    }

    /// <summary>
    /// Strings of ImagePreferences.
    /// </summary>
    internal static class ImagePreferencesStrings
    {
        /// <summary>
        /// Same pattern with its own resource; key spellings such as FolderPermissonError must
        /// match the resource entries exactly.
        /// </summary>
        private static readonly ResourceManager resourceManager = new ResourceManager("VelmeTro.Framework.Resources.ImagePreferencesStrings", typeof(ImagePreferencesStrings).Assembly);

        internal static string FolderPermissonError { get { return resourceManager.GetString("FolderPermissonError", CultureInfo.CurrentUICulture); } }
        internal static string UnableToSaveImageTitle { get { return resourceManager.GetString("UnableToSaveImageTitle", CultureInfo.CurrentUICulture); } }
    }

    /// <summary>
    /// Strings of LASImageViewerControl.
    /// </summary>
    internal static class LasImageViewerControlStrings
    {
        /// <summary>
        /// A separate manager for the viewer control's strings; a missing key here also reads as
        /// null.
        /// </summary>
        private static readonly ResourceManager resourceManager = new ResourceManager("VelmeTro.Framework.Resources.LasImageViewerControlStrings", typeof(LasImageViewerControlStrings).Assembly);

        internal static string FileIOErrorCaption { get { return resourceManager.GetString("FileIOErrorCaption", CultureInfo.CurrentUICulture); } }
        internal static string LiveStatusDescription { get { return resourceManager.GetString("LiveStatusDescription", CultureInfo.CurrentUICulture); } }
        internal static string PausedStatusDescription { get { return resourceManager.GetString("PausedStatusDescription", CultureInfo.CurrentUICulture); } }
        internal static string RefreshRate { get { return resourceManager.GetString("RefreshRate", CultureInfo.CurrentUICulture); } }
    }
}
