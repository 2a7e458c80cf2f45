/*
 * Managed holders for native shearing entries, shearing tables and the shearing component. Each
 * class stores the pointer it is given, or null from its parameterless constructor.
 */
namespace VelmeTro.HardwareModel
{
	using global::System;
	using global::System.Runtime.CompilerServices;
	using global::System.Runtime.InteropServices;
	using ahm;

	public partial class ShearingEntry
	{
		public unsafe ShearingEntry(ahm.ShearingEntry* pnogcShearingEntry)
		{ m_pnogcShearingEntry = pnogcShearingEntry; }

		public unsafe ShearingEntry()
		{ m_pnogcShearingEntry = null; }

		private unsafe ahm.ShearingEntry* m_pnogcShearingEntry;
	}


	public partial class ShearingTable : IDisposable
	{
		public unsafe ShearingTable(ahm.ShearingTable* pnogcShearingTable)
		{ m_pnogcShearingTable = pnogcShearingTable; }

		public unsafe ShearingTable()
		{ m_pnogcShearingTable = null; }

		/// <summary>
		/// Returns the stored native table pointer to code in this assembly exactly as held, which
		/// is null for a table built without one.
		/// </summary>
		internal unsafe ahm.ShearingTable* __wrapped()
		{ return m_pnogcShearingTable; }

		private unsafe ahm.ShearingTable* m_pnogcShearingTable;
	}


	public partial class MicroscopeShearing
	{
		public unsafe MicroscopeShearing(ahm.MicroscopeShearing* pnogcMicroscopeShearing)
		{ m_pnogcMicroscopeShearing = pnogcMicroscopeShearing; }

		public unsafe MicroscopeShearing()
		{ m_pnogcMicroscopeShearing = null; }

		private unsafe ahm.MicroscopeShearing* m_pnogcMicroscopeShearing;
	}
}
