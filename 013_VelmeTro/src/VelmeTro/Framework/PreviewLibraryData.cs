/*
 * Holds the preview dialog's location and size, which PreviewDialog saves on hide and reads back
 * on load.
 */
using System.Xml.Serialization;
using VelmeTro.Framework.ConfigurationData;
using System.Drawing;

namespace VelmeTro.Framework
{
    public class PreviewLibraryData : IConfigurationData
    {
        public PreviewLibraryData()
        {
        }

        private Point _dialogLocation;
        public Point DialogLocation
        {
            get { return _dialogLocation; }
            set { _dialogLocation = value; }
        }

        /// <summary>
        /// An empty Size here makes LoadConfigData keep the form's own size.
        /// </summary>
        private Size _dialogSize;
        public Size DialogSize
        {
            get { return _dialogSize; }
            set { _dialogSize = value; }
        }
    }
}
