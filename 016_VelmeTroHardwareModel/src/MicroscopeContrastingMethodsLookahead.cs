/*
 * Managed holder for a native MicroscopeContrastingMethodsLookahead pointer; the pointer
 * constructor stores it unchanged, and the parameterless constructor stores null.
 */
namespace VelmeTro.HardwareModel
{
	using global::System;
	using global::System.Collections;
	using global::System.Runtime.CompilerServices;
	using global::System.Runtime.InteropServices;
	using ahm;

	public partial class MicroscopeContrastingMethodsLookahead
	{
		public unsafe MicroscopeContrastingMethodsLookahead(ahm.MicroscopeContrastingMethodsLookahead* pnogcMicroscopeContrastingMethodsLookahead)
		{ m_pnogcMicroscopeContrastingMethodsLookahead = pnogcMicroscopeContrastingMethodsLookahead; }

		public unsafe MicroscopeContrastingMethodsLookahead()
		{ m_pnogcMicroscopeContrastingMethodsLookahead = null; }

		private unsafe ahm.MicroscopeContrastingMethodsLookahead* m_pnogcMicroscopeContrastingMethodsLookahead;
	}
}
