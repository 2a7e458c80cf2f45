using System;
using System.IO;
using System.Resources;
using System.Text;
using System.Globalization;
using Leadtools.Codecs;

namespace VelmeTro.Framework.ViewPrinter
{
    /// <summary>
    /// Field used for realising a MarkUp string.
    /// </summary>
    public class Field
    {
        // managed resources for this assembly
        private ResourceManager rm;

        /// <summary>
        /// Identifier in the MarkUp string.
        /// </summary>
        private string markUp;

        /// <summary>
        /// Sets the id in the markup string and the managed resource to get the localised
        /// Markup string.
        /// </summary>
        /// <param name="resources">Resource manager.</param>
        public Field(ResourceManager resources) : this(resources, null)
        {
        }

        /// <summary>
        /// Sets the id in the markup string and the managed resource to get the localized
        /// Markup string.
        /// </summary>
        /// <param name="resources">Resource manager.</param>
        /// <param name="markUp">Identifier in the MarkUp string.</param>
        public Field(ResourceManager resources, string markUp)
        {
            // markUp is the bare resource key, e.g. "PrintDate". The angle brackets are added only
            // by the MarkUp getter.
            this.markUp = markUp;
            rm = resources;
        }

        /// <summary>
        /// Gets the full markup <see cref="String"/> including the markup characters.
        /// </summary>
        public string MarkUp
        {
            get
            {
                // Key "PrintDate" gives "<PrintDate>". The setter stores its value raw, so
                // assigning "<PrintDate>" would yield "<<PrintDate>>".
                return string.Format("<{0}>", this.markUp);
            }
            set
            {
                this.markUp = value;
            }
        }

        /// <summary>
        /// Replaces the MarkUp strings with the realised MarkUp info.
        /// Has to be implemented in child classes.
        /// </summary>
        /// <param name="imageFilename">Filename of the image from which the realised MarkUp should come.</param>
        /// <returns>Returns the markup with the replaced string from the parameter.</returns>
        public virtual string RealiseMarkup(string imageFilename)
        {
            // Fields that do not override this return their tag unchanged, so the tag stays
            // visible in the output.
            return MarkUp;
        }

        /// <summary>
        /// Return the localized string (key without markup code).
        /// </summary>
        /// <returns>Localized <see cref="String"/>.</returns>
        public override string ToString()
        {
            // Looks up the bare key, so the text follows the current UI culture. ResourceManager
            // returns null for a key it does not hold.
            return rm.GetString(this.markUp);
        }

        /// <summary>
        /// Calculates the hashcode of the object.
        /// The hashcode will be always the same if the same data are represented.
        /// </summary>
        /// <returns>Hashcode of the object.</returns>
        public override int GetHashCode()
        {
            // The hash follows the localized name, so it changes when the UI culture changes.
            return ToString().GetHashCode();
        }
    }

    /// <summary>
    /// Field used for realising the print date.
    /// </summary>
    public class PrintDateField : Field
    {
        /// <summary>
        /// Constructor that initializes the field name and markup identifier.
        /// </summary>
        public PrintDateField(ResourceManager resources)
            : base(resources, "PrintDate")

        {
        }

        /// <summary>
        /// Realise a markup for the print date in a short format (depending on the selected language settings).
        /// </summary>
        /// <param name="imageFilename">Filename of the image from which the realised MarkUp should come.</param>
        /// <returns>Returns the print date in a realised markup style.</returns>
        public override string RealiseMarkup(string imageFilename)
        {
            // Evaluated on each call in the current culture's short date format.
            return DateTime.Now.ToShortDateString();
        }
    }

    /// <summary>
    /// Field used for realising the print time.
    /// </summary>
    public class PrintTimeField : Field
    {
        /// <summary>
        /// Constructor that initializes the field name and markup identifier.
        /// </summary>
        public PrintTimeField(ResourceManager resources)
            : base(resources, "PrintTime")
        {
        }

        /// <summary>
        /// Realise a markup for the print time in a short format (depending on the selected language settings).
        /// </summary>
        /// <param name="imageFilename">Filename of the image from which the realised MarkUp should come.</param>
        /// <returns>Returns the realised MarkUp for the print time.</returns>
        public override string RealiseMarkup(string imageFilename)
        {
            return DateTime.Now.ToShortTimeString();
        }
    }

    /// <summary>
    /// Field used for realising the capture date.
    /// </summary>
    public class CaptureDateField : Field
    {
        /// <summary>
        /// Constructor that initializes the field name and markup identifier.
        /// </summary>
        public CaptureDateField(ResourceManager resources) : base(resources, "CaptureDate")
        {
        }

