/*
 * Shared progress window for long tasks, created once by Singleton and reused until Destroy
 * disposes it. Callers show it with RefreshProgressForm, advance it with PerformStep or
 * ProgressValue, and hide it with CancelProgress when the work ends. A user close, by the Cancel
 * button or Escape, is cancelled: the window hides and StopProgress fires so the caller can stop.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace VelmeTro.Framework
{
	public class ProgressForm : GUI.RALVONOForm, IProgressForm
	{
		/// <summary>
		/// Volatile so the unlocked check in Singleton reads the current instance, while the locked
		/// second check keeps two threads from each creating one.
		/// </summary>
		private static volatile ProgressForm progressForm = null;
		private static object syncRoot = new Object();

		public static IProgressForm Singleton()
		{
			if( progressForm == null )
			{
				lock( syncRoot )
				{
					if( progressForm == null )
					{
						progressForm = new ProgressForm();
						progressForm.StepProgress = 1;
					}
				}
			}
			return progressForm;
		}

		/// <summary>
		/// Disposes the shared instance and clears the field, so the next Singleton call builds a
		/// fresh form.
		/// </summary>
		public static void Destroy()
		{
            if(progressForm != null) {
				progressForm.Dispose();
				progressForm = null;
			}
		}

		/// <summary>
		/// Refresh the content and display ProgressForm. 
		/// If it has been closed by users, display it again.
		/// </summary>
		public void RefreshProgressForm(string titleText, string labelText, int minimum, int maximum)
		{
			if( progressForm != null )
			{
				this.Text = titleText;
				this.ralvonoLabel1.Text = labelText;
			    progressForm.MinimumProgress = 0;
				progressForm.MaximumProgress = maximum;
				progressForm.ProgressValue = 0;
				// Setting ProgressValue to 0 above is ignored because it equals the minimum, so
				// Reset is what puts the bar back at the start.
				progressForm.Reset();
				progressForm.Show();
				// The Closing handler turns a user close into a hide plus StopProgress, which
				// keeps the instance alive for reuse.
				progressForm.Closing += new System.ComponentModel.CancelEventHandler(progressForm_Closing);
			}
		}

		private VelmeTro.GUI.RALVONOLabel ralvonoLabel1;
		private VelmeTro.GUI.RALVONOProgressBar ralvonoProgressBar1;
		private VelmeTro.GUI.RALVONOButton ralvonoButtonCancel;
		protected System.ComponentModel.Container components = null;

		#region Contructor
		private ProgressForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
        }

        #endregion

        #region Method
        private void Reset()
        {
            this.ralvonoProgressBar1.Value = this.ralvonoProgressBar1.Minimum;
        }
        #endregion

        #region Properties
        private int StepProgress
        {
            get
            {
                return this.ralvonoProgressBar1.Step;
            }
            set
            {
                this.ralvonoProgressBar1.Step = value;
            }
        }

        private int MinimumProgress
        {
            get
            {
                return this.ralvonoProgressBar1.Minimum;
            }
            set
            {
                this.ralvonoProgressBar1.Minimum = value;
            }
        }

        private int MaximumProgress
        {
            get
            {
                return this.ralvonoProgressBar1.Maximum;
            }
            set
            {
                this.ralvonoProgressBar1.Maximum = value;
            }
        }

		public string LabelText
		{
			get
			{
				return this.ralvonoLabel1.Text;
			}
			set
			{
				this.ralvonoLabel1.Text = value;
				this.Refresh();
			}
		}

		public string TitleText
		{
			get
			{
				return this.Text;
			}
			set
			{
				this.Text = value;
				this.Refresh();
			}
		}

		public int ProgressValue
		{
			get
			{
                return this.ralvonoProgressBar1.Value;
			}
			set
			{
                // Only values strictly between Minimum and Maximum apply; with a 0 to 100 bar, 0
                // and 100 are ignored, while 50 moves the bar.
                if ((value < this.ralvonoProgressBar1.Maximum) && (value > this.ralvonoProgressBar1.Minimum))
                {
                    this.ralvonoProgressBar1.Value = value;
                    this.Refresh();
                }
			}
        }
        #endregion

        #region Public Methods

		public event System.EventHandler StopProgress;

        /// <summary>
        /// Advance the progress by one step.
        /// </summary>
        public void PerformStep()
        {
            // Advances by the Step set in Singleton, which is 1, then repaints and raises the
            // window so it stays visible during the work.
            this.ralvonoProgressBar1.PerformStep();
            this.Refresh();
            this.BringToFront();
        }

        /// <summary>
        /// If the long-dealing task has completed.
        /// </summary>
        public void CancelProgress()
        {
			// Detaches the Closing handler before hiding, so a later Close is no longer cancelled
			// or reported as a stop.
			progressForm.Closing -= new System.ComponentModel.CancelEventHandler(progressForm_Closing);
            this.Hide();
        }
		#endregion

		#region Clean up
		private void OnStopProgress()
		{
			if(StopProgress != null)
				StopProgress(progressForm, new System.EventArgs());
		}

		private void progressForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancelling keeps the form from being destroyed; CancelProgress hides it instead, and
			// StopProgress is raised afterward.
			e.Cancel = true;
			this.CancelProgress();
			OnStopProgress();
        }

        private void ralvonoButtonCancel_Click(object sender, System.EventArgs e)
		{
			// Close raises Closing, which leads through progressForm_Closing to a hide and
			// StopProgress rather than a real close.
			this.Close();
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
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ralvonoProgressBar1 = new VelmeTro.GUI.RALVONOProgressBar();
            this.ralvonoButtonCancel = new VelmeTro.GUI.RALVONOButton();
            this.ralvonoLabel1 = new VelmeTro.GUI.RALVONOLabel();
            this.SuspendLayout();
            // 
            // MinimizeBtnBox
            // 
            this.MinimizeBtnBox.Location = new System.Drawing.Point(265, 5);
            this.MinimizeBtnBox.Name = "MinimizeBtnBox";
            // 
            // MaximizeBtnBox
            // 
            this.MaximizeBtnBox.Location = new System.Drawing.Point(282, 5);
            this.MaximizeBtnBox.Name = "MaximizeBtnBox";
            // 
            // CloseBtnBox
            // 
            this.CloseBtnBox.Location = new System.Drawing.Point(299, 5);
            this.CloseBtnBox.Name = "CloseBtnBox";
            // 
            // ralvonoProgressBar1
            // 
            this.ralvonoProgressBar1.CancelButton = false;
            this.ralvonoProgressBar1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ralvonoProgressBar1.RALVONOContextMenu = null;
            this.ralvonoProgressBar1.Location = new System.Drawing.Point(24, 88);
            this.ralvonoProgressBar1.Maximum = 100;
            this.ralvonoProgressBar1.Minimum = 0;
            this.ralvonoProgressBar1.Name = "ralvonoProgressBar1";
            this.ralvonoProgressBar1.Size = new System.Drawing.Size(280, 32);
            this.ralvonoProgressBar1.TabIndex = 7;
            this.ralvonoProgressBar1.Text = "Text";
            // 
            // ralvonoButtonCancel
            // 
            this.ralvonoButtonCancel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(212)), ((System.Byte)(211)), ((System.Byte)(204)));
            this.ralvonoButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ralvonoButtonCancel.FixAlignment = true;
            this.ralvonoButtonCancel.FixButtonSize = VelmeTro.GUI.ButtonSize.Huge;
            this.ralvonoButtonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ralvonoButtonCancel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.ralvonoButtonCancel.RALVONOContextMenu = null;
            this.ralvonoButtonCancel.Location = new System.Drawing.Point(88, 128);
            this.ralvonoButtonCancel.Name = "ralvonoButtonCancel";
            this.ralvonoButtonCancel.SecondTextLine = "";
            this.ralvonoButtonCancel.Size = new System.Drawing.Size(135, 25);
            this.ralvonoButtonCancel.TabIndex = 8;
            this.ralvonoButtonCancel.Text = "Cancel";
            this.ralvonoButtonCancel.Valid = false;
            this.ralvonoButtonCancel.Click += new System.EventHandler(this.ralvonoButtonCancel_Click);
            // 
            // ralvonoLabel1
            // 
            this.ralvonoLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.ralvonoLabel1.RALVONOContextMenu = null;
            this.ralvonoLabel1.Location = new System.Drawing.Point(24, 32);
            this.ralvonoLabel1.Name = "ralvonoLabel1";
            this.ralvonoLabel1.Size = new System.Drawing.Size(280, 56);
            this.ralvonoLabel1.TabIndex = 9;
            // 
            // ProgressForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.ralvonoButtonCancel;
            this.ClientSize = new System.Drawing.Size(320, 160);
            this.CloseButton = false;
            this.ControlBox = false;
            this.Controls.Add(this.ralvonoLabel1);
            this.Controls.Add(this.ralvonoButtonCancel);
            this.Controls.Add(this.ralvonoProgressBar1);
            this.MaximizeBox = false;
            this.MaximizeButton = false;
            this.MinimizeBox = false;
            this.MinimizeButton = false;
            this.Name = "ProgressForm";
            this.Resizeable = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Progress";
            this.TopMost = true;
            this.Controls.SetChildIndex(this.ralvonoProgressBar1, 0);
            this.Controls.SetChildIndex(this.ralvonoButtonCancel, 0);
            this.Controls.SetChildIndex(this.ralvonoLabel1, 0);
            this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
            this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
            this.Controls.SetChildIndex(this.CloseBtnBox, 0);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
