using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace VelmeTro.Framework
{
    public class SafeFontDialog : System.Windows.Forms.FontDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        public SafeFontDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Safe method for displaying a font dialog
        /// </summary> 
        /// <returns>The result of the dialog, Cancel if the dialog failed</returns>
        public System.Windows.Forms.DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner)
        {
            // Cancel is the default so a failed display reports the same result as the user
            // dismissing the dialog.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.Cancel;

            try
            {
                result = base.ShowDialog(owner);
            }
            catch (ArgumentException)
            {
                // Invalid OTF font
            }

            return result;
        }

        /// <summary>
        /// Declared with new, so the exception guard applies only when the call is made through a
        /// SafeFontDialog reference, not through FontDialog or CommonDialog.
        /// </summary>
        public new System.Windows.Forms.DialogResult ShowDialog()
        {
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.Cancel;

            try
            {
                result = base.ShowDialog();
            }
            catch (ArgumentException)
            {
                // Invalid OTF font
            }
            return result;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }
        #endregion
    }
}