        /// <summary>
        /// Realises a markup for the capture date in a short format (depending on the selected language settings)
        /// </summary>
        /// <param name="imageFilename">Filename of the image from which the realised MarkUp should come.</param>
        /// <returns>Returns the realised MarkUp for the capture date.</returns>
        public override string RealiseMarkup(string imageFilename)
        {
            // There are three outcomes. A missing, null or empty path gives today's date, because
            // File.Exists returns false rather than throwing. An existing file without readable
            // info gives DateTime.MinValue, e.g. "1/1/0001" under en-US. Otherwise the stored date
            // text is used as it stands.
            string date = DateTime.Now.ToShortDateString();
            if (File.Exists(imageFilename))
            {
                ImageInfo info = ImageInfoFile.ReadImageInfo(imageFilename);
                if (info != null)
                {
                    date = info.Date;
                }
                else
                {
                    date = DateTime.MinValue.ToShortDateString();
                }
            }
            return date;
        }
    }

    /// <summary>
    /// Field used for realising the capture time.
    /// </summary>
    public class CaptureTimeField : Field
    {
        /// <summary>
        /// Constructor that initializes the field name and markup identifier.
        /// </summary>
        public CaptureTimeField(ResourceManager resources) : base(resources, "CaptureTime")
        {
        }

        /// <summary>
        /// Realises a markup for the capture time in a short format (depending on the selected language settings)
        /// </summary>
        /// <param name="imageFilename">Filename of the image from which the realised MarkUp should come.</param>
        /// <returns>Returns the realised MarkUp for the capture time.</returns>
        public override string RealiseMarkup(string imageFilename)
        {
            // The three outcomes match the capture date: the current time, the DateTime.MinValue
            // time (e.g. "12:00 AM" under en-US), or the stored time text.
            string time = DateTime.Now.ToShortTimeString();
            if (File.Exists(imageFilename))
            {
                ImageInfo info = ImageInfoFile.ReadImageInfo(imageFilename);
                if (info != null)
                {
                    time = info.Time;
                }
                else
                {
                    time = DateTime.MinValue.ToShortTimeString();
                }
            }
            return time;
        }

    }

    /// <summary>
    /// Field used for realising the computer user name.
    /// </summary>
    public class UserNameField : Field
    {
        /// <summary>
        /// Constructor that initializes the field name and markup identifier.
        /// </summary>
        public UserNameField(ResourceManager resources) : base(resources, "UserName")
        {
        }

        /// <summary>
        /// Realises a markup for the computer user.
        /// </summary>
        /// <param name="imageFilename">Filename of the image from which the realised MarkUp should come.</param>
        /// <returns>Returns the realised user name.</returns>
        public override string RealiseMarkup(string imageFilename)
        {
            // This is the user running the process at print time, not necessarily the one who
            // captured the image.
            return Environment.UserName;
        }
    }

    /// <summary>
    /// Field used for realising the computer name. In a network where every computer has a different name every
    /// user can be tracked back by its login name and its used computer instead of just its login name
    /// (different users can have the same login name).
    /// </summary>
    public class ComputerNameField : Field
    {
        /// <summary>
        /// Constructor that initializes the field name and markup identifier.
        /// </summary>
        public ComputerNameField(ResourceManager resources) : base(resources, "ComputerName")
        {
        }

        /// <summary>
        /// Realises a markup for the computer name.
        /// </summary>
        /// <param name="imageFilename">Filename of the image from which the realised MarkUp should come.</param>
        /// <returns>Returns the realised computer name.</returns>
        public override string RealiseMarkup(string imageFilename)
        {
            // This is the NetBIOS name of the local machine at print time.
            return Environment.MachineName;
        }
    }

    /// <summary>
    /// Field used for realizing the calibration factor.
    /// </summary>
    public class CalibrationField : Field
    {
        /// <summary>
        /// Constructor that initializes the field name and markup identifier.
        /// </summary>
        public CalibrationField(ResourceManager resources) : base(resources, "Calibration")
        {
        }

        /// <summary>
        /// Realises a markup for the calibration factor.
        /// </summary>
        /// <param name="imageFilename">Filename of the image from which the realised MarkUp should come.</param>
        /// <returns>Returns the realised calibration factor.</returns>
        public override string RealiseMarkup(string imageFilename)
        {
            // Unlike the other file-based fields, this makes no File.Exists check, and the path
            // goes straight to the calibration loader.
            return CalibrationIO.LoadCalibration(imageFilename).ToString();
        }
    }

