/*
 * Stores the native PropertiesUI pointer passed to its constructor in a protected field, so
 * subclasses can reach the native object.
 */
namespace VelmeTro.HardwareModel
{
	using global::System.Collections;
	using global::System.Runtime.CompilerServices;
	using global::System.Runtime.InteropServices;
	using ahm;

	public partial class PropertiesUI
	{
		public unsafe PropertiesUI(ahm.PropertiesUI* pnogcPropertiesUI)
		{ m_pnogcPropertiesUI = pnogcPropertiesUI; }

		protected unsafe ahm.PropertiesUI* m_pnogcPropertiesUI;
	}
}
