/*
 * Reads and writes annotation settings as named child elements of an "Annotation" section in the
 * XML metadata file that ImageInfoFile resolves for an image, and provides a small dialog for
 * entering a calibration name. Writers turn each value into text (numbers through one shared
 * format provider, colours as OLE values) and update or append one element per call. The reader
 * walks the section's children and copies recognised values into a caller's AnnotationSettings.
 * Both paths load XML through LoadImageMetadata, which recreates the file when it cannot be
 * parsed.
 */
using Leadtools;
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using VelmeTro.Framework.Utilities;

namespace VelmeTro.Framework
{
  /// <summary>
  /// Value type, so UpdateSettingsFromImageInfo takes it by ref; members whose element is absent
  /// from the file keep the caller's values.
  /// </summary>
  internal struct AnnotationSettings
  {
    public string LengthMode { get; set; }
    public string ScaleBarUserLength { get; set; }
    public bool HiddenMode { get; set; }
    public string LineDrawMode { get; set; }
    public string ArrowLabel { get; set;
    }
    public decimal LineWidth { get; set; }
    public Color LineColorProperty { get; set; }
    public bool LineDisplayMode { get; set; }
  }

  internal static class AnnotationMetadata
  {
    /// <summary>
    /// Built from the current culture with user overrides, and used both to write and to parse
    /// numbers, so values round-trip under the same regional settings.
    /// </summary>
    private static readonly IFormatProvider frmt = new CultureInfo(CultureInfo.CurrentCulture.LCID, true);

    /// <summary>
    /// Element names inside the Annotation section, matched exactly and case-sensitively against
    /// each child's LocalName.
    /// </summary>
    public const string ScaleBarLengthModeParameterName = "ScaleBarLengthMode";
    public const string ScaleBarUserDefinedLengthParameterName = "ScaleBarUserDefLength";
    public const string AnnotationsHiddenParameterName = "AnnotationHidden";
    public const string LineDrawModeParameterName = "LineDrawMode";
    public const string ArrowLabelTextParameterName = "ArrowLabelText";
    public const string LineWidthParameterName = "LineWidth";
    public const string LineColourParameterName = "LineColour";
    public const string ShowLineParameterName = "ShowLine";

    private const string AnnotationSettingsSectionName = "Annotation";

    [Obsolete("The auto-size feature is no longer supported (removed in LAS EZ 2.0).")]
    private const string AutoSizeParameterName = "AutoSize";

    /// <summary>
    /// When reading, any stored text other than exactly the user-defined value maps to the default
    /// mode.
    /// </summary>
    public const string ScaleBarLengthModeValue_Default = "default";
    public const string ScaleBarLengthModeValue_UserDefined = "user defined";

    [Obsolete("The auto-size feature is no longer supported (removed in LAS EZ 2.0).")]
    private const string AutoSizeValue_Enabled = "yes";
    [Obsolete("The auto-size feature is no longer supported (removed in LAS EZ 2.0).")]
    private const string AutoSizeValue_Disabled = "no";
    /// <summary>
    /// Only the exact text "yes" is read back as hidden.
    /// </summary>
    public const string AnnotationsHiddenValue_Hidden = "yes";
    public const string AnnotationsHiddenValue_NotHidden = "no";

