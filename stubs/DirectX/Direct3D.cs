// Stand-in for Managed DirectX 1.1 Direct3D/D3DX (Microsoft.DirectX.Direct3D), the renderer of part 019's display
// engine. A plain software device: it keeps a back buffer Bitmap the size of its window, draws the calls the engine
// makes (textured and coloured transformed triangles, D3DX lines and text) with GDI+, and Present copies the back
// buffer onto the window. Render states the engine sets are kept but mostly not acted on.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Microsoft.DirectX.Direct3D
{
	public enum DeviceType { Hardware = 1, Reference = 2, Software = 3 }
	[Flags] public enum CreateFlags { FpuPreserve = 2, MultiThreaded = 4, SoftwareVertexProcessing = 32 }
	public enum SwapEffect { Discard = 1, Flip = 2, Copy = 3 }
	[Flags] public enum PresentFlag { None = 0, LockableBackBuffer = 1, Video = 16 }
	public enum PresentInterval { Default = 0, Immediate = -2147483648 }
	[Flags] public enum ClearFlags { Target = 1, ZBuffer = 2, Stencil = 4 }
	public enum PrimitiveType { PointList = 1, LineList, LineStrip, TriangleList, TriangleStrip, TriangleFan }
	public enum Pool { Default = 0, Managed = 1, SystemMemory = 2 }
	[Flags] public enum Usage { None = 0, WriteOnly = 8, Dynamic = 512 }
	[Flags] public enum LockFlags { None = 0, Discard = 8192 }
	public enum Format { Unknown = 0, A8R8G8B8 = 21, X8R8G8B8 = 22 }
	public enum Blend { Zero = 1, One, SourceColor, InvSourceColor, SourceAlpha, InvSourceAlpha, DestinationAlpha, InvDestinationAlpha }
	public enum TextureFilter { None = 0, Point, Linear, Anisotropic }
	public enum Cull { None = 1, Clockwise, CounterClockwise }
	public enum StateBlockType { All = 1, PixelState, VertexState }
	[Flags] public enum VertexFormats { None = 0, Transformed = 4, Diffuse = 64, Texture1 = 256 }
	[Flags] public enum DrawTextFormat { None = 0, Center = 1, VerticalCenter = 4 }

	public class GraphicsException : DirectXException { }
	public class DeviceLostException : GraphicsException { }
	public class DeviceNotResetException : GraphicsException { }

	public class PresentParameters
	{
		public bool Windowed;
		public SwapEffect SwapEffect;
		public PresentFlag PresentFlag;
		public PresentInterval PresentationInterval;
		public int BackBufferWidth, BackBufferHeight;
		public object Clone() { return MemberwiseClone(); }
	}

	public struct TextureFilterCaps
	{
		public bool SupportsMagnifyLinear { get { return true; } }
		public bool SupportsMinifyLinear { get { return true; } }
		public bool SupportsMagnifyAnisotropic { get { return false; } }
		public bool SupportsMinifyAnisotropic { get { return false; } }
	}

	public struct TextureCaps
	{
		public bool SupportsPower2 { get { return false; } }
		public bool SupportsSquareOnly { get { return false; } }
	}

	public struct Caps
	{
		public int MaxTextureWidth { get { return 8192; } }
		public int MaxTextureHeight { get { return 8192; } }
		public TextureFilterCaps TextureFilterCaps { get { return new TextureFilterCaps(); } }
		public TextureCaps TextureCaps { get { return new TextureCaps(); } }
	}

	public static class Manager
	{
		/// <summary>
		/// Returns the same fixed caps for any adapter and device type in this stub, whereas
		/// Direct3D reports what the adapter's driver supports.
		/// </summary>
		public static Caps GetDeviceCaps(int adapter, DeviceType deviceType) { return new Caps(); }
	}

	public struct Viewport
	{
		public int X, Y, Width, Height;
	}

	public class RenderStates
	{
		public Cull CullMode;
		public bool Lighting, AlphaBlendEnable;
		public Blend SourceBlend, DestinationBlend;
	}

	public class SamplerStates
	{
		public TextureFilter MagFilter, MinFilter;
	}

	public struct SurfaceDescription
	{
		public int Width, Height;
	}

	/// <summary>A surface over a bitmap (the back buffer or a texture level); GDI+ draws into it.</summary>
	public class Surface : IDisposable
	{
		internal readonly Bitmap Bitmap;
		internal Surface(Bitmap bitmap) { Bitmap = bitmap; }
		public SurfaceDescription Description
		{
			get { return new SurfaceDescription { Width = Bitmap.Width, Height = Bitmap.Height }; }
		}
		public Graphics GetGraphics() { return Graphics.FromImage(Bitmap); }
		public void ReleaseGraphics() { }
		public void Dispose() { }
	}

	public class Texture : IDisposable
	{
		internal Bitmap Bitmap;
		private readonly Device device;
		/// <summary>
		/// The level count, usage, format and pool are ignored here: every texture is one 32-bit
		/// ARGB bitmap with a single level, unlike Direct3D, which builds the requested mipmap
		/// levels in the requested format.
		/// </summary>
		public Texture(Device device, int width, int height, int numLevels, Usage usage, Format format, Pool pool)
		{
			this.device = device;
			Bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
		}
		public SurfaceDescription GetLevelDescription(int level) { return GetSurfaceLevel(level).Description; }
		public Surface GetSurfaceLevel(int level) { return new Surface(Bitmap); }
		/// <summary>Frees the bitmap between the device's draws: the live stream's thread may be drawing this texture
		/// (a Direct3D texture lives on while the device uses it; libgdiplus crashes on a bitmap freed mid-draw).</summary>
		public void Dispose()
		{
			lock (device)
			{
				if (Bitmap != null) Bitmap.Dispose();
				Bitmap = null;
			}
		}
	}

	public class VertexBuffer : IDisposable
	{
		internal Array Data;
		public VertexBuffer(Type typeVertexType, int numVerts, Device device, Usage usage, VertexFormats vertexFormat, Pool pool)
		{
			Data = Array.CreateInstance(typeVertexType, numVerts);
		}
		public void SetData(object data, int lockAtOffset, LockFlags flags)
		{
			Array source = (Array)data;
			Array.Copy(source, 0, Data, lockAtOffset, source.Length);
		}
		public void Dispose() { }
	}

	public class StateBlock : IDisposable
	{
		public StateBlock(Device device, StateBlockType type) { }
		/// <summary>
		/// Apply does nothing in this stub, whereas a Direct3D state block restores the states it
		/// captured.
		/// </summary>
		public void Apply() { }
		public void Dispose() { }
	}

	public static class CustomVertex
	{
		public struct TransformedColored
		{
			public float X, Y, Z, Rhw;
			public int Color;
			public TransformedColored(Vector4 value, int c) { X = value.X; Y = value.Y; Z = value.Z; Rhw = value.W; Color = c; }
			public const VertexFormats Format = VertexFormats.Transformed | VertexFormats.Diffuse;
		}

		public struct TransformedTextured
		{
			public float X, Y, Z, Rhw, Tu, Tv;
			public TransformedTextured(float xvalue, float yvalue, float zvalue, float rhwvalue, float u, float v)
			{
				X = xvalue; Y = yvalue; Z = zvalue; Rhw = rhwvalue; Tu = u; Tv = v;
			}
			public const VertexFormats Format = VertexFormats.Transformed | VertexFormats.Texture1;
		}
	}

	public class Device : IDisposable
	{
		private readonly Control window;
		private Bitmap backBuffer;
		private Texture texture;
		private VertexBuffer streamSource;
		private readonly SamplerStates[] samplers = { new SamplerStates() };

		public Device(int adapter, DeviceType deviceType, Control renderWindow, CreateFlags behaviorFlags, PresentParameters presentationParameters)
		{
			window = renderWindow;
			PresentationParameters = presentationParameters;
			RenderState = new RenderStates();
			Reset(presentationParameters);
		}

		public static bool IsUsingEventHandlers { get; set; }

		public PresentParameters PresentationParameters { get; private set; }
		public Caps DeviceCaps { get { return new Caps(); } }
		public RenderStates RenderState { get; private set; }
		public SamplerStates[] SamplerState { get { return samplers; } }
		public VertexFormats VertexFormat { get; set; }
		public Viewport Viewport
		{
			get { return new Viewport { Width = backBuffer.Width, Height = backBuffer.Height }; }
		}

		/// <summary>Sizes the back buffer from the parameters, or from the window's client area where they give 0.</summary>
		public void Reset(PresentParameters presentationParameters)
		{
			Size client = window.ClientSize;
			int w = presentationParameters.BackBufferWidth > 0 ? presentationParameters.BackBufferWidth : client.Width;
			int h = presentationParameters.BackBufferHeight > 0 ? presentationParameters.BackBufferHeight : client.Height;
			lock (this)
			{
				if (backBuffer != null) backBuffer.Dispose();
				backBuffer = new Bitmap(Math.Max(w, 1), Math.Max(h, 1), PixelFormat.Format32bppArgb);
			}
		}

		/// <summary>The back buffer no longer fits the window after a resize: the engine then resets the device.</summary>
		public bool CheckCooperativeLevel(out int result)
		{
			result = window.ClientSize == backBuffer.Size ? 0 : unchecked((int)0x88760869);
			return result == 0;
		}

		public Surface GetRenderTarget(int renderTargetIndex) { return new Surface(backBuffer); }

		public void Clear(ClearFlags flags, Color color, float zdepth, int stencil)
		{
			// Only the colour target is cleared here, whatever the flags, and the depth and
			// stencil values are ignored, unlike Direct3D, which clears each buffer the flags
			// name.
			lock (this) using (Graphics g = Graphics.FromImage(backBuffer)) g.Clear(color);
		}

		/// <summary>
		/// Both do nothing in this stub, while Direct3D requires draw calls to sit between them.
		/// </summary>
		public void BeginScene() { }
		public void EndScene() { }

		/// <summary>Copies the back buffer onto the window, on the window's own thread.</summary>
		public void Present()
		{
			if (window.ClientSize != backBuffer.Size)
				throw new DeviceNotResetException();
			Bitmap frame;
			lock (this) frame = (Bitmap)backBuffer.Clone();
			MethodInvoker show = delegate
			{
				using (frame)
				using (Graphics g = window.CreateGraphics())
					g.DrawImageUnscaled(frame, 0, 0);
			};
			if (!window.IsHandleCreated || window.IsDisposed)
				frame.Dispose();
			else if (window.InvokeRequired)
				window.BeginInvoke(show);
			else
				show();
		}

		public void SetTexture(int stage, Texture texture) { this.texture = texture; }
		/// <summary>
		/// The stream number and byte offset are ignored here, whereas Direct3D reads vertices from
		/// that offset of the bound buffer.
		/// </summary>
		public void SetStreamSource(int streamNumber, VertexBuffer streamData, int offsetInBytes) { streamSource = streamData; }

		public void DrawPrimitives(PrimitiveType primitiveType, int startVertex, int primitiveCount)
		{
			// Every primitive is taken as three vertices of a triangle list, whatever the
			// primitive type, unlike Direct3D, where a strip or fan of n triangles uses n + 2
			// vertices.
			Array part = Array.CreateInstance(streamSource.Data.GetType().GetElementType(), primitiveCount * 3);
			Array.Copy(streamSource.Data, startVertex, part, 0, part.Length);
			DrawUserPrimitives(primitiveType, primitiveCount, part);
		}

		/// <summary>Draws a triangle list: coloured triangles are filled, a textured list (a quad) maps the texture on.</summary>
		public void DrawUserPrimitives(PrimitiveType primitiveType, int primitiveCount, object vertexStreamZeroData)
		{
			// a MultiThreaded device serialises its calls: the live stream draws while the window thread resets
			lock (this)
			using (Graphics g = Graphics.FromImage(backBuffer))
			{
				CustomVertex.TransformedColored[] coloured = vertexStreamZeroData as CustomVertex.TransformedColored[];
				CustomVertex.TransformedTextured[] textured = vertexStreamZeroData as CustomVertex.TransformedTextured[];
				// Depth, culling, lighting and blending states are not applied here: triangles are
				// painted with GDI+ in call order, where Direct3D would honour these render
				// states.
				if (coloured != null)
				{
					for (int i = 0; i + 2 < primitiveCount * 3; i += 3)
						using (SolidBrush brush = new SolidBrush(Color.FromArgb(coloured[i].Color)))
							g.FillPolygon(brush, new[] {
								new PointF(coloured[i].X, coloured[i].Y), new PointF(coloured[i + 1].X, coloured[i + 1].Y),
								new PointF(coloured[i + 2].X, coloured[i + 2].Y) });
				}
				else if (textured != null && texture != null && texture.Bitmap != null)
				{
					DrawTexturedQuad(g, textured, primitiveCount * 3);
				}
			}
		}

		private void DrawTexturedQuad(Graphics g, CustomVertex.TransformedTextured[] v, int count)
		{
			int tw = texture.Bitmap.Width, th = texture.Bitmap.Height;
			// the affine map from texture pixels to the screen, taken from the first triangle
			float du1 = (v[1].Tu - v[0].Tu) * tw, dv1 = (v[1].Tv - v[0].Tv) * th;
			float du2 = (v[2].Tu - v[0].Tu) * tw, dv2 = (v[2].Tv - v[0].Tv) * th;
			float det = du1 * dv2 - du2 * dv1;
			if (det == 0) return;
			float m11 = ((v[1].X - v[0].X) * dv2 - (v[2].X - v[0].X) * dv1) / det;
			float m21 = ((v[2].X - v[0].X) * du1 - (v[1].X - v[0].X) * du2) / det;
			float m12 = ((v[1].Y - v[0].Y) * dv2 - (v[2].Y - v[0].Y) * dv1) / det;
			float m22 = ((v[2].Y - v[0].Y) * du1 - (v[1].Y - v[0].Y) * du2) / det;
			float dx = v[0].X - m11 * v[0].Tu * tw - m21 * v[0].Tv * th;
			float dy = v[0].Y - m12 * v[0].Tu * tw - m22 * v[0].Tv * th;
			float u0 = float.MaxValue, v0 = float.MaxValue, u1 = float.MinValue, v1 = float.MinValue;
			for (int i = 0; i < count; i++)
			{
				u0 = Math.Min(u0, v[i].Tu * tw); u1 = Math.Max(u1, v[i].Tu * tw);
				v0 = Math.Min(v0, v[i].Tv * th); v1 = Math.Max(v1, v[i].Tv * th);
			}
			Func<float, float, PointF> map = (u, t) => new PointF(m11 * u + m21 * t + dx, m12 * u + m22 * t + dy);
			g.InterpolationMode = samplers[0].MagFilter == TextureFilter.Point ? InterpolationMode.NearestNeighbor : InterpolationMode.Bilinear;
			g.PixelOffsetMode = PixelOffsetMode.Half;
			using (ImageAttributes clamp = new ImageAttributes())
			{
				clamp.SetWrapMode(WrapMode.TileFlipXY);
				g.DrawImage(texture.Bitmap, new[] { map(u0, v0), map(u1, v0), map(u0, v1) },
					RectangleF.FromLTRB(u0, v0, u1, v1), GraphicsUnit.Pixel, clamp);
			}
		}

		internal Graphics BackBufferGraphics() { return Graphics.FromImage(backBuffer); }

		public void Dispose()
		{
			lock (this)
			{
				if (backBuffer != null) backBuffer.Dispose();
			}
		}
	}

	/// <summary>D3DX line: draws a strip through the given points on the back buffer.</summary>
	public class Line : IDisposable
	{
		private readonly Device device;
		private Graphics graphics;
		public Line(Device device) { this.device = device; Width = 1f; }
		public float Width { get; set; }
		public bool Antialias { get; set; }
		public void Begin() { graphics = device.BackBufferGraphics(); }
		public void Draw(Vector2[] vertexList, Color color)
		{
			PointF[] points = Array.ConvertAll(vertexList, p => new PointF(p.X, p.Y));
			graphics.SmoothingMode = Antialias ? SmoothingMode.AntiAlias : SmoothingMode.None;
			using (Pen pen = new Pen(color, Width))
				graphics.DrawLines(pen, points);
		}
		public void End()
		{
			graphics.Dispose();
			graphics = null;
		}
		public void Dispose() { }
	}

	public class Sprite { }

	/// <summary>D3DX font over a System.Drawing font.</summary>
	public class Font : IDisposable
	{
		private readonly Device device;
		private readonly System.Drawing.Font font;
		public Font(Device device, System.Drawing.Font font) { this.device = device; this.font = font; }
		public Rectangle MeasureString(Sprite sprite, string text, DrawTextFormat format, Color color)
		{
			using (Graphics g = device.BackBufferGraphics())
				return new Rectangle(Point.Empty, Size.Ceiling(g.MeasureString(text, font)));
		}
		public int DrawText(Sprite sprite, string text, int x, int y, Color color)
		{
			using (Graphics g = device.BackBufferGraphics())
			using (SolidBrush brush = new SolidBrush(color))
				g.DrawString(text, font, brush, x, y);
			return font.Height;
		}
		public void Dispose() { }
	}
}
