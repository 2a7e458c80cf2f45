/*
 * Provides the Process workflow tab that applies brightness, hue, saturation, contrast, gamma,
 * flip, rotation, colour inversion and grey conversion to the gallery's active image. Control
 * events only record settings and flags. PerformProcessing then reloads the active file from disk,
 * runs each enabled LEADTOOLS command in a fixed order on that fresh copy, shows the result and
 * disposes it, so effects do not pile up across runs. Activate and Deactivate register and remove
 * the tab provider created in Initialise. Gallery events reset the controls and enable or disable
 * them depending on whether any thumbnails exist, and Restore shows the unmodified file.
 */
namespace VelmeTro.Framework {
	#region Using directives

	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Resources;
	using System.Diagnostics;
	using System.Globalization;
	using System.Threading;
    using System.Reflection;

	using VelmeTro.GUI;
    using VelmeTro.Framework.Diagnostics;

	using Leadtools;
	using Leadtools.ImageProcessing;
    using Leadtools.ImageProcessing.Color;

	using System.Timers;

	using VelmeTro.SubControls;

	#endregion

	/// <summary>
	/// View for the image processing tab; it keeps one instance of each LEADTOOLS command and
	/// reuses it on every run, changing only its properties before each call.
	/// </summary>
	public class BasicProcessingView : BaseView {

		#region private members

		/// <summary>
		/// Command instances are created once in InitDataMember, and PerformProcessing sets their
		/// parameters from the current control values just before each Run.
		/// </summary>
		private ChangeContrastCommand changeContrast;
		private ChangeHueCommand changeHue;
		private ChangeIntensityCommand changeIntensity;
		private ChangeSaturationCommand changeSaturation;
		private ConvertToColoredGrayCommand convertToGreyCommand;
		/// <summary>
		/// One flip command serves both directions: when both flips are on, PerformProcessing sets
		/// Horizontal to true and runs it, then sets it to false and runs it again.
		/// </summary>
		private FlipCommand flipCommand;
		private GammaCorrectCommand changeGamma;
		private InvertCommand invertCommand;
		private RotateCommand rotateCommand;

		private ITabPageProvider provider;
		private BasicProcessingCtrl procCtrl;
		/// <summary>
		/// Fresh copy of the active file that the commands modify in place.
		/// ReloadOriginalImageFromFile disposes any previous copy before loading, and
		/// PerformProcessing disposes it after display and leaves null.
		/// </summary>
		private RasterImage processedImage;
		private RALVONOTabPageImaging tabPage;

		private ResourceManager theResouceManager;
		private TraceSwitch theTraceSwitcher;

		/// <summary>
		/// Gamma on the slider-reversed scale produced by GetLeadtoolsGamma; 1.00 is neutral and
		/// reaches the command as 100.
		/// </summary>
		private double currentGammaLeadtools = 1.00;
		private string sPageName = "Image Processing";
		/// <summary>
		/// Path of the file last loaded, kept so Restore can pass it to ShowImage along with the
		/// reloaded image.
		/// </summary>
		private string lastFileProcessed;

		/// <summary>
		/// Each slider's apply flag is set whenever its slider value differs from 1;
		/// PerformProcessing runs a command only when its flag is set.
		/// </summary>
		private bool applyContrast;
		private bool applyGamma;
		private bool applyHue;
		private bool applyIntensity;
		private bool applySaturation;
		/// <summary>
		/// Toggled by the buttons and cleared by ResetControlToDefaultPositions.
		/// </summary>
		private bool convertToMono;
		private bool flipHorizontal;
		private bool flipVertical;
		private bool invert;
		/// <summary>
		/// True while the rotate spinner is above zero.
		/// </summary>
		private bool rotate;
		/// <summary>
		/// Lets SubscribeToEvents attach each handler at most once and UnsubscribeFromEvents detach
		/// only when attached.
		/// </summary>
		private bool subscribed;

