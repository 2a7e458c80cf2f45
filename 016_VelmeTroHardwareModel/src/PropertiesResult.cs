/*
 * Stores the native PropertiesResult pointer passed to its constructor and implements IDisposable.
 */
namespace VelmeTro.HardwareModel
{
	using global::System.Collections;
	using global::System.Runtime.CompilerServices;
	using global::System.Runtime.InteropServices;
	using ahm;

	public partial class PropertiesResult : global::System.IDisposable
	{
		private unsafe ahm.PropertiesResult* m_pnogcPropertiesResult;

		public unsafe PropertiesResult(ahm.PropertiesResult* pnogcPropertiesResult)
		{ m_pnogcPropertiesResult = pnogcPropertiesResult; }
	}
}
