// Stand-in for the camera behind the native image source library (ahm image source): the simulated camera
// "simcam" with its properties (exposure, gain, gamma, saturation, colour depth, binning, ROI, auto brightness...),
// formats, a live stream and snapshot grabs. Frames are rendered from a test pattern that moves with the stage,
// scales with the objective, blurs with the focus error and is tinted by the filter cube.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;

namespace HardwareSim
{
	/// <summary>One frame: BGR24 (3 channels) or MONO8 (1 channel), rows packed.</summary>
	public class SimFrame
	{
		public int W, H, Channels;
		public byte[] Data;
		public int Type { get { return Channels == 3 ? 2 : 5; } }
	}

	/// <summary>A channel of a frame; a row reader of a frame; the live or capture format of a camera.</summary>
	public class SimChannel { public SimFrame F; public int C; }
	public class SimReader { public SimFrame F; public int Row; }
	public class SimFormat { public SimCamera Camera; public bool Live; }

	public class SimStream
	{
		public SimCamera Camera;
		public bool Running;
		public SimProperties Properties = new SimProperties();
		public event Action<SimFrame> Frame;
		public event Action Started, Stopped;
		Timer timer;

		public void Start()
		{
			lock (this)
			{
				if (Running) return;
				Running = true;
				Started?.Invoke();
				timer = new Timer(o => { SimFrame f = Camera.Live(); Action<SimFrame> h = Frame; if (h != null && Running) h(f); }, null, 0, 100);
			}
		}
		public void Stop()
		{
			lock (this)
			{
				if (!Running) return;
				Running = false;
				if (timer != null) { timer.Dispose(); timer = null; }
				Stopped?.Invoke();
			}
		}
	}

	public class SimCamera
	{
		public SimUnit Unit = new SimUnit("simcam", 8193, 8192);
		public SimProperties Props = new SimProperties();
		public SimStream Stream;
		public SimFrame Last;
		public int LiveFormat { get { return liveFormat; } set { liveFormat = value; PixelSize(8243, value); } }
		public int CaptureFormat { get { return captureFormat; } set { captureFormat = value; PixelSize(8245, value); } }
		int liveFormat, captureFormat;
		public static readonly Size[] Formats = { new Size(640, 480), new Size(320, 240) };
		public double[] Balance = { 1, 1, 1 };
		public double[,] Matrix = { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } };
		public float[] Shading;
		public string ShadingFile = "";
		public bool LiveFocus;
		public RectangleF FocusRoi = RectangleF.Empty;
		public SimFormat LiveControl, CaptureControl;
		// the input name holds a camera family the program knows ("mc1"), so its magnifications and shutdown settings apply
		public string[] Inputs = { "SimCam MC1" };