		/// <summary>
		/// Re-entrancy guard: a processing request that arrives while PerformProcessing is still
		/// running is dropped, not queued.
		/// </summary>
		private bool running;
		/// <summary>
		/// Starts at 500 ms; PerformProcessing replaces the interval with the measured duration of
		/// its last run, and the trackbar mouse handlers start and stop it.
		/// </summary>
		private readonly System.Timers.Timer processingTimer = new System.Timers.Timer(500);

		#endregion

		#region Constructor

		public BasicProcessingView() {
			// Setup the instance variables.
			this.InitDataMember();
        }

		#endregion

		#region BaseView Overriden Method

		// ------------------------------------------ Destroy ---------------------------------------------------
		/// <summary> Destroys the BasicProcessingView. </summary>
		public override void Destroy() {
			IxleNor.Enter(this.theTraceSwitcher.TraceVerbose, "BasicProcessingView.Destroy()" );
			base.Destroy();
			IxleNor.Leave(this.theTraceSwitcher.TraceVerbose, "BasicProcessingView.Destroy()" );
		}//eof Destroy
	
		// ----------------------------------------- Initialise -------------------------------------------------
		/// <summary> Initialise the view and create its tab page provider. </summary>
		public override void Initialise() {
			IxleNor.Enter(this.theTraceSwitcher.TraceVerbose, "BasicProcessingView.Initialise()" );
			base.Initialise();
			// The provider is created here because it is given theFramework; Activate and
			// Deactivate use it, so Initialise has to run before them.
			this.provider = new BasicProcessingTabProvider( theFramework );
			IxleNor.Leave(this.theTraceSwitcher.TraceVerbose, "BasicProcessingView.Initialise()" );
		}//eof Initialise

		/// <summary>
		/// Reverses Activate: unregisters the provider, then removes its tab page from the Process
		/// topic.
		/// </summary>
		public override void Deactivate(){
			IxleNor.Enter( theTraceSwitcher.TraceVerbose, "BasicProcessingView.Deactivate()" );

			// And remove ourselves from the TabPageManager.
			theFramework.GUIManager.TabPageManager.Unregister( this.provider );
			// And remove our tab page from the GUIManager.
			theFramework.GUIManager.RemoveTabPage( WorkflowTopic.Process, provider.TabPage );

			IxleNor.Leave( theTraceSwitcher.TraceVerbose, "BasicProcessingView.Deactivate()" );
		}

		public override void Activate() {

			IxleNor.Enter( theTraceSwitcher.TraceVerbose, "BasicProcessingView.Activate()" );

			if( theResouceManager != null )
				this.theResouceManager.GetString("ImageProcessing");		

			// The provider is registered with the TabPageManager before its page is added to the
			// Process topic; Deactivate undoes both in the same order.
			theFramework.GUIManager.TabPageManager.Register( this.provider );
			// Add self to the GUIManager so we can be seen by topic-chart.
			theFramework.GUIManager.AddTabPage( WorkflowTopic.Process, provider.TabPage );

			IxleNor.Leave( theTraceSwitcher.TraceVerbose, "BasicProcessingView.Activate()" );
		}//eof Activate

		#endregion

		#region Private Methods
		// Init our private fields
		private void InitDataMember() {

			// Setup our tracer.
			this.theTraceSwitcher = new TraceSwitch("BasicProcessingView", "The Alrinor 'BasicProcessingView' Tracer");
			this.csName = "BasicProcessingView";

			// ResourceManager will do the finding of the current resource setup from the ApplicationName (mapped in Alrinor.config)
			this.theResouceManager = new ResourceManager( "VelmeTro.Framework.BasicProcessingViewStrings", Assembly.GetExecutingAssembly() );
			if( this.theResouceManager != null )
				sPageName = this.theResouceManager.GetString("ImageProcessing");		

			tabPage = new RALVONOTabPageImaging(sPageName);
			// Help requests on the tab page go to tabPage_RALVONOHelpRequested.
			tabPage.RALVONOHelpRequested +=new HelpEventHandler(tabPage_RALVONOHelpRequested);
			procCtrl = new BasicProcessingCtrl();
			changeContrast = new ChangeContrastCommand();
			changeGamma = new GammaCorrectCommand();
			changeHue = new ChangeHueCommand();
			changeIntensity = new ChangeIntensityCommand();
			changeSaturation = new ChangeSaturationCommand();
			flipCommand = new FlipCommand();
			rotateCommand = new RotateCommand();
			invertCommand = new InvertCommand();
			convertToGreyCommand = new ConvertToColoredGrayCommand();

			processingTimer.Elapsed +=new ElapsedEventHandler(processingTimer_Elapsed);
		}

