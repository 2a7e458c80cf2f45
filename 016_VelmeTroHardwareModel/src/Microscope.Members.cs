/*
 * Routes the microscope's memory-position, contrasting-method and lookahead calls to simulator
 * objects that are recovered from native pointers. Positions and method ids are checked before any
 * state changes. Each wrapper resolves its simulator object again through its Sim property on
 * every call. Every shearing member throws an Unsupported error.
 */
using System.Collections.Generic;
using HardwareSim;
using ahm;

namespace VelmeTro.HardwareModel
{
	public partial class MicroscopeMemory
	{
		SimMemory Sim { get { unsafe { return Native.Obj<SimMemory>(m_pnogcMicroscopeMemory); } } }
		public int MinMemory() { return Sim.Min; }
		public int MaxMemory() { return Sim.Max; }
		/// <summary>
		/// Skips Check, so an unsaved slot or an out-of-range position answers false instead of
		/// throwing.
		/// </summary>
		public bool IsMemorySet(int nPos) { return Sim.Slots.ContainsKey(nPos); }
		public void SaveCurrentToMemory(int nPos) { Check(nPos); Sim.Save(nPos); }
		public void RecallMemory(int nPos) { Check(nPos); Sim.Recall(nPos); }
		public void ClearMemory(int nPos) { Check(nPos); Sim.Slots.Remove(nPos); }
		/// <summary>
		/// Accepts positions from Sim.Min to Sim.Max inclusive. With Min 1 and Max 8, positions 0
		/// and 9 throw while 1 and 8 pass. Save, recall and clear all call it first, so none of
		/// them reaches the simulator with a bad position.
		/// </summary>
		void Check(int nPos)
		{
			if (nPos < Sim.Min || nPos > Sim.Max)
			{
				throw new Exception(EErrorClass.ERROR_CLASS_GENERAL_ERROR, EErrorCode.ERROR_CODE_PARAMETER_INVALID, "invalid memory position");
			}
		}
	}

	public partial class MicroscopeContrastingMethods
	{
		SimMethods Sim { get { unsafe { return Native.Obj<SimMethods>(m_pnogcMicroscopeContrastingMethods); } } }
		/// <summary>
		/// The method ids are the keys of the simulator's name table, copied into a new list before
		/// wrapping.
		/// </summary>
		public unsafe IdList GetAllMethods() { return new IdList(Native.Ptr<ahm.IdList>(new List<int>(Sim.Names.Keys))); }
		/// <summary>
		/// Every method in the name table counts as supported.
		/// </summary>
		public IdList GetSupportedMethods() { return GetAllMethods(); }
		public unsafe IdNames GetMethodNames() { return new IdNames(Native.Ptr<ahm.IdNames>(Sim.Names)); }
		public int GetContrastingMethod() { return Sim.Current; }
		public void SetContrastingMethod(int nMethodId)
		{
			// Only ids that are keys of the name table are accepted, so GetAllMethods lists
			// exactly the ids this setter takes.
			if (!Sim.Names.ContainsKey(nMethodId))
			{
				throw new Exception(EErrorClass.ERROR_CLASS_GENERAL_ERROR, EErrorCode.ERROR_CODE_PARAMETER_INVALID, "invalid contrasting method");
			}
			Sim.Set(nMethodId);
		}
	}

	public partial class MicroscopeContrastingMethodsLookahead
	{
		SimMethods Sim { get { unsafe { return Native.Obj<SimMethods>(m_pnogcMicroscopeContrastingMethodsLookahead); } } }
		/// <summary>The filter cube position the method selects.</summary>
		public int GetLookaheadControlValue(int nMethodId) { return Sim.Lookahead[nMethodId]; }
		/// <summary>
		/// Writes without checking the id against the name table, unlike SetContrastingMethod.
		/// </summary>
		public void SetLookaheadControlValue(int nMethodId, int nControlValue) { Sim.Lookahead[nMethodId] = nControlValue; }
	}

	// The simulated stand has no DIC/condenser shearing; its shearing objects can't be obtained from it.
	public partial class MicroscopeShearing
	{
		public ShearingTable GetObjectiveShearing(int nObjectivePos) { throw Unsupported.Error(); }
		public int GetActiveShearing() { throw Unsupported.Error(); }
		public void ActivateShearing(int nPos) { throw Unsupported.Error(); }
	}
	public partial class ShearingTable
	{
		public int NumEntries() { throw Unsupported.Error(); }
		public ShearingEntry GetEntry(int nPos) { throw Unsupported.Error(); }
	}
	public partial class ShearingEntry
	{
		public int GetPosition(int nTypeId) { throw Unsupported.Error(); }
	}
}
