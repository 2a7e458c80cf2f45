/*
 * Holds a native IBootLoaderInfo pointer as given; the parameterless constructor leaves the field
 * at its default of null.
 */
namespace VelmeTro.HardwareModel
{
	using global::System;
	using global::System.Collections;
	using global::System.Runtime.CompilerServices;
	using global::System.Runtime.InteropServices;
	using ahmcore;

	public partial class BootLoaderInfo
	{
		public unsafe BootLoaderInfo(IBootLoaderInfo* pnogc)
		{ m_pnogc = pnogc; }
		public BootLoaderInfo()
		{ }
		private unsafe IBootLoaderInfo* m_pnogc;
	}
}
