using System;

namespace VelmeTro.Framework.MicControl
{
	/// <summary>
	/// Implements the Objective Turret (Nosepiece) Component.
	/// </summary>
	public abstract class ObjectiveTurret : IMcmComponent
	{
		/// <summary>
		/// PositionChangedEventHandler defines the EventHandler for a ObjectiveTurret component.
		/// This event gets raised whenever the turret position changed.
		/// </summary>
		/// <param name="sender">ObjectiveTurret that has been changed.</param>
		/// <param name="e">Reference to the eventargs.</param>
		/// <seealso cref="VelmeTro.Framework.MicControl.ObjectivesChangedEventArgs" />
		public delegate void PositionChangedEventHandler(object sender, ObjectivesChangedEventArgs e); 

		/// <summary>
		/// This identifier is used by microscope extension DLL to load an ObjectiveTurret.
		/// Any other use is discouraged.
		/// </summary>
		public const string Identifier = "objective_turret";

        /// <summary>
		/// The method will be called to destroy the ObjectiveTurret component.
		/// </summary>
		public abstract void Destroy();

		/// <summary>
		/// Read out the current position of the objective turret.
		/// </summary>
		/// <returns>The current position of the objective turret.</returns>
		public abstract int ReadPosition();					// Synchronous Read

		/// <summary>
		/// Maximum objective turret (nosepiece slot) position.
		/// </summary>
		public abstract int MaxPosition {get;}				// Property	Read

		/// <summary>
		/// Minimum objective turret (nosepiece slot) position.
		/// </summary>
		public abstract int MinPosition {get;}				// Property Read

		/// <summary>
		/// The current or target position.
		/// </summary>
		/// <remarks>
		/// When the turret is not currently moving, setting Position will request
		/// that the turret begins moving to a new postion.
		/// </remarks>
		public abstract int Position {get; set;}			// Property Read/Write	

		/// <summary>
		/// The current position of the objective turret.
		/// </summary>
		public abstract Objective this[int position] {get; }

		/// <summary>
		/// This event is raised whenever the position of the objective turret changes.
		/// Handling this event is the best way to be informed about changes of the
		/// objective turret component.
		/// </summary>
		/// <seealso cref="VelmeTro.Framework.MicControl.ObjectivesChangedEventArgs" />
		public static event PositionChangedEventHandler PositionChanged;

		/// <summary>
		/// Event for signalling property changes.
		/// </summary>
		/// <param name="sender">The object (this) that triggers this event.</param>
		/// <param name="e">The EventArgs object for identifying the changed property.</param>
		protected void OnPositionChanged(object sender, ObjectivesChangedEventArgs e)
		{
			// Checking for null first avoids calling an event that has no subscribers.
			if (PositionChanged != null)
				PositionChanged(sender,e);
		}
	}
}
