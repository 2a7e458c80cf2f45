/*
 * Shows a progress dialog while a camera image is grabbed on a background thread. On load, the
 * form starts the worker thread and a UI timer. The worker stores the grabbed image, or null on
 * any exception, and then sets a volatile completion flag. Each timer tick advances the bar by
 * elapsed time against the estimated duration; once the flag is set, the tick fills the bar and
 * closes the form. Afterwards the caller takes the image once through GetGrabbedImage.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Leadtools;

namespace VelmeTro.Framework
{
	internal class ImageAcquisitionProgressForm : VelmeTro.GUI.RALVONOForm
	{
		#region Fields (8)

		private CameraHWModel theCamera;
		private TimeSpan estimatedDuration;
		private DateTime startTime;
		private IRasterImage grabbedImage;
		/// <summary>
		/// Written by the worker thread and read by the timer on the UI thread. It is set only
		/// after grabbedImage is assigned.
		/// </summary>
		private volatile bool grabComplete = false;

		private System.ComponentModel.IContainer components;
		private VelmeTro.GUI.RALVONOProgressBar progressBar;
		private System.Windows.Forms.Timer updateTimer;

		#endregion Fields

		#region Constructors (1)

		public ImageAcquisitionProgressForm(
			CameraHWModel camera,
			TimeSpan estimatedDuration)
		{
			InitializeComponent();
			this.theCamera = camera;
			this.estimatedDuration = estimatedDuration;
		}

		#endregion Constructors

		#region Methods (7)

		// Public Methods (2)

		public void StartGrab()
		{
			System.Threading.Thread worker = new System.Threading.Thread(new System.Threading.ThreadStart(this.ExecuteGrab));
			grabComplete = false;
			this.startTime = DateTime.Now;
			worker.Start(); 
		}

		public IRasterImage GetGrabbedImage()
		{
			// Hands the image to the caller and clears the field, so a second call returns null.
			IRasterImage ret = grabbedImage;
			grabbedImage = null;
			return ret;
		}

		// Protected Methods (1)

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		// Private Methods (4)

		private void ExecuteGrab()
		{
			try
			{
				grabbedImage = theCamera.GrabImage();
			}
			catch (Exception)
			{
				grabbedImage = null;
			}
			finally
			{
				// Set in finally so the form still closes when the grab throws.
				grabComplete = true;
			}
		}

		private void UpdateProgress()
		{
			if (grabComplete)
			{
				this.progressBar.Value = this.progressBar.Maximum;
			}
			else
			{
				TimeSpan grabDuration = DateTime.Now - startTime;
				// For example, 1500 ms elapsed against a 3000 ms estimate gives 0.5, so the bar
				// shows 50 of 100. A zero estimate yields NaN or infinity, which is clamped to a
				// full bar.
				double fraction = grabDuration.TotalMilliseconds / estimatedDuration.TotalMilliseconds;
				if (double.IsNaN(fraction) || fraction > 1.0)
					fraction = 1.0;
				else if (fraction < 0.0)
					fraction = 0.0;
				this.progressBar.Value = 
					(int)(this.progressBar.Maximum * fraction);
			}
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageAcquisitionProgressForm));
			this.progressBar = new VelmeTro.GUI.RALVONOProgressBar();
			this.updateTimer = new System.Windows.Forms.Timer(this.components);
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
			// progressBar
			// 
			this.progressBar.CancelButton = false;
			resources.ApplyResources(this.progressBar, "progressBar");
			this.progressBar.RALVONOContextMenu = null;
			this.progressBar.Maximum = 100;
			this.progressBar.Minimum = 0;
			this.progressBar.Name = "progressBar";
			// 
			// updateTimer
			// 
			this.updateTimer.Tick += new System.EventHandler(this.updateTimer_Tick);
			// 
			// ImageAcquisitionProgressForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ControlBox = false;
			this.Controls.Add(this.progressBar);
			this.FontCaption = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ImageAcquisitionProgressForm";
			this.Resizeable = false;
			this.Shadow = false;
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.ImageAcquisitionProgressForm_Load);
			this.Controls.SetChildIndex(this.progressBar, 0);
			this.Controls.SetChildIndex(this.MinimizeBtnBox, 0);
			this.Controls.SetChildIndex(this.MaximizeBtnBox, 0);
			this.Controls.SetChildIndex(this.CloseBtnBox, 0);
			((System.ComponentModel.ISupportInitialize)(this.MinimizeBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MaximizeBtnBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.CloseBtnBox)).EndInit();
			this.ResumeLayout(false);
		}

		// Event Handlers (2)

		private void ImageAcquisitionProgressForm_Load(object sender, EventArgs e)
		{
			this.StartGrab();
			this.updateTimer.Start();
		}

		private void updateTimer_Tick(object sender, EventArgs e)
		{
			UpdateProgress();
			if (grabComplete)
			{
				updateTimer.Stop();
				this.Close();
			}
		}

		#endregion Methods
	}
}
