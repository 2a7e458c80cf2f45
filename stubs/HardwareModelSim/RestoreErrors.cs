// Stand-in for the native hardware model's restore error categories (from its headers): the class
// and code a SnapshotsException carries when a stage is not in the home mode the stored settings
// need. They lie past the last class and code of EErrorClass/EErrorCode; the simulated device has
// no homing, so it never reports them.
namespace VelmeTro.HardwareModel
{
	public enum ErrorCategory
	{
		ErrorCat_Home = EErrorClass.ERROR_CLASS_MAX
	}

	public enum HomeErrors
	{
		Err_WrongHomeMode = EErrorCode.ERROR_CODE_MAX
	}
}
