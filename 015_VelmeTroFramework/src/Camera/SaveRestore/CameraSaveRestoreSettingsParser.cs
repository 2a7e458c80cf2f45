using System.Xml;

namespace VelmeTro.Framework.Camera.SaveRestore
{
    /// <summary>
    /// This class allows to access the settings information from one camera bridge.
    /// </summary>
    internal static class CameraSaveRestoreSettingsParser
    {
        #region Public static methods

        /// <summary>
        /// Retrieves the active camera's information from the save restore xml.
        /// </summary>
        /// <param name="settingsDocument"></param>
        /// <returns>Camera identification name or null if not found.</returns>
        static public string GetActiveCameraInfo(XmlDocument settingsDocument)
        {
            // A null document throws here, whereas GetLiveResolution returns false for the same
            // input.
            if (settingsDocument == null)
            {
                throw new System.ArgumentNullException("settingsDocument");
            }
            XmlNodeList propertyElements = settingsDocument.SelectNodes("//property");

            XmlNode cameraIdNode = FindPropertyElement(propertyElements, 0x2037); // Camera id
            XmlNode cameraIdExtNode = FindPropertyElement(propertyElements, 0x2038); // Camera id extension

            // The result is null only when both the id and the extension are missing or empty.
            // Either one alone is enough.
            if ((cameraIdNode == null || string.IsNullOrEmpty(cameraIdNode.Value)) &&
                 (cameraIdExtNode == null || string.IsNullOrEmpty(cameraIdExtNode.Value))
                )
            {
                return null;
            }

            // The id and extension are joined with no separator. For example, id "A" with no
            // extension gives "A".
            return (cameraIdNode == null ? string.Empty : cameraIdNode.Value)
                          +
                      (cameraIdExtNode == null ? string.Empty : cameraIdExtNode.Value);
        }

        /// <summary>
        /// Retrieves the optional camera live format resolution.
        /// This only works for cameras which have an optional format.
        /// </summary>
        /// <param name="settingsDocument"></param>
        /// <param name="width">If true returned, the requested live format width</param>
        /// <param name="height">If true returned, the requested live format height</param>
        /// <returns>True if camera live format settings are found</returns>
        static public bool GetLiveResolution(XmlDocument settingsDocument, out int width, out int height)
        {
            // Callers must trust width and height only when the method returns true. If X parses
            // but Y does not, width can hold the X value while the method returns false.
            width = 0;
            height = 0;

            if (settingsDocument == null)
            {
                return false;
            }

            XmlNodeList propertyElements = settingsDocument.SelectNodes("//property");

            const int cameraFormatX = 0x2006;
            const int cameraFormatY = 0x2007;

            XmlNode cameraFormatXNode = FindPropertyElement(propertyElements, cameraFormatX);
            XmlNode cameraFormatYNode = FindPropertyElement(propertyElements, cameraFormatY);

            // Both properties must be present. A lone width or height is treated as no live
            // format.
            if (cameraFormatXNode != null &&
                 cameraFormatYNode != null
                )
            {
                string cameraFormatXValue = cameraFormatXNode.Value;
                string cameraFormatYValue = cameraFormatYNode.Value;

                if (!string.IsNullOrEmpty(cameraFormatXValue) && int.TryParse(cameraFormatXValue, out width)
                    &&
                   !string.IsNullOrEmpty(cameraFormatYValue) && int.TryParse(cameraFormatYValue, out height)
                    )
                {
                    return true;
                }
            }

            return false;
        }

        #endregion Public static methods

        #region Private methods

        static XmlNode FindPropertyElement(XmlNodeList propertyElements, int propertyId)
        {
            if (propertyElements == null)
            {
                return null;
            }

            // The id is formatted as uppercase hexadecimal with no padding and a "#" prefix. For
            // example, 0x2006 becomes "#2006", which must match the ahm-id attribute text exactly.
            string propertyIdHex = "#" + propertyId.ToString("X");

            foreach (XmlNode propertyElement in propertyElements)
            {
                if (propertyElement == null || propertyElement.Attributes == null)
                {
                    continue;
                }

                // Only the first property with a matching ahm-id is used, and any later duplicates
                // are ignored.
                XmlAttribute idValue = propertyElement.Attributes["ahm-id"];
                if (idValue == null || idValue.Value != propertyIdHex)
                {
                    continue;
                }

                // The matching element must have a child that itself has a child, normally the
                // text node whose Value is the setting. Without that nesting this line throws
                // NullReferenceException.
                return propertyElement.FirstChild.FirstChild;
            }

            return null;
        }

        #endregion Private methods
    }
}
