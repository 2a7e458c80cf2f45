/*
 * Connects the hardware model's wrapper classes to the in-memory units of HardwareSim. Each
 * wrapper keeps a pointer field, and its Sim property turns that field back into the SimUnit,
 * SimAxis, SimInterface or other object through Native.Obj; child wrappers are built by passing
 * such objects to Native.Ptr. Control starts at HardwareModel.GetUnit, which looks a unit up by
 * name in SimWorld; from a Unit, GetInterfaces and FindInterface reach SimInterface entries keyed
 * by interface id, and Interface.GetObject picks the wrapper class for the id or hands other ids
 * to the extension cache. The control-value wrappers read and change the SimAxis behind their
 * interface's Target, so wrappers over the same axis see each other's changes. Calls the simulated
 * units can't serve throw the unsupported error, and each Dispose shown here does nothing.
 */
using System;
using System.Collections;
using HardwareSim;
using ahm;
using VelmeTro.HardwareModel.InteropServices;

namespace VelmeTro.HardwareModel
{
	internal partial class ExtensionsCache
	{
		/// <summary>
		/// Find looks the extension up by its registration id; an unknown id is ignored, so a
		/// second removal of the same id does nothing.
		/// </summary>
		public void RemoveExtension(int regid)
		{
			CachedExtension pCachedExtension = Find(regid);
			if (pCachedExtension != null)
			{
				m_pArrayList.Remove(pCachedExtension);
			}
		}
		/// <summary>
		/// Wraps an interface of an extension's id range through the extension registered for it.
		/// </summary>
		internal unsafe object Wrap(int iid, void* pv)
		{
			// Find picks the extension whose id range covers iid, and SupportsIId then rejects ids
			// in that range it does not wrap; both cases raise the same invalid-IID error.
			CachedExtension pCachedExtension = Find(iid);
			if (pCachedExtension == null || !pCachedExtension.Extension.SupportsIId(iid))
			{
				throw new Exception(EErrorClass.ERROR_CLASS_GENERAL_ERROR, EErrorCode.ERROR_CODE_IID_INVALID, "no wrapper extension for interface " + iid);
			}
			return pCachedExtension.Extension.__Wrap(pv);
		}
	}

	public partial class Unit
	{
		internal SimUnit Sim { get { unsafe { return Native.Obj<SimUnit>(m_pnogcUnit); } } }
		/// <summary>
		/// A null unit gives a null wrapper. Each call builds a new Unit, so two wrappers of one
		/// unit are different objects; compare them by UniqueId, not by reference.
		/// </summary>
		internal static unsafe Unit Wrap(SimUnit u) { return u == null ? null : new Unit(Native.Ptr<ahm.Unit>(u)); }

		/// <summary>Identifies the native unit: two wrappers of one unit have the same id.</summary>
		public unsafe Int32 UniqueId { get { return (Int32)(long)m_pnogcUnit; } }

		// Unit type ids under the names the framework's microscope model (part 015) uses; the values are those of TID.
		public const int NOSEPIECE = (int)TID.MICROSCOPE_NOSEPIECE;
		public const int OBJECTIVE = (int)TID.MICROSCOPE_LENS;
		public const int MAGCHANGER = (int)TID.MICROSCOPE_MAGNIFICATION_CHANGER;
		public const int ZOOM = (int)TID.MICROSCOPE_MOTORZOOM;
		public const int VIS = (int)TID.MICROSCOPE_VISUAL_ZOOM;
		public const int VID = (int)TID.MICROSCOPE_VIDEO_ZOOM;
		/// <summary>The tube: its ports (eyepiece, camera).</summary>
		public const int AP1 = (int)TID.MICROSCOPE_PORTS;
		/// <summary>The diaphragm unit, which the framework notes is "named DIA_MAG", and its aperture.</summary>
		public const int MAG = (int)TID.MICROSCOPE_DIAPHRAGM;
		public const int PAT = (int)TID.MICROSCOPE_APERTURE_DIAPHRAGM;

		public string GetName() { return Sim.Name; }
		/// <summary>
		/// Interfaces, UnitType and Units are all built over this same SimUnit, each exposing a
		/// different view of it.
		/// </summary>
		public unsafe Interfaces GetInterfaces() { return new Interfaces(Native.Ptr<ahm.Interfaces>(Sim)); }
		public unsafe UnitType GetUnitType() { return new UnitType(Native.Ptr<ahm.UnitType>(Sim)); }
		public unsafe Units GetUnits() { return new Units(Native.Ptr<ahm.Units>(Sim)); }
		public void Dispose() { }
	}

