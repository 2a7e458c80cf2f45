using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace VelmeTro.Framework
{
    /// <summary>
    /// The information file beside an image ("image.tif.xml"): an ImageInformation document holding the
    /// capture time and date, description and notes (as <see cref="ImageInfo"/>), and the sections other
    /// parts add (calibration, annotation settings).
    /// </summary>
    public static class ImageInfoFile
    {
        private const string RootName = "ImageInformation";

        /// <summary>
        /// The name of the information file of an image.
        /// </summary>
        public static string GetInfoFileName(string imageFileName)
        {
            return imageFileName + ".xml";
        }

        /// <summary>
        /// Gives the information file of an image, if there is one.
        /// </summary>
        public static bool GetExisting(string imageFileName, out string infoFileName)
        {
            infoFileName = GetInfoFileName(imageFileName);
            return File.Exists(infoFileName);
        }

        /// <summary>
        /// Gives the information file of an image, creating an empty one first if there is none.
        /// </summary>
        public static string Create(string imageFileName)
        {
            string infoFileName = GetInfoFileName(imageFileName);
            if (!File.Exists(infoFileName))
            {
                XmlDocument doc = new XmlDocument();
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
                doc.AppendChild(doc.CreateElement(RootName));
                doc.Save(infoFileName);
            }
            return infoFileName;
        }

        /// <summary>
        /// Reads the information of an image; null when it has no information file.
        /// </summary>
        public static ImageInfo ReadImageInfo(string imageFileName)
        {
            string infoFileName;
            if (!GetExisting(imageFileName, out infoFileName))
            {
                return null;
            }
            // Mono's writer puts a line break and indent inside an element whose text is empty; that is no value.
            using (XmlReader reader = XmlReader.Create(infoFileName, new XmlReaderSettings { IgnoreWhitespace = true }))
            {
                return (ImageInfo)new XmlSerializer(typeof(ImageInfo)).Deserialize(reader);
            }
        }

        /// <summary>
        /// Reads the time, date, description and notes of an image; each is null when not stored.
        /// </summary>
        public static void ReadImageInfo(string imageFileName, out string time, out string date, out string description, out string notes)
        {
            ImageInfo info = ReadImageInfo(imageFileName);
            time = info != null ? info.Time : null;
            date = info != null ? info.Date : null;
            description = info != null ? info.ImageDescription : null;
            notes = info != null ? info.ImageNotes : null;
        }

        /// <summary>
        /// Stores all four values of an image.
        /// </summary>
        public static void SaveImageInfo(string imageFileName, string time, string date, string description, string notes)
        {
            Write(imageFileName, time ?? string.Empty, date ?? string.Empty, description ?? string.Empty, notes ?? string.Empty);
        }

        /// <summary>
        /// Stores the values given; a null value leaves the stored one as it is.
        /// </summary>
        public static void UpdateImageInfo(string imageFileName, string time, string date, string description, string notes)
        {
            Write(imageFileName, time, date, description, notes);
        }

        private static void Write(string imageFileName, string time, string date, string description, string notes)
        {
            string infoFileName = Create(imageFileName);
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(infoFileName);
            SetValue(doc, "Time", time);
            SetValue(doc, "Date", date);
            SetValue(doc, "ImageDescription", description);
            SetValue(doc, "ImageNotes", notes);
            doc.Save(infoFileName);
        }

        private static void SetValue(XmlDocument doc, string name, string value)
        {
            if (value == null)
            {
                return;
            }
            XmlElement element = doc.DocumentElement[name];
            if (element == null)
            {
                element = doc.CreateElement(name);
                doc.DocumentElement.AppendChild(element);
            }
            element.InnerText = value;
        }
    }
}
