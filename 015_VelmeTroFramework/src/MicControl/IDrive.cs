namespace VelmeTro.Framework.MicControl
{
	/// <summary>
	/// Interface for continuous driving of a component.
	/// </summary>
	public interface IDrive
	{
		/// <summary>
		/// Motion continues until DriveStop is called.
		/// </summary>
		void DriveStart(DriveDirection driveDirection);

		void DriveStop();
	}
}