		/// <summary>
		/// Attaches handlers to procCtrl and to the gallery's thumbnail and contents events. Each
		/// slider gets ValueChanged, which only records its value, plus MouseDown and MouseUp,
		/// which drive processing.
		/// </summary>
		private void SubscribeToEvents() {

			if (subscribed == false) {
				if (procCtrl != null) {
					procCtrl.brightnessTrackbar.ValueChanged += new EventHandler(brightnessTrackbar_ValueChanged);
					procCtrl.hueTrackbar.ValueChanged += new EventHandler(hueTrackbar_ValueChanged);
					procCtrl.satTrackbar.ValueChanged += new EventHandler(satTrackbar_ValueChanged);
					procCtrl.contrastTrackbar.ValueChanged += new EventHandler(contrastTrackbar_ValueChanged);
					procCtrl.gammaTrackbar.ValueChanged += new EventHandler(gammaTrackbar_ValueChanged);
					procCtrl.restoreButton.Click += new EventHandler(restoreButton_Click);
					procCtrl.brightnessTrackbar.MouseDown +=new MouseEventHandler(Trackbar_MouseDown);
					procCtrl.hueTrackbar.MouseDown +=new MouseEventHandler(Trackbar_MouseDown);
					procCtrl.satTrackbar.MouseDown +=new MouseEventHandler(Trackbar_MouseDown);
					procCtrl.contrastTrackbar.MouseDown +=new MouseEventHandler(Trackbar_MouseDown);
					procCtrl.gammaTrackbar.MouseDown +=new MouseEventHandler(Trackbar_MouseDown);
					procCtrl.brightnessTrackbar.MouseUp +=new MouseEventHandler(Trackbar_MouseUp);
					procCtrl.hueTrackbar.MouseUp +=new MouseEventHandler(Trackbar_MouseUp);
					procCtrl.satTrackbar.MouseUp +=new MouseEventHandler(Trackbar_MouseUp);
					procCtrl.contrastTrackbar.MouseUp +=new MouseEventHandler(Trackbar_MouseUp);
					procCtrl.gammaTrackbar.MouseUp +=new MouseEventHandler(Trackbar_MouseUp);
					procCtrl.flipHorizBtn.Click +=new EventHandler(flipHorizBtn_Click);
					procCtrl.flipVertBtn.Click +=new EventHandler(flipVertBtn_Click);
					procCtrl.rotateUpDown.ValueChanged +=new EventHandler(rotateUpDown_ValueChanged);
					procCtrl.invertColoursBtn.Click +=new EventHandler(invertColoursBtn_Click);
					procCtrl.convertToMonoBtn.Click +=new EventHandler(convertToMonoBtn_Click);
				}

				if (this.theFramework.GUIManager.ImageViewer.ImageGallery != null) {
					this.theFramework.GUIManager.ImageViewer.ImageGallery.ActiveThumbnailChanged += new EventHandler(this.ImageGallery_ActiveThumbnailChanged);
					this.theFramework.GUIManager.ImageViewer.ImageGallery.ContentsChanged += new EventHandler(ImageGallery_ContentsChanged);
				}

				subscribed = true;
			}
		}