		public SimCamera()
		{
			// exposure (s), analog gain and gamma are option lists: the program's trackers step through their options;
			// the educational panel sets gamma by option: 2 (0.70) and 5 (1.20) for its default lights, 4 (1.00) its reset level
			Props.Add(new SimProperty(8194, SimKind.Index, 5).Enum(0.001, 0.002, 0.005, 0.01, 0.02, 0.05, 0.1, 0.2, 0.5, 1.0, 2.0));
			Props.Add(new SimProperty(8195, SimKind.Index, 0).Enum(1.0, 1.5, 2.0, 3.0, 4.0, 6.0, 8.0, 10.0));
			Props.Add(new SimProperty(8221, SimKind.Index, 4).Enum(0.5, 0.6, 0.7, 0.85, 1.0, 1.2, 1.4, 1.7, 2.0));
			Props.Add(new SimProperty(8240, SimKind.Float, 1.0).Range(0.0, 2.0));          // saturation
			Props.Add(new SimProperty(8206, SimKind.Index, 0).Enum("24", "8"));    // bits per pixel (the program reads the option as a number)
			Props.Add(new SimProperty(8202, SimKind.Bool, false));                        // sensitivity binning
			Props.Add(new SimProperty(8207, SimKind.Bool, false));                        // grey
			Props.Add(new SimProperty(8212, SimKind.Bool, false));                        // mirror
			Props.Add(new SimProperty(8213, SimKind.Bool, false));                        // flip
			Props.Add(new SimProperty(8209, SimKind.Bool, false));                        // ROI enabled
			Props.Add(new SimProperty(8208, SimKind.FloatRect, new RectangleF(0, 0, 1, 1))).InfoKind = 3; // ROI, fractions
			Props.Add(new SimProperty(8228, SimKind.Int, 0).Enum(0, 1, 2));               // trigger mode
			Props.Add(new SimProperty(8216, SimKind.Bool, false));                        // auto brightness (AutoExpose)
			Props.Add(new SimProperty(8217, SimKind.Index, 50).Enum(Enumerable.Range(0, 101).Select(i => (object)(double)i).ToArray())); // its target, % of full scale
			Props.Add(new SimProperty(8192, SimKind.Int, 640) { Access = 1 });            // chip width
			Props.Add(new SimProperty(8193, SimKind.Int, 480) { Access = 1 });            // chip height
			Props.Add(new SimProperty(8245, SimKind.Float, 6.45) { Access = 1 });         // capture pixel size, um
			Props.Add(new SimProperty(8246, SimKind.Float, 6.45) { Access = 1 });
			Props.Add(new SimProperty(8243, SimKind.Float, 6.45) { Access = 1 });         // live pixel size, um
			Props.Add(new SimProperty(8244, SimKind.Float, 6.45) { Access = 1 });
			Props.Add(new SimProperty(8261, SimKind.Index, 0) { Access = 1 }.Enum("Firmware 1.0.0", "FPGA 1.0")); // version lines of the active input
			Stream = new SimStream { Camera = this };
			LiveControl = new SimFormat { Camera = this, Live = true };
			CaptureControl = new SimFormat { Camera = this };
			foreach (int iid in new[] { 8192, 8193, 8194, 8195, 8196, 8197, 8198, 8199, 8200, 8201, 8202 })
				Unit.AddIf(iid, this);
			Unit.AddIf(0x104, Props);
		}

		double F(int pid) { SimProperty p = Props.Find(pid); return Convert.ToDouble(p.Value.Kind == SimKind.Index ? p.Options[(int)p.Value.V].V : p.Value.V); }
		bool B(int pid) { return (bool)Props.Find(pid).Value.V; }

		public SimFrame Live()
		{
			Size s = Formats[LiveFormat];
			object exposure = Props.Find(8194).Value.V;
			Last = Render(s.Width, s.Height, SimWorld.Z.Value);
			if (B(8216)) AutoExpose(Last, exposure);
			return Last;
		}

		/// <summary>Auto brightness: the exposure moves one option toward the brightness level when a frame at that option
		/// (a small one of the same field) has a mean on the same side of the level or clearly nearer it; not for a frame
		/// rendered before the last move.</summary>
		void AutoExpose(SimFrame f, object exposure)
		{
			SimProperty e = Props.Find(8194);
			double mean = Mean(f), target = Math.Max(1, F(8217)) / 100;
			int next = mean < target ? (int)exposure + 1 : (int)exposure - 1;
			if (!Equals(e.Value.V, exposure) || next < 0 || next >= e.Options.Count) return;
			double after = Mean(Render(f.W / 8, f.H / 8, SimWorld.Z.Value, (double)e.Options[next].V));
			if ((after - target) * (mean - target) > 0 || Math.Abs(Math.Log(after / target)) + 0.05 < Math.Abs(Math.Log(mean / target)))
				e.Value.Set(next);
		}
		static double Mean(SimFrame f)
		{
			double m = 0;
			foreach (byte b in f.Data) m += b;
			return Math.Max(1, m / f.Data.Length) / 255;
		}
		public SimFrame Grab()
		{
			Size s = Formats[CaptureFormat];
			SimFrame f = Render(s.Width, s.Height, SimWorld.Z.Value);
			if (B(8209))
			{
				RectangleF roi = (RectangleF)Props.Find(8208).Value.V;
				Rectangle r = Rectangle.Intersect(Rectangle.Round(new RectangleF(roi.X * f.W, roi.Y * f.H, roi.Width * f.W, roi.Height * f.H)), new Rectangle(0, 0, f.W, f.H));
				SimFrame c = new SimFrame { W = r.Width, H = r.Height, Channels = f.Channels, Data = new byte[r.Width * r.Height * f.Channels] };
				for (int y = 0; y < r.Height; y++)
					Buffer.BlockCopy(f.Data, ((y + r.Y) * f.W + r.X) * f.Channels, c.Data, y * r.Width * f.Channels, r.Width * f.Channels);
				f = c;
			}
			return f;
		}