	public partial class Units
	{
		SimUnit Sim { get { unsafe { return Native.Obj<SimUnit>(m_pnogcUnits); } } }
		/// <summary>
		/// Counts only the direct children of the unit, not deeper descendants.
		/// </summary>
		public int NumUnits() { return Sim.Children.Count; }
		public Unit GetUnit(int index) { return Unit.Wrap(Sim.Children[index]); }
	}

	public partial class UnitType
	{
		SimUnit Sim { get { unsafe { return Native.Obj<SimUnit>(m_pnogcUnitType); } } }
		public int ExposedTypeId() { return Sim.Type; }
		public bool IsA(int typeId) { return Sim.IsA(typeId); }
	}

	public partial class Interfaces
	{
		SimUnit Sim { get { unsafe { return Native.Obj<SimUnit>(m_pnogcInterfaces); } } }
		public int NumInterfaces() { return Sim.Ifs.Count; }
		public bool HasInterface(int iid) { return Sim.Ifs.ContainsKey(iid); }
		public unsafe Interface GetInterface(int index)
		{
			// Counts the index down while walking the values in the order Ifs enumerates them:
			// with three interfaces, index 2 returns the third, while index 3 (or a negative
			// index) runs out of values and reaches the throw below.
			foreach (SimInterface i in Sim.Ifs.Values)
			{
				if (index-- == 0) return new Interface(Native.Ptr<ahm.Interface>(i));
			}
			throw new Exception(EErrorClass.ERROR_CLASS_GENERAL_ERROR, EErrorCode.ERROR_CODE_PARAMETER_INVALID, "interface index out of range");
		}
		/// <summary>Returns null when the unit has no interface of that id.</summary>
		public unsafe Interface FindInterface(int iid)
		{
			SimInterface i;
			// Unlike GetInterface by index, a missing id is not an error here: the caller gets
			// null and must check for it.
			return Sim.Ifs.TryGetValue(iid, out i) ? new Interface(Native.Ptr<ahm.Interface>(i)) : null;
		}
		/// <summary>
		/// These overloads let callers pass ControlModel.InterfaceID or IntType values directly;
		/// both end in the int lookup.
		/// </summary>
		public Interface FindInterface(uint iid) { return FindInterface((int)iid); }
		public Interface FindInterface(IntType iid) { return FindInterface((int)iid); }
		public bool HasInterface(IntType iid) { return HasInterface((int)iid); }
	}

	public partial class Interface
	{
		SimInterface Sim { get { unsafe { return Native.Obj<SimInterface>(m_pnogcInterface); } } }
		public int GetInterfaceId() { return Sim.Iid; }
		/// <summary>
		/// The wrapper object of the interface: a class of this assembly for the basic and microscope ids,
		/// otherwise the object made by the wrapper extension registered for the id.
		/// </summary>
		public unsafe object GetObject()
		{
			SimInterface i = Sim;
			object t = i.Target;
			// Each listed id gets the wrapper class of that interface built over i.Target, the
			// object the interface stands for; every call makes a new wrapper.
			switch ((IID)i.Iid)
			{
				case IID.IID_BASIC_CONTROL_VALUE: return new BasicControlValue(Native.Ptr<ahm.BasicControlValue>(t));
				case IID.IID_PROPERTIES: return new Properties(Native.Ptr<ahm.Properties>(t));
				case IID.IID_SNAPSHOTS: return new Snapshots(Native.Ptr<ahm.Snapshots>(t));
				case IID.IID_EVENT_SOURCE: return new EventSource(Native.Ptr<ahm.EventSource>(t));
				case IID.IID_DELTA_CONTROL_VALUE: return new DeltaControlValue(Native.Ptr<ahm.DeltaControlValue>(t));
				case IID.IID_LIMIT_CONTROL_VALUE: return new LimitControlValue(Native.Ptr<ahm.LimitControlValue>(t), 1);
				case IID.IID_BASIC_CONTROL_STATE: return new BasicControlState(Native.Ptr<ahm.BasicControlState>(t));
				case IID.IID_HALT_CONTROL_VALUE: return new HaltControlValue(Native.Ptr<ahm.HaltControlValue>(t));
				case IID.IID_DIRECTED_CONTROL_VALUE_ASYNC: return new DirectedControlValueAsync(Native.Ptr<ahm.DirectedControlValueAsync>(t));
				case IID.IID_BASIC_CONTROL_VALUE_ASYNC: return new BasicControlValueAsync(Native.Ptr<ahm.BasicControlValueAsync>(t));
				case IID.IID_DEFINED_CONTROL_VALUES: return new DefinedControlValues(Native.Ptr<ahm.DefinedControlValues>(t));
				case IID.IID_AUTOFOCUS: return new Autofocus(Native.Ptr<ahm.Autofocus>(t));
				case IID.IID_DCAUTOFOCUS_INIT: return new DCAutofocusInit(Native.Ptr<ahm.DCAutofocusInit>(t), 1);
				case IID.IID_MICROSCOPE_MEMORY: return new MicroscopeMemory(Native.Ptr<ahm.MicroscopeMemory>(t));
				case IID.IID_MICROSCOPE_CONTRASTING_METHODS: return new MicroscopeContrastingMethods(Native.Ptr<ahm.MicroscopeContrastingMethods>(t));
				case IID.IID_MICROSCOPE_CONTRASTING_METHODS_LOOKAHEAD: return new MicroscopeContrastingMethodsLookahead(Native.Ptr<ahm.MicroscopeContrastingMethodsLookahead>(t));
			}
			// Ids not listed above go to the extension cache, which is given the SimInterface
			// itself rather than its Target, and throws when no registered extension supports the
			// id.
			return ExtensionsCache.TheExtensionsCache().Wrap(i.Iid, Native.Ptr<ahm.Interface>(i));
		}
	}