		/// <summary>
		/// Mirrors SubscribeToEvents; removing a newly constructed delegate works because delegates
		/// to the same method on the same instance compare equal.
		/// </summary>
		private void UnsubscribeFromEvents() {
			
			if (subscribed == true) {
				if (procCtrl != null) {
					procCtrl.brightnessTrackbar.ValueChanged -= new EventHandler(brightnessTrackbar_ValueChanged);
					procCtrl.hueTrackbar.ValueChanged -= new EventHandler(hueTrackbar_ValueChanged);
					procCtrl.satTrackbar.ValueChanged -= new EventHandler(satTrackbar_ValueChanged);
					procCtrl.contrastTrackbar.ValueChanged -= new EventHandler(contrastTrackbar_ValueChanged);
					procCtrl.gammaTrackbar.ValueChanged -= new EventHandler(gammaTrackbar_ValueChanged);
					procCtrl.restoreButton.Click -= new EventHandler(restoreButton_Click);
					procCtrl.brightnessTrackbar.MouseDown -=new MouseEventHandler(Trackbar_MouseDown);
					procCtrl.hueTrackbar.MouseDown -=new MouseEventHandler(Trackbar_MouseDown);
					procCtrl.satTrackbar.MouseDown -=new MouseEventHandler(Trackbar_MouseDown);
					procCtrl.contrastTrackbar.MouseDown -=new MouseEventHandler(Trackbar_MouseDown);
					procCtrl.gammaTrackbar.MouseDown -=new MouseEventHandler(Trackbar_MouseDown);
					procCtrl.brightnessTrackbar.MouseUp -=new MouseEventHandler(Trackbar_MouseUp);
					procCtrl.hueTrackbar.MouseUp -=new MouseEventHandler(Trackbar_MouseUp);
					procCtrl.satTrackbar.MouseUp -=new MouseEventHandler(Trackbar_MouseUp);
					procCtrl.contrastTrackbar.MouseUp -=new MouseEventHandler(Trackbar_MouseUp);
					procCtrl.gammaTrackbar.MouseUp -=new MouseEventHandler(Trackbar_MouseUp);
					procCtrl.flipHorizBtn.Click -=new EventHandler(flipHorizBtn_Click);
					procCtrl.flipVertBtn.Click -=new EventHandler(flipVertBtn_Click);
					procCtrl.rotateUpDown.ValueChanged -=new EventHandler(rotateUpDown_ValueChanged);
					procCtrl.invertColoursBtn.Click -=new EventHandler(invertColoursBtn_Click);
					procCtrl.convertToMonoBtn.Click -=new EventHandler(convertToMonoBtn_Click);
				}

				if (this.theFramework.GUIManager.ImageViewer.ImageGallery != null) {
					this.theFramework.GUIManager.ImageViewer.ImageGallery.ActiveThumbnailChanged -= new EventHandler(this.ImageGallery_ActiveThumbnailChanged);
					this.theFramework.GUIManager.ImageViewer.ImageGallery.ContentsChanged -= new EventHandler(ImageGallery_ContentsChanged);
				}

				subscribed = false;
			}
		}