    /// <summary>
    /// Field to realise the description of an image.
    /// </summary>
    public class DescriptionField : Field
    {
        /// <summary>
        /// Resourcemanager for translation of localised texts.
        /// This extra member was needed because the static member of the parent class didn't work.
        /// </summary>
        private ResourceManager rm;

        /// <summary>
        /// Constructor that initializes the field name and markup identifier.
        /// </summary>
        public DescriptionField(ResourceManager resources) : base(resources, "Description")
        {
            // The base class keeps its manager private, so this subclass holds its own reference
            // to the same instance.
            rm = resources;
        }

        /// <summary>
        /// Realises a markup for the image description.
        /// </summary>
        /// <param name="imageFilename">Filename of the image from which the realised MarkUp should come.</param>
        /// <returns>Returns the realised image description.</returns>
        public override string RealiseMarkup(string imageFilename)
        {
            // The placeholder stays when the file is missing, the info is unreadable, or the
            // description is null. An empty description is returned as an empty string.
            string description = rm.GetString("NoDescription");
            if (File.Exists(imageFilename))
            {
                ImageInfo info = ImageInfoFile.ReadImageInfo(imageFilename);
                if (info != null)
                {
                    if (info.ImageDescription != null)
                    {
                        description = info.ImageDescription;
                    }
                }
            }
            return description;
        }
    }

    /// <summary>
    /// Field used for realising the filename.
    /// </summary>
    public class FileNameField : Field
    {
        /// <summary>
        /// Resourcemanager for translation of localised texts.
        /// This extra member was needed because the static member of the parent class didn't work.
        /// </summary>
        private ResourceManager rm;

        /// <summary>
        /// Constructor that initializes the field name and markup identifier.
        /// </summary>
        public FileNameField(ResourceManager resources) : base(resources, "FileName")
        {
            rm = resources;
        }

        /// <summary>
        /// Realises a markup for the filename.
        /// </summary>
        /// <param name="imageFilename">Filename of the image from which the realised MarkUp should come.</param>
        /// <returns>Returns the realised filename.</returns>
        public override string RealiseMarkup(string imageFilename)
        {
            // Shown for a null, empty or missing path. A directory path also counts as not found,
            // because File.Exists is false for directories.
            string fileName = rm.GetString("FileNotFound");
            if (File.Exists(imageFilename))
            {
                // Name drops the directory part, so "scans\cell.tif" gives "cell.tif".
                FileInfo info = new FileInfo(imageFilename);
                if (info != null)
                {
                    fileName = info.Name;
                }
            }
            return fileName;
        }
    }

    /// <summary>
    /// Field used for realising the bit depth of an image.
    /// </summary>
    public class BitDepthField : Field
    {
        /// <summary>
        /// Resourcemanager for translation of localised texts.
        /// This extra member was needed because the static member of the parent class didn't work.
        /// </summary>
        private ResourceManager rm;

        /// <summary>
        /// Constructor that initializes the field name and markup identifier.
        /// </summary>
        public BitDepthField(ResourceManager resources) : base(resources, "BitDepth")
        {
            rm = resources;
        }

