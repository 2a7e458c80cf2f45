using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using VelmeTro.Logging;
using VelmeTro.Imaging;

namespace VelmeTro.HardwareModel.ImageSource
{
	/// <summary>
	/// Implements a BasicStreamSite, which falls under the DFC C++ control.
	/// A BasicStreamSite accepts Image-events from C++ land and dispatches them to the User Interface.
	/// Image information provided to this 
	/// site will have a default ImageInfo,
	/// since there is no stream-related information available.
	/// </summary>
	public partial class BasicStreamSite : IDisposable
	{
		#region Construction/Destruction

	    #region IDisposable Members
        /// <summary>
        /// Disposes this instance.
        /// </summary>
	    public unsafe virtual void Dispose()
	    {
	        // Releases the native receiver first, then stops the finalizer from releasing it a
	        // second time.
	        Dispose(true);
        	System.GC.SuppressFinalize(this);
	    }

	    #endregion

	    /// <summary>
        /// Checks if the ImageStream wrapper is disposed.
        /// </summary>
        /// <exception cref="ObjectDisposedException">Will be thrown if the layer is already disposed.</exception>
        protected unsafe void CheckDisposed()
        {
            // A null native receiver is the only disposal marker; the getter and setter of
            // ImageReceiver both check it.
            if (m_pnogcReceiver == null)
            {
                throw new ObjectDisposedException(this.ToString());
            }
        }
	    #endregion

		#region IBasicStreamSite interface

		/// <summary>
		/// Invoked from C++ land when a new image is made available on this stream.
		/// Override if you want to handle newly made available images provided on this stream.
		/// </summary>
		/// <param name="image">Pointer to new image - call AddRef to keep the image.</param>
		protected virtual void OnNewImage(VelmeTro.Imaging.IImage image)
		{
			// The receiver field is read without a lock, so a receiver changed during streaming
			// may or may not see this image.
			if (m_pgcReceiver != null)
			{
				// Exceptions thrown by the receiver are swallowed so that none of them travel back
				// into the native caller.
				try
				{
                    m_pgcReceiver.NewImage(image); 
				}
				catch(Exception)
				{
				}
			}
		}

		/// <summary>
		/// Invoked by ImageGrabber.StartStream, which name this StreamSite implements, after all connections have been made
		/// and the stream is actually started. You should not call or use the stream until it is started,
		/// and you should stop using when OnStreamStopped is called.
		/// Override if you want to know when the interface is started (before the first image arrives).
		/// <seealso cref="VelmeTro.HardwareModel.ImageSource.ImageGrabber.StartStream"/>
		/// </summary>
		protected virtual void OnStreamStarted()
		{
            // Raised only when someone is subscribed; raise_StreamStarted checks for null once
            // more.
            if (StreamStarted != null)
                    raise_StreamStarted(this, EventArgs.Empty);

		}

		/// <summary>
		/// Invoked by ImageGrabber.StopStream, which name this StreamSite implements, just before you'll be disconnected.
		/// Override if you want to know when the image stream is being shut down.
		/// <seealso cref="VelmeTro.HardwareModel.ImageSource.ImageGrabber.StopStream"/>
		/// </summary>
		protected virtual void OnStreamStopped()
		{
            // Raised only when a handler is attached to StreamStopped.
            if (StreamStopped != null)
                    raise_StreamStopped(this, EventArgs.Empty);
		}