		/// <summary>
		/// Rebuilds the displayed image from the file on disk and applies every enabled setting in
		/// turn, so switching an option off simply leaves it out of the next run instead of undoing
		/// it.
		/// </summary>
		private void PerformProcessing() {

			// A call made while running is true returns at once; running is reset after the
			// try/catch, so it is cleared even when a command throws.
			if (!this.running) {

				try {

					Cursor.Current = Cursors.WaitCursor;

					IxleNor.Trace( theTraceSwitcher.TraceVerbose, "Begining PerformProcessing");

					DateTime startTime = System.DateTime.Now;

					this.running = true;
					
					// Starting from the file each time keeps effects from compounding: a
					// brightness of 20 requested twice still yields a single pass at 20.
					ReloadOriginalImageFromFile();

					IxleNor.Trace( theTraceSwitcher.TraceVerbose, "Copied orginal image");

					if (this.processedImage != null) {

						// The order is fixed: flips, rotation, intensity, hue, saturation,
						// contrast, gamma, invert, then grey conversion.
						if (this.flipHorizontal == true) {
							this.flipCommand.Horizontal = true;
							this.flipCommand.Run(this.processedImage);
						}

						if (this.flipVertical == true) {
							this.flipCommand.Horizontal = false;
							this.flipCommand.Run(this.processedImage);
						}

						if (this.rotate == true) {
							// The spinner's decimal value is scaled by 100, so 90 becomes 9000,
							// and the command runs with the Resize flag.
							int angle = Convert.ToInt32(procCtrl.rotateUpDown.Value * 100);
							this.rotateCommand.Angle = angle;
							this.rotateCommand.Flags = RotateCommandFlags.Resize;
							this.rotateCommand.Run(this.processedImage);
						}
							

						// Slider-driven commands read the trackbar value at the moment of the run,
						// not the value seen in ValueChanged.
						if ((this.changeIntensity != null) && (this.applyIntensity == true)) {
							this.changeIntensity.Brightness = procCtrl.brightnessTrackbar.Value;
							this.changeIntensity.Run(this.processedImage);
							IxleNor.Trace( theTraceSwitcher.TraceVerbose, "Applied Intensity Change");
						}

						if ((this.changeHue != null) && (this.applyHue == true)) {
							this.changeHue.Angle = procCtrl.hueTrackbar.Value;
							this.changeHue.Run(this.processedImage);
							IxleNor.Trace( theTraceSwitcher.TraceVerbose, "Applied Hue Change");

						}

						if ((this.changeSaturation != null) && (this.applySaturation == true)) {
							this.changeSaturation.Change = procCtrl.satTrackbar.Value;
							this.changeSaturation.Run(this.processedImage);
							IxleNor.Trace( theTraceSwitcher.TraceVerbose, "Applied Saturation Change");
						}

						if ((this.changeContrast != null) && (this.applyContrast == true)) {
							this.changeContrast.Contrast = procCtrl.contrastTrackbar.Value;
							this.changeContrast.Run(this.processedImage);
							IxleNor.Trace( theTraceSwitcher.TraceVerbose, "Applied Contrast Change");
						}

						if ((this.changeGamma != null) && (this.applyGamma == true)) {
							// The stored gamma is scaled by 100 and rounded by Convert.ToInt32;
							// for example 0.316 becomes 32 and the neutral 1.00 becomes 100.
							this.changeGamma.Gamma = Convert.ToInt32(this.currentGammaLeadtools * 100.0);
							this.changeGamma.Run(this.processedImage);
							IxleNor.Trace( theTraceSwitcher.TraceVerbose, "Applied Gamma Change");
						}

						if ((this.invertCommand != null) && (this.invert == true)) {
							this.invertCommand.Run(this.processedImage);
							IxleNor.Trace( theTraceSwitcher.TraceVerbose, "Inverted Colours");
						}

						if ((this.convertToGreyCommand != null) && (this.convertToMono == true)) {
							this.convertToGreyCommand.Run(this.processedImage);
							IxleNor.Trace( theTraceSwitcher.TraceVerbose, "Converted to Mono");
						}

						this.theFramework.GUIManager.ImageViewer.ShowImage(
							this.processedImage,
							this.theFramework.GUIManager.ImageViewer.ImageGallery.ActiveThumbnail.ImageFilename);
						
						// The copy is disposed and nulled straight after ShowImage returns, so the
						// next run reloads from the file.
						this.processedImage.Dispose();
						this.processedImage = null;
					}

					IxleNor.Trace( theTraceSwitcher.TraceVerbose, "ImageChanged");
			
					DateTime endTime = System.DateTime.Now;
					TimeSpan duration = endTime.Subtract(startTime);
					// The next timer interval equals how long this run took, in milliseconds.
					this.processingTimer.Interval = duration.TotalMilliseconds;
					IxleNor.Trace( theTraceSwitcher.TraceVerbose, "Time taken to perform basic processing  = {0} ms", duration.TotalMilliseconds.ToString());

					Cursor.Current = Cursors.Default;

				} catch(Exception) {} // swallow all excpetions as we are working with the active GUI... catch req if exceptions are not coped with elsewhere.

				this.running = false;
			}
		}
		#endregion
				
