/*
 * Binds the image-source interfaces to a simulated camera: streams, stream sites, format controls,
 * image headers and pixel access, grabbing, histograms, focus scoring, white balance, colour
 * calibration, shading correction and input selection. Each wrapper resolves its native pointer
 * through a Sim property, and many resolve to the same SimCamera. As a result, formats, the colour
 * matrix, balance, shading and the focus ROI set through one wrapper are read by the others.
 * Frames from stream events or Grab become DisposableImageWrapper objects, whose pixels are pinned
 * by LockPixelData and read row by row. ImageSourceWrapper.__Wrap chooses the wrapper class from
 * the interface id.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using HardwareSim;
using Native = ahm.Native;
using VelmeTro.Imaging;
using VelmeTro.HardwareModel.ImageSource;

namespace VelmeTro.HardwareModel.ImageSource
{
	public partial class ImageStream
	{
		internal SimStream Sim { get { unsafe { return Native.Obj<SimStream>(m_pnogcImageStream); } } }

		public IImageControl GetImageControl()
		{
			// Built on the first call over the camera's LiveControl and reused afterwards.
			if (m_pImageControl == null)
			{
				unsafe { m_pImageControl = new ImageFormatControl(Native.Ptr<ahm.ImageFormatControl>(Sim.Camera.LiveControl)); }
			}
			return m_pImageControl;
		}
		public void StartStream() { Sim.Start(); }
		public void StopStream() { Sim.Stop(); }
		public bool IsStreamRunning() { return Sim.Running; }
		/// <summary>
		/// Returns the stream's own native pointer as an IntPtr.
		/// </summary>
		public unsafe IntPtr GetInnerStream() { return new IntPtr(m_pnogcImageStream); }
		/// <summary>The stream's properties; null when the stream has none.</summary>
		public unsafe Properties GetProperties()
		{
			// Built on the first call only when stream properties were supplied, as __Wrap does
			// for the live stream; otherwise the result stays null.
			if (m_pStreamProperties == null && m_pnogcStreamProperties != null)
			{
				m_pStreamProperties = new Properties(m_pnogcStreamProperties);
			}
			return m_pStreamProperties;
		}
	}

	public partial class LiveImageStream
	{
		/// <summary>
		/// Passes the same pointer to the base as a basic stream and also keeps it with its
		/// live-stream type.
		/// </summary>
		internal unsafe LiveImageStream(ahm.LiveImageStream* pnogcLiveImageStream) : base((ahm.BasicImageStream*)pnogcLiveImageStream)
		{
			m_pnogcLiveImageStream = pnogcLiveImageStream;
		}
	}

	public partial class BasicStreamSite
	{
		BasicImageStream m_pStream;

		public unsafe BasicStreamSite()
		{
			// The receiver pointer resolves back to this site. Dispose uses its null state to tell
			// that disposal has already happened.
			m_pnogcReceiver = Native.Ptr<CAhmImageReceiverImpl>(this);
		}

		/// <summary>Connects this site to a stream (null disconnects): its images and start/stop reach this site.</summary>
		public void SetStream(BasicImageStream stream)
		{
			CheckDisposed();
			// Detaches the old stream's three handlers before switching, so a replaced stream no
			// longer reaches this site. Setting the same stream again leaves a single set of
			// handlers.
			if (m_pStream != null)
			{
				m_pStream.Sim.Frame -= OnFrame;
				m_pStream.Sim.Started -= RaiseStreamStarted;
				m_pStream.Sim.Stopped -= RaiseStreamStopped;
			}
			m_pStream = stream;
			if (stream != null)
			{
				stream.Sim.Frame += OnFrame;
				stream.Sim.Started += RaiseStreamStarted;
				stream.Sim.Stopped += RaiseStreamStopped;
				// Connecting raises a format change at once; disconnecting raises none.
				RaiseFormatChanged();
			}
		}
		unsafe void OnFrame(SimFrame frame)
		{
			// Each frame becomes a new DisposableImageWrapper, which frees its native image when
			// disposed, and that object is handed to NewImage receivers.
			RaiseNewImage(new DisposableImageWrapper(Native.New<ahm.Image>(frame)));
		}
		protected unsafe virtual void Dispose(bool disposing)
		{
			// Runs once: a second call finds the receiver pointer cleared and does nothing.
			if (m_pnogcReceiver != null)
			{
				SetStream(null);
				m_pnogcReceiver = null;
			}
		}
	}

	internal partial class ImageControl
	{
		internal SimFormat Sim { get { unsafe { return Native.Obj<SimFormat>(m_pnogcImageControl); } } }
		/// <summary>
		/// The base control reports generic mode; ImageFormatControl overrides this.
		/// </summary>
		public virtual int GetControlMode() { return (int)ImageControlMode.IMAGE_CONTROL_GENERIC; }
		/// <summary>The header of the images in the current format.</summary>
		public unsafe IImageInfo GetImageInfo()
		{
			SimCamera cam = Sim.Camera;
			// Chooses the live or capture format index by the control's Live flag and looks up its
			// size. It then renders a frame at the current Z to obtain a matching header.
			Size s = SimCamera.Formats[Sim.Live ? cam.LiveFormat : cam.CaptureFormat];
			SimFrame f = cam.Render(s.Width, s.Height, SimWorld.Z.Value);
			// Drops the pixel data so the header object carries no pixels.
			f.Data = null;
			return new ImageInfo(Native.Ptr<ahm.ImageInfo>(f));
		}
	}

	internal partial class ImageFormatControl
	{
		public override int GetControlMode() { return (int)ImageControlMode.IMAGE_CONTROL_FORMAT_ID; }
		public int GetNumFormats() { return SimCamera.Formats.Length; }
		public int GetFormatID(int index) { return index; }
		public void SetFormat(int formatId)
		{
			// Format ids equal indices into SimCamera.Formats, so valid ids run from 0 to
			// Length-1.
			if (formatId < 0 || formatId >= SimCamera.Formats.Length)
			{
				throw new VelmeTro.HardwareModel.Exception(EErrorClass.ERROR_CLASS_GENERAL_ERROR, EErrorCode.ERROR_CODE_PARAMETER_INVALID, "invalid format id");
			}
			// The control's Live flag decides which camera format changes, and GetFormat reads the
			// same one.
			if (Sim.Live) Sim.Camera.LiveFormat = formatId; else Sim.Camera.CaptureFormat = formatId;
		}
		public int GetFormat() { return Sim.Live ? Sim.Camera.LiveFormat : Sim.Camera.CaptureFormat; }
		public string GetFormatDescription(int formatId)
		{
			// There is no range check here, so an id outside Formats throws
			// IndexOutOfRangeException.
			Size s = SimCamera.Formats[formatId];
			return s.Width + " x " + s.Height;
		}
	}

	internal partial class ImageInfo
	{
		internal SimFrame Sim { get { unsafe { CheckDisposed(); return Native.Obj<SimFrame>(m_pnogcImageInfo); } } }

		internal unsafe ImageInfo(ahm.ImageInfo* pnogcImageInfo)
		{
			m_pnogcImageInfo = pnogcImageInfo;
		}
		/// <summary>One of ImageType.</summary>
		public new int GetType() { return Sim.Type; }
		public int GetWidth() { return Sim.W; }
		public int GetHeight() { return Sim.H; }
		public int GetNumChannels() { return Sim.Channels; }
		public unsafe IImageChannelInfo GetImageChannelInfo(int channel)
		{
			if (m_arrChannelInfo == null)
			{
				// Channel infos are built once, one per channel, each a SimChannel that pairs this
				// frame with its channel number.
				m_arrChannelInfo = new ImageChannelInfo[Sim.Channels];
				for (int c = 0; c < m_arrChannelInfo.Length; c++)
				{
					m_arrChannelInfo[c] = new ImageChannelInfo(Native.Ptr<ahm.ImageChannelInfo>(new SimChannel { F = Sim, C = c }));
				}
			}
			// A channel outside 0 to Channels-1 throws IndexOutOfRangeException.
			return m_arrChannelInfo[channel];
		}
		/// <summary>
		/// Counts 8-bit samples with no row padding; for example, 640 × 480 × 3 gives 921600 bytes.
		/// </summary>
		public int GetDataSize() { return Sim.W * Sim.H * Sim.Channels; }
	}

	internal partial class ImageInfoResult
	{
		protected virtual void Dispose(bool disposing) { }
	}

	internal partial class ImageChannelInfo
	{
		SimChannel Sim { get { unsafe { CheckDisposed(); return Native.Obj<SimChannel>(m_pnogcImageChannelInfo); } } }
		/// <summary>Channels are R, G, B (stored B, G, R in each pixel) or one grey channel.</summary>
		public int GetDataType()
		{
			// Colour channel c maps to CHANNEL_TYPE_RED + c, so channels 0, 1 and 2 give red and
			// the two types that follow it. A single channel reports grayscale.
			return (int)(Sim.F.Channels == 1 ? ImageChannelType.CHANNEL_TYPE_GRAYSCALE : ImageChannelType.CHANNEL_TYPE_RED + Sim.C);
		}
		/// <summary>
		/// Red (c 0) starts at byte 2 of each pixel and blue (c 2) at byte 0, matching BGR storage.
		/// Grey starts at byte 0.
		/// </summary>
		public int GetChannelStartOffset() { return Sim.F.Channels == 1 ? 0 : 2 - Sim.C; }
		public int GetBitDepth() { return 8; }
		public int GetDataOffset() { return 0; }
		public int GetPixelIncrement() { return Sim.F.Channels; }
		/// <summary>
		/// Rows are packed, so the stride is width × channels; for example, 640 × 3 gives 1920
		/// bytes.
		/// </summary>
		public int GetRowIncrement() { return Sim.F.W * Sim.F.Channels; }
	}

	partial class ImageWrapper
	{
		GCHandle m_pinned;

		internal unsafe ImageWrapper(ahm.Image* pnogcImage)
		{
			m_pnogcImage = pnogcImage;
		}
		SimFrame Sim
		{
			get
			{
				unsafe
				{
					// Disposal sets m_pnogcImage to null, so any later use throws
					// ObjectDisposedException.
					if (m_pnogcImage == null) throw new ObjectDisposedException(ToString());
					return Native.Obj<SimFrame>(m_pnogcImage);
				}
			}
		}
		public unsafe IImageInfo GetImageInfo()
		{
			// the header is part of the image: its pointer is the image's
			if (m_pImageInfo == null && Sim != null) m_pImageInfo = new ImageInfo((ahm.ImageInfo*)m_pnogcImage);
			return m_pImageInfo;
		}
		public IntPtr LockPixelData()
		{
			// Pins the pixel array once. Repeated locks return the same address until
			// UnlockPixelData frees the handle.
			if (!m_pinned.IsAllocated) m_pinned = GCHandle.Alloc(Sim.Data, GCHandleType.Pinned);
			return m_pinned.AddrOfPinnedObject();
		}
		public void UnlockPixelData()
		{
			if (m_pinned.IsAllocated) m_pinned.Free();
		}
		public virtual void Dispose() { Dispose(true); }
		protected unsafe virtual void Dispose(bool disposing)
		{
			// Unpins first so the array is not left pinned. Only DisposableImageWrapper frees the
			// native image; other wrappers just drop their pointer.
			UnlockPixelData();
			if (this is DisposableImageWrapper && m_pnogcImage != null) Native.Free(m_pnogcImage);
			m_pnogcImage = null;
		}
	}

	internal partial class ImageReader
	{
		SimReader Sim { get { unsafe { return Native.Obj<SimReader>(m_pnogcImageReader); } } }
		public unsafe IImageInfo GetImageInfo()
		{
			// The header wraps the reader's frame and is built once.
			if (m_pImageInfo == null) m_pImageInfo = new ImageInfo(Native.Ptr<ahm.ImageInfo>(Sim.F));
			return m_pImageInfo;
		}
		public int GetCurrentRow() { return Sim.Row; }
		/// <summary>Copies the next nRows rows (as many as fit in the buffer) and moves on.</summary>
		public void Read(int nRows, IntPtr buffer, int bufferSize)
		{
			SimReader r = Sim;
			int stride = r.F.W * r.F.Channels;
			// Copies the smallest of three counts: the rows requested, the rows left, and the
			// whole rows that fit the buffer. For example, width 100 with 3 channels gives stride
			// 300; with nRows 10, 4 rows left and a 1000-byte buffer, 3 rows are copied. With no
			// rows left, nothing is copied and Row stays put.
			int rows = Math.Min(Math.Min(nRows, r.F.H - r.Row), bufferSize / stride);
			Marshal.Copy(r.F.Data, r.Row * stride, buffer, rows * stride);
			r.Row += rows;
		}
	}

	public partial class ImageGrabber
	{
		SimCamera Sim { get { unsafe { return Native.Obj<SimCamera>(m_pnogcImageGrabber); } } }
		bool m_bInSequence;

		/// <summary>Grabs an image in the capture format; reports progress to eventsCallback when given.</summary>
		public unsafe IImage GrabImage(ImageAcquisitionEventsCallback eventsCallback)
		{
			// Progress events need both a callback and AreProgressEventsSupported. The started
			// event is sent before grabbing; the complete and transferred events are sent after.
			if (eventsCallback != null && AreProgressEventsSupported) eventsCallback(ImageAcquisitionEventId.IAEV_EXPOSURE_STARTED);
			SimFrame f = Sim.Grab();
			if (eventsCallback != null && AreProgressEventsSupported)
			{
				eventsCallback(ImageAcquisitionEventId.IAEV_EXPOSURE_COMPLETE);
				eventsCallback(ImageAcquisitionEventId.IAEV_DATA_TRANSFERRED);
			}
			return new DisposableImageWrapper(Native.New<ahm.Image>(f));
		}
		public IImageControl GetImageControl()
		{
			if (m_pImageControl == null)
			{
				unsafe { m_pImageControl = new ImageFormatControl(Native.Ptr<ahm.ImageFormatControl>(Sim.CaptureControl)); }
			}
			return m_pImageControl;
		}
		public void StartSequence() { m_bInSequence = true; }
		public void EndSequence() { m_bInSequence = false; }
	}

	public partial class LiveImageInfo
	{
		SimCamera Sim { get { unsafe { return Native.Obj<SimCamera>(m_pnogcLiveImageInfo); } } }

		/// <summary>Histograms (256 bins) of intensity, red, green and blue of the last live image.</summary>
		public void getHistogram(out int[] intensity, out int[] red, out int[] green, out int[] blue)
		{
			// Uses the last live frame, or renders a new live frame when none exists yet.
			SimFrame f = Sim.Last ?? Sim.Live();
			intensity = new int[256]; red = new int[256]; green = new int[256]; blue = new int[256];
			for (int i = 0; i < f.W * f.H; i++)
			{
				int o = i * f.Channels;
				// A grey pixel is counted in all four histograms.
				if (f.Channels == 1) { intensity[f.Data[o]]++; red[f.Data[o]]++; green[f.Data[o]]++; blue[f.Data[o]]++; continue; }
				// Colour bytes are stored as B, G, R. Intensity is their integer mean; for
				// example, (30 + 60 + 90) / 3 = 60.
				blue[f.Data[o]]++; green[f.Data[o + 1]]++; red[f.Data[o + 2]]++;
				intensity[(f.Data[o] + f.Data[o + 1] + f.Data[o + 2]) / 3]++;
			}
		}
	}

	public partial class FocusScore
	{
		SimCamera Sim { get { unsafe { return Native.Obj<SimCamera>(m_pnogcFocusScore); } } }
		/// <summary>Sharpness of the last live image (inside the focus ROI when one is set).</summary>
		public double GetFocusScore()
		{
			SimCamera cam = Sim;
			SimFrame f = cam.Last ?? cam.Live();
			float[] v = cam.LastIntensity();
			RectangleF roi = cam.FocusRoi;
			// An empty ROI scores the whole frame.
			if (roi.IsEmpty) return SimCamera.Sharpness(v, f.W, f.H);
			// Scales the fractional ROI to pixels, rounds it, and clips it to the frame. For
			// example, ROI (0.25, 0.25, 0.5, 0.5) on 640×480 gives (160, 120, 320, 240).
			Rectangle r = Rectangle.Intersect(Rectangle.Round(new RectangleF(roi.X * f.W, roi.Y * f.H, roi.Width * f.W, roi.Height * f.H)), new Rectangle(0, 0, f.W, f.H));
			// Keeps at least one element, so an ROI clipped to nothing still passes a 1×1 input to
			// Sharpness.
			float[] part = new float[Math.Max(1, r.Width * r.Height)];
			// Copies the ROI row by row out of the row-major intensity array.
			for (int y = 0; y < r.Height; y++) Array.Copy(v, (r.Y + y) * f.W + r.X, part, y * r.Width, r.Width);
			return SimCamera.Sharpness(part, Math.Max(1, r.Width), Math.Max(1, r.Height));
		}
		public bool IsLiveFocusCalculationEnabled() { return Sim.LiveFocus; }
		public void EnableLiveFocusCalculation(bool enable) { Sim.LiveFocus = enable; }
		/// <summary>The region as fractions (0..1) of the image.</summary>
		public RectangleF GetFocusRoi() { return Sim.FocusRoi; }
		public void SetFocusRoi(RectangleF roi) { Sim.FocusRoi = roi; }
		public void ResetFocusRoi() { Sim.FocusRoi = RectangleF.Empty; }
	}

	public partial class AutoWhiteBalance
	{
		SimCamera Sim { get { unsafe { return Native.Obj<SimCamera>(m_pnogcAutoWhiteBalance); } } }
		/// <summary>
		/// Uses the whole image, expressed as fractions from 0 to 1.
		/// </summary>
		public void ExecuteWhiteBalance() { Sim.WhiteBalance(0, 0, 1, 1); }
		/// <summary>Balances on a region given in per cent (0..100) of the image, as the program gives it.</summary>
		public void ExecuteWhiteBalance(double left, double top, double right, double bottom) { Sim.WhiteBalance(left / 100, top / 100, right / 100, bottom / 100); }
		/// <summary>
		/// Sets unit gains for all three channels.
		/// </summary>
		public void ResetWhiteBalance() { Sim.Balance = new double[] { 1, 1, 1 }; }
	}

	public partial class ColourCalibration
	{
		SimCamera Sim { get { unsafe { return Native.Obj<SimCamera>(m_pnogcColourCalibration); } } }
		public unsafe void GetCalibrationMatrixSize(int* rows, int* columns)
		{
			*rows = Sim.Matrix.GetLength(0);
			*columns = Sim.Matrix.GetLength(1);
		}
		public double GetMatrixData(int row, int column) { return Sim.Matrix[row, column]; }
		public void SetMatrixData(int row, int column, double data) { Sim.Matrix[row, column] = data; }
	}

	public partial class AutoColourCalibration
	{
		SimCamera Sim { get { unsafe { return Native.Obj<SimCamera>(m_pnogcAutoColourCalibration); } } }
		public void ExecuteColourCalibration() { ExecuteColourCalibration(0, 0, 1, 1); }
		/// <summary>A diagonal colour matrix that makes the region (fractions 0..1) neutral.</summary>
		public void ExecuteColourCalibration(double left, double top, double right, double bottom)
		{
			double[] m = Sim.Means(left, top, right, bottom);
			// Each channel's gain is the mean grey level divided by that channel's mean. For
			// example, means 100, 120 and 140 give g 120 and gains 1.2, 1 and about 0.857.
			double g = (m[0] + m[1] + m[2]) / 3;
			// Resets first so the off-diagonal entries are 0 before the diagonal is set.
			ResetColourCalibration();
			for (int c = 0; c < 3; c++) Sim.Matrix[c, c] = g / m[c];
		}
		public void ResetColourCalibration()
		{
			// Writes the 3×3 identity matrix.
			for (int r = 0; r < 3; r++) for (int c = 0; c < 3; c++) Sim.Matrix[r, c] = r == c ? 1 : 0;
		}
	}

	public partial class ShadingCorrection
	{
		SimCamera Sim { get { unsafe { return Native.Obj<SimCamera>(m_pnogcShadingCorrection); } } }
		public string GetDefaultFileLocation() { return System.IO.Path.GetTempPath(); }
		public string GetActiveShadingReference() { return Sim.ShadingFile; }
		/// <summary>Takes the current live image as the flat-field reference and writes it to filename.</summary>
		public void CreateShadingReference(string filename, bool overwrite)
		{
			// An existing file is kept unless overwrite is true.
			if (System.IO.File.Exists(filename) && !overwrite)
			{
				throw new VelmeTro.HardwareModel.Exception(EErrorClass.ERROR_CLASS_GENERAL_ERROR, EErrorCode.ERROR_CODE_PARAMETER_INVALID, "shading reference exists: " + filename);
			}
			float[] v = Sim.LastIntensity();
			float mean = 0;
			foreach (float x in v) mean += x / v.Length;
			using (System.IO.BinaryWriter w = new System.IO.BinaryWriter(System.IO.File.Create(filename)))
			{
				w.Write(v.Length);
				// The file holds the sample count followed by each intensity divided by the mean;
				// for example, with mean 50, a value of 100 is stored as 2. An all-dark image
				// (mean 0) stores 1 for every sample.
				foreach (float x in v) w.Write(mean > 0 ? x / mean : 1);
			}
			// Loads back from the file just written, so Sim.Shading and ShadingFile match its
			// contents.
			LoadShadingReference(filename);
		}
		public void LoadShadingReference(string filename)
		{
			if (!System.IO.File.Exists(filename))
			{
				throw new VelmeTro.HardwareModel.Exception((int)EErrorClass.ERROR_CLASS_GENERAL_ERROR, (int)ErrorCode.ERROR_CODE_FILE_NOT_FOUND, "shading reference not found: " + filename);
			}
			using (System.IO.BinaryReader r = new System.IO.BinaryReader(System.IO.File.OpenRead(filename)))
			{
				// Reads the count written first, then that many floats.
				float[] v = new float[r.ReadInt32()];
				for (int i = 0; i < v.Length; i++) v[i] = r.ReadSingle();
				Sim.Shading = v;
			}
			// The file name is stored only after the data has been read.
			Sim.ShadingFile = filename;
		}
		public void ResetShadingReference()
		{
			Sim.Shading = null;
			Sim.ShadingFile = "";
		}
	}

	public partial class SourceManager
	{
		SimCamera Sim { get { unsafe { return Native.Obj<SimCamera>(m_pnogcSourceManager); } } }
		/// <summary>
		/// The active input is held in this wrapper, not in the camera, and starts at 0.
		/// </summary>
		int m_nActiveInput;
		public int NumInputs() { return Sim.Inputs.Length; }
		public string GetInputName(int index) { return Sim.Inputs[index]; }
		/// <summary>
		/// Display names and serials are numbered from 1; for example, index 0 gives "SIM-0001".
		/// </summary>
		public string getInputDisplayName(int index) { return "Simulated camera " + (index + 1); }
		public string GetInputSerialNumber(int index) { return "SIM-" + (index + 1).ToString("0000"); }
		public int GetActiveInput() { return m_nActiveInput; }
		public void SetActiveInput(int index)
		{
			if (index < 0 || index >= NumInputs())
			{
				throw new VelmeTro.HardwareModel.Exception(EErrorClass.ERROR_CLASS_GENERAL_ERROR, EErrorCode.ERROR_CODE_PARAMETER_INVALID, "invalid input");
			}
			m_nActiveInput = index;
		}
		/// <summary>
		/// An interface counts as active when the camera's unit exposes that interface id.
		/// </summary>
		public bool IsInterfaceActive(int iid) { return Sim.Unit.Ifs.ContainsKey(iid); }
		/// <summary>
		/// Only restoring defaults is supported; ExecConfigMethod throws ERROR_CODE_UNSUPPORTED for
		/// every other method.
		/// </summary>
		public bool IsConfigMethodSupported(int method) { return method == (int)ESourceConfigMethods.CONFIG_METHOD_RESTORE_DEFAULTS; }
		public void ExecConfigMethod(int method)
		{
			if (!IsConfigMethodSupported(method))
			{
				throw new VelmeTro.HardwareModel.Exception(EErrorClass.ERROR_CLASS_GENERAL_ERROR, EErrorCode.ERROR_CODE_UNSUPPORTED, "config method not supported");
			}
			Sim.ResetProperties();
		}
	}

	public partial class ImageConverter
	{
		/// <summary>A bitmap copy of the image (24 bit colour or 8 bit grey).</summary>
		public static System.Drawing.Image ToImage(IImage image)
		{
			IImageInfo info = image.GetImageInfo();
			int w = info.GetWidth(), h = info.GetHeight(), n = info.GetNumChannels();
			// One channel becomes 8-bit indexed; any other count becomes 24-bit RGB.
			Bitmap bmp = new Bitmap(w, h, n == 1 ? PixelFormat.Format8bppIndexed : PixelFormat.Format24bppRgb);
			if (n == 1)
			{
				ColorPalette pal = bmp.Palette;
				// An indexed bitmap needs a grey-ramp palette, where entry i is (i, i, i).
				for (int i = 0; i < 256; i++) pal.Entries[i] = Color.FromArgb(i, i, i);
				bmp.Palette = pal;
			}
			BitmapData bd = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, bmp.PixelFormat);
			IntPtr src = image.LockPixelData();
			try
			{
				// Copies one row at a time because the bitmap's stride may be padded beyond w × n
				// bytes.
				byte[] row = new byte[w * n];
				for (int y = 0; y < h; y++)
				{
					Marshal.Copy(src + y * w * n, row, 0, row.Length);
					Marshal.Copy(row, 0, bd.Scan0 + y * bd.Stride, row.Length);
				}
			}
			finally
			{
				// Both locks are released even if a copy throws.
				image.UnlockPixelData();
				bmp.UnlockBits(bd);
			}
			return bmp;
		}

		/// <summary>A LEADTOOLS raster image of the image.</summary>
		public static Leadtools.IRasterImage ToLeadBitmap(IImage image)
		{
			using (System.Drawing.Image bmp = ToImage(image))
			{
				// The intermediate bitmap is disposed when the using block ends.
				return new Leadtools.RasterImage(bmp);
			}
		}
	}

	public partial class PerformanceLog
	{
		public void Dispose() { Dispose(true); }
		protected virtual void Dispose(bool disposing) { }
	}
}

namespace VelmeTro.HardwareModel.Extensions
{
	public partial class ImageSourceWrapper
	{
		/// <summary>Registers the image source wrappers with the hardware model.</summary>
		public static void Register(HardwareModel hardwareModel)
		{
			hardwareModel.RegisterExtension(new ImageSourceWrapper());
		}

		/// <summary>The wrapper object of an image source interface (pv: the unit's interface).</summary>
		public virtual unsafe object __Wrap(void* pv)
		{
			SimInterface i = Native.Obj<SimInterface>(pv);
			SimCamera cam = (SimCamera)i.Target;
			// The target is cast to SimCamera before the switch, so every wrapper made here shares
			// that camera.
			switch ((ImageSource.IID)i.Iid)
			{
				case ImageSource.IID.IID_IMAGE_GRABBER: return new ImageGrabber(Native.Ptr<ahm.ImageGrabber>(cam), 5);
				case ImageSource.IID.IID_FOCUS_SCORE: return new FocusScore(Native.Ptr<ahm.FocusScore>(cam));
				case ImageSource.IID.IID_SHADING_CORRECTION: return new ShadingCorrection(Native.Ptr<ahm.ShadingCorrection>(cam));
				case ImageSource.IID.IID_AUTO_WHITE_BALANCE: return new AutoWhiteBalance(Native.Ptr<ahm.AutoWhiteBalance>(cam));
				case ImageSource.IID.IID_COLOUR_CALIBRATION: return new ColourCalibration(Native.Ptr<ahm.ColourCalibration>(cam));
				case ImageSource.IID.IID_AUTO_COLOUR_CALIBRATION: return new AutoColourCalibration(Native.Ptr<ahm.AutoColourCalibration>(cam));
				case ImageSource.IID.IID_SOURCE_MANAGER: return new SourceManager(Native.Ptr<ahm.SourceManager>(cam));
				case ImageSource.IID.IID_IMAGE_ACQUIRE_UI: return new ImageAcquireUI(Native.Ptr<ahm.ImageAcquireUI>(cam));
				case ImageSource.IID.IID_LIVE_IMAGE_INFO: return new LiveImageInfo(Native.Ptr<ahm.LiveImageInfo>(cam));
				case ImageSource.IID.IID_LIVE_IMAGE_STREAM:
					// The live stream wraps the camera's stream object and receives the camera's
					// properties as its stream properties, which ImageStream.GetProperties then
					// returns.
					LiveImageStream stream = new LiveImageStream(Native.Ptr<ahm.LiveImageStream>(cam.Stream));
					stream.SetStreamProperties(Native.Ptr<ahm.Properties>(cam.Props));
					return stream;
			}
			// Any other interface id throws ERROR_CODE_IID_INVALID with the id in the message.
			throw new VelmeTro.HardwareModel.Exception(EErrorClass.ERROR_CLASS_GENERAL_ERROR, EErrorCode.ERROR_CODE_IID_INVALID, "interface not wrapped: " + i.Iid);
		}
	}
}
