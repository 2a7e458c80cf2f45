/*
 * A user control for picking a visible wavelength and turning it into an RGB colour. A track bar
 * limited to 380–780 holds the wavelength, and a label mirrors its value. Dragging the bar updates
 * the label and raises WavelengthChanged. The Wavelength property reads or sets the bar, and
 * exceptions in the properties are traced rather than thrown. RGBColour turns the bar value into a
 * colour on every read. It maps the wavelength to linear band values, scales them down near both
 * ends of the range, and applies a gamma curve in Adjust.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using GUI = VelmeTro.GUI;
using VelmeTro.Framework.Diagnostics;
using System;

namespace VelmeTro.Framework
{
	/// <summary>
	/// This control gets the RGB colour of the defined wavelength.
	/// </summary>
	public class WavelengthColourPickerCtrl : UserControl
	{
		#region Fields

		/// <summary>
		/// Its TraceVerbose value is passed as the first argument to each IxleNor call that
		/// brackets the methods here.
		/// </summary>
		protected TraceSwitch theTraceSwitcher = new TraceSwitch("WavelengthColourPickerCtrl", "The Alrinor 'WavelengthColourPickerCtrl' Tracer");
        
        /// <summary>
        /// Maximum intensity of colour.
        /// </summary>
        private int intensityMax;
        
        /// <summary>
        /// The gamma value (controls brightness).
        /// </summary>
        private double gamma;
        
        /// <summary>
        /// Phase velocity difference related factor.
        /// </summary>
        private double factor;
        
        /// <summary>
        /// rgbValue of the colour filter for the entered wavelength
        /// </summary> 
        private Color rgbValue;

		#endregion Fields
    
        #region Events

        /// <summary>
        /// This event is fired when the wavelength has changed.
        /// </summary>
        public event EventHandler WavelengthChanged;

        #endregion Events
    

        #region Constructor
        /// <summary>
        /// default constructor
        /// </summary>
        public WavelengthColourPickerCtrl()
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "WavelengthColourPickerCtrl::WavelengthColourPickerCtrl()");
            IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Views/WavelengthColourPicker/WavelengthColourPickerCtrl.cs 6     13/12/04 11:46 Jsmith $");

            InitializeComponent();

            // 255 is the top channel value and 0.8 the exponent Adjust applies; rgbValue stays
            // Color.Empty until RGBColour first computes a colour.
            intensityMax = 255;
            gamma = 0.8;
            rgbValue = Color.Empty;
            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "WavelengthColourPickerCtrl::WavelengthColourPickerCtrl()");
        }

        #endregion Constructor

        #region Release Resources

        protected override void Dispose(bool disposing)
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "WavelengthColourPickerCtrl::Dispose( disposing({0}) )", disposing);

            // InitializeComponent never assigns components, so it stays null and the null check
            // keeps this from throwing.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "WavelengthColourPickerCtrl::Dispose( disposing({0}) )", disposing);
        }


        /// <summary>
        /// Destructor
        /// </summary>
        public void Destroy()
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "WavelengthColourPickerCtrl::Destroy()");

            // The destruction is now done in the Dispose Method.

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "WavelengthColourPickerCtrl::Destroy()");
        }
        #endregion Release Resources

        #region AddControl
        /// <summary>
        /// Adds a list of controls.
        /// </summary>
        /// <param name="aryOfObj">list of controls that needs to be added</param> 
        public void AddControl(Control[] aryOfObj)
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "WavelengthColourPickerCtrl::AddControl( aryOfObj({0}) )", (object[])aryOfObj);

            // The added controls are appended after the five designer-created children, keeping
            // whatever location and size they already have.
            this.Controls.AddRange(aryOfObj);

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "WavelengthColourPickerCtrl::AddControl()");
        }

        #endregion AddControl

        #region Properties
        public int Wavelength
        {
            get
            {
                // If reading the track bar throws, the exception is traced and -1 is returned
                // instead.
                int returnValue = -1;
                try
                {
                    returnValue = wavelengthPicker.Value;
                } 
                catch (Exception exc)
                {
                    IxleNor.Trace(true, "Message: {0};\n  Source: {1};\n  StackTrace: {2}", exc.Message, exc.Source, exc.StackTrace);
                }
                return returnValue;
            }
            set
            {
                // Values outside Minimum..Maximum (380..780 after InitializeComponent) are dropped
                // silently; setting Value in code does not raise Scroll, so WavelengthChanged is
                // not fired here.
                try
                {
                    // Ensure, it's covered by track bar.
                    if ((wavelengthPicker.Minimum <= value)
						&& (wavelengthPicker.Maximum >= value))
					{
						wavelengthPicker.Value = value;
						wavelengthValueLbl.Text = wavelengthPicker.Value.ToString();
					}
				} 
				catch (Exception exc)
				{
					IxleNor.Trace(true, "Message: {0};\n  Source: {1};\n  StackTrace: {2}", exc.Message, exc.Source, exc.StackTrace);
				}
            }
        }

        public Color RGBColour
        {
            get 
            {
                // The colour is recomputed from the track bar on every read; if that throws, the
                // last stored colour, initially Color.Empty, is returned.
                try
                {
                    int wavelength = wavelengthPicker.Value;
                    int red = 0;
                    int blue = 0;
                    int green = 0; 
                    WavelengthToRGB(wavelength, ref red, ref green, ref blue);
                    // FromArgb with three arguments gives alpha 255; each channel is 0..255
                    // because band value times factor never exceeds 1.
                    rgbValue = Color.FromArgb(red,green,blue);
                } 
                catch (Exception exc)
                {
                    IxleNor.Trace(true, "Message: {0};\n  Source: {1};\n  StackTrace: {2}", exc.Message, exc.Source, exc.StackTrace);
                }
                return rgbValue;
            }
        }
        #endregion Properties

        #region Component Designer generated code

        private GUI.RALVONOPictureBox ralvonoPictureBox1;
        private GUI.RALVONOLabel ralvonoLabel1;
        /// <summary>
        /// The only store of the wavelength; InitializeComponent sets range 380–780, start 380,
        /// small step 5 and large step 50.
        /// </summary>
        private TrackBar wavelengthPicker;
        private GUI.RALVONOLabel wavelengthValueLbl;
        private GUI.RALVONOLabel ralvonoLabel2;
        
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Initializes the components.
        /// </summary>
        private void InitializeComponent()
        { 
            ResourceManager resources = new ResourceManager(typeof(WavelengthColourPickerCtrl));
            this.wavelengthPicker = new TrackBar();
            this.ralvonoPictureBox1 = new VelmeTro.GUI.RALVONOPictureBox();
            this.ralvonoLabel1 = new VelmeTro.GUI.RALVONOLabel();
            this.wavelengthValueLbl = new VelmeTro.GUI.RALVONOLabel();
            this.ralvonoLabel2 = new VelmeTro.GUI.RALVONOLabel();
            ((ISupportInitialize)(this.wavelengthPicker)).BeginInit();
            this.SuspendLayout();
            // 
            // wavelengthPicker
            // 
            this.wavelengthPicker.AccessibleDescription = ((string)(resources.GetObject("wavelengthPicker.AccessibleDescription")));
            this.wavelengthPicker.AccessibleName = ((string)(resources.GetObject("wavelengthPicker.AccessibleName")));
            this.wavelengthPicker.Anchor = ((AnchorStyles)(resources.GetObject("wavelengthPicker.Anchor")));
            this.wavelengthPicker.BackgroundImage = ((Image)(resources.GetObject("wavelengthPicker.BackgroundImage")));
            this.wavelengthPicker.Dock = ((DockStyle)(resources.GetObject("wavelengthPicker.Dock")));
            this.wavelengthPicker.Enabled = ((bool)(resources.GetObject("wavelengthPicker.Enabled")));
            this.wavelengthPicker.Font = ((Font)(resources.GetObject("wavelengthPicker.Font")));
            this.wavelengthPicker.ImeMode = ((ImeMode)(resources.GetObject("wavelengthPicker.ImeMode")));
            this.wavelengthPicker.LargeChange = 50;
            this.wavelengthPicker.Location = ((Point)(resources.GetObject("wavelengthPicker.Location")));
            this.wavelengthPicker.Maximum = 780;
            this.wavelengthPicker.Minimum = 380;
            this.wavelengthPicker.Name = "wavelengthPicker";
            this.wavelengthPicker.Orientation = ((Orientation)(resources.GetObject("wavelengthPicker.Orientation")));
            this.wavelengthPicker.RightToLeft = ((RightToLeft)(resources.GetObject("wavelengthPicker.RightToLeft")));
            this.wavelengthPicker.Size = ((Size)(resources.GetObject("wavelengthPicker.Size")));
            this.wavelengthPicker.SmallChange = 5;
            this.wavelengthPicker.TabIndex = ((int)(resources.GetObject("wavelengthPicker.TabIndex")));
            this.wavelengthPicker.Text = resources.GetString("wavelengthPicker.Text");
            this.wavelengthPicker.TickFrequency = 0;
            this.wavelengthPicker.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.wavelengthPicker.Value = 380;
            this.wavelengthPicker.Visible = ((bool)(resources.GetObject("wavelengthPicker.Visible")));
            this.wavelengthPicker.Scroll += new EventHandler(this.wavelengthPicker_Scroll);
            // 
            // ralvonoPictureBox1
            // 
            this.ralvonoPictureBox1.AccessibleDescription = ((string)(resources.GetObject("ralvonoPictureBox1.AccessibleDescription")));
            this.ralvonoPictureBox1.AccessibleName = ((string)(resources.GetObject("ralvonoPictureBox1.AccessibleName")));
            this.ralvonoPictureBox1.Anchor = ((AnchorStyles)(resources.GetObject("ralvonoPictureBox1.Anchor")));
            this.ralvonoPictureBox1.BackgroundImage = ((Image)(resources.GetObject("ralvonoPictureBox1.BackgroundImage")));
            this.ralvonoPictureBox1.Dock = ((DockStyle)(resources.GetObject("ralvonoPictureBox1.Dock")));
            this.ralvonoPictureBox1.Enabled = ((bool)(resources.GetObject("ralvonoPictureBox1.Enabled")));
            this.ralvonoPictureBox1.Font = ((Font)(resources.GetObject("ralvonoPictureBox1.Font")));
            this.ralvonoPictureBox1.Image = ((Image)(resources.GetObject("ralvonoPictureBox1.Image")));
            this.ralvonoPictureBox1.ImeMode = ((ImeMode)(resources.GetObject("ralvonoPictureBox1.ImeMode")));
            this.ralvonoPictureBox1.RALVONOContextMenu = VelmeTro.GUI.RALVONOContextMenu.NONE;
            this.ralvonoPictureBox1.Location = ((Point)(resources.GetObject("ralvonoPictureBox1.Location")));
            this.ralvonoPictureBox1.Name = "ralvonoPictureBox1";
            this.ralvonoPictureBox1.RightToLeft = ((RightToLeft)(resources.GetObject("ralvonoPictureBox1.RightToLeft")));
            this.ralvonoPictureBox1.Size = ((Size)(resources.GetObject("ralvonoPictureBox1.Size")));
            this.ralvonoPictureBox1.SizeMode = ((PictureBoxSizeMode)(resources.GetObject("ralvonoPictureBox1.SizeMode")));
            this.ralvonoPictureBox1.TabIndex = ((int)(resources.GetObject("ralvonoPictureBox1.TabIndex")));
            this.ralvonoPictureBox1.TabStop = false;
            this.ralvonoPictureBox1.Text = resources.GetString("ralvonoPictureBox1.Text");
            this.ralvonoPictureBox1.Visible = ((bool)(resources.GetObject("ralvonoPictureBox1.Visible")));
            this.ralvonoPictureBox1.Click += new EventHandler(this.ralvonoPictureBox1_Click);
            // 
            // ralvonoLabel1
            // 
            this.ralvonoLabel1.AccessibleDescription = ((string)(resources.GetObject("ralvonoLabel1.AccessibleDescription")));
            this.ralvonoLabel1.AccessibleName = ((string)(resources.GetObject("ralvonoLabel1.AccessibleName")));
            this.ralvonoLabel1.Anchor = ((AnchorStyles)(resources.GetObject("ralvonoLabel1.Anchor")));
            this.ralvonoLabel1.AutoSize = ((bool)(resources.GetObject("ralvonoLabel1.AutoSize")));
            this.ralvonoLabel1.Dock = ((DockStyle)(resources.GetObject("ralvonoLabel1.Dock")));
            this.ralvonoLabel1.Enabled = ((bool)(resources.GetObject("ralvonoLabel1.Enabled")));
            this.ralvonoLabel1.Font = ((Font)(resources.GetObject("ralvonoLabel1.Font")));
            this.ralvonoLabel1.Image = ((Image)(resources.GetObject("ralvonoLabel1.Image")));
            this.ralvonoLabel1.ImageAlign = ((ContentAlignment)(resources.GetObject("ralvonoLabel1.ImageAlign")));
            this.ralvonoLabel1.ImageIndex = ((int)(resources.GetObject("ralvonoLabel1.ImageIndex")));
            this.ralvonoLabel1.ImeMode = ((ImeMode)(resources.GetObject("ralvonoLabel1.ImeMode")));
            this.ralvonoLabel1.RALVONOContextMenu = VelmeTro.GUI.RALVONOContextMenu.NONE;
            this.ralvonoLabel1.Location = ((Point)(resources.GetObject("ralvonoLabel1.Location")));
            this.ralvonoLabel1.Name = "ralvonoLabel1";
            this.ralvonoLabel1.RightToLeft = ((RightToLeft)(resources.GetObject("ralvonoLabel1.RightToLeft")));
            this.ralvonoLabel1.Size = ((Size)(resources.GetObject("ralvonoLabel1.Size")));
            this.ralvonoLabel1.TabIndex = ((int)(resources.GetObject("ralvonoLabel1.TabIndex")));
            this.ralvonoLabel1.Text = resources.GetString("ralvonoLabel1.Text");
            this.ralvonoLabel1.TextAlign = ((ContentAlignment)(resources.GetObject("ralvonoLabel1.TextAlign")));
            this.ralvonoLabel1.Visible = ((bool)(resources.GetObject("ralvonoLabel1.Visible")));
            // 
            // wavelengthValueLbl
            // 
            this.wavelengthValueLbl.AccessibleDescription = ((string)(resources.GetObject("wavelengthValueLbl.AccessibleDescription")));
            this.wavelengthValueLbl.AccessibleName = ((string)(resources.GetObject("wavelengthValueLbl.AccessibleName")));
            this.wavelengthValueLbl.Anchor = ((AnchorStyles)(resources.GetObject("wavelengthValueLbl.Anchor")));
            this.wavelengthValueLbl.AutoSize = ((bool)(resources.GetObject("wavelengthValueLbl.AutoSize")));
            this.wavelengthValueLbl.Dock = ((DockStyle)(resources.GetObject("wavelengthValueLbl.Dock")));
            this.wavelengthValueLbl.Enabled = ((bool)(resources.GetObject("wavelengthValueLbl.Enabled")));
            this.wavelengthValueLbl.Font = ((Font)(resources.GetObject("wavelengthValueLbl.Font")));
            this.wavelengthValueLbl.Image = ((Image)(resources.GetObject("wavelengthValueLbl.Image")));
            this.wavelengthValueLbl.ImageAlign = ((ContentAlignment)(resources.GetObject("wavelengthValueLbl.ImageAlign")));
            this.wavelengthValueLbl.ImageIndex = ((int)(resources.GetObject("wavelengthValueLbl.ImageIndex")));
            this.wavelengthValueLbl.ImeMode = ((ImeMode)(resources.GetObject("wavelengthValueLbl.ImeMode")));
            this.wavelengthValueLbl.RALVONOContextMenu = VelmeTro.GUI.RALVONOContextMenu.NONE;
            this.wavelengthValueLbl.Location = ((Point)(resources.GetObject("wavelengthValueLbl.Location")));
            this.wavelengthValueLbl.Name = "wavelengthValueLbl";
            this.wavelengthValueLbl.RightToLeft = ((RightToLeft)(resources.GetObject("wavelengthValueLbl.RightToLeft")));
            this.wavelengthValueLbl.Size = ((Size)(resources.GetObject("wavelengthValueLbl.Size")));
            this.wavelengthValueLbl.TabIndex = ((int)(resources.GetObject("wavelengthValueLbl.TabIndex")));
            this.wavelengthValueLbl.Text = resources.GetString("wavelengthValueLbl.Text");
            this.wavelengthValueLbl.TextAlign = ((ContentAlignment)(resources.GetObject("wavelengthValueLbl.TextAlign")));
            this.wavelengthValueLbl.Visible = ((bool)(resources.GetObject("wavelengthValueLbl.Visible")));
            // 
            // ralvonoLabel2
            // 
            this.ralvonoLabel2.AccessibleDescription = ((string)(resources.GetObject("ralvonoLabel2.AccessibleDescription")));
            this.ralvonoLabel2.AccessibleName = ((string)(resources.GetObject("ralvonoLabel2.AccessibleName")));
            this.ralvonoLabel2.Anchor = ((AnchorStyles)(resources.GetObject("ralvonoLabel2.Anchor")));
            this.ralvonoLabel2.AutoSize = ((bool)(resources.GetObject("ralvonoLabel2.AutoSize")));
            this.ralvonoLabel2.Dock = ((DockStyle)(resources.GetObject("ralvonoLabel2.Dock")));
            this.ralvonoLabel2.Enabled = ((bool)(resources.GetObject("ralvonoLabel2.Enabled")));
            this.ralvonoLabel2.Font = ((Font)(resources.GetObject("ralvonoLabel2.Font")));
            this.ralvonoLabel2.Image = ((Image)(resources.GetObject("ralvonoLabel2.Image")));
            this.ralvonoLabel2.ImageAlign = ((ContentAlignment)(resources.GetObject("ralvonoLabel2.ImageAlign")));
            this.ralvonoLabel2.ImageIndex = ((int)(resources.GetObject("ralvonoLabel2.ImageIndex")));
            this.ralvonoLabel2.ImeMode = ((ImeMode)(resources.GetObject("ralvonoLabel2.ImeMode")));
            this.ralvonoLabel2.RALVONOContextMenu = VelmeTro.GUI.RALVONOContextMenu.NONE;
            this.ralvonoLabel2.Location = ((Point)(resources.GetObject("ralvonoLabel2.Location")));
            this.ralvonoLabel2.Name = "ralvonoLabel2";
            this.ralvonoLabel2.RightToLeft = ((RightToLeft)(resources.GetObject("ralvonoLabel2.RightToLeft")));
            this.ralvonoLabel2.Size = ((Size)(resources.GetObject("ralvonoLabel2.Size")));
            this.ralvonoLabel2.TabIndex = ((int)(resources.GetObject("ralvonoLabel2.TabIndex")));
            this.ralvonoLabel2.Text = resources.GetString("ralvonoLabel2.Text");
            this.ralvonoLabel2.TextAlign = ((ContentAlignment)(resources.GetObject("ralvonoLabel2.TextAlign")));
            this.ralvonoLabel2.Visible = ((bool)(resources.GetObject("ralvonoLabel2.Visible")));
            // 
            // WavelengthColourPickerCtrl
            // 
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.ralvonoLabel1);
            this.Controls.Add(this.ralvonoLabel2);
            this.Controls.Add(this.wavelengthValueLbl);
            this.Controls.Add(this.ralvonoPictureBox1);
            this.Controls.Add(this.wavelengthPicker);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((Point)(resources.GetObject("$this.Location")));
            this.Name = "WavelengthColourPickerCtrl";
            this.RightToLeft = ((RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((Size)(resources.GetObject("$this.Size")));
            ((ISupportInitialize)(this.wavelengthPicker)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion Component Designer generated code



        #region Event handling

        /// <summary>
        /// Runs on user dragging; the label is updated before subscribers are notified, and they
        /// get an empty EventArgs and read Wavelength or RGBColour themselves.
        /// </summary>
        private void wavelengthPicker_Scroll(object sender, EventArgs e)
        {
            wavelengthValueLbl.Text = wavelengthPicker.Value.ToString();
			if (WavelengthChanged != null)
			{
				EventArgs wavelengthEventArgs = new EventArgs();
				WavelengthChanged(this, wavelengthEventArgs);
			}
        }

        #endregion Event handling

        #region Methods
        /// <summary>
        /// Converts the wavelength into RGB values.
        /// </summary>
        /// <param name="wavelength">The wavelength to be converted.</param>
        /// <param name="r">Red</param>
        /// <param name="g">Green</param>
        /// <param name="b">Blue</param>
        /// <remarks>This algorithm was based on "Spectrum of Light."</remarks>
        private void WavelengthToRGB(int wavelength, ref int r, ref int g, ref int b)
        {
            // Band boundaries are integers, so each band ends one below the next start, e.g. red
            // at 439 is 1/60, next to 0 at 440.
            double blue = 0;
            double green = 0; 
            double red = 0;
            double iTempWave = Convert.ToDouble(wavelength);

            //calculate RGB values
            if ((380 <= wavelength) && (wavelength <= 439))
            {
                red = -((iTempWave-440)/(440-380));
                green = 0;
                blue = 1;
            }
            else if ((440 <= wavelength) && (wavelength <= 489))
            {
                red = 0;
                green = (iTempWave - 440) / (490 - 440);
                blue = 1;
            }
            else if ((490 <= wavelength) && (wavelength <= 509))
            {
                red = 0;
                green = 1;
                blue = -((iTempWave - 510) / (510 - 490));
            }
            else if ((510 <= wavelength) && (wavelength <= 579))
            {
                red = ((iTempWave - 510) / (580 - 510));
                green = 1;
                blue = 0;
            }
            else if ((580 <= wavelength) && (wavelength <= 644))
            {
                red = 1;
                green = -((iTempWave - 645) / (645 - 580));
                blue = 0;
            }
            else if ((645 <= wavelength) && (wavelength <= 780))
            {
                red = 1;
                green = 0;
                blue = 0;
            }
            else
            { 
                red = 0;
                green = 0;
                blue = 0;
            }

            //shorter wavelength limiting factor
            if ((380 <= wavelength) && (wavelength <= 419))
            {
                // Edge factor ramps from 0.3 at 380 to 1 near 420, e.g. 400 gives 0.3 + 0.7 * 20 /
                // 40 = 0.65.
                factor = 0.3 + 0.7 * (iTempWave - 380) / (420 - 380);
            }
            //wavelength = 420-700nm range value unchanged as these are all max
            else if ((420 <= wavelength) && (wavelength <= 700))
            {
                factor = 1.0;
            }
            //longer wavelength limiting factor
            else if ((700 <= wavelength) && (wavelength <= 780))
            {
                // At 700 the earlier branch already yields 1.0, matching this formula, which falls
                // to 0.3 at 780.
                factor = 0.3 + 0.7 * (780 - iTempWave) / (780 - 700); 
            }
            else
            {
                // Outside 380..780 every band value is also 0, so all channels end up 0.
                factor = 0;
            }

            // Example at 400 nm: red 40/60 = 0.667 and blue 1, each times factor 0.65, raised to
            // 0.8 and scaled by 255, give (131, 0, 181).
            r = this.Adjust(red, factor);
            g = this.Adjust(green, factor);
            b = this.Adjust(blue, factor); 
        }

        /// <summary>
        /// Adjust colours for saturation.
        /// </summary>
        /// <param name="colour">The colour.</param>
        /// <param name="factor">The factor.</param>
        /// <returns>Adjusted colour.</returns>
        private int Adjust(double colour, double factor)
        {
            int returnValue = 0;
            // A zero band value returns 0 directly; otherwise for 560 nm red 50/70 = 0.714 with
            // factor 1 gives round(255 * 0.714^0.8) = 195.
            if (colour == 0.0)
            {
                returnValue = 0;
            }
            else
            {
              returnValue = (int) System.Math.Round(intensityMax * System.Math.Pow(colour*factor, gamma));
            }
            return returnValue;
        }

        #endregion Methods

        private void ralvonoPictureBox1_Click(object sender, System.EventArgs e)
        {
        
        }
    }
}