	public partial class HardwareModel
	{
		/// <summary>
		/// Models per directory, keyed by the lower-cased directory; the application-wide model
		/// without a directory is kept separately in theHardwareModel.
		/// </summary>
		static readonly Hashtable theModelsInDirectories = new Hashtable();
		string m_strConfigFileName;

		/// <summary>
		/// The one model of the application (LAS) or of a directory; each reaches the simulated hardware tree.
		/// </summary>
		private static unsafe HardwareModel TheHardwareModel(EHWMSel sel, string pStrDirectory)
		{
			// The lock makes the lookup and the creation one step, so two threads asking for the
			// same directory get the same model.
			lock (theModelsInDirectories)
			{
				// Lower-casing the key makes directories that differ only in letter case share one
				// model.
				HardwareModel model = pStrDirectory == null ? theHardwareModel : (HardwareModel)theModelsInDirectories[pStrDirectory.ToLowerInvariant()];
				if (model == null)
				{
					model = new HardwareModel();
					// Every model, whatever its directory, points at the same SimWorld.Roots, so
					// all of them reach the same units.
					model.m_pnogcHardwareModel = Native.Ptr<ahm.HardwareModel>(SimWorld.Roots);
					if (pStrDirectory == null) theHardwareModel = model;
					else theModelsInDirectories[pStrDirectory.ToLowerInvariant()] = model;
				}
				return model;
			}
		}
		public void SetConfigFileName(string pStrConfigFileName) { m_strConfigFileName = pStrConfigFileName; }
		/// <summary>Throws when the hardware has no unit of that name.</summary>
		public Unit GetUnit(string pStrUnitName)
		{
			// The search goes straight to SimWorld rather than through this model's pointer, so
			// any model instance finds the same units by name.
			SimUnit u = SimWorld.Find(pStrUnitName);
			if (u == null)
			{
				throw new Exception(EErrorClass.ERROR_CLASS_HARDWARE_ERROR, EErrorCode.ERROR_CODE_UNIT_NOT_DETECTED, "unit not detected: " + pStrUnitName);
			}
			return Unit.Wrap(u);
		}
		public void Dispose() { }
	}

	public partial class BasicControlValue
	{
		internal SimAxis Sim { get { unsafe { return Native.Obj<SimAxis>(m_pnogcBasicControlValue); } } }
		public int GetControlValue() { return Sim.Value; }
		public void SetControlValue(int nValue) { Sim.Set(nValue); }
		/// <summary>
		/// Min and Max are the axis's full range in raw control values; LimitControlValue reports
		/// the narrower LowLimit and HighLimit within it.
		/// </summary>
		public int MinControlValue() { return Sim.Min; }
		public int MaxControlValue() { return Sim.Max; }
		public unsafe MetricsConverters GetMetricsConverters() { return new MetricsConverters(Native.Ptr<ahm.MetricsConverters>(Sim)); }
	}