		/// <summary>Intensity 0..1 of the specimen (grid lines every 200 um, dots on a 40 um grid).</summary>
		static double Specimen(double x, double y)
		{
			double gx = Math.Abs(x - 200 * Math.Round(x / 200)), gy = Math.Abs(y - 200 * Math.Round(y / 200));
			if (gx < 2 || gy < 2) return 1;
			double dx = x - 40 * Math.Round(x / 40), dy = y - 40 * Math.Round(y / 40);
			return dx * dx + dy * dy < 144 ? 0.75 : 0.2;
		}

		/// <summary>The specimen as the camera sees it at focus position z, before colour.</summary>
		float[] Intensity(int w, int h, int z, int fieldWidth)
		{
			int bin = B(8202) ? 2 : 1;
			double mag = SimWorld.Magnifications[SimWorld.Nosepiece.Value - 1];
			double umPerPx = 6.45 * 640.0 / fieldWidth * bin / mag;
			double cx = SimWorld.X.ToMetrics(SimWorld.X.Value), cy = SimWorld.Y.ToMetrics(SimWorld.Y.Value);
			float[] img = new float[w * h];
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
					img[y * w + x] = (float)Specimen(cx + (x - w / 2) * umPerPx, cy + (y - h / 2) * umPerPx);
			// defocus blurs a point over about |dz| * NA in the specimen plane
			double na = Math.Min(0.95, 0.02 * mag + 0.05);
			int r = (int)Math.Min(30, Math.Abs(z - SimWorld.FocusPlane) * 0.1 * na / umPerPx);
			if (r > 0) { Blur(img, w, h, r, 1, w); Blur(img, h, w, r, w, 1); }
			return img;
		}

		/// <summary>Box blur of radius r along lines of length n (element step, line step).</summary>
		static void Blur(float[] img, int n, int lines, int r, int step, int lineStep)
		{
			float[] line = new float[n];
			for (int l = 0; l < lines; l++)
			{
				int o = l * lineStep;
				for (int i = 0; i < n; i++) line[i] = img[o + i * step];
				double sum = 0;
				int a = 0, b = -1;
				for (int i = 0; i < n; i++)
				{
					int lo = Math.Max(0, i - r), hi = Math.Min(n - 1, i + r);
					while (b < hi) sum += line[++b];
					while (a < lo) sum -= line[a++];
					img[o + i * step] = (float)(sum / (b - a + 1));
				}
			}
		}

		/// <summary>A frame at focus position z, at the given exposure (s) or else the exposure property's.</summary>
		public SimFrame Render(int w, int h, int z, double exposure = 0)
		{
			if (B(8202)) { w /= 2; h /= 2; }
			float[] img = Intensity(w, h, z, w);
			// bright field is lit by the transmitted-light lamp, the fluorescence cubes through the incident-light shutter
			double lamp = SimWorld.Turret.Value == 1 ? SimWorld.Find("tl-lamp").Axis.Value / 128.0 * SimWorld.Find("tl-shutter").Axis.Value
				: SimWorld.Find("il-shutter").Axis.Value;
			double level = (exposure > 0 ? exposure : F(8194)) / 0.05 * F(8195) * lamp, gamma = F(8221), sat = F(8240);
			bool grey = B(8207) || (int)Props.Find(8206).Value.V == 1;
			double[][] tints = { new double[] { 1, 1, 1 }, new double[] { 1, 0.35, 0.2 }, new double[] { 0.2, 1, 0.25 }, new double[] { 0.15, 0.25, 1 } };
			double[] t = tints[SimWorld.Turret.Value - 1];
			SimFrame f = new SimFrame { W = w, H = h, Channels = grey ? 1 : 3, Data = new byte[w * h * (grey ? 1 : 3)] };
			bool mirror = B(8212), flip = B(8213);
			double[] rgb = new double[3];
			for (int y = 0; y < h; y++)
				for (int x = 0; x < w; x++)
				{
					int sx = mirror ? w - 1 - x : x, sy = flip ? h - 1 - y : y;
					double v = img[sy * w + sx] * level;
					if (Shading != null && Shading.Length == w * h) v /= Math.Max(0.05, Shading[sy * w + sx]);
					double grey0 = 0;
					for (int c = 0; c < 3; c++) { rgb[c] = v * t[c] * Balance[c]; grey0 += rgb[c] / 3; }
					int o = (y * w + x) * f.Channels;
					if (grey) { f.Data[o] = Byte(grey0, gamma); continue; }
					for (int c = 0; c < 3; c++)
					{
						double m = Matrix[c, 0] * rgb[0] + Matrix[c, 1] * rgb[1] + Matrix[c, 2] * rgb[2];
						f.Data[o + 2 - c] = Byte(grey0 + (m - grey0) * sat, gamma);
					}
				}
			return f;
		}

