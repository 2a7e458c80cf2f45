/*
 * Asks the user to choose one of three SaveChanges results in a fixed-size modal dialog.
 * ShowDialog(owner, message) sets the text, blocks until a button closes the form and returns the
 * stored choice.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Asks what to do with the changes of a processed image: overwrite the file, save as a new file or discard them.
    /// </summary>
    public class SaveImageChangesMessageBox : Form
    {
        public SaveImageChangesMessageBox()
        {
            Text = Application.ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            // Without a control box the dialog has no close button, so pressing one of the three
            // buttons is the normal way out.
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(400, 120);
            messageLabel.SetBounds(12, 12, 376, 56);
            Controls.Add(messageLabel);
            AddButton("Overwrite", SaveChanges.Overwrite, 64);
            AddButton("Save as new", SaveChanges.SaveAsNew, 176);
            AddButton("Discard", SaveChanges.Discard, 288);
        }

        public SaveChanges ShowDialog(IWin32Window owner, string message)
        {
            messageLabel.Text = message;
            ShowDialog(owner);
            return choice;
        }

        private void AddButton(string text, SaveChanges result, int left)
        {
            Button button = new Button();
            button.SetBounds(left, 80, 104, 28);
            button.Text = text;
            // Each button's handler captures its own result, and setting DialogResult closes the
            // modal dialog.
            button.Click += delegate { choice = result; DialogResult = DialogResult.OK; };
            Controls.Add(button);
        }

        private readonly Label messageLabel = new Label();
        /// <summary>
        /// Starts as Discard, which is the result if the dialog closes before any button is
        /// pressed.
        /// </summary>
        private SaveChanges choice = SaveChanges.Discard;
    }
}
