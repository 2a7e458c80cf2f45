// Stand-in for the native DirectShow manager of part 010 (dsm.CDirectShowManager with its filter graph, video
// renderer and event marshaller, built by 010's C++ half). A plain managed graph: it takes the frames of a basic
// image stream and hands them to its client while events are connected, else shows the latest one in its window
// as the windowless video renderer would. It records no movie files; it plays an uncompressed AVI file's frames
// (no codecs here: another movie fails to play as an unsupported file).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using dsm;
using VelmeTro.HardwareModel.ImageSource;
using VelmeTro.Framework;
using ImageConverter = VelmeTro.HardwareModel.ImageSource.ImageConverter;

/// <summary>DirectShow's filter states (strmif.h).</summary>
public enum FILTER_STATE
{
	State_Stopped = 0,
	State_Paused = 1,
	State_Running = 2
}

internal partial class Module1
{
	internal static unsafe void ConnectDirectShowManagerEvents(CDirectShowManager* manager, IDirectShowManagerEvents* events)
	{
		VelmeTro.Imaging.DirectShowManager.Of(manager).EventsConnected = events != null;
	}
}

namespace VelmeTro.Imaging
{
	internal sealed class DirectShowManager : IImageReceiver
	{
		private readonly DirectShowClientBase client;
		private BasicStreamSite site;
		private IImageStream stream;
		private Bitmap lastFrame;
		private string movieFile;
		private byte[] movie;
		private int movieFrame;
		private TimeSpan frameTime, duration;
		private FILTER_STATE playbackState;
		private System.Threading.Timer player;
		private SynchronizationContext playerContext;

		private DirectShowManager(DirectShowClientBase client) { this.client = client; }

		internal bool EventsConnected { get; set; }
		internal Control Window { get; set; }
		/// <summary>Pausing or stopping stops the frames; the position stays.</summary>
		internal FILTER_STATE PlaybackState
		{
			get { return playbackState; }
			set
			{
				lock (this)
				{
					playbackState = value;
					if (value != FILTER_STATE.State_Running && player != null)
					{
						player.Dispose();
						player = null;
						movie = null;
					}
				}
			}
		}

		/// <summary>The movie file played from its start; its frame time and duration from its header.</summary>
		internal string MovieFile
		{
			get { return movieFile; }
			set
			{
				PlaybackState = FILTER_STATE.State_Stopped;
				movieFile = value;
				movieFrame = 0;
				frameTime = value == null ? TimeSpan.Zero : MovieIO.GetFrameTime(File.ReadAllBytes(value));
				duration = value == null ? TimeSpan.Zero : MovieIO.GetDuration(value);
			}
		}

		internal TimeSpan Duration { get { return duration; } }

		/// <summary>The position in seconds: the time of the next frame.</summary>
		internal double Position
		{
			get { return movieFrame * frameTime.TotalSeconds; }
			set { movieFrame = frameTime > TimeSpan.Zero ? (int)(value / frameTime.TotalSeconds) : 0; }
		}

		internal static unsafe CDirectShowManager* Create(DirectShowClientBase client)
		{
			return (CDirectShowManager*)GCHandle.ToIntPtr(GCHandle.Alloc(new DirectShowManager(client)));
		}

		internal static unsafe DirectShowManager Of(CDirectShowManager* manager)
		{
			return (DirectShowManager)GCHandle.FromIntPtr((IntPtr)manager).Target;
		}

		internal static unsafe void Destroy(CDirectShowManager* manager)
		{
			Of(manager).SetImageStream(null);
			Of(manager).PlaybackState = FILTER_STATE.State_Stopped;
			GCHandle.FromIntPtr((IntPtr)manager).Free();
		}

		internal static unsafe DirectShowClientHolder* CreateClientHolder(DirectShowClientBase client)
		{
			return (DirectShowClientHolder*)GCHandle.ToIntPtr(GCHandle.Alloc(client, GCHandleType.Weak));
		}

		internal static unsafe void FreeClientHolder(DirectShowClientHolder* holder)
		{
			GCHandle.FromIntPtr((IntPtr)holder).Free();
		}

		/// <summary>The graph runs while its stream runs or a movie plays.</summary>
		internal FILTER_STATE GraphState
		{
			get
			{
				if (PlaybackState != FILTER_STATE.State_Stopped)
					return PlaybackState;
				return stream != null && stream.IsStreamRunning() ? FILTER_STATE.State_Running : FILTER_STATE.State_Stopped;
			}
		}

		/// <summary>Builds the graph on a stream (only basic streams deliver frames here) or tears it down for null.</summary>
		internal void SetImageStream(IImageStream value)
		{
			if (site != null)
			{
				site.Dispose();
				site = null;
			}
			stream = value;
			if (value is BasicImageStream)
			{
				site = new BasicStreamSite();
				site.ImageReceiver = this;
				site.SetStream((BasicImageStream)value);
			}
		}

