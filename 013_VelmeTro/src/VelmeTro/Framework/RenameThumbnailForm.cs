/*
 * Renames an image file through a small modal dialog, then moves its companion files along with
 * it. The constructor lays out a name box prefilled with the base name, an OK button wired to
 * OnOkClick and a Cancel button that closes with DialogResult.Cancel. OnOkClick checks the name,
 * moves the image, then each companion file named by ImageInfoFile and the ImageIO metadata
 * handlers, and only then updates Filename and closes with OK.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using VelmeTro.GUI;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Asks for a new name of an image and renames the file, with the files kept beside it; Filename is then the new path.
    /// </summary>
    public class RenameThumbnailForm : Form
    {
        public RenameThumbnailForm(string filename)
        {
            Filename = filename;
            Text = "Rename";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 90);
            nameBox.SetBounds(12, 14, 336, 20);
            // Only the base name is edited: "photo.jpg" shows as "photo", and OnOkClick adds the
            // old extension back.
            nameBox.Text = Path.GetFileNameWithoutExtension(filename);
            okButton.SetBounds(182, 52, 80, 26);
            okButton.Text = "OK";
            okButton.Click += OnOkClick;
            cancelButton.SetBounds(268, 52, 80, 26);
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            AcceptButton = okButton;
            CancelButton = cancelButton;
            Controls.AddRange(new Control[] { nameBox, okButton, cancelButton });
        }

        /// <summary>The file of the image: the new path once renamed.</summary>
        public string Filename { get; private set; }

        private void OnOkClick(object sender, EventArgs e)
        {
            string name = nameBox.Text.Trim();
            // Example: Filename "C:\pics\a.jpg" and the name "b" give "C:\pics\b.jpg".
            string newFilename = Path.Combine(Path.GetDirectoryName(Filename), name + Path.GetExtension(Filename));
            if (name.Length == 0 || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                RALVONOMessageBox.Show(this, "The name is not a valid file name.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // An unchanged name skips every move but still closes with OK, leaving Filename as it
            // was.
            if (newFilename != Filename)
            {
                if (File.Exists(newFilename))
                {
                    RALVONOMessageBox.Show(this, "A file of this name already exists.", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // The image moves first, then its info file, then each metadata file; an
                // IOException at any step shows its message and keeps the dialog open with
                // Filename unchanged.
                try
                {
                    File.Move(Filename, newFilename);
                    MoveIfExists(ImageInfoFile.GetInfoFileName(Filename), ImageInfoFile.GetInfoFileName(newFilename));
                    foreach (IImageMetadataFileHandler handler in ImageIO.MetadataFileHandlers)
                    {
                        MoveIfExists(handler.GetMetadataFilePath(Filename), handler.GetMetadataFilePath(newFilename));
                    }
                }
                catch (IOException ex)
                {
                    RALVONOMessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                Filename = newFilename;
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Companion files are optional, so a source that does not exist is skipped.
        /// </summary>
        private static void MoveIfExists(string source, string destination)
        {
            if (File.Exists(source))
            {
                File.Move(source, destination);
            }
        }

        private readonly TextBox nameBox = new TextBox();
        private readonly Button okButton = new Button();
        private readonly Button cancelButton = new Button();
    }
}
