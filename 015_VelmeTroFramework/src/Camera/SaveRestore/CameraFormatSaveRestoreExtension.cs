using VelmeTro.Framework.SaveRestore;
using System;
using System.Xml;

namespace VelmeTro.Framework.Camera.SaveRestore
{
    /// <summary>
    /// Provides a save/restore extension for the optional camera format.
    /// </summary>
    public class CameraFormatSaveRestoreExtension : ISaveRestoreExtension
    {
        #region Fields

        /// <summary>
        /// Called with the camera identification name, then the width, then the height.
        /// </summary>
        private readonly Action<string, int, int> _activateCameraLiveFormat;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CameraFormatSaveRestoreExtension"/> class.
        /// </summary>
        /// <param name="activateCameraLiveFormat">Is called in the <see cref="PreLoad"/> method in order to activate the camera format during restore.
        /// <para>string: Camera identification name</para>
        /// <para>int: Format width</para>
        /// <para>int: Format height</para>
        /// </param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="activateCameraLiveFormat"/> is null.</exception>
        public CameraFormatSaveRestoreExtension(Action<string, int, int> activateCameraLiveFormat)
        {
            if (activateCameraLiveFormat == null)
            {
                throw new ArgumentNullException("activateCameraLiveFormat");
            }

            _activateCameraLiveFormat = activateCameraLiveFormat;
        }

        #endregion Constructors

        #region ISaveRestoreExtension

        /// <summary>
        /// Has no function since only load is relevant
        /// </summary>
        public void Save(XmlDocument settingsDocument)
        {
            // Nothing to do
        }

        /// <summary>
        /// Sets the format resolution of the currently selected camera.
        /// </summary>
        /// <param name="settingsDocument"></param>
        public void PreLoad(XmlDocument settingsDocument)
        {
            // This throws ArgumentNullException when settingsDocument is null, so a null document
            // never reaches the resolution lookup.
            string cameraInfo = CameraSaveRestoreSettingsParser.GetActiveCameraInfo(settingsDocument);
            // With no camera identification there is no camera to apply a format to, so the
            // restore is skipped.
            if (cameraInfo == null)
            {
                return;
            }

            int width;
            int height;
            // The format is applied only when both a camera identification and a valid width and
            // height are present. Otherwise the camera keeps its current format.
            if ( CameraSaveRestoreSettingsParser.GetLiveResolution(settingsDocument, out width, out height) )
            {
                _activateCameraLiveFormat.Invoke(cameraInfo, width, height);
            }
        }


        /// <summary>
        /// PreLoad applies the format, and Save writes nothing, so this extension only reads
        /// settings.
        /// </summary>
        public void Load(XmlDocument settingsDocument)
        {
            // Nothing to do
        }

        #endregion ISaveRestoreExtension
    }
}