    /// <summary>
    /// Does nothing if the image file does not exist. Overwrites the first matching child of the
    /// first Annotation section, appends a new one, or creates the section under the root. An
    /// UnauthorizedAccessException goes to UnauthorizedAccessExceptionHandler if one is set and is
    /// otherwise swallowed; other exceptions propagate.
    /// </summary>
    public static void SaveSettingToImageInfo(string name, string value, string imageFileName)
    {
      try
      {
        if (File.Exists(imageFileName))
        {
          // The read-only flag is cleared before loading so the later Save can write to the file.
          var pathName = ImageInfoFile.Create(imageFileName);
          FileHelper.RemoveReadOnly(pathName);
          var doc = new XmlDocument();
          LoadImageMetadata(doc, pathName);

          // Matches Annotation elements anywhere in the document; only the first is used.
          var sections = doc.GetElementsByTagName(AnnotationSettingsSectionName);
          if (sections.Count > 0)
          {
            // found the section
            var valueWritten = false;
            var scanSections = sections[0].ChildNodes;
            foreach (XmlNode scanNode in scanSections)
            {
              // If a name occurs more than once, only the first occurrence is updated.
              if (scanNode.LocalName == name)
              {
                // found the object - the current value is overwritten
                scanNode.InnerText = value;
                valueWritten = true;
                break;
              }
            }
            if (!valueWritten)
            {
              // The value was not in the list yet -> it is appended at the end of the list
              CreateAndAppendSubElement(doc, sections[0], name, value);
            }
          }
          else
          {
            // the section doesn't occur yet => create it
            var annotationSection = doc.CreateElement(AnnotationSettingsSectionName);
            CreateAndAppendSubElement(doc, annotationSection, name, value);
            // append the node with all it's children
            doc.DocumentElement.AppendChild(annotationSection);
          }
          doc.Save(pathName);
        }
      }
      catch (UnauthorizedAccessException)
      {
        if (null != UnauthorizedAccessExceptionHandler)
        {
          UnauthorizedAccessExceptionHandler(imageFileName);
        }
      }
    }

    public static void SaveSettingToImageInfo(string name, decimal value, string imageFileName)
    {
      // Uses frmt, so 1.5 is stored as "1.5" or "1,5" depending on the culture's decimal
      // separator.
      SaveSettingToImageInfo(name, value.ToString(frmt), imageFileName);
    }

    public static void SaveSettingToImageInfo(string name, Color value, string imageFileName)
    {
      // The OLE value is written unsigned; for example, pure red (0x0000FF in OLE's BGR order) is
      // stored as "255".
      SaveSettingToImageInfo(name, ((uint)ColorTranslator.ToOle(value)).ToString(frmt), imageFileName);
    }

    /// <summary>
    /// Throws ArgumentException for a null or empty name. Returns true only when the metadata file
    /// exists and has an Annotation section. The three out flags report whether the hidden, colour
    /// and show-line elements were present, not whether their values differ; if an element repeats,
    /// the last one wins.
    /// </summary>
    public static bool UpdateSettingsFromImageInfo(string imageFileName, ref AnnotationSettings settings,
        out bool HideChanged, out bool LineColorChanged,
        out bool LineDisplayChanged)
    {
      if (string.IsNullOrEmpty(imageFileName))
      {
        throw new ArgumentException("Image filename cannot be null or empty.", "imageFileName");
      }

      var ret = false;

      HideChanged = false;
      LineColorChanged = false;
      LineDisplayChanged = false;
      string meta;
      if (ImageInfoFile.GetExisting(imageFileName, out meta))
      {
        var doc = new XmlDocument();
        LoadImageMetadata(doc, meta);

        var list = doc.GetElementsByTagName(AnnotationSettingsSectionName);
        if (list.Count > 0)
        {
          ret = true;
          var scanSections = list[0].ChildNodes;
          foreach (XmlNode scanNode in scanSections)
          {
            if (scanNode.LocalName == ScaleBarLengthModeParameterName)
            {
              settings.LengthMode = scanNode.InnerText.CompareTo(ScaleBarLengthModeValue_UserDefined) == 0
                                      ? ScaleBarLengthModeValue_UserDefined
                                      : ScaleBarLengthModeValue_Default;
            }
            if (scanNode.LocalName == ScaleBarUserDefinedLengthParameterName)
            {
              settings.ScaleBarUserLength = scanNode.InnerText;
            }

            if (scanNode.LocalName == AnnotationsHiddenParameterName)
            {
              HideChanged = true;
              settings.HiddenMode = (scanNode.InnerText.CompareTo(AnnotationsHiddenValue_Hidden) == 0);
            }

            if (scanNode.LocalName == LineDrawModeParameterName)
            {
              settings.LineDrawMode = scanNode.InnerText;
            }

            if (scanNode.LocalName == ArrowLabelTextParameterName)
            {
              settings.ArrowLabel = scanNode.InnerText;
            }

            if (scanNode.LocalName == LineWidthParameterName)
            {
              // Convert.ToDecimal throws on text that is not a number under frmt, and nothing here
              // catches it.
              settings.LineWidth = Convert.ToDecimal(scanNode.InnerText, frmt);
            }

            if (scanNode.LocalName == LineColourParameterName)
            {
              LineColorChanged = true;
              // The unsigned value is cast back to int for FromOle, so a stored "255" yields red
              // again.
              var ole = Convert.ToUInt32(scanNode.InnerText, frmt);
              settings.LineColorProperty = ColorTranslator.FromOle((int)ole);
            }

            if (scanNode.LocalName == ShowLineParameterName)
            {
              LineDisplayChanged = true;
              // Only the exact text "False" hides the line; empty text or "false" in lowercase
              // count as shown.
              settings.LineDisplayMode = scanNode.InnerText != bool.FalseString;
            }
          }
        }
      }
      return ret;
    }

