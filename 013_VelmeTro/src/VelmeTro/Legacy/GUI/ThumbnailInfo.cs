/*
 * Holds the drawing settings for gallery thumbnails (gallery height, item size, margin, border
 * width, font and a set of named colours) and builds pens and brushes from them. All colours sit
 * in one dictionary keyed by fixed names. Each colour property reads or writes one key, and
 * AllColours turns the whole dictionary into or out of a single "name=0x........|..." string. Font
 * and the colour properties are marked XmlIgnore, so when an XmlSerializer handles the object,
 * their state travels as the strings in FontStyle and AllColours. Pens and brushes are created on
 * first read and cached in fields. Only a BorderWidth change clears the two pens, and Dispose
 * releases the drawing objects and the font.
 */
using System.Xml.Serialization;
using VelmeTro.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.XPath;
using System.Windows.Forms;
using System.ComponentModel;
using System;
using System.Text;
namespace VelmeTro.Legacy.GUI
{
    /// <summary>
    /// Selected thumbnail information.
    /// </summary>
    public class ThumbnailInfo : IDisposable
    {
        /// <summary>
        /// Gets or sets the 'Gallery' height.
        /// </summary>
        public int GalleryHeight
        {
            get
            {
                return m_galleryHeight;
            }

            set
            {
                m_galleryHeight = value;
            }
        }
        private int m_galleryHeight;

        /// <summary>
        /// Gets or sets the 'Item' size.
        /// </summary>
        public Size ItemSize
        {
            get
            {
                return m_itemSize;
            }

            set
            {
                m_itemSize = value;
            }
        }
        private Size m_itemSize;

        /// <summary>
        /// Gets or sets the 'Font' to write Thumbnail with.
        /// </summary>
        [XmlIgnore]
        public Font Font
        {
            get
            {
                return m_font;
            }

            set
            {
                m_font = value;
            }
        }
        private Font m_font;

        /// <summary>
        /// Gets or sets the 'Font' style to write Thumbnail with as a string.
        /// </summary>
        public string FontStyle
        {
            get
            {
                // With no font set, this returns an empty string rather than null. Otherwise the
                // Font type converter yields its text form, which the setter below can parse back.
                if (m_font != null)
                {
                    return TypeDescriptor.GetConverter(typeof(Font)).ConvertToString(m_font);
                }

                return "";
            }

            set
            {
                // A string the converter rejects with NotSupportedException leaves m_font as it
                // was.
                try
                {
                    m_font = TypeDescriptor.GetConverter(typeof(Font)).ConvertFromString(value) as Font;
                }
                catch (NotSupportedException)
                {
                }
            }
        }

        /// <summary>
        /// Gets or sets the 'Margin'.
        /// </summary>
        public float Margin
        {
            get
            {
                return m_margin;
            }

            set
            {
                m_margin = value;
            }
        }
        private float m_margin = 0.5f;

        /// <summary>
        /// Gets or sets the 'BorderWidth'.
        /// </summary>
        public int BorderWidth
        {
            get
            {
                return m_borderWidth;
            }

            set
            {
                // The cached pens were built with the old width, so they are disposed and nulled
                // here. BorderPen and SelectedBorderPen then rebuild them with the new width on
                // their next read. Setting the same width keeps the existing pens.
                if (m_borderWidth != value)
                {
                    if (m_borderPen != null)
                    {
                        m_borderPen.Dispose();
                        m_borderPen = null;
                    }

                    if (m_selectedBorderPen != null)
                    {
                        m_selectedBorderPen.Dispose();
                        m_selectedBorderPen = null;
                    }
                }

                m_borderWidth = value;
            }
        }
        private int m_borderWidth = 1;

        /// <summary>
        /// Gets or sets the 'BorderColour'.
        /// </summary>
        [XmlIgnore]
        public Color BorderColour
        {
            get
            {
                return GetColour("borderColour");
            }

            set
            {
                SetColour("borderColour", value);
            }
        }

        /// <summary>
        /// Gets or sets the 'SelectedColour'.
        /// </summary>
        [XmlIgnore]
        public Color SelectedColour
        {
            get
            {
                return GetColour("selectedColour");
            }

            set
            {
                SetColour("selectedColour", value);
            }
        }

        /// <summary>
        /// Gets or sets the 'ActiveColour'.
        /// </summary>
        [XmlIgnore]
        public Color ActiveColour
        {
            get
            {
                return GetColour("activeColour");
            }

            set
            {
                SetColour("activeColour", value);
            }
        }

        /// <summary>
        /// Gets or sets the 'SelectedBorderColour'.
        /// </summary>
        [XmlIgnore]
        public Color SelectedBorderColour
        {
            get
            {
                return GetColour("selectedBorderColour");
            }

            set
            {
                SetColour("selectedBorderColour", value);
            }
        }

        /// <summary>
        /// Gets or sets the 'TextColour'.
        /// </summary>
        [XmlIgnore]
        public Color TextColour
        {
            get
            {
                return GetColour("textColour");
            }

            set
            {
                SetColour("textColour", value);
            }
        }

        /// <summary>
        /// Gets or sets the 'SelectedTextColour'.
        /// </summary>
        [XmlIgnore]
        public Color SelectedTextColour
        {
            get
            {
                // The key must match the one the setter writes, and it appears as written in the
                // AllColours string.
                return GetColour("seletedTextColour");
            }

            set
            {
                SetColour("seletedTextColour", value);
            }
        }

