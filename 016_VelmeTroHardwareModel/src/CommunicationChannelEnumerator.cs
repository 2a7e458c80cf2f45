/*
 * Wraps a native IUniversalChannelEnumerator pointer, null when built with no arguments, and
 * offers two parameterless listing calls. Both forward to the EnumerateChannels overload and
 * differ only in the integer they pass.
 */
namespace VelmeTro.HardwareModel
{
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;
	using global::System.Runtime.CompilerServices;
	using global::System.Runtime.InteropServices;
	using ahmcore;

	public partial class CommunicationChannelEnumerator
	{
		public unsafe CommunicationChannelEnumerator(IUniversalChannelEnumerator* pnogcUniversalChannelEnumerator)
		{ m_pnogcUniversalChannelEnumerator = pnogcUniversalChannelEnumerator; }

		public unsafe CommunicationChannelEnumerator()
		{ m_pnogcUniversalChannelEnumerator = null; }

		public string[] EnumerateChannels()
		{
			return EnumerateChannels(0);
		}

		public string[] EnumerateNotBusyChannels()
		{
			// Same overload as EnumerateChannels(), but with 1 instead of 0; that value is the
			// only difference between the two calls.
			return EnumerateChannels(1);
		}

		private unsafe IUniversalChannelEnumerator* m_pnogcUniversalChannelEnumerator;
	}
}
