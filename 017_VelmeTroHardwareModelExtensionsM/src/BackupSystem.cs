/*
 * Saves and restores the microscope unit's settings through simulator snapshots. BackupSystem.Save
 * reads the unit into a new SimSnapshot and returns it wrapped in a Backup. Restore writes a
 * Backup's snapshot back to the same unit.
 */
using System;
using HardwareSim;
using Native = ahm.Native;

namespace VelmeTro.HardwareModel
{
	/// <summary>
	/// The microscope's user-settings backup interface (IID_MICROSCOPEEXT_BACKUP_SYSTEM).
	/// </summary>
	public class BackupSystem
	{
		private unsafe ahm.Unit* m_pnogcUnit;

		internal unsafe BackupSystem(ahm.Unit* pnogcUnit)
		{
			m_pnogcUnit = pnogcUnit;
		}

		/// <summary>Saves the settings of the microscope's units.</summary>
		public unsafe Backup Save(int type)
		{
			SimSnapshot snapshot = new SimSnapshot();
			// The snapshot reads a one-element list holding only this unit.
			snapshot.Read(new System.Collections.Generic.List<SimUnit> { Native.Obj<SimUnit>(m_pnogcUnit) });
			return new Backup(Native.Ptr<ahm.Snapshot>(snapshot));
		}

		public unsafe void Restore(Backup backup)
		{
			// Writes to a one-element list of the same unit that Save read from.
			backup.Sim.Write(new System.Collections.Generic.List<SimUnit> { Native.Obj<SimUnit>(m_pnogcUnit) });
		}
	}

	/// <summary>A saved set of user settings.</summary>
	public class Backup : IDisposable
	{
		private unsafe ahm.Snapshot* m_pnogcSnapshot;

		internal unsafe Backup(ahm.Snapshot* pnogcSnapshot)
		{
			m_pnogcSnapshot = pnogcSnapshot;
		}

		internal SimSnapshot Sim { get { unsafe { return Native.Obj<SimSnapshot>(m_pnogcSnapshot); } } }

		public unsafe void Dispose()
		{
			// Only clears the pointer; Dispose itself frees nothing.
			m_pnogcSnapshot = null;
		}
	}
}
