/*
 * Shows a fixed-size dialog that asks for a shading reference name and whether to overwrite. The
 * name box blocks characters that Windows does not allow in file names, and OK stays enabled only
 * while the box has text. OK and Cancel each set DialogResult and then close the dialog. The
 * caller reads the name and the overwrite check box through their internal fields, while the
 * constructor and Dispose pass the trace switch's verbose flag to IxleNor's Enter and Leave calls.
 */
using VelmeTro.Framework.Diagnostics;
using VelmeTro.GUI;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Summary description for CreateShadingReferenceDlg.
    /// </summary>
    public class CreateShadingReferenceDlg : RALVONOForm
    {
        //   Define the trace switch variable.
        protected System.Diagnostics.TraceSwitch theTraceSwitcher =
            new System.Diagnostics.TraceSwitch("CreateShadingReferenceDlg", "The Alrinor 'CreateShadingReferenceDlg' Tracer");

        #region Constructors

        public CreateShadingReferenceDlg()
            : base()
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "CreateShadingReferenceDlg.CreateShadingReferenceDlg()");
            // Passes a fixed identification string to IxleNor.Trace together with the verbose
            // flag.
            IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Views/AcquireView/CreateShadingReferenceDlg.cs 5     9/12/04 15:24 devuser $");

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "CreateShadingReferenceDlg.CreateShadingReferenceDlg()");
        }

        #endregion Constructors

        #region Disposal

        /// <summary>
        /// Traces the disposing flag, releases the designer container on an explicit dispose, then
        /// lets the base form clean up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "CreateShadingReferenceDlg.Dispose( disposing({0}) )", disposing);
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "CreateShadingReferenceDlg.Dispose()");
        }

        #endregion Disposal

        #region Web Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateShadingReferenceDlg));
            this.ralvonoLabel1 = new RALVONOLabel();
            this.shadingReferenceNameTextBox = new RALVONOTextBox();
            this.overwriteCheckBox = new RALVONOCheckBox();
            this.OKButton = new RALVONOButton();
            this.cancelBtn = new RALVONOButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).BeginInit();
            this.SuspendLayout();
            // 
            // MinimizeBtnBox
            // 
            resources.ApplyResources(this.MinimizeBtnBox, "MinimizeBtnBox");
            // 
            // MaximizeBtnBox
            // 
            resources.ApplyResources(this.MaximizeBtnBox, "MaximizeBtnBox");
            // 
            // CloseBtnBox
            // 
            resources.ApplyResources(this.CloseBtnBox, "CloseBtnBox");
            // 
            // ralvonoLabel1
            // 
            resources.ApplyResources(this.ralvonoLabel1, "ralvonoLabel1");
            this.ralvonoLabel1.RALVONOContextMenu = null;
            this.ralvonoLabel1.Name = "ralvonoLabel1";
            // 
            // shadingReferenceNameTextBox
            // 
            this.shadingReferenceNameTextBox.AutoSubmit = true;
            this.shadingReferenceNameTextBox.BackColor = System.Drawing.Color.White;
            this.shadingReferenceNameTextBox.Border = true;
            this.shadingReferenceNameTextBox.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.shadingReferenceNameTextBox.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
            resources.ApplyResources(this.shadingReferenceNameTextBox, "shadingReferenceNameTextBox");
            this.shadingReferenceNameTextBox.ForeColor = System.Drawing.Color.Black;
            this.shadingReferenceNameTextBox.RALVONOContextMenu = null;
            this.shadingReferenceNameTextBox.Name = "shadingReferenceNameTextBox";
            this.shadingReferenceNameTextBox.SubmitInterval = 2000;
            this.toolTip1.SetToolTip(this.shadingReferenceNameTextBox, resources.GetString("shadingReferenceNameTextBox.ToolTip"));
            this.shadingReferenceNameTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.shadingReferenceNameTextBox_KeyPress);
            this.shadingReferenceNameTextBox.TextChanged += new System.EventHandler(this.shadingReferenceNameTextBox_TextChanged);
            // 
            // overwriteCheckBox
            // 
            this.overwriteCheckBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            resources.ApplyResources(this.overwriteCheckBox, "overwriteCheckBox");
            this.overwriteCheckBox.ForeColor = System.Drawing.Color.Black;
            this.overwriteCheckBox.RALVONOContextMenu = null;
            this.overwriteCheckBox.Name = "overwriteCheckBox";
            this.toolTip1.SetToolTip(this.overwriteCheckBox, resources.GetString("overwriteCheckBox.ToolTip"));
            this.overwriteCheckBox.UseVisualStyleBackColor = false;
            // 
            // OKButton
            // 
            this.OKButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.OKButton.CornerType = VelmeTro.GUI.RoundedCorner.LowerLeft;
            resources.ApplyResources(this.OKButton, "OKButton");
            this.OKButton.FixAlignment = true;
            this.OKButton.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium;
            this.OKButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.OKButton.RALVONOContextMenu = null;
            this.OKButton.Name = "OKButton";
            this.OKButton.SecondTextLine = "";
            this.OKButton.UseVisualStyleBackColor = false;
            this.OKButton.Valid = false;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
            this.cancelBtn.CornerType = VelmeTro.GUI.RoundedCorner.LowerLeft;
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.FixAlignment = true;
            this.cancelBtn.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium;
            resources.ApplyResources(this.cancelBtn, "cancelBtn");
            this.cancelBtn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.cancelBtn.RALVONOContextMenu = null;
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.SecondTextLine = "";
            this.cancelBtn.UseVisualStyleBackColor = false;
            this.cancelBtn.Valid = false;
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.shadingReferenceNameTextBox);
            this.Controls.Add(this.overwriteCheckBox);
            this.Controls.Add(this.ralvonoLabel1);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.OKButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateShadingReferenceDlg";
            this.Resizeable = false;
            this.Controls.SetChildIndex(this.OKButton, 0);
            this.Controls.SetChildIndex(this.cancelBtn, 0);
            this.Controls.SetChildIndex(this.ralvonoLabel1, 0);
            this.Controls.SetChildIndex(this.overwriteCheckBox, 0);
            this.Controls.SetChildIndex(this.shadingReferenceNameTextBox, 0);
            this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
            this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
            this.Controls.SetChildIndex(this.CloseBtnBox, 0);
            ((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion Web Form Designer generated code

        //******************************************
        //* CONTROL EVENTS
        //******************************************
        #region Control Events

        private void OKButton_Click(object sender, System.EventArgs e)
        {
            // Setting DialogResult before Close makes OK the result seen by code that showed the
            // dialog with ShowDialog.
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Sets Cancel explicitly, in addition to the value configured on the button, and then
        /// closes.
        /// </summary>
        private void cancelBtn_Click(object sender, System.EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// OK is enabled only while the name box is not empty. The OK button starts disabled from
        /// the designer resources, and its enabled state then follows the text.
        /// </summary>
        private void shadingReferenceNameTextBox_TextChanged(object sender, System.EventArgs e)
        {
            if (shadingReferenceNameTextBox.Text != "")
            {
                OKButton.Enabled = true;
            }
            else
            {
                OKButton.Enabled = false;
            }
        }

        private void shadingReferenceNameTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Each listed character is one of the nine that Windows reserves in file names;
            // setting Handled stops it from reaching the box, while all other keys pass through.
            switch (e.KeyChar.ToString())
            {
                case @"\": // Backslash
                case "/": // Front Slash
                case ":": // Colon
                case "*": // Asterisk
                case "?": // Question mark or Wildcard
                case "\"": // Quotation
                case "<": // Less Than
                case ">": // Greater than
                case "|": // Piping
                    e.Handled = true;
                    break;
            }
        }

        #endregion Control Events


        #region Private Data

        /// <summary>
        /// Internal so the code that shows the dialog can read the typed name after it closes.
        /// </summary>
        internal RALVONOTextBox shadingReferenceNameTextBox;
        private RALVONOLabel ralvonoLabel1;
        private RALVONOButton OKButton;
        private RALVONOButton cancelBtn;
        /// <summary>
        /// Internal like the name box, so the caller can read whether this box was ticked.
        /// </summary>
        internal RALVONOCheckBox overwriteCheckBox;
        private System.Windows.Forms.ToolTip toolTip1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion Private Data

    }
}
