using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using VelmeTro.GUI;
using System.Drawing.Drawing2D;

namespace VelmeTro.Framework
{
	// Summary:
	//     Represents a control used to display and set multiple values.
	public class ImageHistogramCtrl : UserControl
	{
		/// <summary>
		/// It holds a reference to Designer variables
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Indicates whether a Lower Threshold can be set or not
		/// </summary>
		private bool enableMin = false;
		/// <summary>
		/// Indicates whether a Upper Threshold can be set or not
		/// </summary>
		private bool enableMax = false;

		/// <summary>
		/// Histogram data that will be displayed for the user
		/// </summary>
		private int[] histogram = null;

		/// <summary>
		/// Histogram data for current Red channel
		/// </summary>
		private int[] rHistogram = null;

		/// <summary>
		/// Histogram data for current Blue channel
		/// </summary>
		private int[] bHistogram = null;

		/// <summary>
		/// Histogram data for current Green channel
		/// </summary>
		private int[] gHistogram = null;

		/// <summary>
		/// Gets or sets whether to apply a falseColour onto the graph or not
		/// </summary>
		private bool applyFalseColour = false;

		/// <summary>
		/// Holds the current false color value
		/// </summary>
		private Color falseColourValue = Color.Empty;

		/// <summary>
		/// It holds a reference to an RALVONOContextMenu object. By using this,
		/// the user can select options.
		/// </summary>
		private RALVONOContextMenu contextMenu;

		/// <summary>
		/// Holds the maximum count for the histogram
		/// </summary>
		private double max = 0;

		/// <summary>
		/// Holds the maximum count for the red channel histogram
		/// </summary>
		private double redMax = 0;

		/// <summary>
		/// Holds the maximum count for the green channel histogram
		/// </summary>
		private double greenMax = 0;

		/// <summary>
		/// Holds the maximum count for the blue channel histogram
		/// </summary>
		private double blueMax = 0;

		/// <summary>
		/// Holds a reference to the width for single count on the x axis
		/// </summary>
		private double lineWidth = 0;

		/// <summary>
		/// Holds a flag that indicates whether or not to show the two colored blocks on the
		/// the right and left of the threshold
		/// </summary>
		private bool displayThresholdOnHistogram = false;

		// The histogram chart
		private System.Windows.Forms.PictureBox pictureBox1;

		// The range bar that shows the threshold of the histogram. Inside of the range bar there are two small bars. These two small bars should indicate the darkness threshold and the lightness threshold inside of the image.
		private VelmeTro.GUI.RALVONOMultipleTrackBar ralvonoRangeBarCtrl1;

		/// <summary>
		/// Initializes a new instance of ImageHistogramCtrl.
		/// </summary>
		public ImageHistogramCtrl()
		{
			histogram = null;

			// ResizeRedraw, user painting and double buffering together make the control repaint
			// fully on resize without flicker.
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);

			InitializeComponent();

			ralvonoRangeBarCtrl1.CenterMark = true;

			// Only the end of a drag raises RangeChanged, so listeners are not called for every
			// intermediate thumb position.
			ralvonoRangeBarCtrl1.EndScroll += new EventHandler(ralvonoRangeBarCtrl1_EndScroll);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		// Summary:
		//     Manually destroys the control.
		public void Destroy()
		{
		}

		/// <summary>
		/// Adds a Control Array to the main Form
		/// </summary>
		/// <param name="aryOfObj">Controls to be added</param>
		public void AddControl(Control[] aryOfObj)
		{
			Controls.AddRange(aryOfObj);
		}

		/// <summary>
		/// Gets or sets whether to decorate the Histogram Graph clearly between the 
		/// Thresholds or not.
		/// </summary>
		public bool DisplayThresholdOnHistogram
		{
			get
			{
				return displayThresholdOnHistogram;
			}
			set
			{
				displayThresholdOnHistogram = value;
			}
		}

		// Summary:
		//     Gets or sets the context menu that will be used for the ImageAdjustCtrl.
		public RALVONOContextMenu ContextMenu
		{
			get
			{
				return contextMenu;
			}
			set
			{
				contextMenu = value;
			}
		}