	public partial class MetricsConverters
	{
		SimAxis Sim { get { unsafe { return Native.Obj<SimAxis>(m_pnogcMetricsConverters); } } }
		/// <summary>Null when the control value has no converter to that metrics id.</summary>
		public unsafe MetricsConverter FindMetricsConverter(int metricsId)
		{
			// An axis has a single converter: asking for its own MetricsId returns it, any other
			// id returns null, so callers must check before converting.
			return metricsId == Sim.MetricsId ? new MetricsConverter(Native.Ptr<ahm.MetricsConverter>(Sim)) : null;
		}
	}

	public partial class MetricsConverter
	{
		SimAxis Sim { get { unsafe { return Native.Obj<SimAxis>(m_pnogcMetricsConverter); } } }
		public double GetMetricsValue(int nControlValue) { return Sim.ToMetrics(nControlValue); }
		public int GetControlValue(double dMetricsValue) { return Sim.FromMetrics(dMetricsValue); }
	}

	public partial class DeltaControlValue
	{
		SimAxis Sim { get { unsafe { return Native.Obj<SimAxis>(m_pnogcDeltaControlValue); } } }
		/// <summary>
		/// The delta is added to the current value and set as an absolute value: at 500, a delta of
		/// -20 calls Set(480).
		/// </summary>
		public void SetControlValueDelta(int nDelta) { Sim.Set(Sim.Value + nDelta); }
	}

	public partial class LimitControlValue
	{
		SimAxis Sim { get { unsafe { return Native.Obj<SimAxis>(m_pnogcLimitControlValue); } } }
		public int MinControlValue() { return Sim.LowLimit; }
		public int MaxControlValue() { return Sim.HighLimit; }
		/// <summary>
		/// The new lower limit is held at or above the axis minimum: with Min 0,
		/// SetMinControlValue(-100) stores 0.
		/// </summary>
		public void SetMinControlValue(int nValue) { Sim.LowLimit = Math.Max(Sim.Min, nValue); }
		/// <summary>
		/// Likewise the upper limit is held at or below the axis maximum: with Max 1000,
		/// SetMaxControlValue(1200) stores 1000.
		/// </summary>
		public void SetMaxControlValue(int nValue) { Sim.HighLimit = Math.Min(Sim.Max, nValue); }
		public unsafe MetricsConverters GetMetricsConverters() { return new MetricsConverters(Native.Ptr<ahm.MetricsConverters>(Sim)); }
	}

	public partial class BasicControlState
	{
		/// <summary>
		/// True while the axis reports a move in progress, such as one started by the async or
		/// directed calls below.
		/// </summary>
		public bool IsChanging() { unsafe { return Native.Obj<SimAxis>(m_pnogcBasicControlState).Moving; } }
	}

	public partial class HaltControlValue
	{
		public void Halt() { unsafe { Native.Obj<SimAxis>(m_pnogcHaltControlValue).Halt(); } }
	}

	public partial class DirectedControlValueAsync
	{
		SimAxis Sim { get { unsafe { return Native.Obj<SimAxis>(m_pnogcDirectedControlValueAsync); } } }
		/// <summary>
		/// Directed moves head for the ends of the full range, not the limits; the move's result is
		/// dropped, and Halt is the way to stop it.
		/// </summary>
		public void StartTowardsMax() { Sim.MoveAsync(Sim.Max); }
		public void StartTowardsMin() { Sim.MoveAsync(Sim.Min); }
	}

	public partial class BasicControlValueAsync
	{
		public unsafe AsyncResult SetControlValueAsync(int nValue)
		{
			// The returned AsyncResult wraps the SimAsync that MoveAsync returns; callers poll its
			// GetState against INPROGRESS to learn when the move has ended.
			return new AsyncResult(Native.Ptr<ahm.AsyncResult>(Native.Obj<SimAxis>(m_pnogcBasicControlValueAsync).MoveAsync(nValue)));
		}
	}

	public partial class AsyncResult
	{
		/// <summary>One of EState.</summary>
		public int GetState() { unsafe { return Native.Obj<SimAsync>(m_pnogcAsyncResult).State; } }
		public void Dispose() { }
	}