		#region


		private void processingTimer_Elapsed(object sender, ElapsedEventArgs e) {
			
		}

		/// <summary>
		/// Records the slider value and updates its label; processing waits for the left-button
		/// release in Trackbar_MouseUp.
		/// </summary>
		private void brightnessTrackbar_ValueChanged(object sender, EventArgs e) {
			int brightnessValue = procCtrl.brightnessTrackbar.Value;
			applyIntensity = (brightnessValue != 1);
			procCtrl.brightnessValueLbl.Text = brightnessValue.ToString(CultureInfo.CurrentCulture);
		}


		/// <summary>
		/// The hue slider value is later passed straight to the hue command as its Angle.
		/// </summary>
		private void hueTrackbar_ValueChanged(object sender, EventArgs e) {
			int hueValue = procCtrl.hueTrackbar.Value;
			applyHue = (hueValue != 1);
			procCtrl.hueValueLbl.Text = hueValue.ToString(CultureInfo.CurrentCulture);
		}


		/// <summary>
		/// The saturation slider value is later passed to the command as its Change.
		/// </summary>
		private void satTrackbar_ValueChanged(object sender, EventArgs e) {
			int saturationValue = procCtrl.satTrackbar.Value;
			applySaturation = (saturationValue != 1);
			procCtrl.satValueLbl.Text = saturationValue.ToString(CultureInfo.CurrentCulture);
		}


		private void contrastTrackbar_ValueChanged(object sender, EventArgs e) {
			int contrastValue = procCtrl.contrastTrackbar.Value;
			applyContrast = (contrastValue != 1);
			procCtrl.contrastValueLbl.Text = contrastValue.ToString(CultureInfo.CurrentCulture);
		}


		/// <summary>
		/// Shows the gamma from GetAlrinorGamma rounded to two places, stores the reversed-scale
		/// value for the command, and marks gamma active unless the shown value is exactly 1.00.
		/// Exceptions are traced and dropped.
		/// </summary>
		private void gammaTrackbar_ValueChanged(object sender, EventArgs e) {

			try {

				double gammaValue = Math.Round(this.GetAlrinorGamma(procCtrl.gammaTrackbar),2);
				procCtrl.gammaValueLbl.Text = String.Format(NumberFormatInfo.CurrentInfo, "{0:f2}", gammaValue);
				this.currentGammaLeadtools = this.GetLeadtoolsGamma(procCtrl.gammaTrackbar);
				applyGamma = (gammaValue != 1.0);

			} catch (Exception exception) {
				IxleNor.Trace( theTraceSwitcher.TraceVerbose, "Error on gammaTrackbar_ValueChanged.  Message: {0}", exception.Message );
			}
		}

		/// <summary>
		/// Maps the slider position logarithmically to 10^(2*Value/(Maximum-Minimum) - 1). With
		/// Minimum 0 and Maximum 1000, a value of 500 gives 10^0 = 1.0, 1000 gives 10 and 0 gives
		/// 0.1.
		/// </summary>
		private double GetAlrinorGamma(RALVONOTrackBar gammaTrackBar) {

			double gamma = gammaTrackBar.Value * 2;
			gamma = gamma / (gammaTrackBar.Maximum - gammaTrackBar.Minimum);
			gamma = gamma - 1;
			gamma = gamma * Math.Log(10.0);
			return( Math.Exp(gamma));
		}