		// Summary:
		//     Gets or sets the histogram data displayed in the ImageAdjustCtrl.
		public int[] Histogram
		{
			get
			{
				return histogram;
			}
			set
			{
				histogram = value;

				if (histogram != null)
				{
					// The slider's upper bound follows the data: a 256-entry histogram gives a
					// maximum of 255. A null histogram leaves the previous bound in place.
					TotalMaximum = histogram.Length - 1;
				}

				UpdateHistogramChart();
			}
		}

		/// <summary>
		/// Sets histogram data for all coulours: Rgb, Red, Green, Blue
		/// </summary>
		/// <param name="histo">Rgb Histogram</param>
		/// <param name="rHisto">Red Channel Histogram</param>
		/// <param name="gHisto">Green Channel Histogram</param>
		/// <param name="bHisto">Blue Channel Histogram</param>
		public void SetHistograms(int[] histo, int[] rHisto, int[] gHisto, int[] bHisto)
		{
			// The channel arrays are stored before Histogram is set, because that setter
			// recalculates all maxima and they must already be in place.
			rHistogram = rHisto;
			gHistogram = gHisto;
			bHistogram = bHisto;

			Histogram = histo;
		}

		// Summary:
		//     Gets or sets the total distribution maximum (maximum value for the histogram) for the widget.
		public int TotalMaximum
		{
			set
			{
				// A zero or negative maximum is raised to 1 so the slider range never collapses to
				// nothing.
				if (value <= 0)
				{
					value = 1;
				}
				ralvonoRangeBarCtrl1.OuterMax1 = value;
				ralvonoRangeBarCtrl1.OuterMax2 = value;
			}
		}

		// Summary:
		//     Gets or sets the total distribution minimum (minimum value for the histogram) for the widget.
		public int TotalMinimum
		{
			set
			{
				ralvonoRangeBarCtrl1.OuterMin1 = value;
				ralvonoRangeBarCtrl1.OuterMin2 = value;
			}
		}

		/// <summary>
		/// Gets or sets the current lower threshold of the Range Bar
		/// </summary>
		public int RangeMin
		{
			get
			{
				return ralvonoRangeBarCtrl1.Value1;
			}
			set
			{
				ralvonoRangeBarCtrl1.Value1 = value;
			}
		}

		/// <summary>
		/// Gets or sets the current upper threshold of the Range Bar
		/// </summary>
		public int RangeMax
		{
			get
			{
				// The upper threshold is the slider's third value; the second value is the centre
				// mark.
				return ralvonoRangeBarCtrl1.Value3;
			}
			set
			{
				ralvonoRangeBarCtrl1.Value3 = value;
			}
		}

		/// <summary>
		/// Gets or sets whether a lower threshold can be set or not 
		/// </summary>
		public bool EnableMin
		{
			get
			{
				return enableMin;
			}
			set
			{
				enableMin = value;
			}
		}

		/// <summary>
		/// Gets or sets whether a upper threshold can be set or not
		/// </summary>
		public bool EnableMax
		{
			get
			{
				return enableMax;
			}
			set
			{
				enableMax = value;
			}
		}

		// Summary:
		//     Occurs when the threshold has been changed.
		public event EventHandler RangeChanged;

		// Summary:
		//     Occurs when the mouse thumbs on the histogram are slided.
		public event EventHandler RangeChanging;

		/// <summary>
		/// Applies a False Coulour onto the Histogram Graph or not
		/// </summary>
		/// <param name="apply">Flag to indicate whether False Colour is applied or not</param>
		/// <param name="colour">False Colour</param>
		/// <param name="refreshImmediately">Indicates whether the update will take place immediately</param>
		public void ApplyFalseColour(bool apply, System.Drawing.Color colour, bool refreshImmediately)
		{
			applyFalseColour = apply;
			falseColourValue = colour;
			// When refreshImmediately is false the new colour shows only at the next repaint.
			if (refreshImmediately)
			{
				Refresh();
			}
		}

		protected void OnRangeChanged(object sender, EventArgs e)
		{
			if (RangeChanged != null)
			{
				// The event is always raised with this control as sender, whatever sender was
				// passed in.
				RangeChanged(this, new EventArgs());
			}
		}

		protected void OnRangeChanging(object sender, EventArgs e)
		{
			if (RangeChanging != null)
			{
				RangeChanging(this, new EventArgs());
			}
		}

