/*
 * A WinForms control that lets the user adjust an image with sliders and buttons for brightness,
 * contrast and gamma, hue, saturation and intensity, flip, rotate, crop and false-colour
 * conversion, and shows each result in the framework's image viewer. It keeps three images:
 * original, an untouched copy of what was set; processed, the base the current adjustment starts
 * from; and intermediate, the working result that is shown and handed out.
 * Brightness/contrast/gamma and HSI slider moves start a one-shot timer, and each tick copies
 * processed into intermediate before running the command, so repeated ticks replace rather than
 * stack. Switching to a different kind of adjustment first copies intermediate into processed and
 * resets the other controls, so each adjustment builds on the last one. Callers read the result
 * through Processed, usually after the Apply event.
 */
using System.Diagnostics.CodeAnalysis;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

using Leadtools;
using Leadtools.ImageProcessing;
using Leadtools.ImageProcessing.Color;

using VelmeTro.SubControls;
using System.Timers;
using VelmeTro.GUI;
using Timer = System.Timers.Timer;
using System.Reflection;

namespace VelmeTro.Framework
{
	/// <summary>
	/// Image work needs the constructor that takes IFrameworkServices, because the parameterless
	/// one leaves theFramework and parent unset, and DisplayImage, the timer apply methods and the
	/// crop handlers all use them.
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "This class implements Lot of User Controls")]
	public class LASProcessingCtrl : UserControl, ILasProcessingCtrl
	{
	    /// <summary>
	    /// Holds the brightness, contrast and gamma values last read by UpdateBCGDisplayValues; the
	    /// timer tick applies whatever is here when it fires.
	    /// </summary>
	    private readonly BCGState bcgState = new BCGState();
		/// <summary>
		/// Filled by UpdateHSIDisplayValues and zeroed by ResetHueSaturationIntensity; read on each
		/// hsiTimer tick.
		/// </summary>
		private readonly HSIState hsiState = new HSIState();
		/// <summary>
		/// Records which adjustment is live; a change of kind makes the handlers copy intermediate
		/// into processed before the new adjustment starts.
		/// </summary>
		protected enum CurrentProcessing { None, HueSaturationIntensity, BrightnessContrastGamma, Rotate}
		
		/// <summary>
		/// Backing delegate for the Apply event, raised by OnApply.
		/// </summary>
		private EventHandler cc;
		/// <summary>
		/// One-shot timer restarted only when not already running, so a burst of slider moves
		/// inside one interval (100 ms by default) ends in a single apply using the latest values.
		/// </summary>
		private readonly Timer bcgTimer;
		private readonly Container components;
		private readonly Timer hsiTimer;
		/// <summary>
		/// Main form taken from the framework; used as the timers' SynchronizingObject and as the
		/// Invoke target.
		/// </summary>
		private readonly Form parent;
		private readonly ResourceManager rm;
		private readonly IFrameworkServices theFramework;

		private RALVONOButton applyBtn;
		private RALVONOTrackBar brightness;
		private RALVONOLabel brightnessLbl;
		private RALVONOControlPanel brightnessPanel;
		private RALVONOLabel brightnessValueLbl;
		private RALVONOButton cancelCrop;
		private RALVONOTrackBar contrast;
		private RALVONOLabel contrastLbl;
		private RALVONOLabel contrastValueLbl;
		protected RALVONOButton convertToColour;
		/// <summary>
		/// Set by ConvertBitDepth after false colour is applied; while true, HSI changes tint the
		/// image with a colour built from hue and saturation instead of running the HSI command.
		/// </summary>
		private bool converted;
		private RALVONOControlPanel cropPanel;
		private RALVONOLabel cropRegionLabel;
		protected CurrentProcessing currentProcessing;
		private RALVONOButton finishCrop;
		private RALVONOButton flipHorizBtn;
		private RALVONOButton flipVertBtn;
		private RALVONOLabel gammaLbl;
		private RALVONOTrackBar gammaTrack;
		private RALVONOLabel gammaValueLbl;
		/// <summary>
		/// Set once HSI has been applied in converted mode; brightness/contrast/gamma and flip use
		/// it to clear converted.
		/// </summary>
		private bool hsiAppliedAfterConversion;
		protected RALVONOControlPanel hsiPanel;
		private RALVONOTrackBar hue;
		private RALVONOLabel hueLbl;
		private RALVONOLabel hueValueLbl;
		protected RALVONOTrackBar intensity;
		private RALVONOLabel intensityLbl;
		private RALVONOLabel intensityValueLbl;
		protected IRasterImage intermediate;
		private RALVONOControlPanel optionsPanel;
		private RALVONOControlPanel orientationPanel;
		protected IRasterImage original;
		protected IRasterImage processed;
		private RALVONOButton restoreButton;
		private NumericUpDown rotate;
		private RALVONOLabel rotateLbl;
		private RALVONOLabel satLbl;
		private RALVONOLabel satValueLbl;
		protected RALVONOTrackBar saturation;
		private RALVONOButton startCrop;
		/// <summary>
		/// Guards Subscribe and Unsubscribe so the slider handlers are attached at most once.
		/// </summary>
		private bool subscribed;
		protected RALVONOTabPageImaging tabPage;

		public LASProcessingCtrl()
		{
			// The designer leaves the panels Extended; they are collapsed below after
			// InitializeComponent runs.
			InitializeComponent();

			//reset panel button sizes
            finishCrop.Size = new Size(110, 25);
            cancelCrop.Size = new Size(110, 25);
            restoreButton.Size = new Size(110, 25);
            applyBtn.Size = new Size(110, 25);
            convertToColour.Size = new Size(327, 25);

			//collapse panels (that aren't already collapsed)
			brightnessPanel.Collapse();
			hsiPanel.Collapse();
			orientationPanel.Collapse();
			cropPanel.Collapse();

			//initialize resourcemanager
			rm = new ResourceManager("VelmeTro.Framework.BasicProcessingViewStrings", Assembly.GetExecutingAssembly());
			
			//set gamma value in middle
			gammaTrack.ValueWithoutEvent = 500;
			
			//set up delayed apply timers
			hsiTimer = new Timer();
			hsiTimer.AutoReset = false; // false means timer is one-shot.
			hsiTimer.Elapsed += hsiTimer_Elapsed;
			
			bcgTimer = new Timer();
			bcgTimer.AutoReset = false; // false means timer is one-shot.
			bcgTimer.Elapsed += bcgTimer_Elapsed;
		}

		/// <summary>
		/// Chains to the parameterless constructor so the controls and timers exist before the
		/// framework references are stored.
		/// </summary>
		public LASProcessingCtrl(IFrameworkServices framework) : this()
		{
			theFramework = framework;
			parent = theFramework.GUIManager.GetMainForm();
			// With the form as SynchronizingObject, Elapsed is raised on the form's thread instead
			// of a pool thread.
			hsiTimer.SynchronizingObject = parent;
			bcgTimer.SynchronizingObject = parent;
		}

		#region ILasProcessingCtrl Members

		/// <summary>
		/// Setter: Sets the reference to the original image so that it can be resorted to if needed
		/// Getter: Gets the internal original image, should be used
		/// when a clone is needed as Images must be passed around by clone.
		/// </summary>
		/// <value>The original image.</value>
		public IRasterImage OriginalImage
		{
			get { return original; }
			set
			{
				// Null means no image: the controls are reset while the images still exist, then
				// the images are disposed and every control is disabled.
				if(value == null)
				{
					Reset();
					Clear();
					EnableAllControls(false);
					return;
				}
				EnableAllControls(true);
				// The copy is taken before Clear, so it still works when value is the current
				// original that Clear is about to dispose.
				IRasterImage tempOriginal = value.Clone();
				Clear();
				original = tempOriginal;
				// Each of the three fields gets its own clone, so a command on one never changes
				// the others.
				processed = tempOriginal.Clone();
				intermediate = tempOriginal.Clone();
				Reset();
			}
		}

		/// <summary>
		/// Flag whether changes were made to the original image to apply to new clone or not
		/// </summary>
		public bool IsDirty { get; set; }
		
		/// <summary>
		/// Is CropTool in use
		/// </summary>
		public bool IsCropping { get; private set; }

		/// <summary>
		/// Returns the final processed image and resets the internal copy
		/// so that the returned RasterImage can be passed as a reference
		/// without it getting processed again at a later point.
		/// </summary>
		/// <value>The processed.</value>
		[SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Bug in Static Code Analysis, can't see that it's disposed.")]
		public RasterImage Processed
		{
            get
            {
                // Copies the working result into processed, then returns a further clone, so the
                // caller's image is separate from both fields.
                processed = intermediate.Clone();
                return processed.Clone() as RasterImage;
            }
		}

		/// <summary>
		/// TabPage for housing this control
		/// </summary>
		public RALVONOTabPageImaging TabPage
		{
			get
			{
				// Built lazily on first access through the virtual CreateTabPage.
				if(tabPage == null)
				{
					CreateTabPage();
				}
				return tabPage;
			}
		}

		/// <summary>
		/// CurrentImageFilename is the filename to display in the titlebar in the 
		/// image viewer. Without this the title shows "Normal" or something like 
		/// "prepdriedspecimenmag300x" depending on the filename on the server when a copy
		/// was made.
		/// </summary>
		public string CurrentImageFilename { get; set; }
        
        /// <summary>
        /// Resets the crop ui.
        /// </summary>
        public void ResetCrop()
        {
            this.TurnOffRubberBand();
            this.startCrop.Enabled = true;
            this.finishCrop.Enabled = false;
            this.cancelCrop.Enabled = false;
            this.cropRegionLabel.Visible = false;
        }
		
		/// <summary>
		/// event that occurs when Apply button pressed (Some Derived Classes)
		/// </summary>
		public event EventHandler Apply
		{
			add { cc += value; }
			remove { cc -= value; }
		}

		#endregion
		
		/// <summary>
		/// The component model clean-up method
		/// </summary>
		/// <param name="disposing">Whether to dispose manually</param>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
				// Clear runs only when an image was set.
				if(original != null)
				{
					Clear();
				}
			}
			base.Dispose(disposing);
		}

		protected void OnApply()
		{
			// With no subscribers the event is skipped.
			if(cc != null)
			{
				cc(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Frees up resources
		/// </summary>
		private void Clear()
		{
			// Disposes the images but leaves the references in place; callers that go on reassign
			// them.
			if(original != null)
				(original).Dispose();
			if(processed != null)
				(processed).Dispose();
			if(intermediate != null)
				(intermediate).Dispose();
		}

		/// <summary>
		/// Controls are subscribed selectively so each sliders' value changed
		/// does not continue to fire events to each event handler
		/// </summary>
		protected void Subscribe()
		{
			// The reset methods change slider values, which raises ValueChanged, so they run
			// between Unsubscribe and Subscribe to keep the changes from starting processing.
			if(!subscribed)
			{
				brightness.ValueChanged += ChangeBrightnessContrastGamma;
				contrast.ValueChanged += ChangeBrightnessContrastGamma;
				intensity.ValueChanged += ChangeHSI;
				hue.ValueChanged += ChangeHSI;
				saturation.ValueChanged += ChangeHSI;
				gammaTrack.ValueChanged += ChangeBrightnessContrastGamma;
				subscribed = true;
			}
		}

		/// <summary>
		/// Unsubscribes from events selectively as necessary
		/// </summary>
		protected void Unsubscribe()
		{
			if(subscribed)
			{
				brightness.ValueChanged -= ChangeBrightnessContrastGamma;
				contrast.ValueChanged -= ChangeBrightnessContrastGamma;
				intensity.ValueChanged -= ChangeHSI;
				hue.ValueChanged -= ChangeHSI;
				saturation.ValueChanged -= ChangeHSI;
				gammaTrack.ValueChanged -= ChangeBrightnessContrastGamma;
				subscribed = false;
			}
		}

		private void ChangeBrightnessContrastGamma(object sender, EventArgs e)
		{
			// We're no longer applying the "false colour" after changing the brightness/contrast/gamma, so
			// reset the flag that tracks whether the color conversion operation was applied prior.
			if(converted && hsiAppliedAfterConversion)
			{
				converted = false;
			}

			// First change after another adjustment: that adjustment's result becomes the new
			// base, and the other sliders go back to neutral while their handlers are detached.
			if(currentProcessing != CurrentProcessing.BrightnessContrastGamma)
			{
				Unsubscribe();
				CloneIntermediate();
				currentProcessing = CurrentProcessing.BrightnessContrastGamma;
				ResetHueSaturationIntensity();
				ResetRotation();
				Subscribe();
			}
			UpdateBCGDisplayValues();
			// A tick already pending will pick up the new values from bcgState, so the timer is
			// not restarted.
			if(!bcgTimer.Enabled)
			{
				bcgTimer.Start();
			}
		}

		private void ChangeHSI(object sender, EventArgs e)
		{
			// The busy cursor stays until DisplayIntermediateImage resets it after the tick.
			SetBusyCursor();
			if(currentProcessing != CurrentProcessing.HueSaturationIntensity)
			{
				Unsubscribe();
				CloneIntermediate();
				currentProcessing = CurrentProcessing.HueSaturationIntensity;
				ResetRotation();
				ResetBrightnessContrastGamma();
				Subscribe();
			}
			UpdateHSIDisplayValues();
			if(!hsiTimer.Enabled)
			{
				hsiTimer.Start();
			}
		}

		/// <summary>
		/// Applies the BCG processing.
		/// </summary>
		/// <param name="state">State.</param>
		private void ApplyBCGProcessing(BCGState state)
		{
			// The timer raises its tick on the UI thread through SynchronizingObject, so the image
			// work never overlaps the UI handlers; the parent.Invoke checks then call straight through.
			SetBusyCursorFromDifferentThread();
			// Each tick starts from processed, so new slider values replace earlier ones rather
			// than compounding.
			CloneProcessed();
			ContrastBrightnessIntensityCommand comm = new ContrastBrightnessIntensityCommand
			                                          	{
			                                          		Brightness = state.Brightness,
			                                          		Contrast = state.Contrast
			                                          	};
			Process(comm);
			// Gamma scales the display value by 100 and the cast truncates: track 500 gives 1.0
			// and so 100, track 1000 gives 10 and so 1000, track 0 gives 0.1 and so 10.
			GammaCorrectCommand gammaComm = new GammaCorrectCommand {Gamma = (int) Gamma(bcgState)};
		    Process(gammaComm);
			if(parent.InvokeRequired)
			{
				parent.Invoke(new MethodInvoker(DisplayIntermediateImage));
			}
			else
			{
				DisplayIntermediateImage();
			}
		}
		
		private void UpdateBCGDisplayValues()
		{
			// Stores the values the next timer tick will apply.
			bcgState.Update(brightness.Value, contrast.Value, gammaTrack.Value);
			brightnessValueLbl.Text = brightness.Value.ToString(CultureInfo.CurrentCulture);
			contrastValueLbl.Text = contrast.Value.ToString(CultureInfo.CurrentCulture);
            // Shown with two decimals, for example 1.00 at track 500.
            gammaValueLbl.Text = String.Format(NumberFormatInfo.CurrentInfo, "{0:f2}", GammaDisplayValue(bcgState));
		}

		/// <summary>
		/// Resets the RotateUpDown control
		/// </summary>
		protected void ResetRotation()
		{
			// Detaching first keeps the reset to 0 from running a rotation.
			rotate.ValueChanged -= rotateUpDown_ValueChanged;
            rotate.Value = 0;
			rotate.ValueChanged += rotateUpDown_ValueChanged;
		}

		/// <summary>
		/// Clones the intermediate to the processed.
		/// </summary>
		protected void CloneIntermediate()
		{
			try
			{
				// When processed is null the dereference throws and the catch turns the call into
				// a no-op.
				processed.Dispose();
				processed = intermediate.Clone();
			}
			catch { }
		}
		
		/// <summary>
		/// Clones the processed to the intermediate.
		/// </summary>
		protected void CloneProcessed()
		{
			try
			{
				intermediate.Dispose();
				intermediate = processed.Clone();
			}
			catch { }
		}
		
		/// <summary>
		/// Applies the HSI processing.
		/// </summary>
		/// <param name="state">State.</param>
		private void ApplyHSIProcessing(HSIState state)
		{
			// Same threading rule as ApplyBCGProcessing: this runs on the UI thread through the
			// timer and starts again from processed on each tick.
			SetBusyCursorFromDifferentThread();
			CloneProcessed();
			if(converted)
			{
				double r = 0, g = 0, b = 0;
				// Hue goes in as 0 to 360 (slider −180 gives 0, 0 gives 180) and saturation as 0
				// to 1 (slider −1000 gives 0, 0 gives 0.5), with value fixed at 1.
				Helpers.HSVToRGB(ref r, ref g, ref b, (state.Hue + 180), ((state.Saturation + 1000) / 2000d), 1);
				// Tints intermediate with that colour; the intensity slider is then applied on top
				// with its own command.
				Helpers.ApplyFalseColour(ref intermediate, Color.FromArgb((int)r, (int)g, (int)b));
				hsiAppliedAfterConversion = true;
				ChangeIntensityCommand comm = new ChangeIntensityCommand(state.Intensity);
			    Process(comm);
			}
			else
			{
				// The hue slider value is multiplied by 100, so 45 becomes 4500, while saturation
				// and intensity pass through unchanged.
				ChangeHueSaturationIntensityCommand comm = new ChangeHueSaturationIntensityCommand(state.Hue * 100, state.Saturation, state.Intensity, null);
                Process(comm);
			}
			if(parent.InvokeRequired)
			{
				parent.Invoke(new MethodInvoker(DisplayIntermediateImage));
			}
			else
			{
				DisplayIntermediateImage();
			}
		}
		
		/// <summary>
		/// inspect whether or not called from same thread
		/// </summary>
		private void SetBusyCursorFromDifferentThread()
		{
			if(parent.InvokeRequired)
			{
				parent.Invoke(new MethodInvoker(SetBusyCursor));
			}
			else
			{
				SetBusyCursor();
			}
		}
		
		/// <summary>
		/// Displays the intermediate image.
		/// </summary>
		private void DisplayIntermediateImage()
		{
			// DisplayImage shows a clone, so later commands on intermediate do not change what the
			// viewer holds.
			DisplayImage(intermediate);
			Cursor.Current = Cursors.Default;
		}
		
		/// <summary>
		/// Updates the HSI display values.
		/// </summary>
		private void UpdateHSIDisplayValues()
		{
			hsiState.Update(hue.Value, saturation.Value, intensity.Value);
			hueValueLbl.Text = hue.Value.ToString(CultureInfo.CurrentCulture);
			satValueLbl.Text = saturation.Value.ToString(CultureInfo.CurrentCulture);
			intensityValueLbl.Text = intensity.Value.ToString(CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Gamma calculation for actual gamma to be applied to image from display value
		/// </summary>
		[SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Math.Exp(System.Double)", Justification = "Interested in result")]
		private double Gamma(BCGState state)
		{
			//get display value (0.1 to 10) from track bar value (0 to 1000)
			double gamma = GammaDisplayValue(state);

			//multiply by 100 to scale to the actual value to use
			gamma *= 100;
			return gamma;
		}

		/// <summary>
		/// Gamma work out.
		/// </summary>
		/// <param name="state">State.</param>
		[SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Math.Exp(System.Double)", Justification = "Intersted in result")]
		private double GammaDisplayValue(BCGState state)
		{
			//scale from 0-1000 to 0-2 (mid point is 1)
			double gamma = state.Gamma*2;
			gamma /= 1000;

			//minus one for range of -1 to 1
			gamma -= 1;

			//bring from range -1 to 1 to range -ln(10) to ln(10), ln(10) = 2.302585093
			gamma *= Math.Log(10);

			//bring to an exp
			gamma = Math.Exp(gamma);
			// Overall this is 10^(2·track/1000 − 1): track 0 gives 0.1, 250 gives about 0.316, 500
			// gives 1 and 1000 gives 10.
			return gamma;
		}

		/// <summary>
		/// Revert to original copy, lose all changes
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event Arguments.</param>
		private void RevertToOriginal(object sender, EventArgs e)
		{
			// Handlers are detached before the images change; Reset then sets every slider back to
			// neutral.
			Unsubscribe();
			TurnOffRubberBand();
			CloneOriginal();
			DisplayImage(OriginalImage);
			Reset();
    		Subscribe();
		}
		
		protected void CloneOriginal()
		{
			// Both working images are disposed before being replaced with fresh clones of
			// original.
			processed.Dispose();
			intermediate.Dispose();
			processed = OriginalImage.Clone();
			intermediate = OriginalImage.Clone();
		}
		
		private void Reset()
		{
			Unsubscribe();
			// After a reset nothing differs from the original, so the dirty flag is cleared.
			IsDirty = false;
			ResetBrightnessContrastGamma();
			ResetHueSaturationIntensity();
			ResetRotation();
            ResetCrop();
			if(original != null)
			{
				// Skipped when no image is set, because EnableHSIAndConvertControls reads
				// processed.
				EnableHSIAndConvertControls(processed);
			}
			// None means the next adjustment of any kind copies intermediate into processed first.
			currentProcessing = CurrentProcessing.None;
			Subscribe();
		}

		private void ConvertBitDepth(object sender, EventArgs e)
		{
			// 8-bit images get false colour directly; 16-bit images are first raised to 24 bits
			// per pixel; any other depth is left as it is but still goes through the steps below.
			switch(intermediate.BitsPerPixel)
			{
				case 8:
					Helpers.ApplyFalseColour(ref intermediate, Color.White);
					IsDirty = true;
					converted = true;
					break;
				case 16:
					ColorResolutionCommand cmd = new ColorResolutionCommand();
					cmd.BitsPerPixel = 24;
					Process(cmd);
					Helpers.ApplyFalseColour(ref intermediate, Color.White);
					converted = true;
					break;
			}

			// The converted image becomes the base, and the HSI controls follow its new depth.
			CloneIntermediate();
			EnableHSIAndConvertControls(processed);
			DisplayImage(processed);
			// Reset clears IsDirty, so the value from before it is saved here and restored
			// afterwards.
			bool dirty = IsDirty;
			Reset();
			IsDirty = dirty;
		}

		private void EnableHSIAndConvertControls(IRasterImage raster)
		{
			try
			{
				// For 8 or 16 bits per pixel the HSI sliders are disabled and only convert is
				// enabled; any other depth reverses this. Any exception is swallowed and leaves
				// the controls as they were.
				bool enable = (raster.BitsPerPixel == 8 || raster.BitsPerPixel == 16);
				hue.Enabled = !enable;
				saturation.Enabled = !enable;
				intensity.Enabled = !enable;
				convertToColour.Enabled = enable;
			}
			catch(Exception)
			{
			}
		}
		
		[SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
		protected void DisplayImage(IRasterImage raster)
		{
            // The viewer receives its own clone, shown with CurrentImageFilename as its title.
            theFramework.GUIManager.ImageViewer.ShowImage(raster.Clone() as RasterImage, CurrentImageFilename);
		}
		
		/// <summary>
		/// Used for both vertical and horizontal flipping
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		private void FlipImage(object sender, EventArgs e)
		{
			// We're no longer applying the "false colour" after flipping the image, so
			// reset the flag that tracks whether the color conversion operation was applied prior.
			if(converted && hsiAppliedAfterConversion)
			{
				converted = false;
			}

			// The pending adjustment is made the base before the flip, and the flip result becomes
			// the base afterwards, so later slider changes start from the flipped image.
			Unsubscribe();
			CloneIntermediate();
			currentProcessing = CurrentProcessing.None;
			ResetHueSaturationIntensity();
			ResetBrightnessContrastGamma();
			ResetRotation();
			Subscribe();
			// The argument is true only when the horizontal button sent the click.
			FlipCommand comm = new FlipCommand((sender == flipHorizBtn));
			Process(comm);
			CloneIntermediate();
			DisplayImage(processed);
		}

		/// <summary>
		/// Rotates the up down value changed.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">E.</param>
		private void rotateUpDown_ValueChanged(object sender, EventArgs e)
		{
			// A user change to the spinner always marks the image dirty.
			RotateValueChanged(true);
		}
		
		private void RotateValueChanged(bool isDirty)
		{
			if(currentProcessing != CurrentProcessing.Rotate)
			{
				Unsubscribe();
				currentProcessing = CurrentProcessing.Rotate;
				// On the first rotation change the current result becomes the rotation base.
				processed = intermediate.Clone();
				ResetBrightnessContrastGamma();
				ResetHueSaturationIntensity();
				Subscribe();
			}
			// Each change starts from the base, so the angle is absolute: turning to 30 and then
			// to 45 gives 45° from the base, not 75°.
			CloneProcessed();
			// The command's angle is the spinner value times 100, so 12.5 degrees becomes 1250;
			// the spinner runs from −360 to 360.
			RotateCommand comm = new RotateCommand
			                     	{
			                     		Angle = Convert.ToInt32(rotate.Value*100),
			                     		Flags = RotateCommandFlags.Resize
			                     	};
			Process(comm, isDirty);
			DisplayImage(intermediate);
		}

		protected void ResetHueSaturationIntensity()
		{
			// Each caller in this class detaches the slider handlers first, so these assignments
			// start no processing.
			hue.Value = 0;
			saturation.Value = 0;
			intensity.Value = 0;
			hueValueLbl.Text = hue.Value.ToString(CultureInfo.CurrentCulture);
			satValueLbl.Text = saturation.Value.ToString(CultureInfo.CurrentCulture);
			intensityValueLbl.Text = intensity.Value.ToString(CultureInfo.CurrentCulture);
			// Zeroed directly because UpdateHSIDisplayValues is not called here.
			hsiState.Hue = 0;
			hsiState.Saturation = 0;
			hsiState.Intensity = 0;
			// Update repaints the labels at once instead of waiting for the message loop.
			hueValueLbl.Update();
			satValueLbl.Update();
			intensityValueLbl.Update();
		}

		/// <summary>
		/// Resets the brightness, contrast and gamma settings
		/// </summary>
		protected void ResetBrightnessContrastGamma()
		{
			// 500 is the middle of the 0 to 1000 gamma range and gives gamma 1.0.
			gammaTrack.Value = 500;
			brightness.Value = 0;
			contrast.Value = 0;
			UpdateBCGDisplayValues();
			gammaValueLbl.Update();
			brightnessValueLbl.Update();
			contrastValueLbl.Update();
		}
		
		/// <summary>
		/// Every command runs on intermediate. IsDirty is set only when Run returns; a failing
		/// command is swallowed and leaves the image and the flag as they were.
		/// </summary>
		protected void Process(RasterCommand cmd, bool isDirty)
		{
			try
			{ 
				cmd.Run(intermediate);
				IsDirty = isDirty;
			}
			catch(Exception)
			{ 
			}
		}
		
		protected void Process(RasterCommand cmd)
		{
			Process(cmd, true);
		}

		/// <summary>
		/// Sets up the image processing tab page.
		/// </summary>
		protected virtual void CreateTabPage()
		{
			// The tab title comes from the ImageProcessing resource string; the panels are added
			// in this order.
			tabPage = new RALVONOTabPageImaging(rm.GetString("ImageProcessing"));
			tabPage.AddCollapsiblePanel(brightnessPanel);
			tabPage.AddCollapsiblePanel(hsiPanel);
			tabPage.AddCollapsiblePanel(orientationPanel);
			tabPage.AddCollapsiblePanel(cropPanel);
			tabPage.AddCollapsiblePanel(optionsPanel);
		}

		/// <summary>
		/// Finish and cancel crop stay disabled, and the crop label stays hidden, whatever the
		/// argument.
		/// </summary>
		protected virtual void EnableAllControls(bool enable)
		{
			brightness.Enabled = enable;
			contrast.Enabled = enable;
			gammaTrack.Enabled = enable;
			hue.Enabled = enable;
			saturation.Enabled = enable;
			intensity.Enabled = enable;
			flipHorizBtn.Enabled = enable;
			flipVertBtn.Enabled = enable;
			rotate.Enabled = enable;
			convertToColour.Enabled = enable;
			restoreButton.Enabled = enable;
			// Also shows or hides a button owned by the framework's GUI manager.
			theFramework.GUIManager.AlrinorActionButtonVisible = enable;
			startCrop.Enabled = enable;
			applyBtn.Enabled = enable;
			finishCrop.Enabled = false;
			cancelCrop.Enabled = false;
			cropRegionLabel.Visible = false;
		}

		// Timer elapsed delegates
		private void hsiTimer_Elapsed(Object sender, ElapsedEventArgs e)
		{
			ApplyHSIProcessing(hsiState);
		}

		private void bcgTimer_Elapsed(Object sender, ElapsedEventArgs e)
		{
			ApplyBCGProcessing(bcgState);
		}

		private void SetBusyCursor()
		{
			Cursor.Current = Cursors.AppStarting;
		}
		
		private void startCrop_Click(object sender, EventArgs e)
		{
			// The rubber band is used only when the viewer is an LASImageViewerControl; the crop
			// buttons change state either way.
			IsCropping = true;
			LASImageViewerControl viewer = theFramework.GUIManager.ImageViewer as LASImageViewerControl;
			if(viewer != null)
			{
				viewer.RubberBandChanged += viewer_RubberBandChanged;
				viewer.EnableRubberBand = true;
				AllowFinish(viewer);
			}
			cancelCrop.Enabled = true;
			startCrop.Enabled = false;
			cropRegionLabel.Visible = true;
		}

		private void viewer_RubberBandChanged(object sender, RubberBandChangedEventArgs e)
		{
			// Shows the band's left, top, width and height through the resource format string,
			// then checks again whether finishing is allowed.
			cropRegionLabel.Text = String.Format(BasicProcessingViewStrings.cropSizeInfo, e.RubberBand.Left, 
			                                                               e.RubberBand.Top, 
			                                                               e.RubberBand.Width, 
			                                                               e.RubberBand.Height);
			LASImageViewerControl viewer = theFramework.GUIManager.ImageViewer as LASImageViewerControl;
			AllowFinish(viewer);
		}
		
		private void AllowFinish(LASImageViewerControl viewer)
		{
			// Finishing is allowed only when the scaled band fits inside intermediate and is at
			// least 5 by 5; a 4 by 100 band keeps Finish disabled.
			if(intermediate.ImageSize.Width < viewer.ScaledRubberBandSize.Width || 
			   intermediate.ImageSize.Height < viewer.ScaledRubberBandSize.Height ||
			   viewer.ScaledRubberBandSize.Width < 5 ||
			   viewer.ScaledRubberBandSize.Height < 5)
			{
				finishCrop.Enabled = false;
			}
			else
			{
				finishCrop.Enabled = true;
			}
		}
		
		private void finishCrop_Click(object sender, EventArgs e)
		{
			LASImageViewerControl viewer = theFramework.GUIManager.ImageViewer as LASImageViewerControl;
			// Commits any pending adjustment before cropping, so the crop works on the image as
			// shown, then commits the crop and resets the sliders so later adjustments start from it.
			CloneIntermediate();
			Unsubscribe();
			currentProcessing = CurrentProcessing.None;
			ResetHueSaturationIntensity();
			ResetBrightnessContrastGamma();
			ResetRotation();
			Subscribe();
			if(viewer != null)
			{
				// The scaled band size, not the on-screen band, sets the crop rectangle.
				CropCommand comm = new CropCommand(viewer.ScaledRubberBandSize);
				Process(comm);
			}
			// The cropped image becomes the new base for later adjustments.
			CloneIntermediate();
			DisplayIntermediateImage();
			TurnOffRubberBand();
		}
		
		private void TurnOffRubberBand()
		{
			LASImageViewerControl viewer = theFramework.GUIManager.ImageViewer as LASImageViewerControl;
			// The viewer is changed only while its rubber band is on; the buttons, the label and
			// IsCropping are reset in every case.
			if(viewer != null && viewer.EnableRubberBand)
			{
				viewer.RubberBandChanged -= viewer_RubberBandChanged;
				viewer.EnableRubberBand = false;
			}
			finishCrop.Enabled = false;
			cancelCrop.Enabled = false;
			startCrop.Enabled = true;
			cropRegionLabel.Visible = false;
			IsCropping = false;
		}

		private void cancelCrop_Click(object sender, EventArgs e)
		{
			TurnOffRubberBand();
		}

		private void applyBtn_Click(object sender, EventArgs e)
		{
			// Only raises Apply; the owner reads the Processed property itself.
			OnApply();
		}

		/// <summary>
		/// Builds and lays out the controls. Brightness, contrast, saturation and intensity run
		/// from −1000 to 1000, hue from −180 to 180, gamma from 0 to 1000 starting at 500, and
		/// rotate from −360 to 360. The handler attached to rotate here is the one ResetRotation
		/// detaches and attaches again.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(LASProcessingCtrl));
			contrastValueLbl = new RALVONOLabel();
			gammaValueLbl = new RALVONOLabel();
			brightnessValueLbl = new RALVONOLabel();
			gammaTrack = new RALVONOTrackBar();
			contrast = new RALVONOTrackBar();
			brightness = new RALVONOTrackBar();
			gammaLbl = new RALVONOLabel();
			contrastLbl = new RALVONOLabel();
			brightnessLbl = new RALVONOLabel();
			intensityValueLbl = new RALVONOLabel();
			intensity = new RALVONOTrackBar();
			intensityLbl = new RALVONOLabel();
			hueValueLbl = new RALVONOLabel();
			satValueLbl = new RALVONOLabel();
			hue = new RALVONOTrackBar();
			saturation = new RALVONOTrackBar();
			satLbl = new RALVONOLabel();
			hueLbl = new RALVONOLabel();
			rotate = new NumericUpDown();
			rotateLbl = new RALVONOLabel();
			flipVertBtn = new RALVONOButton();
			flipHorizBtn = new RALVONOButton();
			restoreButton = new RALVONOButton();
			convertToColour = new RALVONOButton();
			brightnessPanel = new RALVONOControlPanel();
			hsiPanel = new RALVONOControlPanel();
			orientationPanel = new RALVONOControlPanel();
			optionsPanel = new RALVONOControlPanel();
			applyBtn = new RALVONOButton();
			cropPanel = new RALVONOControlPanel();
			cropRegionLabel = new RALVONOLabel();
			startCrop = new RALVONOButton();
			finishCrop = new RALVONOButton();
			cancelCrop = new RALVONOButton();
			 ((ISupportInitialize)(gammaTrack)).BeginInit();
			((ISupportInitialize)(contrast)).BeginInit();
			((ISupportInitialize)(brightness)).BeginInit();
			((ISupportInitialize)(intensity)).BeginInit();
			((ISupportInitialize)(hue)).BeginInit();
			((ISupportInitialize)(saturation)).BeginInit();
			((ISupportInitialize)(rotate)).BeginInit();
			brightnessPanel.SuspendLayout();
			hsiPanel.SuspendLayout();
			orientationPanel.SuspendLayout();
			optionsPanel.SuspendLayout();
			cropPanel.SuspendLayout();
			SuspendLayout();
			// 
			// contrastValueLbl
			// 
			resources.ApplyResources(contrastValueLbl, "contrastValueLbl");
			contrastValueLbl.RALVONOContextMenu = null;
			contrastValueLbl.Name = "contrastValueLbl";
			// 
			// gammaValueLbl
			// 
			resources.ApplyResources(gammaValueLbl, "gammaValueLbl");
			gammaValueLbl.RALVONOContextMenu = null;
			gammaValueLbl.Name = "gammaValueLbl";
			// 
			// brightnessValueLbl
			// 
			resources.ApplyResources(brightnessValueLbl, "brightnessValueLbl");
			brightnessValueLbl.RALVONOContextMenu = null;
			brightnessValueLbl.Name = "brightnessValueLbl";
			// 
			// gammaTrack
			// 
			resources.ApplyResources(gammaTrack, "gammaTrack");
			gammaTrack.CursorUser = Cursors.Default;
			gammaTrack.FillColor = Color.Empty;
			gammaTrack.GradientFillColor_1 = Color.Empty;
			gammaTrack.GradientFillColor_2 = Color.Empty;
			gammaTrack.IsSizeable = false;
			gammaTrack.RALVONOContextMenu = null;
			gammaTrack.Maximum = 1000;
			gammaTrack.Minimum = 0;
			gammaTrack.Name = "gammaTrack";
			gammaTrack.RangeHeight = 6;
			gammaTrack.TickFrequency = 500;
			gammaTrack.TrackerHeight = 10;
			gammaTrack.TrackerPos = 168;
			gammaTrack.TrackerWidth = 10;
			gammaTrack.TransparentBackround = true;
			gammaTrack.Value = 500;
			gammaTrack.ValueWithoutEvent = 500;
			// 
			// contrast
			// 
			resources.ApplyResources(contrast, "contrast");
			contrast.CursorUser = Cursors.Default;
			contrast.FillColor = Color.Empty;
			contrast.GradientFillColor_1 = Color.Empty;
			contrast.GradientFillColor_2 = Color.Empty;
			contrast.IsSizeable = false;
			contrast.RALVONOContextMenu = null;
			contrast.Maximum = 1000;
			contrast.Minimum = -1000;
			contrast.Name = "contrast";
			contrast.RangeHeight = 6;
			contrast.TickFrequency = 1000;
			contrast.TrackerHeight = 10;
			contrast.TrackerPos = 168;
			contrast.TrackerWidth = 10;
			contrast.TransparentBackround = true;
			contrast.ValueWithoutEvent = 0;
			// 
			// brightness
			// 
			resources.ApplyResources(brightness, "brightness");
			brightness.CursorUser = Cursors.Default;
			brightness.FillColor = Color.Empty;
			brightness.GradientFillColor_1 = Color.Empty;
			brightness.GradientFillColor_2 = Color.Empty;
			brightness.IsSizeable = false;
			brightness.LargeChange = 20;
			brightness.RALVONOContextMenu = null;
			brightness.Maximum = 1000;
			brightness.Minimum = -1000;
			brightness.Name = "brightness";
			brightness.RangeHeight = 6;
			brightness.TickFrequency = 1000;
			brightness.TrackerHeight = 10;
			brightness.TrackerPos = 168;
			brightness.TrackerWidth = 10;
			brightness.TransparentBackround = true;
			brightness.ValueWithoutEvent = 0;
			// 
			// gammaLbl
			// 
			resources.ApplyResources(gammaLbl, "gammaLbl");
			gammaLbl.RALVONOContextMenu = null;
			gammaLbl.Name = "gammaLbl";
			// 
			// contrastLbl
			// 
			resources.ApplyResources(contrastLbl, "contrastLbl");
			contrastLbl.RALVONOContextMenu = null;
			contrastLbl.Name = "contrastLbl";
			// 
			// brightnessLbl
			// 
			resources.ApplyResources(brightnessLbl, "brightnessLbl");
			brightnessLbl.RALVONOContextMenu = null;
			brightnessLbl.Name = "brightnessLbl";
			// 
			// intensityValueLbl
			// 
			resources.ApplyResources(intensityValueLbl, "intensityValueLbl");
			intensityValueLbl.RALVONOContextMenu = null;
			intensityValueLbl.Name = "intensityValueLbl";
			// 
			// intensity
			// 
			resources.ApplyResources(intensity, "intensity");
			intensity.CursorUser = Cursors.Default;
			intensity.FillColor = Color.Empty;
			intensity.GradientFillColor_1 = Color.Empty;
			intensity.GradientFillColor_2 = Color.Empty;
			intensity.IsSizeable = false;
			intensity.RALVONOContextMenu = null;
			intensity.Maximum = 1000;
			intensity.Minimum = -1000;
			intensity.Name = "intensity";
			intensity.RangeHeight = 6;
			intensity.TickFrequency = 1000;
			intensity.TrackerHeight = 10;
			intensity.TrackerPos = 168;
			intensity.TrackerWidth = 10;
			intensity.TransparentBackround = true;
			intensity.ValueWithoutEvent = 0;
			// 
			// intensityLbl
			// 
			resources.ApplyResources(intensityLbl, "intensityLbl");
			intensityLbl.RALVONOContextMenu = null;
			intensityLbl.Name = "intensityLbl";
			// 
			// hueValueLbl
			// 
			resources.ApplyResources(hueValueLbl, "hueValueLbl");
			hueValueLbl.RALVONOContextMenu = null;
			hueValueLbl.Name = "hueValueLbl";
			// 
			// satValueLbl
			// 
			resources.ApplyResources(satValueLbl, "satValueLbl");
			satValueLbl.RALVONOContextMenu = null;
			satValueLbl.Name = "satValueLbl";
			// 
			// hue
			// 
			resources.ApplyResources(hue, "hue");
			hue.CursorUser = Cursors.Default;
			hue.FillColor = Color.Empty;
			hue.GradientFillColor_1 = Color.Empty;
			hue.GradientFillColor_2 = Color.Empty;
			hue.IsSizeable = false;
			hue.RALVONOContextMenu = null;
			hue.Maximum = 180;
			hue.Minimum = -180;
			hue.Name = "hue";
			hue.RangeHeight = 6;
			hue.TickFrequency = 180;
			hue.TrackerHeight = 10;
			hue.TrackerPos = 168;
			hue.TrackerWidth = 10;
			hue.TransparentBackround = true;
			hue.ValueWithoutEvent = 0;
			// 
			// saturation
			// 
			resources.ApplyResources(saturation, "saturation");
			saturation.CursorUser = Cursors.Default;
			saturation.FillColor = Color.Empty;
			saturation.GradientFillColor_1 = Color.Empty;
			saturation.GradientFillColor_2 = Color.Empty;
			saturation.IsSizeable = false;
			saturation.RALVONOContextMenu = null;
			saturation.Maximum = 1000;
			saturation.Minimum = -1000;
			saturation.Name = "saturation";
			saturation.RangeHeight = 6;
			saturation.TickFrequency = 1000;
			saturation.TrackerHeight = 10;
			saturation.TrackerPos = 168;
			saturation.TrackerWidth = 10;
			saturation.TransparentBackround = true;
			saturation.ValueWithoutEvent = 0;
			// 
			// satLbl
			// 
			resources.ApplyResources(satLbl, "satLbl");
			satLbl.RALVONOContextMenu = null;
			satLbl.Name = "satLbl";
			// 
			// hueLbl
			// 
			resources.ApplyResources(hueLbl, "hueLbl");
			hueLbl.RALVONOContextMenu = null;
			hueLbl.Name = "hueLbl";
			// 
			// rotate
			// 
			resources.ApplyResources(rotate, "rotate");
			rotate.Maximum = new decimal(new int[] {
			                                       	360,
			                                       	0,
			                                       	0,
			                                       	0
			                                       });
			rotate.Minimum = new decimal(new int[] {
			                                       	360,
			                                       	0,
			                                       	0,
			                                       	-2147483648
			                                       });
			rotate.Name = "rotate";
			rotate.ValueChanged += rotateUpDown_ValueChanged;
			// 
			// rotateLbl
			// 
			resources.ApplyResources(rotateLbl, "rotateLbl");
			rotateLbl.RALVONOContextMenu = null;
			rotateLbl.Name = "rotateLbl";
			// 
			// flipVertBtn
			// 
			flipVertBtn.BackColor = Color.FromArgb(((Int32)(((Byte)(212)))), ((Int32)(((Byte)(211)))), ((Int32)(((Byte)(204)))));
			flipVertBtn.CornerType = RoundedCorner.Corner4Round;
			flipVertBtn.FixAlignment = true;
			flipVertBtn.FixButtonSize = ButtonSize.BIG;
			resources.ApplyResources(flipVertBtn, "flipVertBtn");
			flipVertBtn.ForeColor = Color.FromArgb(((Int32)(((Byte)(255)))), ((Int32)(((Byte)(255)))), ((Int32)(((Byte)(255)))));
			flipVertBtn.RALVONOContextMenu = null;
			flipVertBtn.Name = "flipVertBtn";
			flipVertBtn.SecondTextLine = "";
			flipVertBtn.UseVisualStyleBackColor = false;
			flipVertBtn.Valid = false;
			flipVertBtn.Click += FlipImage;
			// 
			// flipHorizBtn
			// 
			flipHorizBtn.BackColor = Color.FromArgb(((Int32)(((Byte)(212)))), ((Int32)(((Byte)(211)))), ((Int32)(((Byte)(204)))));
			flipHorizBtn.CornerType = RoundedCorner.Corner4Round;
			flipHorizBtn.FixAlignment = true;
			flipHorizBtn.FixButtonSize = ButtonSize.BIG;
			resources.ApplyResources(flipHorizBtn, "flipHorizBtn");
			flipHorizBtn.ForeColor = Color.FromArgb(((Int32)(((Byte)(255)))), ((Int32)(((Byte)(255)))), ((Int32)(((Byte)(255)))));
			flipHorizBtn.RALVONOContextMenu = null;
			flipHorizBtn.Name = "flipHorizBtn";
			flipHorizBtn.SecondTextLine = "";
			flipHorizBtn.UseVisualStyleBackColor = false;
			flipHorizBtn.Valid = false;
			flipHorizBtn.Click += FlipImage;
			// 
			// restoreButton
			// 
			restoreButton.BackColor = Color.FromArgb(((Int32)(((Byte)(212)))), ((Int32)(((Byte)(211)))), ((Int32)(((Byte)(204)))));
			restoreButton.CornerType = RoundedCorner.Corner4Round;
			restoreButton.FixAlignment = true;
			restoreButton.FixButtonSize = ButtonSize.BIG;
			resources.ApplyResources(restoreButton, "restoreButton");
			restoreButton.ForeColor = Color.FromArgb(((Int32)(((Byte)(255)))), ((Int32)(((Byte)(255)))), ((Int32)(((Byte)(255)))));
			restoreButton.RALVONOContextMenu = null;
			restoreButton.Name = "restoreButton";
			restoreButton.SecondTextLine = "";
			restoreButton.UseVisualStyleBackColor = false;
			restoreButton.Valid = false;
			restoreButton.Click += RevertToOriginal;
			// 
			// convertToColour
			// 
			resources.ApplyResources(convertToColour, "convertToColour");
			convertToColour.BackColor = Color.FromArgb(((Int32)(((Byte)(212)))), ((Int32)(((Byte)(211)))), ((Int32)(((Byte)(204)))));
			convertToColour.CornerType = RoundedCorner.Corner4Round;
			convertToColour.FixAlignment = true;
			convertToColour.FixButtonSize = ButtonSize.BIG;
			convertToColour.ForeColor = Color.FromArgb(((Int32)(((Byte)(255)))), ((Int32)(((Byte)(255)))), ((Int32)(((Byte)(255)))));
			convertToColour.RALVONOContextMenu = null;
			convertToColour.Name = "convertToColour";
			convertToColour.SecondTextLine = "";
			convertToColour.UseVisualStyleBackColor = false;
			convertToColour.Valid = false;
			convertToColour.Click += ConvertBitDepth;
			// 
			// brightnessPanel
			// 
			brightnessPanel.Animation = true;
			brightnessPanel.BackColor = Color.FromArgb(((Int32)(((Byte)(212)))), ((Int32)(((Byte)(211)))), ((Int32)(((Byte)(204)))));
			brightnessPanel.CaptionAsLink = false;
			brightnessPanel.CaptionLine = true;
			brightnessPanel.Controls.Add(gammaTrack);
			brightnessPanel.Controls.Add(contrastValueLbl);
			brightnessPanel.Controls.Add(brightnessLbl);
			brightnessPanel.Controls.Add(gammaValueLbl);
			brightnessPanel.Controls.Add(contrastLbl);
			brightnessPanel.Controls.Add(brightnessValueLbl);
			brightnessPanel.Controls.Add(gammaLbl);
			brightnessPanel.Controls.Add(brightness);
			brightnessPanel.Controls.Add(contrast);
			brightnessPanel.CornerType = RoundedCorner.Corner4Round;
			brightnessPanel.ExtendedHeight = 202;
			brightnessPanel.Floating = false;
			brightnessPanel.FloatingState = false;
			resources.ApplyResources(brightnessPanel, "brightnessPanel");
			brightnessPanel.HelpIcon = false;
			brightnessPanel.RALVONOContextMenu = null;
			brightnessPanel.MdiParent = null;
			brightnessPanel.Name = "brightnessPanel";
			brightnessPanel.Opacity = 0;
			brightnessPanel.Owner = null;
			brightnessPanel.PanelState = ControlPanelState.Extended;
			brightnessPanel.PanelStyle = ControlPanelStyle.Windows;
			brightnessPanel.ShowInTaskbar = false;
			brightnessPanel.Steps = 3;
			brightnessPanel.TopMost = false;
			brightnessPanel.UseBackColor = false;
			// 
			// hsiPanel
			// 
			hsiPanel.Animation = true;
			hsiPanel.BackColor = Color.FromArgb(((Int32)(((Byte)(212)))), ((Int32)(((Byte)(211)))), ((Int32)(((Byte)(204)))));
			hsiPanel.CaptionAsLink = false;
			hsiPanel.CaptionLine = true;
			hsiPanel.Controls.Add(intensity);
			hsiPanel.Controls.Add(saturation);
			hsiPanel.Controls.Add(intensityLbl);
			hsiPanel.Controls.Add(satValueLbl);
			hsiPanel.Controls.Add(hue);
			hsiPanel.Controls.Add(convertToColour);
			hsiPanel.Controls.Add(intensityValueLbl);
			hsiPanel.Controls.Add(hueLbl);
			hsiPanel.Controls.Add(hueValueLbl);
			hsiPanel.Controls.Add(satLbl);
			hsiPanel.CornerType = RoundedCorner.Corner4Round;
			hsiPanel.ExtendedHeight = 236;
			hsiPanel.Floating = false;
			hsiPanel.FloatingState = false;
			resources.ApplyResources(hsiPanel, "hsiPanel");
			hsiPanel.HelpIcon = false;
			hsiPanel.RALVONOContextMenu = null;
			hsiPanel.MdiParent = null;
			hsiPanel.Name = "hsiPanel";
			hsiPanel.Opacity = 0;
			hsiPanel.Owner = null;
			hsiPanel.PanelState = ControlPanelState.Extended;
			hsiPanel.PanelStyle = ControlPanelStyle.Windows;
			hsiPanel.ShowInTaskbar = false;
			hsiPanel.Steps = 3;
			hsiPanel.TopMost = false;
			hsiPanel.UseBackColor = false;
			// 
			// orientationPanel
			// 
			orientationPanel.Animation = true;
			orientationPanel.BackColor = Color.FromArgb(((Int32)(((Byte)(212)))), ((Int32)(((Byte)(211)))), ((Int32)(((Byte)(204)))));
			orientationPanel.CaptionAsLink = false;
			orientationPanel.CaptionLine = true;
			orientationPanel.Controls.Add(flipVertBtn);
			orientationPanel.Controls.Add(flipHorizBtn);
			orientationPanel.Controls.Add(rotate);
			orientationPanel.Controls.Add(rotateLbl);
			orientationPanel.CornerType = RoundedCorner.Corner4Round;
			orientationPanel.ExtendedHeight = 138;
			orientationPanel.Floating = false;
			orientationPanel.FloatingState = false;
			resources.ApplyResources(orientationPanel, "orientationPanel");
			orientationPanel.HelpIcon = false;
			orientationPanel.RALVONOContextMenu = null;
			orientationPanel.MdiParent = null;
			orientationPanel.Name = "orientationPanel";
			orientationPanel.Opacity = 0;
			orientationPanel.Owner = null;
			orientationPanel.PanelState = ControlPanelState.Extended;
			orientationPanel.PanelStyle = ControlPanelStyle.Windows;
			orientationPanel.ShowInTaskbar = false;
			orientationPanel.Steps = 3;
			orientationPanel.TopMost = false;
			orientationPanel.UseBackColor = false;
			// 
			// optionsPanel
			// 
			optionsPanel.Animation = true;
			optionsPanel.BackColor = Color.FromArgb(((Int32)(((Byte)(212)))), ((Int32)(((Byte)(211)))), ((Int32)(((Byte)(204)))));
			optionsPanel.CaptionAsLink = false;
			optionsPanel.CaptionLine = true;
			optionsPanel.Controls.Add(applyBtn);
			optionsPanel.Controls.Add(restoreButton);
			optionsPanel.CornerType = RoundedCorner.Corner4Round;
			optionsPanel.ExtendedHeight = 69;
			optionsPanel.Floating = false;
			optionsPanel.FloatingState = false;
			resources.ApplyResources(optionsPanel, "optionsPanel");
			optionsPanel.HelpIcon = false;
			optionsPanel.RALVONOContextMenu = null;
			optionsPanel.MdiParent = null;
			optionsPanel.Name = "optionsPanel";
			optionsPanel.Opacity = 0;
			optionsPanel.Owner = null;
			optionsPanel.PanelState = ControlPanelState.Extended;
			optionsPanel.PanelStyle = ControlPanelStyle.Classical;
			optionsPanel.ShowInTaskbar = false;
			optionsPanel.Steps = 3;
			optionsPanel.TopMost = false;
			optionsPanel.UseBackColor = false;
			// 
			// applyBtn
			// 
			applyBtn.BackColor = Color.FromArgb(((Int32)(((Byte)(212)))), ((Int32)(((Byte)(211)))), ((Int32)(((Byte)(204)))));
			applyBtn.CornerType = RoundedCorner.Corner4Round;
			applyBtn.FixAlignment = true;
			applyBtn.FixButtonSize = ButtonSize.BIG;
			resources.ApplyResources(applyBtn, "applyBtn");
			applyBtn.ForeColor = Color.FromArgb(((Int32)(((Byte)(255)))), ((Int32)(((Byte)(255)))), ((Int32)(((Byte)(255)))));
			applyBtn.RALVONOContextMenu = null;
			applyBtn.Name = "applyBtn";
			applyBtn.SecondTextLine = "";
			applyBtn.UseVisualStyleBackColor = false;
			applyBtn.Valid = false;
			applyBtn.Click += applyBtn_Click;
			// 
			// cropPanel
			// 
			cropPanel.Animation = true;
			cropPanel.BackColor = Color.FromArgb(((Int32)(((Byte)(212)))), ((Int32)(((Byte)(211)))), ((Int32)(((Byte)(204)))));
			cropPanel.CaptionAsLink = false;
			cropPanel.CaptionLine = true;
			cropPanel.Controls.Add(cropRegionLabel);
			cropPanel.Controls.Add(startCrop);
			cropPanel.Controls.Add(finishCrop);
			cropPanel.Controls.Add(cancelCrop);
			cropPanel.CornerType = RoundedCorner.Corner4Round;
			cropPanel.ExtendedHeight = 106;
			cropPanel.Floating = false;
			cropPanel.FloatingState = false;
			resources.ApplyResources(cropPanel, "cropPanel");
			cropPanel.HelpIcon = false;
			cropPanel.RALVONOContextMenu = null;
			cropPanel.MdiParent = null;
			cropPanel.Name = "cropPanel";
			cropPanel.Opacity = 0;
			cropPanel.Owner = null;
			cropPanel.PanelState = ControlPanelState.Extended;
			cropPanel.PanelStyle = ControlPanelStyle.Windows;
			cropPanel.ShowInTaskbar = false;
			cropPanel.Steps = 3;
			cropPanel.TopMost = false;
			cropPanel.UseBackColor = false;
			// 
			// cropRegionLabel
			// 
			resources.ApplyResources(cropRegionLabel, "cropRegionLabel");
			cropRegionLabel.RALVONOContextMenu = null;
			cropRegionLabel.Name = "cropRegionLabel";
			// 
			// startCrop
			// 
			startCrop.BackColor = Color.FromArgb(((Int32)(((Byte)(212)))), ((Int32)(((Byte)(211)))), ((Int32)(((Byte)(204)))));
			startCrop.CornerType = RoundedCorner.Corner4Round;
			startCrop.FixAlignment = true;
			startCrop.FixButtonSize = ButtonSize.BIG;
			resources.ApplyResources(startCrop, "startCrop");
			startCrop.ForeColor = Color.FromArgb(((Int32)(((Byte)(255)))), ((Int32)(((Byte)(255)))), ((Int32)(((Byte)(255)))));
			startCrop.RALVONOContextMenu = null;
			startCrop.Name = "startCrop";
			startCrop.SecondTextLine = "";
			startCrop.UseVisualStyleBackColor = false;
			startCrop.Valid = false;
			startCrop.Click += startCrop_Click;
			// 
			// finishCrop
			// 
			finishCrop.BackColor = Color.FromArgb(((Int32)(((Byte)(212)))), ((Int32)(((Byte)(211)))), ((Int32)(((Byte)(204)))));
			finishCrop.CornerType = RoundedCorner.Corner4Round;
			resources.ApplyResources(finishCrop, "finishCrop");
			finishCrop.FixAlignment = true;
			finishCrop.FixButtonSize = ButtonSize.BIG;
			finishCrop.ForeColor = Color.FromArgb(((Int32)(((Byte)(255)))), ((Int32)(((Byte)(255)))), ((Int32)(((Byte)(255)))));
			finishCrop.RALVONOContextMenu = null;
			finishCrop.Name = "finishCrop";
			finishCrop.SecondTextLine = "";
			finishCrop.UseVisualStyleBackColor = false;
			finishCrop.Valid = false;
			finishCrop.Click += finishCrop_Click;
			// 
			// cancelCrop
			// 
			cancelCrop.BackColor = Color.FromArgb(((Int32)(((Byte)(212)))), ((Int32)(((Byte)(211)))), ((Int32)(((Byte)(204)))));
			cancelCrop.CornerType = RoundedCorner.Corner4Round;
			resources.ApplyResources(cancelCrop, "cancelCrop");
			cancelCrop.FixAlignment = true;
			cancelCrop.FixButtonSize = ButtonSize.BIG;
			cancelCrop.ForeColor = Color.FromArgb(((Int32)(((Byte)(255)))), ((Int32)(((Byte)(255)))), ((Int32)(((Byte)(255)))));
			cancelCrop.RALVONOContextMenu = null;
			cancelCrop.Name = "cancelCrop";
			cancelCrop.SecondTextLine = "";
			cancelCrop.UseVisualStyleBackColor = false;
			cancelCrop.Valid = false;
			cancelCrop.Click += cancelCrop_Click;
			// 
			// LASProcessingCtrl
			// 
			Controls.Add(cropPanel);
			Controls.Add(optionsPanel);
			Controls.Add(orientationPanel);
			Controls.Add(hsiPanel);
			Controls.Add(brightnessPanel);
			Name = "LASProcessingCtrl";
			resources.ApplyResources(this, "$this");
			((ISupportInitialize)(gammaTrack)).EndInit();
			((ISupportInitialize)(contrast)).EndInit();
			((ISupportInitialize)(brightness)).EndInit();
			((ISupportInitialize)(intensity)).EndInit();
			((ISupportInitialize)(hue)).EndInit();
			((ISupportInitialize)(saturation)).EndInit();
			((ISupportInitialize)(rotate)).EndInit();
			brightnessPanel.ResumeLayout(false);
			brightnessPanel.PerformLayout();
			hsiPanel.ResumeLayout(false);
			hsiPanel.PerformLayout();
			orientationPanel.ResumeLayout(false);
			orientationPanel.PerformLayout();
			optionsPanel.ResumeLayout(false);
			optionsPanel.PerformLayout();
			cropPanel.ResumeLayout(false);
			cropPanel.PerformLayout();
			ResumeLayout(false);
		}
	}
}
