// Stand-in for the native DirectShow manager of part 010 (dsm.CDirectShowManager with its filter graph, video
// renderer and event marshaller, built by 010's C++ half). A plain managed graph: it takes the frames of a basic
// image stream and hands them to its client while events are connected, else shows the latest one in its window
// as the windowless video renderer would. It records no movie files and fails to play one (no codecs here).
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using dsm;
using VelmeTro.HardwareModel.ImageSource;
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

		private DirectShowManager(DirectShowClientBase client) { this.client = client; }

		internal bool EventsConnected { get; set; }
		internal Control Window { get; set; }
		internal FILTER_STATE PlaybackState { get; set; }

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

		/// <summary>No filter graph can be built for a movie file here: playing one fails as for an unsupported file.</summary>
		internal void Play(string file)
		{
			throw new NotSupportedException("No DirectShow filters to play " + file);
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