        /// <summary>
        /// Gets or sets all the 'Colours'.
        /// </summary>
        public string AllColours
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // Each entry becomes name=0x plus the ARGB value as eight lowercase hex digits.
                // For example, borderColour set to Color.Red (ARGB FF FF 00 00) gives
                // "borderColour=0xffff0000|". Only colours that have been set are listed.
                foreach (string key in m_colours.Keys)
                {
                    sb.AppendFormat("{0}=0x{1:x8}|", key, m_colours[key].ToArgb());
                }

                if (sb.Length > 0)
                {
                    // Drops the trailing '|' left by the last entry. For an empty dictionary the
                    // result is an empty string.
                    sb.Length -= 1;
                }

                return sb.ToString();
            }

            set
            {
                // Parses the getter's format. Each '|'-separated piece is split on '='. Pieces
                // without exactly one '=' (two parts) are skipped, as are pieces whose value is
                // not valid hex.
                string[] comps = value.Split('|');
                foreach (string color in comps)
                {
                    string[] vals = color.Split('=');
                    if (vals.Length == 2)
                    {
                        int? argb = null;
                        try
                        {
                            // Convert.ToInt32 with base 16 accepts the optional "0x" prefix the
                            // getter writes. Eight hex digits with the high bit set come back as a
                            // negative int, which FromArgb reads as the same colour.
                            argb = Convert.ToInt32(vals[1], 16);
                        }
                        catch (FormatException)
                        {
                        }

                        if (argb != null)
                        {
                            // Parsed entries add or overwrite keys one by one. Keys missing from
                            // the string keep their current colours rather than being cleared.
                            m_colours[vals[0]] = Color.FromArgb(argb.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Disposes of 'ThumbnailInfo'.
        /// </summary>
        public void Dispose()
        {
            // Releases the GDI drawing objects through their properties, then the font.
            if (BorderPen != null)
            {
                BorderPen.Dispose();
            }

            if (TextBrush != null)
            {
                TextBrush.Dispose();
            }

            if (SelectedBrush != null)
            {
                SelectedBrush.Dispose();
            }

            if (ActiveBrush != null)
            {
                ActiveBrush.Dispose();
            }

            if (SelectedBorderPen != null)
            {
                SelectedBorderPen.Dispose();
            }

            DisposeFont();
        }

        private void DisposeFont()
        {
            if (m_font != null)
            {
                m_font.Dispose();
                // Clearing the field makes a later Font read return null and FontStyle return an
                // empty string.
                m_font = null;
            }
        }

        private Color GetColour(string name)
        {
            // A colour that was never set reads as Color.Empty, and pens and brushes built before
            // it is set use that value.
            if (m_colours.ContainsKey(name))
            {
                return m_colours[name];
            }

            return Color.Empty;
        }

        private void SetColour(string name, Color colour)
        {
            m_colours[name] = colour;
        }
        private Dictionary<string, Color> m_colours = new Dictionary<string, Color>();

        /// <summary>
        /// Gets the 'BorderPen'.
        /// </summary>
        public System.Drawing.Pen BorderPen
        {
            get
            {
                // The pen is built once from the colour and width current at first read. Later
                // reads return the same object until BorderWidth changes it.
                if (m_borderPen == null)
                {
                    m_borderPen = new Pen(BorderColour, (float)BorderWidth);
                }

                return m_borderPen;
            }
        }
        private System.Drawing.Pen m_borderPen;

        /// <summary>
        /// Gets the 'SelectedBorderPen'.
        /// </summary>
        public Pen SelectedBorderPen
        {
            get
            {
                if (m_selectedBorderPen == null)
                {
                    m_selectedBorderPen = new Pen(SelectedBorderColour, (float)BorderWidth);
                }

                return m_selectedBorderPen;
            }
        }
        private System.Drawing.Pen m_selectedBorderPen;

        /// <summary>
        /// Gets the 'TextBrush'.
        /// </summary>
        public System.Drawing.Brush TextBrush
        {
            get
            {
                if (m_textBrush == null)
                {
                    // Like the other brushes, this one is built once from the colour current at
                    // first read. The colour setters do not clear it.
                    m_textBrush = new SolidBrush(TextColour);
                }

                return m_textBrush;
            }
        }
        private System.Drawing.SolidBrush m_textBrush;

        /// <summary>
        /// Gets the 'SelectedTextBrush'.
        /// </summary>
        public System.Drawing.Brush SelectedTextBrush
        {
            get
            {
                if (m_selectedTextBrush == null)
                {
                    m_selectedTextBrush = new SolidBrush(SelectedTextColour);
                }

                return m_selectedTextBrush;
            }
        }
        private System.Drawing.SolidBrush m_selectedTextBrush;

        /// <summary>
        /// Gets the 'SelectedBrush'.
        /// </summary>
        public System.Drawing.Brush SelectedBrush
        {
            get
            {
                if (m_selectedBrush == null)
                {
                    m_selectedBrush = new SolidBrush(SelectedColour);
                }

                return m_selectedBrush;
            }
        }
        private System.Drawing.SolidBrush m_selectedBrush;

        /// <summary>
        /// Gets the 'ActiveBrush'.
        /// </summary>
        public System.Drawing.Brush ActiveBrush
        {
            get
            {
                if (m_activeBrush == null)
                {
                    m_activeBrush = new SolidBrush(ActiveColour);
                }

                return m_activeBrush;
            }
        }
        private System.Drawing.SolidBrush m_activeBrush;
    }
}
