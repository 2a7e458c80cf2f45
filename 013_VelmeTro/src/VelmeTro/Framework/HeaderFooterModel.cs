/*
 * Holds the font, colour and left, centre and right text definitions for a printed header or
 * footer, and persists them as per-user preferences through IUserManager. Every preference key is
 * _prefix followed by a fixed suffix, so a subclass must set _prefix before LoadSettings or
 * StoreSettings runs, and LoadSettings must run (or Font be set) before FontDescription is read.
 * PredefinedFields supplies the markup fields a view can offer for the text definitions.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using System.Resources;
using VelmeTro.Framework.ViewPrinter;
using VelmeTro.Framework;


namespace VelmeTro.Framework
{
    internal class HeaderFooterModel : IHeaderFooterModel
    {
        private Font _font;
        private Color _color;
        private String _leftTextDefinition;
        private String _centreTextDefinition;
        private String _rightTextDefinition;
        private IUserManager _userManager;

        /// <summary>
        /// Key prefix for all stored preferences; a null prefix concatenates as empty, giving bare
        /// keys such as "fontName".
        /// </summary>
        protected String _prefix;

        public HeaderFooterModel(IUserManager userManager)
        {
            _userManager = userManager;
        }



        public Font Font
        {
            set { _font = value; }
            get { return _font; }
        }

        public Color Color
        {
            set { _color = value; }
            get { return _color; }
        }

        public String LeftTextDefinition
        {
            set { _leftTextDefinition = value; }
            get { return _leftTextDefinition; }
        }

        public String RightTextDefinition
        {
            set { _rightTextDefinition = value; }
            get { return _rightTextDefinition; }
        }

        public String CentreTextDefinition
        {
            set { _centreTextDefinition = value; }
            get { return _centreTextDefinition; }
        }

        public String FontDescription
        {
            get
            {
                // Reads _font directly, so it throws if no font has been loaded or set yet; an 11
                // point bold Arial gives "Arial, Bold, 11pt".
                return _font.Name + ", " + _font.Style.ToString() + ", " + _font.SizeInPoints.ToString("0.pt");
            }
        }

        /// <summary>
        /// Returns all predefined fields that can be used for markup definitions in
        /// the header, footer of the view print settings dialog or the image browser.
        /// </summary>
        public static Field[] PredefinedFields
        {
            get
            {
                // A new array and resource manager are built on every get, so a caller can change
                // the returned array without affecting other callers; all 13 fields share the one
                // manager for their localised names.
                Field[] predefinedFields = new Field[13];

                ResourceManager rm = new ResourceManager("VelmeTro.Framework.ViewPrinter.PrintingStrings", Assembly.GetExecutingAssembly());
                predefinedFields[0] = new PrintDateField(rm);
                predefinedFields[1] = new CaptureDateField(rm);
                predefinedFields[2] = new PrintTimeField(rm);
                predefinedFields[3] = new CaptureTimeField(rm);
                predefinedFields[4] = new UserNameField(rm);
                predefinedFields[5] = new ComputerNameField(rm);
                predefinedFields[6] = new CalibrationField(rm);
                predefinedFields[7] = new FileNameField(rm);
                predefinedFields[8] = new BitDepthField(rm);
                predefinedFields[9] = new ImageSizeField(rm);
                predefinedFields[10] = new CalibratedImageSizeField(rm);
                predefinedFields[11] = new FileSizeField(rm);
                predefinedFields[12] = new DescriptionField(rm);
                return predefinedFields;
            }
        }

        public void LoadSettings()
        {
            // Each cast assumes the stored value has the same type as the default passed in,
            // otherwise the unboxing cast throws.
            string fontName = (String)_userManager.GetUserPreference(_prefix + "fontName", "Arial", null);
            float fontSize = (float)_userManager.GetUserPreference(_prefix + "fontSize", 11.0F, null);
            // The default style is a boxed int 0, which unboxes to FontStyle.Regular.
            int style = 0;
            FontStyle fontStyle = (FontStyle)_userManager.GetUserPreference(_prefix + "fontStyle", style, null);
            this._font = new Font(fontName, fontSize, fontStyle);
            // The colour is kept as a single ARGB integer, defaulting to opaque black.
            this._color = Color.FromArgb((int)_userManager.GetUserPreference(_prefix + "fontColour", Color.Black.ToArgb(), null));
            // Missing text definitions default to empty strings, so the header or footer prints
            // nothing in that position.
            this._leftTextDefinition = (String)_userManager.GetUserPreference(_prefix + "leftTextDefinition", String.Empty, null);
            this._centreTextDefinition = (String)_userManager.GetUserPreference(_prefix + "centreTextDefinition", String.Empty, null);
            this._rightTextDefinition = (String)_userManager.GetUserPreference(_prefix + "rightTextDefinition", String.Empty, null);
        }

        public void StoreSettings()
        {
            // Keys match those in LoadSettings so a store followed by a load restores the same
            // settings; _font must not be null here.
            _userManager.SaveUserPreference(_prefix + "fontName", this._font.FontFamily.Name, null);
            _userManager.SaveUserPreference(_prefix + "fontStyle", this._font.Style, null);
            _userManager.SaveUserPreference(_prefix + "fontSize", this._font.Size, null);
            _userManager.SaveUserPreference(_prefix + "fontColour", Convert.ToInt32(this._color.ToArgb()), null);
            _userManager.SaveUserPreference(_prefix + "leftTextDefinition", this._leftTextDefinition, null);
            _userManager.SaveUserPreference(_prefix + "centreTextDefinition", this._centreTextDefinition, null);
            _userManager.SaveUserPreference(_prefix + "rightTextDefinition", this._rightTextDefinition, null);
        }
    }

}
