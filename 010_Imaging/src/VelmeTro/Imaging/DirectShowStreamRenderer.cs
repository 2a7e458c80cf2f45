/*
 * Renders image streams through the native DirectShow manager held by DirectShowClientBase. Every
 * property access first calls CheckDisposed. Setting ImageReceiver needs a stopped graph and then
 * re-evaluates whether native events stay connected. Setting DisplayWindow also hands the control
 * to Manager. PlaybackCompleted notifications coming up from the base class are re-raised as the
 * public event.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

namespace VelmeTro.Imaging
{
	public enum ImageStreamDisplayMode
	{
		Windowless = 0,
		Renderless = 1
	}

	public partial class DirectShowStreamRenderer : DirectShowClientBase, IImageStreamRenderer, IImageDisplaySettings, IImageDisplayCalibration, IMovieRecorder, IMoviePlayer
	{
		#region Members

		/// <summary>
		/// PlaybackCompleted event s. IMoviePlayer.PlaybackCompleted.
		/// </summary>
		public virtual event EventHandler PlaybackCompleted;

		private Control				m_pDisplayWnd;
		private IImageReceiver		m_pReceiver;

		double						m_pixelSizeX;
		double						m_pixelSizeY;
		
		#endregion

		#region Constructors

		public DirectShowStreamRenderer()
		{
			bool bSuccess = false;
			try
			{
				m_pDisplayWnd = null;

				// Both pixel sizes start at 1.
				m_pixelSizeX = 1;
				m_pixelSizeY = 1;

				PlaybackCompleted = null;

				bSuccess = true;
			}
			finally
			{
				// bSuccess turns true only after every assignment has run, so an exception
				// part-way through releases resources here before it propagates.
				if (!bSuccess)
					ReleaseResources();
			}
		}

		#endregion

		#region IImageStreamRenderer interface implementation

		public IImageReceiver ImageReceiver
		{
			get
			{
				this.CheckDisposed();
				return m_pReceiver;
			}
			set
			{
				this.CheckDisposed();
				// Throws InvalidOperationException unless the graph reports State_Stopped.
				this.CheckGraphStopped("Change the ImageReceiver property");
				m_pReceiver = value;
				// Runs after the new receiver is stored, because the enable decision reads
				// m_pReceiver.
				this.UpdateDSManagerEventState();
			}
		}
		public Control DisplayWindow
		{
			get
			{
				this.CheckDisposed();
				return m_pDisplayWnd;
			}
			set
			{
				this.CheckDisposed();
				m_pDisplayWnd = value;
				this.Manager.Window = value;
			}
		}

		[return: MarshalAs( UnmanagedType.U1 )]
		public virtual bool CanRenderStream( IImageStream stream )
		{
			// Either check is enough, and HasBasicStream is skipped when HasDirectShowStream
			// already returns true.
			return Module1.HasDirectShowStream( stream ) || Module1.HasBasicStream( stream );
		}

		#endregion

		#region Unmanaged events consumption

		protected override void OnPlaybackCompleted( EventArgs e )
		{
			if ( PlaybackCompleted != null )
				PlaybackCompleted( this, e );
		}
		
		#endregion

		#region Protected methods

		protected virtual void CheckValidStreamType( IImageStream value )
		{
			// A null stream is accepted.
			if ( value != null && !this.CanRenderStream( value ) )
				throw new ArgumentException( "Incompatible image stream type.", "value" );
		}

		protected virtual void UpdateDSManagerEventState()
		{
			// Events are disabled only when InputSource is not Record and no receiver is set. For
			// example, a null receiver with InputSource Record still enables them.
			this.EnableDirectShowManagerEvents( this.InputSource != InputSelector.Record && m_pReceiver == null ? false : true );
		}

		[return: MarshalAs( UnmanagedType.U1 )]
		protected unsafe bool IsGraphStopped()
		{
			// The result of this call is discarded. Each DSManager() call repeats the disposal
			// check.
			this.DSManager()->HasGraphStopped();
			return this.DSManager()->GetGraphState() == (int)FILTER_STATE.State_Stopped;
		}
		protected void CheckGraphStopped( string errorContext )
		{
			if ( !this.IsGraphStopped() )
				throw new InvalidOperationException( String.Format( "The requested operation [{0}] is not valid while live display is running.", errorContext ) );
		}

		[return: MarshalAs( UnmanagedType.U1 )]
		protected unsafe bool IsPlaybackMode()
		{
			// Only a native value of exactly 1 counts as playback mode.
			return this.DSManager()-> IsPlaybackMode() == 1;
		}
		#endregion

		public void ReleaseResources2()
		{
			GC.SuppressFinalize(this);
			Dispose(false);
		}
	}
}