	public partial class DefinedControlValues
	{
		SimAxis Sim { get { unsafe { return Native.Obj<SimAxis>(m_pnogcDefinedControlValues); } } }
		public int NumDefinedControlValues() { return Sim.Defined.Count; }
		public DefinedControlValue GetDefinedControlValue(int index)
		{
			// Walks the ids in the order Defined enumerates its keys; an index past the end
			// returns null rather than throwing as Interfaces.GetInterface does.
			foreach (int id in Sim.Defined.Keys)
			{
				if (index-- == 0) return FindDefinedControlValue(id);
			}
			return null;
		}
		/// <summary>Null when there is no defined value of that id.</summary>
		public unsafe DefinedControlValue FindDefinedControlValue(int id)
		{
			// The DefinedControlValue is built over a new SimInterface that carries the defined
			// value's id in Iid and the axis in Target; DefinedControlValue reads them back from
			// there.
			return Sim.Defined.ContainsKey(id) ? new DefinedControlValue(Native.Ptr<ahm.DefinedControlValue>(new SimInterface { Iid = id, Target = Sim })) : null;
		}
		public unsafe IdNames GetDefinedNames() { return new IdNames(Native.Ptr<ahm.IdNames>(Sim.Names)); }
	}

	public partial class DefinedControlValue
	{
		SimInterface Sim { get { unsafe { return Native.Obj<SimInterface>(m_pnogcDefinedControlValue); } } }
		public int GetId() { return Sim.Iid; }
		/// <summary>
		/// The value lives in the axis's Defined table, so a change made through SetDefinedValue is
		/// seen by every wrapper for the same id.
		/// </summary>
		public int GetDefinedValue() { return ((SimAxis)Sim.Target).Defined[Sim.Iid]; }
		public void SetDefinedValue(int nValue) { ((SimAxis)Sim.Target).Defined[Sim.Iid] = nValue; }
	}

	public partial class IdNames
	{
		public string FindName(int id)
		{
			unsafe
			{
				string s;
				// An id with no name gives null.
				return Native.Obj<System.Collections.Generic.Dictionary<int, string>>(m_pnogcIdNames).TryGetValue(id, out s) ? s : null;
			}
		}
	}

	public partial class IdList
	{
		System.Collections.Generic.List<int> Sim { get { unsafe { return Native.Obj<System.Collections.Generic.List<int>>(m_pnogcIdList); } } }
		public int NumIds() { return Sim.Count; }
		public int GetId(int index) { return Sim[index]; }
	}

	public partial class AlternatingControlUnits
	{
		SimUnit Sim { get { unsafe { return Native.Obj<SimUnit>(m_pnogcAlternatingControlUnits); } } }
		/// <summary>
		/// The active unit is kept in this wrapper, not in the SimUnit: until ActivateUnit is
		/// called, and in any new wrapper of the same unit, the first child is taken as active.
		/// </summary>
		SimUnit active;
		public Unit GetActiveUnit() { return Unit.Wrap(active ?? Sim.Children[0]); }
		public void ActivateUnit(Unit pUnit) { active = pUnit.Sim; }
		public unsafe Units GetAlternatingUnits() { return new Units(Native.Ptr<ahm.Units>(Sim)); }
	}

	public partial class AutoCalibration
	{
		public void Calibrate() { throw Unsupported.Error(); }
	}

	public partial class UnitList
	{
		internal System.Collections.Generic.List<SimUnit> Sim { get { unsafe { return Native.Obj<System.Collections.Generic.List<SimUnit>>(m_pnogcUnitList); } } }
		/// <summary>
		/// The list stores the unit's SimUnit, not the wrapper; GetUnit wraps it again, giving a
		/// new object with the same UniqueId.
		/// </summary>
		public void AddUnit(Unit pUnit) { Sim.Add(pUnit.Sim); }
		public int NumUnits() { return Sim.Count; }
		public Unit GetUnit(int index) { return Unit.Wrap(Sim[index]); }
		public void Clear() { Sim.Clear(); }
		public void Dispose() { }
	}

	public partial class Snapshots
	{
		/// <summary>
		/// Each call starts a new, empty snapshot; CreateUnitList likewise starts an empty list.
		/// </summary>
		public unsafe Snapshot CreateSnapshot() { return new Snapshot(Native.Ptr<ahm.Snapshot>(new SimSnapshot())); }
		public unsafe UnitList CreateUnitList() { return new UnitList(Native.Ptr<ahm.UnitList>(new System.Collections.Generic.List<SimUnit>())); }
	}

