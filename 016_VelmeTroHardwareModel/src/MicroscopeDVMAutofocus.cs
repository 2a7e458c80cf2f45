/*
 * Managed holder for a native MicroscopeDVMAutofocus pointer, stored as passed in, or null from
 * the parameterless constructor.
 */
namespace VelmeTro.HardwareModel
{
	using global::System;
	using global::System.Collections;
	using global::System.Runtime.CompilerServices;
	using global::System.Runtime.InteropServices;
	using ahm;

	/// <summary>
	/// Microscopes DVM autofocus component.
	/// </summary>
	public partial class MicroscopeDVMAutofocus
	{
		public unsafe MicroscopeDVMAutofocus(ahm.MicroscopeDVMAutofocus* pnogcMicroscopeDVMAutofocus)
		{ m_pnogcMicroscopeDVMAutofocus = pnogcMicroscopeDVMAutofocus; }

		public unsafe MicroscopeDVMAutofocus()
		{ m_pnogcMicroscopeDVMAutofocus = null; }

		private unsafe ahm.MicroscopeDVMAutofocus* m_pnogcMicroscopeDVMAutofocus;
	}
}