		/// <summary>
		/// Invoked from C++ land when the ImageInfo is changed - or should change.
		/// Override if you want to know every time the image format changes.
		/// </summary>
		protected virtual void OnFormatChanged()
		{
            // Raised only when a handler is attached to FormatChanged.
            if (FormatChanged != null)
                    raise_FormatChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Invoked from C++ land when a provide wants to connects to a service, which name this StreamSite implements,
		/// provided by the ImageGrabber/BasicImageStream on which this StreamSite is connected.
		/// Override to provide support for specific services.
		/// </summary>
		/// <param name="serviceName">Name of connected C++/COM service. Use Marshal::PtrToStringBSTR to convert name to System::String.</param>
		/// <returns>Pointer to connected object - call AddRef before returning the object. Note that BSTR should be released </returns>
		protected virtual IntPtr OnGetService(String serviceName)
		{
			// By default no service is offered; IntPtr.Zero tells the native side that the request
			// was declined.
			return IntPtr.Zero;
		}
		#endregion

		#region Methods - called from C++.
		/// <summary>
		/// Redirect events to ImageReceivers
		/// </summary>
		internal void RaiseNewImage(VelmeTro.Imaging.IImage image)
		{
			// This is the entry point from the native side and goes through the virtual hook so
			// that subclasses can intercept it.
			OnNewImage(image);
		}
		/// <summary>
		/// Redirect events to 
		/// </summary>
		internal void RaiseStreamStarted()
		{
			// Runs the virtual hook so subclasses can override start handling.
			OnStreamStarted();
		}
		/// <summary>
		/// Redirect events to 
		/// </summary>
		internal void RaiseStreamStopped()
		{
			// Runs the virtual hook so subclasses can override stop handling.
			OnStreamStopped();
		}
		/// <summary>
		/// Redirect events to 
		/// </summary>
		internal void RaiseFormatChanged()
		{
			// Runs the virtual hook so subclasses can override format-change handling.
			OnFormatChanged();
		}
		/// <summary>
		/// Request services
		/// </summary>
		internal IntPtr RequestService(String serviceName)
		{
			// Whatever pointer the hook returns is handed to native code unchanged.
			return OnGetService(serviceName);
		}
		#endregion

		#region Properties
		/// <summary>
		/// BasicStreamSite represents a low-level C++ object directly connected to an 
		/// underlying C++ inteface, which means that its call-tree has existed for a very long time.
		/// If we choose to call an ImageReceiver from native land, the ImageReceiver is highly unlikely to have the
		/// appropriate message/call context in terms of being call-able (and particularly leave the call) in the native message loop.
		/// To avoid surprises, we only dispatch our native callback text to the .Net ImageReceiver
		/// after leaving native land. (And similarly for other callbacks; the native call should
		/// return as quickly as possible without any suprises).
		///
		/// Notice that NewImage is relatively harmless, as it is single direction and will leave message loop soon, whereas
		/// some other calls, like events and services provider callbacks are potentially more harmful if they turn into blocking
		/// calls. E.g. imagine dispatching a callback into an untrusted .Net world which has deadlocked itself.
		/// </summary>
		public VelmeTro.Imaging.IImageReceiver ImageReceiver
		{
			get 
			{ 
				// Throws ObjectDisposedException once the native receiver has been released.
				CheckDisposed();
				return m_pgcReceiver; 
			}
			set 
			{ 
				// The setter checks disposal too, so a receiver cannot be attached after release.
				CheckDisposed();
				// To prevent C++ questions; no reason to do this in a thread safe manner; if you
				// mess this up while streaming the result will be un-defined.
				m_pgcReceiver = value; 
			}
		}
		#endregion

		#region event system
		/// <summary>
		/// Synchronized add and remove lock the instance while a handler is added or removed.
		/// </summary>
		[method: MethodImpl(MethodImplOptions.Synchronized)] 
		public event System.EventHandler StreamStarted;  
		[method: MethodImpl(MethodImplOptions.Synchronized)] 

		public event System.EventHandler StreamStopped;  
		[method: MethodImpl(MethodImplOptions.Synchronized)] 

		public event System.EventHandler FormatChanged;

		/// <summary>
		/// Defines the member variable StreamStarted beeing of type event
		/// In order to find out who is connected to the event, we need to raise an event for each event. 
		/// </summary>
		/// <param name="i1">Parameter 1 to the event call.</param>
		/// <param name="i2">Parameter 2 to the event call.</param>
		[System.Runtime.CompilerServices.SpecialName]
		protected void raise_StreamStarted(object i1, System.EventArgs i2)
		{
			// Reads the field twice, so a handler removed between the check and the call on
			// another thread could leave it null.
			if (StreamStarted != null)
				StreamStarted(i1, i2);  
		}

		/// <summary>
		/// Defines the member variable StreamStopped beeing of type event
		/// In order to find out who is connected to the event, we need to raise an event for each event. 
		/// </summary>
		/// <param name="i1">Parameter 1 to the event call.</param>
		/// <param name="i2">Parameter 2 to the event call.</param>
		[System.Runtime.CompilerServices.SpecialName]
		protected void raise_StreamStopped(object i1, System.EventArgs i2)
		{
			// Check and invoke are not atomic with respect to concurrent unsubscribe.
			if (StreamStopped != null)
				StreamStopped(i1, i2);  
		}

		/// <summary>
		/// Defines the member variable FormatChanged beeing of type event
		/// In order to find out who is connected to the event, we need to raise an event for each event. 
		/// </summary>
		/// <param name="i1">Parameter 1 to the event call.</param>
		/// <param name="i2">Parameter 2 to the event call.</param>
		[System.Runtime.CompilerServices.SpecialName]
		protected void raise_FormatChanged(object i1, System.EventArgs i2)
		{
			// Check and invoke are not atomic with respect to concurrent unsubscribe.
			if (FormatChanged != null)
				FormatChanged(i1, i2);  
		}
		#endregion

		#region Private data
		/// <summary>
		/// Native receiver that forwards callbacks into this object; null after disposal.
		/// </summary>
		private unsafe CAhmImageReceiverImpl* m_pnogcReceiver;
        /// <summary>
        /// The managed target for new images; it may be null, and then images are dropped.
        /// </summary>
        private VelmeTro.Imaging.IImageReceiver m_pgcReceiver;
		#endregion

        #region Implement IDisposable
        protected void Destroy()
        {
            // Suppresses finalization first so the unmanaged-only path runs once.
            System.GC.SuppressFinalize(this);
            Dispose(false);
        }
        #endregion
	}
}
