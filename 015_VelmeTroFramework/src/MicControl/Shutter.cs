using System;

namespace VelmeTro.Framework.MicControl
{
	/// <summary>
	/// Implements the Shutter Component.
	/// </summary>
	public abstract class Shutter : IMcmComponent, IMcmTypeVariation
	{
		#region Public Members

		/// <summary>
		/// StateChangedEventHandler defines the EventHandler for a Shutter component.
		/// This event gets raised whenever the shutter is opened or closed.
		/// </summary>
		/// <param name="sender">Shutter that has been changed.</param>
		/// <param name="e">Reference to the eventargs.</param>
		/// <seealso cref="VelmeTro.Framework.MicControl.ShutterStateChangedEventArgs" />
		public delegate void StateChangedEventHandler(object sender, ShutterStateChangedEventArgs e);

		/// <summary>
		/// This identifier is used by microscope extension DLL to load a Shutter.
		/// Any other use is discouraged.
		/// </summary>
		public const string Identifier = "shutter";

        /// <summary>
		/// Defines the possible states of the shutter.
		/// </summary>
		public enum ShutterState {Open, Closed};

		/// <summary>
		/// The method will be called to destroy the Shutter component.
		/// </summary>
		public abstract void Destroy();

		/// <summary>
		/// This property describes the illumination path that a shutter is part of. Applications
		/// that need to get to a shutter can read this property and know if it's the transmitted or
		/// reflected shutter.
		/// </summary>
		public abstract IMcmComponentType ComponentType {get;}

		/// <summary>
		/// Get or set the state of the shutter.
		/// </summary>
		public abstract ShutterState State {get; set;}

		/// <summary>
		/// Occurs when the shutter changes state.
		/// Handling this event is the best way to be informed about changes of the
		/// shutter component.
		/// </summary>
		/// <seealso cref="VelmeTro.Framework.MicControl.ShutterStateChangedEventArgs" />
		public static event StateChangedEventHandler StateChanged;

		#endregion

		#region Public Methods

		/// <summary>
		/// Event handler for signalling a shutter state change.
		/// </summary>
		/// <param name="sender">The object (this) that triggers this event.</param>
		/// <param name="e">The EventArgs object for identifying the changed property.</param>
		protected void OnStateChanged(object sender, ShutterStateChangedEventArgs e)
		{
			if (StateChanged != null)
				StateChanged(sender,e);
		}

        #endregion
    }
}