    private static void CreateAndAppendSubElement(XmlDocument doc, XmlNode node, string subElementTag, string subElementText)
    {
      var annotationElement = doc.CreateElement(subElementTag);
      annotationElement.InnerText = subElementText;
      node.AppendChild(annotationElement);
    }

    private static void LoadImageMetadata(XmlDocument xmlDocument, string fileName)
    {
      // Clearing the resolver stops the load from fetching external DTDs or entities.
      xmlDocument.XmlResolver = null;
      try
      {
        xmlDocument.Load(fileName);
      }
      catch (XmlException)
      {
        // On unparsable XML the file is deleted, recreated and loaded again; an exception from
        // this second load propagates.
        FileHelper.ForceFileDelete(fileName);

        // exception was thrown because of corrupted data -> recreate the file
        // if the ImageFile is read only, an exception will be thrown
        fileName = ImageInfoFile.Create(fileName);
        xmlDocument.Load(fileName);
      }
    }

    /// <summary>
    /// Receives the image file name when saving fails with UnauthorizedAccessException; when it is
    /// null, the failure is silently ignored.
    /// </summary>
    public static Action<string> UnauthorizedAccessExceptionHandler;
  }

  #region EnterCalibrationName

  /// <summary>
  /// OK and Cancel set DialogResult and hide the form instead of closing it, so the caller can
  /// still read CalibrationName afterwards.
  /// </summary>
  [ComVisible(false)]
  public class EnterCalibrationName : GUI.RALVONOForm
  {
    private GUI.RALVONOLabel label1;
    private GUI.RALVONOTextBox CalibrationNameTextBox;
    private GUI.RALVONOButton OKButton;
    private System.ComponentModel.Container components;
    private GUI.RALVONOButton cancelButton;

    public EnterCalibrationName()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      // Handlers are attached after InitializeComponent because the controls are created there.
      this.cancelButton.Click += new EventHandler(cancelButton_Click);
      this.OKButton.Click += new EventHandler(OKButton_Click);