        /// <summary>
        /// Realises a markup for the bit depth of the image.
        /// </summary>
        /// <param name="imageFilename">Filename of the image from which the realised MarkUp should come.</param>
        /// <returns>Returns the realised bit depth of the image.</returns>
        public override string RealiseMarkup(string imageFilename)
        {
            // Kept when the file is missing or its codec information cannot be read.
            string result = rm.GetString("UnknownImageFormat");
            if (File.Exists(imageFilename))
            {
                ImageIO imageIO = new ImageIO();
                CodecsImageInfo info = imageIO.SafeGetImageInformation(imageFilename);
                if (info != null)
                {
                    int depth = info.BitsPerPixel;
                    StringBuilder sb = new StringBuilder();
                    // The result is two leading spaces, the bit count, the localized bpp text and
                    // a space, followed by the greyscale or colour word.
                    sb.AppendFormat("  {0} {1} ", depth, rm.GetString("bpp"));
                    Leadtools.RasterByteOrder format = info.Order;
                    // an 8 bit image is always greyscale
                    // many 16 bit images are greyscale
                    // for 32 and 24 bit images we have to test the byte format
                    if (depth == 8 || depth == 16 ||
                        (format == Leadtools.RasterByteOrder.Gray))
                    {
                        // Depths 8 and 16 count as greyscale whatever the byte order. Any other
                        // depth counts as greyscale only when the order is Gray.
                        sb.Append(rm.GetString("Greyscale"));
                    }
                    else
                    {
                        sb.Append(rm.GetString("Colour"));
                    }
                    result = sb.ToString();
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Field used for realising the image size in pixels.
    /// </summary>
    public class ImageSizeField : Field
    {
        /// <summary>
        /// Resourcemanager for translation of localised texts.
        /// This extra member was needed because the static member of the parent class didn't work.
        /// </summary>
        private ResourceManager rm;

        /// <summary>
        /// Constructor that initializes the field name and markup identifier.
        /// </summary>
        public ImageSizeField(ResourceManager resources) : base(resources, "ImageSize")
        {
            rm = resources;
        }

        /// <summary>
        /// Realises a markup for the image size.
        /// </summary>
        /// <param name="imageFilename">Filename of the image from which the realised MarkUp should come.</param>
        /// <returns>Returns the realised size in pixels.</returns>
        public override string RealiseMarkup(string imageFilename)
        {
            string result = rm.GetString("UnknownImageSize");
            if (File.Exists(imageFilename))
            {
                ImageIO imageIO = new ImageIO();
                CodecsImageInfo info = imageIO.SafeGetImageInformation(imageFilename);
                if (info != null)
                {
                    StringBuilder sb = new StringBuilder();
                    // The localized "Times" text must carry its own trailing space. For 640 by 480
                    // with "x ", the result is "640 x 480 " followed by the pixels word.
                    sb.Append(info.Width);
                    sb.Append(" ");
                    sb.Append(rm.GetString("Times"));
                    sb.Append(info.Height);
                    sb.Append(" ");
                    sb.Append(rm.GetString("Pixels"));
                    result = sb.ToString();
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Field used for realising the size of a file.
    /// </summary>
    public class FileSizeField : Field
    {
        /// <summary>
        /// Resourcemanager for translation of localised texts.
        /// This extra member was needed because the static member of the parent class didn't work.
        /// </summary>
        private ResourceManager rm;

        /// <summary>
        /// Constructor that initializes the field name and markup identifier.
        /// </summary>
        public FileSizeField(ResourceManager resources) : base(resources, "FileSize")
        {
            rm = resources;
        }

        /// <summary>
        /// Realises a markup for the file size.
        /// </summary>
        /// <param name="imageFilename">Filename of the image from which the realised MarkUp should come.</param>
        /// <returns>Returns the realised file size.</returns>
        public override string RealiseMarkup(string imageFilename)
        {
            string result = rm.GetString("UnknownFileSize");
            if (File.Exists(imageFilename))
            {
                FileInfo info = new FileInfo(imageFilename);
                decimal fileSize = (decimal)info.Length;
                // Bytes are converted to kilobytes, and Decimal.Round rounds half to even. 1536
                // bytes (1.5) gives 2, 2560 bytes (2.5) also gives 2, and anything up to 512 bytes
                // gives 0.
                decimal fileSizeCoarse = fileSize / 1024;
                // The general format adds no group separators, so the result is e.g. "123456"
                // rather than "123,456".
                result = ((long)Decimal.Round(fileSizeCoarse)).ToString(NumberFormatInfo.CurrentInfo);
            }
            return result + " " + rm.GetString("KiloBytes");
        }
    }

    /// <summary>
    /// Field used for realising the calibrated image size in pixels.
    /// </summary>
    public class CalibratedImageSizeField : Field
    {
        /// <summary>
        /// Resourcemanager for translation of localised texts.
        /// This extra member was needed because the static member of the parent class didn't work.
        /// </summary>
        private ResourceManager rm;

        /// <summary>
        /// Constructor that initializes the field name and markup identifier.
        /// </summary>
        public CalibratedImageSizeField(ResourceManager resources) : base(resources, "ImageSizeCalib")
        {
            rm = resources;
        }

        /// <summary>
        /// Realises a markup for the calibrated image size.
        /// </summary>
        /// <param name="imageFilename">Filename of the image from which the realised MarkUp should come.</param>
        /// <returns>Returns the realised calibrated size in pixels.</returns>
        public override string RealiseMarkup(string imageFilename)
        {
            string result = rm.GetString("UnknownImageSize");
            if (File.Exists(imageFilename))
            {
                ImageIO imageIO = new ImageIO();
                CodecsImageInfo info = imageIO.SafeGetImageInformation(imageFilename);
                if (info != null)
                {
                    // Calibration is loaded only after the codec information has been read.
                    // BrowseControl builds the size text itself.
                    Calibration calib = CalibrationIO.LoadCalibration(imageFilename);
                    result = BrowseControl.GetCalibratedSizeText(calib, info.Width, info.Height, rm.GetString("Times"));
                }
            }
            return result;
        }
    }
}