	public partial class Snapshot
	{
		SimSnapshot Sim { get { unsafe { return Native.Obj<SimSnapshot>(m_pnogcSnapshot); } } }
		public void ReadFromUnitList(int type, UnitList pUnitList) { Sim.Read(pUnitList.Sim); }
		public void WriteToUnitList(int type, UnitList pUnitList) { Sim.Write(pUnitList.Sim); }
		/// <summary>
		/// The plain file methods pass an empty XML path, while the XML variants pass the caller's
		/// path.
		/// </summary>
		public void WriteToFile(string pStrFileName) { Sim.WriteFile(pStrFileName, ""); }
		public void ReadFromFile(string pStrFileName) { Sim.ReadFile(pStrFileName, ""); }
		public void WriteToXMLFile(string pStrFileName, string pStrXmlPath) { Sim.WriteFile(pStrFileName, pStrXmlPath); }
		public void ReadFromXMLFile(string pStrFileName, string pStrXmlPath) { Sim.ReadFile(pStrFileName, pStrXmlPath); }
		public string GetXMLDescription() { return Sim.Xml(true); }
		public void Dispose() { }
	}

	// The simulated hardware keeps no recall options; the recall objects can't be obtained from it.
	public partial class SnapshotRecallOption
	{
		public SnapshotRecallOption.ERecallOptionType GetOptionType() { throw Unsupported.Error(); }
		public SnapshotRecallOption.EOptionState GetOptionState() { throw Unsupported.Error(); }
		public void Ignore() { throw Unsupported.Error(); }
	}
	public partial class SnapshotRecallResult
	{
		public SnapshotRecallOption GetRelatedOption() { throw Unsupported.Error(); }
		public SnapshotsException GetSnapshotsException() { throw Unsupported.Error(); }
	}
	public partial class SnapshotRecallResults
	{
		public int NumResults() { throw Unsupported.Error(); }
		public SnapshotRecallResult GetResult(int index) { throw Unsupported.Error(); }
	}
	public partial class SnapshotRecallOptions
	{
		public int NumOptions() { throw Unsupported.Error(); }
		public SnapshotRecallOption AddOptionOfType(SnapshotRecallOption.ERecallOptionType type) { throw Unsupported.Error(); }
		public SnapshotRecallOption FindOptionOfType(SnapshotRecallOption.ERecallOptionType type) { throw Unsupported.Error(); }
	}
	public partial class SnapshotRecallInfo
	{
		public SnapshotRecallOptions GetOptions() { throw Unsupported.Error(); }
		public SnapshotRecallResults GetResults() { throw Unsupported.Error(); }
		public int GetRecallInfoVersion() { throw Unsupported.Error(); }
		public void Dispose() { }
	}
	public partial class CommunicationChannelEnumerator
	{
		/// <summary>
		/// Reports no communication channels, whatever notBusy is.
		/// </summary>
		public string[] EnumerateChannels(int notBusy) { return new string[0]; }
	}
	public partial class ShearingTable { public void Dispose() { } }
	public partial class PropertiesResult { public void Dispose() { } }

	public partial class Exception
	{
		/// <summary>
		/// Converts the error class and code enums to ints for the int-based constructor.
		/// </summary>
		public Exception(EErrorClass errclass, EErrorCode errcode, string pStrErrText) : this((int)errclass, (int)errcode, pStrErrText)
		{
		}
	}

	internal static class Unsupported
	{
		internal static Exception Error()
		{
			// Returns the exception instead of throwing it, so call sites write throw
			// Unsupported.Error() and the stack trace starts at the unsupported member.
			return new Exception(EErrorClass.ERROR_CLASS_GENERAL_ERROR, EErrorCode.ERROR_CODE_UNSUPPORTED, "not supported by this hardware");
		}
	}

	namespace InteropServices
	{
		partial class TypeConversion2
		{
			/// <summary>
			/// Both string result kinds resolve directly to the string object their pointer was
			/// made from.
			/// </summary>
			public static unsafe string GetSystemString(ahm.UnicodeStringResult* pnogcResult) { return Native.Obj<string>(pnogcResult); }
			public static unsafe string GetSystemString(ahm.StringResult* pnogcResult) { return Native.Obj<string>(pnogcResult); }
		}
	}
}
