/*
 * Defines IID values for this extension, starting at 2304.
 */
namespace VelmeTro.HardwareModel.Extensions.MicroscopeExt
{
	public enum IID
	{
		__MICROSCOPEEXT_IID_START = 2304,

		IID_MICROSCOPEEXT_BACKUP_SYSTEM = __MICROSCOPEEXT_IID_START,

		/// <summary>
		/// Equals 2305, one past the last real entry.
		/// </summary>
		__MICROSCOPEEXT_IID_MAX
	};
}