		/// <summary>
		/// Initializes all child components
		/// </summary>
		private void InitializeComponent()
		{
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.ralvonoRangeBarCtrl1 = new VelmeTro.GUI.RALVONOMultipleTrackBar();
			((System.ComponentModel.ISupportInitialize)(this.ralvonoRangeBarCtrl1)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.pictureBox1.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox1.Enabled = false;
			this.pictureBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.pictureBox1.Location = new System.Drawing.Point(11, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.pictureBox1.Size = new System.Drawing.Size(298, 96);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Resize += new System.EventHandler(this.pictureBox1_Resize);
			this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
			this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ImageHistogramCtrl_MouseDown);
			// 
			// ralvonoRangeBarCtrl1
			// 
			this.ralvonoRangeBarCtrl1.AutoSize = false;
			this.ralvonoRangeBarCtrl1.BackColor = System.Drawing.SystemColors.Control;
			this.ralvonoRangeBarCtrl1.ColorFiller = true;
			this.ralvonoRangeBarCtrl1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.ralvonoRangeBarCtrl1.FillColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.ralvonoRangeBarCtrl1.GradientFillColor_1 = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.ralvonoRangeBarCtrl1.GradientFillColor_2 = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.ralvonoRangeBarCtrl1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.ralvonoRangeBarCtrl1.InnerMax = 10;
			this.ralvonoRangeBarCtrl1.InnerMin = 0;
			this.ralvonoRangeBarCtrl1.IsSizeable = false;
			this.ralvonoRangeBarCtrl1.RALVONOContextMenu = null;
			this.ralvonoRangeBarCtrl1.Location = new System.Drawing.Point(0, 97);
			this.ralvonoRangeBarCtrl1.MinMaxTracker = true;
			this.ralvonoRangeBarCtrl1.Name = "ralvonoRangeBarCtrl1";
			this.ralvonoRangeBarCtrl1.OuterMax1 = 255;
			this.ralvonoRangeBarCtrl1.OuterMax2 = 255;
			this.ralvonoRangeBarCtrl1.OuterMin1 = 0;
			this.ralvonoRangeBarCtrl1.OuterMin2 = 0;
			this.ralvonoRangeBarCtrl1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.ralvonoRangeBarCtrl1.ShowTicks = false;
			this.ralvonoRangeBarCtrl1.Size = new System.Drawing.Size(320, 24);
			this.ralvonoRangeBarCtrl1.TabIndex = 0;
			this.ralvonoRangeBarCtrl1.TrackerPos = 5;
			this.ralvonoRangeBarCtrl1.TransparentBackround = true;
			this.ralvonoRangeBarCtrl1.Value1 = 0;
			this.ralvonoRangeBarCtrl1.Value2 = 0;
			this.ralvonoRangeBarCtrl1.Value3 = 255;
			this.ralvonoRangeBarCtrl1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ImageHistogramCtrl_MouseDown);
			// 
			// ImageHistogramCtrl
			// 
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.ralvonoRangeBarCtrl1);
			this.Enabled = false;
			this.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.Name = "ImageHistogramCtrl";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Size = new System.Drawing.Size(320, 121);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ImageHistogramCtrl_Paint);
			this.MouseDown += new MouseEventHandler(ImageHistogramCtrl_MouseDown);
			((System.ComponentModel.ISupportInitialize)(this.ralvonoRangeBarCtrl1)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Assigns the maximum value of the histograms which are provided
		/// </summary>
		public void UpdateHistogramChart()
		{
			// the max is the largest height of the histogram, needed to measure the relation between
			// each of the histogram and the pictureBox
			max = 0;
			if (histogram != null)
			{
				// Horizontal step per bin across the drawable width, keeping a 5 pixel margin each
				// side. For a width of 298 and a 0..255 range this is 288 / 255, about 1.13 pixels
				// per bin.
				lineWidth =  // one pixel on the x-Axis
					(pictureBox1.Width - 10) / Convert.ToDouble(ralvonoRangeBarCtrl1.OuterMax1 - ralvonoRangeBarCtrl1.OuterMin1);

				for (int i = 0; i < histogram.Length; i++)
				{
					// Heights use the square root of each count so a few huge bins do not flatten
					// the rest; counts below 0.1 are raised to 0.1, so an all-zero histogram still
					// gives a max of about 0.316 and never zero.
					max = Math.Max(max, Math.Sqrt(Math.Max(0.1, (double)histogram[i])));
				}
			}

			redMax = 0;
			if (rHistogram != null)
			{
				for (int i = 0; i < rHistogram.Length; i++)
				{
					redMax = Math.Max(redMax, Math.Sqrt(Math.Max(0.1, (double)rHistogram[i])));
				}
			}

			greenMax = 0;
			if (gHistogram != null)
			{
				for (int i = 0; i < gHistogram.Length; i++)
				{
					greenMax = Math.Max(greenMax, Math.Sqrt(Math.Max(0.1, (double)gHistogram[i])));
				}
			}

			blueMax = 0;
			if (bHistogram != null)
			{
				for (int i = 0; i < bHistogram.Length; i++)
				{
					blueMax = Math.Max(blueMax, Math.Sqrt(Math.Max(0.1, (double)bHistogram[i])));
				}
			}
		}

		/// <summary>
		/// Triggered by the Resize event of the interior pictureBox. This will redraw the histogram chart.
		/// </summary>
		private void pictureBox1_Resize(object sender, EventArgs e)
		{
			UpdateHistogramChart();
		}

		/// <summary>
		/// Triggered by the Paint event of the ImageHistogramCtrl. This will redraw the histogram chart.
		/// </summary>
		private void ImageHistogramCtrl_Paint(object sender, PaintEventArgs e)
		{
			// Painting the outer control only recalculates values; the drawing itself happens in
			// the picture box paint.
			UpdateHistogramChart();
		}

		/// <summary>
		/// Triggered by the Paint event of the interior picturebox. This paints the histogram chart.
		/// </summary>
		private void pictureBox1_Paint(object sender, PaintEventArgs e)
		{
			// Recomputes the maxima and lineWidth first, because the width or the data may have
			// changed since the last paint.
			UpdateHistogramChart();

			e.Graphics.Clear(Color.White);
			Point p_last = new Point(0, pictureBox1.Height);
			Point p_next = new Point(0, pictureBox1.Height);
			double factor = 0;
			if (histogram != null && max != 0)
			{
				// Scales the tallest square-rooted bin to the full picture height, so the curve
				// always fills the box vertically whatever the pixel count.
				factor = pictureBox1.Height / max;
				GraphicsPath p = new GraphicsPath();
				for (int i = 0; i < histogram.Length; i++)
				{
					double h = Math.Sqrt(Math.Max(0.1, (double)histogram[i]));
					int lineHeight = Convert.ToInt32(h * factor);
					// The 5 added here is the left margin that matches the 10 taken off the width
					// when lineWidth is computed.
					int lineStart = Convert.ToInt32(lineWidth * i + 5);
					p_next = new Point(lineStart, pictureBox1.Height - lineHeight);
					p.AddLine(p_last, p_next);
					p_last = p_next;
				}
				// Closes the outline along the bottom edge so FillPath shades the area under the
				// curve rather than a thin sliver.
				p_next = new Point(pictureBox1.Width, pictureBox1.Height);
				p.AddLine(p_last, p_next);
				p.AddLine(pictureBox1.Width, pictureBox1.Height, 0, pictureBox1.Height);

				// An empty colour falls back to the gray fill even when false colour is switched
				// on.
				if (applyFalseColour && falseColourValue != Color.Empty)
				{
					System.Drawing.SolidBrush br = new System.Drawing.SolidBrush(falseColourValue);
					e.Graphics.FillPath(br, p);
				}
				else
				{
					e.Graphics.FillPath(Brushes.Gray, p);
				}

				p.Dispose();
			}

			// Each channel curve is scaled to its own maximum, not the combined one, so the three
			// curves are not comparable in absolute height.
			if (rHistogram != null && redMax != 0)
			{
				factor = pictureBox1.Height / redMax;
				GraphicsPath graphPath = new GraphicsPath();
				// Each channel path starts again at the bottom-left corner; without this reset it
				// would join the end of the previous curve.
				p_last = new Point(0, pictureBox1.Height);
				p_next = new Point(0, pictureBox1.Height);
				for (int i = 0; i < rHistogram.Length; i++)
				{
					double h = Math.Sqrt(Math.Max(0.1, (double)rHistogram[i]));
					int lineHeight = Convert.ToInt32(h * factor);
					int lineStart = Convert.ToInt32(lineWidth * i + 5);
					p_next = new Point(lineStart, pictureBox1.Height - lineHeight);
					graphPath.AddLine(p_last, p_next);
					p_last = p_next;
				}

				// Channel curves are drawn as outlines on top of the filled combined histogram, so
				// the fill must be painted first.
				e.Graphics.DrawPath(Pens.Red, graphPath);
				graphPath.Dispose();
			}

			if (gHistogram != null && greenMax != 0)
			{
				factor = pictureBox1.Height / greenMax;
				GraphicsPath graphPath = new GraphicsPath();
				p_last = new Point(0, pictureBox1.Height);
				p_next = new Point(0, pictureBox1.Height);
				for (int i = 0; i < gHistogram.Length; i++)
				{
					double h = Math.Sqrt(Math.Max(0.1, (double)gHistogram[i]));
					int lineHeight = Convert.ToInt32(h * factor);
					int lineStart = Convert.ToInt32(lineWidth * i + 5);
					p_next = new Point(lineStart, pictureBox1.Height - lineHeight);
					graphPath.AddLine(p_last, p_next);
					p_last = p_next;
				}

				e.Graphics.DrawPath(Pens.Green, graphPath);
				graphPath.Dispose();
			}

			if (bHistogram != null && blueMax != 0)
			{
				factor = pictureBox1.Height / blueMax;
				GraphicsPath graphPath = new GraphicsPath();
				p_last = new Point(0, pictureBox1.Height);
				p_next = new Point(0, pictureBox1.Height);
				for (int i = 0; i < bHistogram.Length; i++)
				{
					double h = Math.Sqrt(Math.Max(0.1, (double)bHistogram[i]));
					int lineHeight = Convert.ToInt32(h * factor);
					int lineStart = Convert.ToInt32(lineWidth * i + 5);
					p_next = new Point(lineStart, pictureBox1.Height - lineHeight);
					graphPath.AddLine(p_last, p_next);
					p_last = p_next;
				}

				e.Graphics.DrawPath(Pens.Blue, graphPath);
				graphPath.Dispose();
			}

			if (displayThresholdOnHistogram)
			{
				// The lower shaded block always covers at least 12 bins, even when the lower
				// threshold is below that.
				int InnerMin = 12;
				if (RangeMin > InnerMin)
				{
					InnerMin = RangeMin;
				}

				// Alpha 50 keeps the shading translucent so the histogram stays visible beneath
				// it.
				System.Drawing.Color blue = System.Drawing.Color.FromArgb(50, System.Drawing.Color.Blue);
				System.Drawing.SolidBrush blueBrush = new System.Drawing.SolidBrush(blue);

				e.Graphics.FillRectangle(
					blueBrush,
					0,
					0,
					(float)(InnerMin * lineWidth),
					(float)pictureBox1.Height);

				blueBrush.Dispose();

				// The upper block starts at bin 248 at most; otherwise it starts 7 bins past the
				// upper threshold, e.g. a threshold of 200 starts the shading at bin 207.
				int InnerMax = 248;
				if (RangeMax < InnerMax)
				{
					InnerMax = RangeMax + 7;
				}

				System.Drawing.Color red = System.Drawing.Color.FromArgb(50, System.Drawing.Color.Red);
				System.Drawing.SolidBrush redBrush = new System.Drawing.SolidBrush(red);
				e.Graphics.FillRectangle(
					redBrush,
					(float)(InnerMax * lineWidth),
					0,
					pictureBox1.Width - (float)(InnerMax * lineWidth),
					(float)pictureBox1.Height);

				redBrush.Dispose();
			}
		}

		/// <summary>
		/// Triggered by a MouseDown on the interior pictureBox(es). Right clicking a pictureBox will open a context menu if that is set.
		/// </summary>
		private void ImageHistogramCtrl_MouseDown(object sender, MouseEventArgs e)
		{
			// Only the right button opens the menu, and only when one has been assigned.
			if (contextMenu != null && e.Button == MouseButtons.Right)
			{
				// The point is taken in this control's coordinates, even when the click came from
				// a child control.
				contextMenu.Show(this, new Point(e.X, e.Y));
			}
		}

		/// <summary>
		/// Triggered by the EndScroll event of the RALVONORangeBarCtrl
		/// </summary>
		private void ralvonoRangeBarCtrl1_EndScroll(object sender, EventArgs e)
		{
			OnRangeChanged(sender, e);
		}

	}
}