		//  Speical case coded to read gamma if slider is flipped...
		// Presently required for leadtools gamma command (that is consistent with the LUT modifications.. i.e. reflected until proven otherwise).
		private double GetLeadtoolsGamma(RALVONOTrackBar gammaTrackBar) {

			// Same curve read from the opposite end: with a range of 0 to 1000, a value of 750
			// becomes 250, giving 10^(-0.5), about 0.316, while 500 still maps to 1.0.
			int invertedValue = gammaTrackBar.Maximum - gammaTrackBar.Value ;
			double gamma = invertedValue * 2;
			gamma = gamma / (gammaTrackBar.Maximum - gammaTrackBar.Minimum);
			gamma = gamma - 1;
			gamma = gamma * Math.Log(10.0);
			return( Math.Exp(gamma));
		}

		/// <summary>
		/// Resets the controls and flags, reloads the unmodified file and shows it without running
		/// any command; the reloaded image stays in processedImage until the next reload disposes
		/// it.
		/// </summary>
		private void restoreButton_Click(object sender, EventArgs e) {

			this.ResetControlToDefaultPositions();
			this.ReloadOriginalImageFromFile();
			
			if (this.processedImage != null) {
				this.theFramework.GUIManager.ImageViewer.ShowImage(this.processedImage, this.lastFileProcessed);
			}	
		}

		/// <summary>
		/// A newly active image starts from default settings, and the controls stay enabled only
		/// while the gallery holds thumbnails.
		/// </summary>
		private void ImageGallery_ActiveThumbnailChanged(object sender, EventArgs e) {
			if (this.theFramework.GUIManager.ImageViewer != null) {
				this.ResetControlToDefaultPositions();

				bool isEnabled = this.theFramework.GUIManager.ImageViewer.ImageGallery.AllThumbnails.Count > 0;
				this.SetEnabledStateOfControls(isEnabled);
			}
		}

		/// <summary>
		/// Puts the sliders at their neutral positions (0, and 500 for gamma), sets the rotate
		/// spinner to 0 and clears the toggle flags for flips, invert and mono.
		/// </summary>
		private void ResetControlToDefaultPositions() {
			if (procCtrl != null) {
				procCtrl.brightnessTrackbar.Value = 0;
				procCtrl.brightnessValueLbl.Text = procCtrl.brightnessTrackbar.Value.ToString(CultureInfo.CurrentCulture);
				procCtrl.hueTrackbar.Value = 0;
				procCtrl.hueValueLbl.Text = procCtrl.hueTrackbar.Value.ToString(CultureInfo.CurrentCulture);
				procCtrl.satTrackbar.Value = 0;
				procCtrl.satValueLbl.Text = procCtrl.satTrackbar.Value.ToString(CultureInfo.CurrentCulture);
				procCtrl.contrastTrackbar.Value = 0;
				procCtrl.contrastValueLbl.Text = procCtrl.contrastTrackbar.Value.ToString(CultureInfo.CurrentCulture);
				procCtrl.gammaTrackbar.Value = 500;
				// Calling the handler directly keeps applyGamma and currentGammaLeadtools in step
				// with the reset slider even if no ValueChanged event fires.
				gammaTrackbar_ValueChanged(this, new EventArgs()); // in this way the call is made to Alrinor routine for updating gamma value displayed.
				// Restore stays disabled until a slider is pressed or invert or mono is clicked.
				procCtrl.restoreButton.Enabled = false;
				procCtrl.rotateUpDown.Value = 0;

				this.flipVertical = false;
				this.flipHorizontal = false;
				this.invert = false;
				this.convertToMono = false;
			}
		}

		/// <summary>
		/// Only the left button counts; pressing it on a slider enables Restore and starts the
		/// timer for the length of the drag.
		/// </summary>
		private void Trackbar_MouseDown(object sender, MouseEventArgs e) {
			if (e.Button != MouseButtons.Left)
				return;
			
			try {
				procCtrl.restoreButton.Enabled = true;
				processingTimer.Enabled = true;
			} catch{}
		}

		/// <summary>
		/// Releasing the left button stops the timer and runs a single processing pass with the
		/// final slider values.
		/// </summary>
		private void Trackbar_MouseUp(object sender, MouseEventArgs e) {
			if (e.Button == MouseButtons.Left) {
				processingTimer.Enabled = false;
				this.PerformProcessing();
			}
		}

