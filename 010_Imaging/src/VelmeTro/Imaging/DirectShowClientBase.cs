using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using dsm;

namespace VelmeTro.Imaging
{
	public partial class DirectShowClientBase : IDisposable
	{
		#region Members

		// IDirectShowManager managed unmanaged C++ object

		private unsafe CDirectShowManager* m_pnogcManager;

		// Event marshaller (unmanaged C++ object)

		private unsafe DirectShowClientHolder* m_pnogcEventMarshaller;
		
		#endregion

		#region IDisposable interface implementation

		/// <summary>
		/// Cleans up allocated resources. This method calls Dispose(true).
		/// </summary>
		public virtual void Dispose()
		{
			Dispose(true);
		}
		
		#endregion

		#region Protected methods

		// Implementation of frame events fired by unmanaged DirectShowManager object

		internal void __NewImage(IImage image)
		{
			// Runs on the callback from the native manager; a derived override that throws lets
			// the exception propagate into that callback.
			this.OnNewImage( image );
		}
		internal void __PlaybackCompleted()
		{
			this.OnPlaybackCompleted( EventArgs.Empty );
		}

		/// <summary>
		/// Called when a new image has been received via the unmanaged DirectShowManager object.
		/// </summary>
		protected virtual void OnNewImage( IImage image )
		{
			// Base behaviour when no override consumes the frame: an image that is disposable is
			// disposed here, so ownership passes to this handler.
			if ( image is IDisposable )
				(image as IDisposable).Dispose();
		}
		/// <summary>
		/// Called when video playback has completed.
		/// </summary>
		/// <param name="e">Currently unused.</param>
		protected virtual void OnPlaybackCompleted( EventArgs e ) {}

		/// <summary>
		/// Attaches (True) or de-attaches (False) the event marshaller to the unmanaged DirectShowManager object.
		/// </summary>
		protected unsafe void EnableDirectShowManagerEvents(
			[MarshalAs( UnmanagedType.U1 )] bool enable )
		{
			// Throws before the null manager pointer is dereferenced.
			this.CheckDisposed();
			if ( enable )
				Module1.ConnectDirectShowManagerEvents( m_pnogcManager, (IDirectShowManagerEvents*)m_pnogcEventMarshaller );
			else
				Module1.ConnectDirectShowManagerEvents( m_pnogcManager, null );
		}

		/// <summary>
		/// Checks whether this instance has been disposed and throws ObjectDisposedException if that is the case.
		/// Should be called by derived classes before performing any operation on the unmanaged objects.
		/// </summary>
		protected unsafe void CheckDisposed()
		{
			// A null manager pointer is the only disposed marker, so every guard and IsDisposed
			// rely on it being cleared during disposal.
			if (m_pnogcManager == null)
				throw new ObjectDisposedException( GetType().Name );
		}

		/// <summary>
		/// Returns whether this instance is (already or still) disposed.
		/// </summary>
		/// <returns>True if disposed else false.</returns>
		[return: MarshalAs( UnmanagedType.U1 )]
		protected unsafe bool IsDisposed()
		{
			return m_pnogcManager == null;
		}

		/// <summary>
		/// Returns a pointer to the C++ DirectShowManager instance.
		/// This method contains a call to CheckDisposed().
		/// </summary>
		/// <returns>Pointer to the DirectShowManager instance.</returns>
		protected unsafe CDirectShowManager* DSManager()
		{
			this.CheckDisposed();
			return m_pnogcManager;
		}

		#endregion

		/// <summary>
		/// Suppresses finalization and releases the resources held by this instance.
		/// </summary>
		public void ReleaseResources()
		{
			// Finalization is suppressed first, then cleanup runs with false, taking the same path
			// a finalizer would.
			GC.SuppressFinalize(this);
			Dispose(false);
		}
	}
}
