/*
 * Shows a modal, topmost dialog describing an exception and its chain of inner exceptions, and
 * lets the user save that text to a file. The static ExceptionHandler walks the chain and builds
 * two strings, one of messages and one of stack traces. It stores them in Message and Detail
 * before calling ShowDialog. The Load handler then renders them once. The detail checkbox
 * re-renders the text with or without the stack traces. The word-wrap checkbox toggles wrapping,
 * and the save button writes messages, separator and traces to a file the user picks.
 */
#region

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using VelmeTro.GUI;
using VelmeTro.Framework.Diagnostics;

#endregion

namespace VelmeTro.Framework
{
    /// <summary>
    /// ExceptionForm is the form for display exceptions
    /// </summary>
    public class ExceptionForm : RALVONOForm
    {
        /// <summary>
        /// m_close has DialogResult.Cancel and is the form's CancelButton, so both clicking it and
        /// pressing Escape end ShowDialog.
        /// </summary>
        private RALVONOButton m_close;
        private RALVONOTextBox m_displayText;
        private RALVONOLabel ralvonoLabel1;
        private RALVONOButton m_save;
        private RALVONOCheckBox m_detail;
        private SaveFileDialog m_saveFileDialog;
        /// <summary>
        /// Line written between the messages and the stack traces, both in the on-screen detail
        /// view and in the saved file.
        /// </summary>
        private const string Seperator = "=============================";
        /// <summary>
        /// Both strings start empty, so rendering and saving produce empty sections rather than
        /// failing when nothing was assigned.
        /// </summary>
        private string m_message = "";
        private string m_stackTrace = "";
        private RALVONOCheckBox m_wordWrap;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExceptionForm"/> class.
        /// </summary>
        public ExceptionForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // These base-form settings are applied after InitializeComponent so they replace
            // whatever the designer code set.
            CloseButton = false;
            MinimizeBox = false;
            MinimizeButton = false;
            MaximizeBox = false;
            MaximizeButton = false;
        }