      this.CalibrationNameTextBox.TextChanged += new EventHandler(CalibrationNameTextBox_TextChanged);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.label1 = new GUI.RALVONOLabel();
      this.CalibrationNameTextBox = new GUI.RALVONOTextBox();
      this.cancelButton = new GUI.RALVONOButton();
      this.OKButton = new GUI.RALVONOButton();
      this.SuspendLayout();
      // 
      // MinimizeBtnBox
      // 
      this.MinimizeBtnBox.Location = new System.Drawing.Point(235, 5);
      this.MinimizeBtnBox.Name = "MinimizeBtnBox";
      // 
      // MaximizeBtnBox
      // 
      this.MaximizeBtnBox.Location = new System.Drawing.Point(252, 5);
      this.MaximizeBtnBox.Name = "MaximizeBtnBox";
      // 
      // CloseBtnBox
      // 
      this.CloseBtnBox.Location = new System.Drawing.Point(269, 5);
      this.CloseBtnBox.Name = "CloseBtnBox";
      // 
      // label1
      // 
      this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.label1.RALVONOContextMenu = null;
      this.label1.Location = new System.Drawing.Point(8, 32);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(96, 16);
      this.label1.TabIndex = 0;
      this.label1.Text = "Name:";
      // 
      // CalibrationNameTextBox
      // 
      this.CalibrationNameTextBox.AutoSubmit = true;
      this.CalibrationNameTextBox.BackColor = System.Drawing.Color.White;
      this.CalibrationNameTextBox.Border = true;
      this.CalibrationNameTextBox.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
      this.CalibrationNameTextBox.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
      this.CalibrationNameTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.CalibrationNameTextBox.ForeColor = System.Drawing.Color.Black;
      this.CalibrationNameTextBox.RALVONOContextMenu = null;
      this.CalibrationNameTextBox.Location = new System.Drawing.Point(8, 48);
      this.CalibrationNameTextBox.Name = "CalibrationNameTextBox";
      this.CalibrationNameTextBox.Size = new System.Drawing.Size(272, 20);
      this.CalibrationNameTextBox.SubmitInterval = 2000;
      this.CalibrationNameTextBox.TabIndex = 1;
      this.CalibrationNameTextBox.Text = "";
      // 
      // cancelButton
      // 
      this.cancelButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
      this.cancelButton.FixAlignment = true;
      this.cancelButton.FixButtonSize = VelmeTro.GUI.ButtonSize.Narrow;
      this.cancelButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.cancelButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      this.cancelButton.RALVONOContextMenu = null;
      this.cancelButton.Location = new System.Drawing.Point(200, 72);
      this.cancelButton.Name = "cancelButton";
      this.cancelButton.SecondTextLine = "";
      this.cancelButton.Size = new System.Drawing.Size(80, 25);
      this.cancelButton.TabIndex = 2;
      this.cancelButton.Text = "Cancel";
      this.cancelButton.Valid = false;
      // 
      // OKButton
      // 
      this.OKButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
      this.OKButton.FixAlignment = true;
      this.OKButton.FixButtonSize = VelmeTro.GUI.ButtonSize.Narrow;
      this.OKButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
      this.OKButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      this.OKButton.RALVONOContextMenu = null;
      this.OKButton.Location = new System.Drawing.Point(104, 72);
      this.OKButton.Name = "OKButton";
      this.OKButton.SecondTextLine = "";
      this.OKButton.Size = new System.Drawing.Size(80, 25);
      this.OKButton.TabIndex = 3;
      this.OKButton.Text = "OK";
      this.OKButton.Valid = false;
      // 
      // EnterCalibrationName
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(290, 104);
      this.CloseButton = false;
      this.ControlBox = false;
      this.Controls.Add(this.OKButton);
      this.Controls.Add(this.cancelButton);
      this.Controls.Add(this.CalibrationNameTextBox);
      this.Controls.Add(this.label1);
      this.MaximizeBox = false;
      this.MaximizeButton = false;
      this.MinimizeBox = false;
      this.MinimizeButton = false;
      this.Name = "EnterCalibrationName";
      this.Text = "Enter Calibration Name";
      this.Controls.SetChildIndex(this.label1, 0);
      this.Controls.SetChildIndex(this.CalibrationNameTextBox, 0);
      this.Controls.SetChildIndex(this.cancelButton, 0);
      this.Controls.SetChildIndex(this.OKButton, 0);
      this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
      this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
      this.Controls.SetChildIndex(this.CloseBtnBox, 0);
      this.ResumeLayout(false);

    }
    #endregion

    public string CalibrationName
    {
      get
      {
        return this.CalibrationNameTextBox.Text;
      }

      set
      {
        this.CalibrationNameTextBox.Text = value;
        // Updates OK directly, because assigning the text the box already holds raises no
        // TextChanged event.
        this.OKButton.Enabled = this.CalibrationNameTextBox.TextLength > 0;
      }
    }


    private void cancelButton_Click(object sender, EventArgs e)
    {
      this.DialogResult = DialogResult.Cancel;
      // Hidden rather than closed, so the instance stays usable.
      this.Hide();
    }

    private void OKButton_Click(object sender, EventArgs e)
    {
      this.DialogResult = DialogResult.OK;
      this.Hide();
    }

    private void CalibrationNameTextBox_TextChanged(object sender, System.EventArgs e)
    {
      // Acts only when the sender is a TextBox; empty text disables OK so a blank name cannot be
      // confirmed.
      var senderTextBox = sender as TextBox;
      if (null != senderTextBox)
      {
        this.OKButton.Enabled = (senderTextBox.TextLength > 0);
      }
    }
  }

  #endregion
}
