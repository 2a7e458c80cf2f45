/*
 * Wraps a native IBootLoader pointer in a managed object and stores it as given; the parameterless
 * constructor stores null instead.
 */
namespace VelmeTro.HardwareModel
{
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;
	using global::System.Runtime.CompilerServices;
	using global::System.Runtime.InteropServices;
	using ahmcore;

	public partial class BootLoader
	{
		public unsafe BootLoader(IBootLoader* pnogc)
		{ m_pnogc = pnogc; }

		public unsafe BootLoader()
		{ m_pnogc = null; }

		private unsafe IBootLoader* m_pnogc;
	}
}
