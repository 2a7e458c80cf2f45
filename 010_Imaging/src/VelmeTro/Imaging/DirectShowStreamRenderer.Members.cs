using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace VelmeTro.Imaging
{
	public unsafe partial class DirectShowStreamRenderer
	{
		#region Members

		private Color m_backgroundColour = Color.Black;
		private ImageStreamDisplayMode m_displayMode;
		private InputSelector m_inputSource;
		private bool m_recordingEnabled;
		private bool m_renderingEnabled = true;
		private int m_frameCounter;
		private DateTime m_frameCounterStart = DateTime.Now;
		private double m_frameRate;
		private readonly Stopwatch m_clock = Stopwatch.StartNew();

		#endregion

		#region Display properties and methods

		public Color BackgroundColour
		{
			get { return m_backgroundColour; }
			set { m_backgroundColour = value; }
		}

		public ImageStreamDisplayMode DisplayMode
		{
			get { return m_displayMode; }
			set
			{
				this.CheckDisposed();
				m_displayMode = value;
			}
		}

		public InputSelector InputSource
		{
			get { return m_inputSource; }
			set
			{
				this.CheckDisposed();
				m_inputSource = value;
				this.UpdateDSManagerEventState();
			}
		}

		public bool RecordingEnabled
		{
			get { return m_recordingEnabled; }
			set { m_recordingEnabled = value; }
		}

		/// <summary>
		/// Paints the latest frame of the windowless renderer into its display window.
		/// </summary>
		public void Redraw( PaintEventArgs e )
		{
			this.CheckDisposed();
			Rectangle area = m_pDisplayWnd != null ? m_pDisplayWnd.ClientRectangle : e.ClipRectangle;
			this.Manager.Repaint(e.Graphics, area, m_backgroundColour);
		}

		#endregion

		#region IImageStreamRenderer interface implementation

		public void SetInputStream( IImageStream stream )
		{
			this.CheckDisposed();
			this.CheckValidStreamType( stream );
			this.Manager.SetImageStream( stream );
		}

		public double FrameRate
		{
			get { return m_frameRate; }
		}

		public bool RenderingEnabled
		{
			get { return m_renderingEnabled; }
			set { m_renderingEnabled = value; }
		}

		public Image GetCurrentImage()
		{
			this.CheckDisposed();
			return this.Manager.GetCurrentImage();
		}

		public Size ImageSize
		{
			get
			{
				using (Image image = this.GetCurrentImage())
					return image == null ? Size.Empty : image.Size;
			}
		}

		#endregion

		#region IImageDisplaySettings and IImageDisplayCalibration interface implementation

		public bool PreserveAspectRatio { get; set; }
		public bool CentreImage { get; set; }
		public RectangleF SourceRect { get; set; }
		public RectangleF DestinationRect { get; set; }
		public StretchImageMode StretchMode { get; set; }

		public void SetPixelSize( double xSize, double ySize )
		{
			m_pixelSizeX = xSize;
			m_pixelSizeY = ySize;
		}

		public void GetPixelSize( out double xSize, out double ySize )
		{
			xSize = m_pixelSizeX;
			ySize = m_pixelSizeY;
		}

		#endregion

		#region IMovieProcessor, IMovieRecorder and IMoviePlayer interface implementation

		public TickCount ReferenceTime { get { return this.Now(); } }
		public ulong ProcessedImageCount { get; private set; }
		public TickCount FirstImageProcessedTime { get; private set; }
		public TickCount LatestImageProcessedTime { get; private set; }
		public TimeSpan FirstImageTimeStamp { get { return this.FirstImageProcessedTime.ToTimeSpan(); } }
		public TimeSpan LatestImageTimeStamp { get { return this.LatestImageProcessedTime.ToTimeSpan(); } }

		public void ResetImageCounters()
		{
			this.ProcessedImageCount = 0;
			this.FirstImageProcessedTime = TickCount.Zero;
			this.LatestImageProcessedTime = TickCount.Zero;
		}

		public string OutputFilename { get; set; }
		public CompressionAlgorithm CompressionType { get; set; }
		public double CompressionQuality { get; set; }
		public TickCount RecordingSyncPoint { get; set; }
		public bool TimeStampEnabled { get; set; }
		public Color TimeStampColour { get; set; }
		public Font TimeStampFont { get; set; }
		public uint TimeStampPrecision { get; set; }
		public bool OffsetTimeStamp { get; set; }
		public TimeSpan MaxRecordingDuration { get; set; }

		public string MovieClipFilename
		{
			get { return this.Manager.MovieFile; }
			set { this.Manager.MovieFile = value; }
		}
		public double PlaybackPosition
		{
			get { return this.Manager.Position; }
			set { this.Manager.Position = value; }
		}
		public double PlaybackRate { get; set; }
		public TimeSpan PlaybackDuration { get { return this.Manager.Duration; } }
		public ulong PlaybackLength { get { return 0; } }

		public MoviePlayerState PlayerState
		{
			get
			{
				switch (this.Manager.PlaybackState)
				{
					case FILTER_STATE.State_Running: return MoviePlayerState.Playing;
					case FILTER_STATE.State_Paused: return MoviePlayerState.Paused;
					default: return MoviePlayerState.Stopped;
				}
			}
		}

		public void StartPlayback()
		{
			this.Manager.Play(this.MovieClipFilename);
		}

		public void PausePlayback()
		{
			this.Manager.PlaybackState = FILTER_STATE.State_Paused;
		}

		public void StopPlayback()
		{
			this.Manager.PlaybackState = FILTER_STATE.State_Stopped;
		}

		#endregion

		#region Unmanaged events consumption

		/// <summary>
		/// Counts the frame and passes it on to the image receiver, which then owns it.
		/// </summary>
		protected override void OnNewImage( IImage image )
		{
			TickCount now = this.Now();
			if (this.ProcessedImageCount++ == 0)
				this.FirstImageProcessedTime = now;
			this.LatestImageProcessedTime = now;

			m_frameCounter++;
			TimeSpan elapsed = DateTime.Now - m_frameCounterStart;
			if (elapsed > TimeSpan.FromSeconds(1))
			{
				m_frameRate = m_frameCounter / elapsed.TotalSeconds;
				m_frameCounter = 0;
				m_frameCounterStart = DateTime.Now;
			}

			IImageReceiver receiver = m_pReceiver;
			if (receiver != null && m_renderingEnabled)
				receiver.NewImage( image );
			else
				base.OnNewImage( image );
		}

		#endregion

		/// <summary>
		/// The DirectShow manager behind this renderer.
		/// </summary>
		private DirectShowManager Manager
		{
			get { return DirectShowManager.Of(this.DSManager()); }
		}

		private TickCount Now()
		{
			return new TickCount((ulong)m_clock.ElapsedTicks, (uint)Stopwatch.Frequency);
		}
	}
}