		static byte Byte(double v, double gamma)
		{
			return (byte)(255 * Math.Pow(Math.Max(0, Math.Min(1, v)), 1 / gamma));
		}

		/// <summary>Sum of squared intensity gradients of a centre patch of the live field at focus position z.</summary>
		public double Sharpness(int z)
		{
			Size s = Formats[LiveFormat];
			return Sharpness(Intensity(128, 96, z, s.Width), 128, 96);
		}
		public static double Sharpness(float[] img, int w, int h)
		{
			double s = 0;
			for (int y = 0; y < h - 1; y++)
				for (int x = 0; x < w - 1; x++)
				{
					double dx = img[y * w + x + 1] - img[y * w + x], dy = img[(y + 1) * w + x] - img[y * w + x];
					s += dx * dx + dy * dy;
				}
			return s / (w * h);
		}

		/// <summary>Intensity of the last live frame as 0..1 values.</summary>
		public float[] LastIntensity()
		{
			SimFrame f = Last ?? Live();
			float[] v = new float[f.W * f.H];
			for (int i = 0; i < v.Length; i++)
			{
				int s = 0;
				for (int c = 0; c < f.Channels; c++) s += f.Data[i * f.Channels + c];
				v[i] = s / (255f * f.Channels);
			}
			return v;
		}

		/// <summary>Channel means (R, G, B) of the last live frame inside a region (fractions 0..1).</summary>
		public double[] Means(double l, double t, double r, double b)
		{
			SimFrame f = Last ?? Live();
			double[] m = new double[3];
			int n = 0;
			for (int y = (int)(t * f.H); y < Math.Max(1, (int)(b * f.H)); y++)
				for (int x = (int)(l * f.W); x < Math.Max(1, (int)(r * f.W)); x++, n++)
					for (int c = 0; c < 3; c++) m[c] += f.Data[(y * f.W + x) * f.Channels + (f.Channels == 3 ? 2 - c : 0)];
			for (int c = 0; c < 3; c++) m[c] = Math.Max(1, m[c] / Math.Max(1, n));
			return m;
		}

		/// <summary>Makes grey areas grey: channel gains so that the region's channel means match.</summary>
		public void WhiteBalance(double l, double t, double r, double b)
		{
			double[] m = Means(l, t, r, b);
			double g = (m[0] + m[1] + m[2]) / 3;
			for (int c = 0; c < 3; c++) Balance[c] *= g / m[c];
		}

		public void ResetProperties()
		{
			foreach (SimProperty p in Props.List) p.Value.Set(p.Default.V);
			PixelSize(8243, liveFormat);
			PixelSize(8245, captureFormat);
		}

		/// <summary>A smaller format shows the whole chip with larger pixels: their size (um, X and Y) in the property pair from pid.</summary>
		void PixelSize(int pid, int format)
		{
			double um = 6.45 * 640 / Formats[format].Width;
			Props.Find(pid).Value.Set(um);
			Props.Find(pid + 1).Value.Set(um);
		}
	}
}
