namespace VelmeTro.Framework.MicControl
{
	/// <summary>
	/// Interface for continuous driving of a stage in x and y direction.
	/// </summary>
	public interface IDriveStage
	{
		/// <summary>
		/// X and Y are driven independently; each axis needs its own stop call.
		/// </summary>
		void DriveStartX(DriveDirection driveDirection);

		void DriveStopX();

		void DriveStartY(DriveDirection driveDirection);

		void DriveStopY();
	}
}
