/*
 * A plain data holder serialized by XmlSerializer under the root element ImageInformation. Each
 * public property becomes an element named after the property, so renaming one changes the stored
 * XML.
 */
using System.Xml.Serialization;

namespace VelmeTro.Framework
{
    /// <summary>
    ///Contains the relevant information for the operator saved as XML inside
    ///the TIFFTag of each image save 
    /// </summary>
    [XmlRoot("ImageInformation")]
    public class ImageInfo
    {
        #region data members

        private string description;
        private string notes;
        private string name;
        private string timeStamp;          
        private string dateStamp;           

        #endregion data members

        #region construction and initialization
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create instances when
        /// reading.
        /// </summary>
        public ImageInfo()
        {

        }

        #endregion construction and initialization

        #region properties

        public string ImageDescription
        {
            get { return description; }
            set { description = value; }
        }

        public string ImageNotes
        {
            get { return notes; }
            set { notes = value; }
        }

        public string Time
        {
           // Time and Date are kept as plain strings, so no format is checked or parsed on reading
           // or writing.
           get { return timeStamp; }
           set { timeStamp = value; }
        }

        public string ImageName
        {
            get { return name; }
            set { name = value; }
        }

        public string Date
        {
           get { return dateStamp; }
           set { dateStamp = value; }
        }

        #endregion properties
    }
}