		void IImageReceiver.NewImage(IImage image)
		{
			if (EventsConnected)
			{
				client.__NewImage(image);
				return;
			}
			Control window = Window;
			if (window != null)
			{
				Bitmap frame = ImageConverter.ToImage(image) as Bitmap;
				lock (this)
				{
					if (lastFrame != null) lastFrame.Dispose();
					lastFrame = frame;
				}
				if (window.IsHandleCreated)
					window.BeginInvoke((MethodInvoker)delegate { window.Invalidate(); });
			}
			IDisposable disposable = image as IDisposable;
			if (disposable != null) disposable.Dispose();
		}

		/// <summary>
		/// Plays an uncompressed movie's frames from the position at its frame rate, as the live frames go; at its end
		/// the playback stops and completes on the caller's thread. Another movie fails as an unsupported file.
		/// </summary>
		internal void Play(string file)
		{
			if (PlaybackState == FILTER_STATE.State_Running)
				return;
			byte[] data = File.ReadAllBytes(file);
			using (Image first = MovieIO.GetFrame(data, 0))
				if (first == null)
					throw new NotSupportedException("No DirectShow filters to play " + file);
			lock (this)
			{
				movie = data;
				playerContext = SynchronizationContext.Current;
				playbackState = FILTER_STATE.State_Running;
				player = new System.Threading.Timer(NextFrame, null, 0, Math.Max(1, (int)frameTime.TotalMilliseconds));
			}
		}

		private unsafe void NextFrame(object state)
		{
			HardwareSim.SimFrame frame;
			lock (this)
			{
				if (playbackState != FILTER_STATE.State_Running || movie == null)
					return;
				using (Bitmap image = (Bitmap)MovieIO.GetFrame(movie, movieFrame))
				{
					frame = image == null ? null : new HardwareSim.SimFrame();
					if (frame != null)
					{
						movieFrame++;
						frame.W = image.Width;
						frame.H = image.Height;
						frame.Channels = 3;
						frame.Data = new byte[frame.W * frame.H * 3];
						BitmapData bits = image.LockBits(new Rectangle(Point.Empty, image.Size), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
						for (int row = 0; row < frame.H; row++)
							Marshal.Copy(bits.Scan0 + row * bits.Stride, frame.Data, row * frame.W * 3, frame.W * 3);
						image.UnlockBits(bits);
					}
				}
			}
			if (frame != null)
			{
				((IImageReceiver)this).NewImage(new DisposableImageWrapper(ahm.Native.New<ahm.Image>(frame)));
				return;
			}
			PlaybackState = FILTER_STATE.State_Stopped;
			SendOrPostCallback completed = delegate { client.__PlaybackCompleted(); };
			if (playerContext != null)
				playerContext.Post(completed, null);
			else
				completed(null);
		}

		/// <summary>A copy of the latest frame the renderer showed, or null.</summary>
		internal Bitmap GetCurrentImage()
		{
			lock (this) return lastFrame == null ? null : new Bitmap(lastFrame);
		}

		/// <summary>Paints the latest frame into the area, keeping its aspect ratio and centred, on the background colour.</summary>
		internal void Repaint(Graphics g, Rectangle area, Color background)
		{
			g.Clear(background);
			lock (this)
			{
				if (lastFrame == null || area.Width <= 0 || area.Height <= 0)
					return;
				float scale = Math.Min((float)area.Width / lastFrame.Width, (float)area.Height / lastFrame.Height);
				SizeF size = new SizeF(lastFrame.Width * scale, lastFrame.Height * scale);
				g.DrawImage(lastFrame, new RectangleF(area.X + (area.Width - size.Width) / 2, area.Y + (area.Height - size.Height) / 2, size.Width, size.Height));
			}
		}
	}

	/// <summary>The native manager's members that 010's renderer calls through its pointer.</summary>
	internal static unsafe class DirectShowManagerMembers
	{
		public static bool HasGraphStopped(this ref CDirectShowManager manager)
		{
			fixed (CDirectShowManager* p = &manager)
				return DirectShowManager.Of(p).GraphState == FILTER_STATE.State_Stopped;
		}

		public static int GetGraphState(this ref CDirectShowManager manager)
		{
			fixed (CDirectShowManager* p = &manager)
				return (int)DirectShowManager.Of(p).GraphState;
		}

		public static int IsPlaybackMode(this ref CDirectShowManager manager)
		{
			fixed (CDirectShowManager* p = &manager)
				return DirectShowManager.Of(p).PlaybackState != FILTER_STATE.State_Stopped ? 1 : 0;
		}
	}
}
