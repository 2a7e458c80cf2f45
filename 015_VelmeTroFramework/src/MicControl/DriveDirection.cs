/*
 * Direction for IDrive and IDriveStage start calls; Up is 0, so it is the default.
 */
namespace VelmeTro.Framework.MicControl
{
	public enum DriveDirection
	{
		Up,
		Down
	}
}