        /// <summary>
        /// Layout, text and images come from the form's resource file through ApplyResources. Only
        /// the colours, control styles and event wiring are set in code.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExceptionForm));
			this.m_close = new VelmeTro.GUI.RALVONOButton();
			this.m_displayText = new VelmeTro.GUI.RALVONOTextBox();
			this.ralvonoLabel1 = new VelmeTro.GUI.RALVONOLabel();
			this.m_save = new VelmeTro.GUI.RALVONOButton();
			this.m_saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.m_detail = new VelmeTro.GUI.RALVONOCheckBox();
			this.m_wordWrap = new VelmeTro.GUI.RALVONOCheckBox();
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
			// m_close
			// 
			resources.ApplyResources(this.m_close, "m_close");
			this.m_close.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
			this.m_close.CornerType = VelmeTro.GUI.RoundedCorner.All;
			this.m_close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_close.FixAlignment = true;
			this.m_close.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
			this.m_close.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.m_close.RALVONOContextMenu = null;
			this.m_close.Name = "m_close";
			this.m_close.SecondTextLine = "";
			this.m_close.UseVisualStyleBackColor = false;
			this.m_close.Valid = false;
			// 
			// m_displayText
			// 
			resources.ApplyResources(this.m_displayText, "m_displayText");
			this.m_displayText.AutoSubmit = false;
			this.m_displayText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(223)))), ((int)(((byte)(218)))));
			this.m_displayText.Border = true;
			this.m_displayText.BorderColorBottom = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.m_displayText.BorderColorTop = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(39)))), ((int)(((byte)(46)))));
			this.m_displayText.ForeColor = System.Drawing.Color.Black;
			this.m_displayText.RALVONOContextMenu = null;
			this.m_displayText.Name = "m_displayText";
			this.m_displayText.ReadOnly = true;
			this.m_displayText.SubmitInterval = 2000;
			// 
			// ralvonoLabel1
			// 
			resources.ApplyResources(this.ralvonoLabel1, "ralvonoLabel1");
			this.ralvonoLabel1.RALVONOContextMenu = null;
			this.ralvonoLabel1.Name = "ralvonoLabel1";
			// 
			// m_save
			// 
			resources.ApplyResources(this.m_save, "m_save");
			this.m_save.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
			this.m_save.CornerType = VelmeTro.GUI.RoundedCorner.All;
			this.m_save.FixAlignment = true;
			this.m_save.FixButtonSize = VelmeTro.GUI.ButtonSize.Small;
			this.m_save.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.m_save.RALVONOContextMenu = null;
			this.m_save.Name = "m_save";
			this.m_save.SecondTextLine = "";
			this.m_save.UseVisualStyleBackColor = false;
			this.m_save.Valid = false;
			this.m_save.Click += new System.EventHandler(this.save_Click);
			// 
			// m_saveFileDialog
			// 
			resources.ApplyResources(this.m_saveFileDialog, "m_saveFileDialog");
			// 
			// m_detail
			// 
			resources.ApplyResources(this.m_detail, "m_detail");
			this.m_detail.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
			this.m_detail.ForeColor = System.Drawing.Color.Black;
			this.m_detail.RALVONOContextMenu = null;
			this.m_detail.Name = "m_detail";
			this.m_detail.UseVisualStyleBackColor = false;
			this.m_detail.CheckedChanged += new System.EventHandler(this.detail_CheckedChanged);
			// 
			// m_wordWrap
			// 
			resources.ApplyResources(this.m_wordWrap, "m_wordWrap");
			this.m_wordWrap.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(211)))), ((int)(((byte)(204)))));
			this.m_wordWrap.Checked = true;
			this.m_wordWrap.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_wordWrap.ForeColor = System.Drawing.Color.Black;
			this.m_wordWrap.RALVONOContextMenu = null;
			this.m_wordWrap.Name = "m_wordWrap";
			this.m_wordWrap.UseVisualStyleBackColor = false;
			this.m_wordWrap.CheckedChanged += new System.EventHandler(this.wordWrap_CheckedChanged);
			// 
			// ExceptionForm
			// 
			this.CancelButton = this.m_close;
			resources.ApplyResources(this, "$this");
			this.ControlBox = false;
			this.Controls.Add(this.ralvonoLabel1);
			this.Controls.Add(this.m_displayText);
			this.Controls.Add(this.m_save);
			this.Controls.Add(this.m_close);
			this.Controls.Add(this.m_detail);
			this.Controls.Add(this.m_wordWrap);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExceptionForm";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.ExceptionForm_Load);
			this.Controls.SetChildIndex(this.m_wordWrap, 0);
			this.Controls.SetChildIndex(this.m_detail, 0);
			this.Controls.SetChildIndex(this.m_close, 0);
			this.Controls.SetChildIndex(this.m_save, 0);
			this.Controls.SetChildIndex(this.m_displayText, 0);
			this.Controls.SetChildIndex(this.ralvonoLabel1, 0);
			this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
			this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
			this.Controls.SetChildIndex(this.CloseBtnBox, 0);
			((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        private void save_Click(object sender, EventArgs e)
        {
            // Every time it opens, the dialog starts in the user's documents folder.
            m_saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            DialogResult saveResult = m_saveFileDialog.ShowDialog();
            if(saveResult == DialogResult.OK)
            {
                try
                {
                    // File.CreateText overwrites an existing file. The full detail is written
                    // whether or not the detail checkbox is ticked.
                    using(StreamWriter writeText = File.CreateText(m_saveFileDialog.FileName))
                    {
                        writeText.WriteLine(Message);
                        writeText.WriteLine(Seperator);
                        writeText.WriteLine(Detail);
                    }
                }
                catch(Exception exc)
                {
                    ResourceManager rmGUI = new ResourceManager("VelmeTro.Framework.FrameworkStrings", Assembly.GetExecutingAssembly());

                    RALVONOMessageBox.Show(String.Format(rmGUI.GetString("CannotSaveErrorLog"), exc.Message));
                }
            }
        }

        /// <summary>
        /// Message and Detail must be set before the form loads, because this first render is the
        /// only one until the detail checkbox changes.
        /// </summary>
        private void ExceptionForm_Load(object sender, EventArgs e)
        {
            UpdateDisplayText();
        }

        /// <summary>
        /// Property used to set or retrieve the message to be displayed on this form
        /// </summary>
        public string Message
        {
            set
            {
                m_message = value;
            }
            get
            {
                return m_message;
            }
        }

        /// <summary>
        /// Property used to set or retrieve the detail to be displayed on this form
        /// </summary>
        public string Detail
        {
            set
            {
                m_stackTrace = value;
            }
            get
            {
                return m_stackTrace;
            }
        }

        /// <summary>
        /// This method sets up the exception form to handle this exception. It will be called from the
        /// Application.ThreadException event handler or any event handler, which wants to catch the exception
        /// </summary>
        /// <param name="ex">the exception</param>
        public static void ExceptionHandler(Exception ex)
        {
            string exceptionName = "";
            StringBuilder strMessage = new StringBuilder();
            StringBuilder strDetail = new StringBuilder();
            if(ex != null)
            {
                IxleNor.Trace(true, "Message: {0};\n  Source: {1};\n  StackTrace:\n{2}", ex.Message, ex.Source, ex.StackTrace);

                Exception currException = ex;
                strMessage.Length = 0;
                // Only the outermost exception's type name is added to the window title.
                exceptionName = " : " + ex.GetType().Name;
                string strFormat = "{0}:{1} --------------------------------\r\n{2}\r\n";
                int exceptionLevel = 1;
                // Each pass adds one numbered block to both builders and then moves to the inner
                // exception, so the numbering follows nesting depth. For example, an
                // InvalidOperationException wrapping an IOException gives blocks 1 and 2. Each
                // block is a header such as "1:InvalidOperationException -----", followed by that
                // exception's message in strMessage and its stack trace in strDetail.
                while(currException != null)
                {
                    strMessage.AppendFormat(strFormat, exceptionLevel, currException.GetType().Name, currException.Message);
                    strDetail.AppendFormat(strFormat, exceptionLevel, currException.GetType().Name, currException.StackTrace);
                    currException = currException.InnerException;
                    exceptionLevel++;
                }
            }
            else
            {
                IxleNor.Trace(true, "Exception was NULL.");
            }
            ExceptionForm exceptionForm = new ExceptionForm();
            exceptionForm.Text += exceptionName;
            exceptionForm.Message = strMessage.ToString();
            exceptionForm.Detail = strDetail.ToString();

            // Blocks the caller until the dialog is closed.
            exceptionForm.ShowDialog();
        }

        private void wordWrap_CheckedChanged(object sender, EventArgs e)
        {
            m_displayText.WordWrap = m_wordWrap.Checked;
        }

        private void detail_CheckedChanged(object sender, EventArgs e)
        {
            UpdateDisplayText();
        }

        /// <summary>
        /// With the detail checkbox off, only the messages are shown. With it on, the same
        /// message-separator-detail layout that save_Click writes is shown.
        /// </summary>
        private void UpdateDisplayText()
        {
            if(m_detail.Checked)
            {
                m_displayText.Text = String.Format("{0}\r\n{1}\r\n{2}", Message, Seperator, Detail);
            }
            else
            {
                m_displayText.Text = Message;
            }
        }
    }
}