		/// <summary>
		/// Each click toggles its flag and reprocesses, so a second click removes the flip again.
		/// </summary>
		private void flipHorizBtn_Click(object sender, EventArgs e) {
			this.flipHorizontal = !this.flipHorizontal;
			this.PerformProcessing();
		}

		private void flipVertBtn_Click(object sender, EventArgs e) {
			this.flipVertical = !this.flipVertical;
			this.PerformProcessing();
		}

		/// <summary>
		/// The spinner is disabled while processing runs so it cannot be changed mid-run; a value
		/// of 0 turns rotation off.
		/// </summary>
		private void rotateUpDown_ValueChanged(object Sender, EventArgs e) {
			procCtrl.rotateUpDown.Enabled = false;
			this.rotate = (procCtrl.rotateUpDown.Value > 0);
			this.PerformProcessing();
			procCtrl.rotateUpDown.Enabled = true;
		}

		/// <summary>
		/// Unlike the flips, invert and mono enable Restore after processing.
		/// </summary>
		private void invertColoursBtn_Click(object Sender, EventArgs e) {
			this.invert = !this.invert;
			this.PerformProcessing();
			procCtrl.restoreButton.Enabled = true;
		}

		private void convertToMonoBtn_Click(object Sender, EventArgs e) {
			this.convertToMono = !this.convertToMono;
			this.PerformProcessing();
			procCtrl.restoreButton.Enabled = true;
		}

		/// <summary>
		/// Disposes any existing copy first, then loads the active thumbnail's file; with no active
		/// thumbnail, processedImage stays null and callers skip their work.
		/// </summary>
		private void ReloadOriginalImageFromFile() {

			if (this.processedImage != null ) {
				this.processedImage.Dispose();
				this.processedImage = null;
			}

			if (this.theFramework.GUIManager.ImageViewer.ImageGallery.ActiveThumbnail != null) {
				this.lastFileProcessed = this.theFramework.GUIManager.ImageViewer.ImageGallery.ActiveThumbnail.ImageFilename;
				ImageIO imageLoader = new ImageIO();
				// The as cast yields null if the loader returns anything other than a RasterImage.
				this.processedImage = imageLoader.Load(this.lastFileProcessed) as RasterImage;
			}
		}

		/// <summary>
		/// Restore is left out here because the slider and button handlers manage its state.
		/// </summary>
		private void SetEnabledStateOfControls(bool enabled) {
			procCtrl.brightnessTrackbar.Enabled = enabled;
			procCtrl.contrastTrackbar.Enabled = enabled;
			procCtrl.gammaTrackbar.Enabled = enabled;
			procCtrl.hueTrackbar.Enabled = enabled;
			procCtrl.satTrackbar.Enabled = enabled;
			procCtrl.flipHorizBtn.Enabled = enabled;
			procCtrl.flipVertBtn.Enabled = enabled;
			procCtrl.rotateUpDown.Enabled = enabled;
			procCtrl.invertColoursBtn.Enabled = enabled;
			procCtrl.convertToMonoBtn.Enabled = enabled;
		}

		/// <summary>
		/// When the gallery empties, the controls are disabled and reset; otherwise they are only
		/// enabled.
		/// </summary>
		private void ImageGallery_ContentsChanged(object sender, EventArgs e) {
			if (this.theFramework.GUIManager.ImageViewer.ImageGallery.AllThumbnails.Count > 0) {
				this.SetEnabledStateOfControls(true);
			} else {
				this.SetEnabledStateOfControls(false);
				this.ResetControlToDefaultPositions();
			}
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Opens the help topic over the main form and marks the event handled so it is not
		/// processed further.
		/// </summary>
		private void tabPage_RALVONOHelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent) {
            RoboHelpWrp.ShowHelp(theFramework.GUIManager.GetMainForm(), 38);
			hlpevent.Handled = true;
		}
		#endregion

	}//eof BasicProcessingView

}//eonm VelmeTro.Framework
