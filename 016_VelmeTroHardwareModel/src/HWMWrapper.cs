/*
 * Holds managed wrappers for native hardware-model objects, a registry of wrapper extensions, and
 * string and rectangle conversions for interop. Most wrapper classes store the raw native pointer
 * given to their constructor, or null from the parameterless one. Some of them expose that pointer
 * through __wrapped() or an IntPtr property. ExtensionsCache is a static singleton that keeps
 * registered extensions in an ArrayList ordered for binary search. HardwareModel.RegisterExtension
 * adds to that cache and returns the extension's MinIId as its registration id. Errors are
 * reported through a custom Exception that carries an error class, a code and a text.
 */
using System;
using System.Collections;
using VelmeTro.HardwareModel.InteropServices;

namespace VelmeTro.HardwareModel
{
	internal partial class ExtensionsCache
	{
		/// <summary>
		/// Drops every cached extension. Afterwards, adding a previously registered range succeeds
		/// instead of returning -2 or throwing.
		/// </summary>
		public void Clear()
		{
			m_pArrayList.Clear();
		}
        /// <summary>
        /// This methode puts the Cachedextension into its sorted position
        /// If the extension is already contained, no new extension is created,
        /// but - if the iid's are already bound to another extension -- an exception is thrown
        /// </summary>
        /// <param name="pExtension">extension to add</param>
		public int AddExtension(Extensions.IWrapperExtension pExtension)
		{
			// Results: -1 for a null extension, -2 when an extension with the same UnifiedName
			// already holds the range, otherwise the new registration id.
			CachedExtension pCachedExtension = null;
			int retVal;
			if (pExtension != null)
			{
				// Only the two ends of the new range are looked up. A hit on either MinIId or
				// MaxIId counts as a clash with the cached extension that was found.
				pCachedExtension = Find(pExtension.MinIId);
				if (pCachedExtension == null)
				{
					pCachedExtension = Find(pExtension.MaxIId);
				}
				if (pCachedExtension != null)
				{
					// String CompareTo uses the current culture's comparison. A non-zero result
					// means another extension owns the range, so error class 3, code 2 is thrown
					// and nothing is added.
					if (pCachedExtension.Extension.UnifiedName.CompareTo(pExtension.UnifiedName) != 0)
					{
						throw new VelmeTro.HardwareModel.Exception(3, 2, "hardware model extension range is still in use by " + pCachedExtension.Extension.UnifiedName);
					}
					
					// The same extension registering again adds nothing and returns -2 instead of
					// its registration id.
					retVal = -2;
				}
				else
				{					
					pCachedExtension = new CachedExtension(pExtension);
					// We store naively the extensions sorted in the array
					// That is ok, because the number of extensions is limited typically.
					for (int i = 0; i < m_pArrayList.Count; ++i)
					{
						int minid = ((CachedExtension)m_pArrayList[i]).Extension.MinIId;
						if (pCachedExtension.CompareTo(minid) < 0)
						{
							m_pArrayList.Insert(i, pCachedExtension);
							// Returning here skips the append below, so the extension is stored
							// exactly once.
							return RegIdOf(pExtension);
						}
					}
					// No entry compared larger, or the list is empty, so the new extension goes
					// last.
					m_pArrayList.Add(pCachedExtension);
					retVal = RegIdOf(pExtension);
				}
			}
			else
			{
				retVal = -1;
			}
			return retVal;
		}
		public ExtensionsCache()
		{
			m_pArrayList = new ArrayList();
		}
		/// <summary>
		/// Inline method to retrieve the singleton
		/// </summary>
		public static ExtensionsCache TheExtensionsCache()
		{
			return theCache;
		}
		/// <summary>
		/// The registration id is the extension's MinIId, and UnregisterExtension later receives
		/// this same value.
		/// </summary>
		public static int RegIdOf(Extensions.IWrapperExtension pExtension)
		{
			return pExtension.MinIId;
		}
		/// <summary>
		/// Created once during type initialisation, so TheExtensionsCache never returns null and
		/// every HardwareModel shares this one registry.
		/// </summary>
		private static ExtensionsCache theCache = new ExtensionsCache();
        /// <summary>
        /// The internal product method to look for a wrapped extension with the given IId.
        /// </summary>
        /// <param name="id">id to look for</param>
        /// <returns>reference to a CachedExtension if found, otherwise null reference</returns>
		private CachedExtension Find(int id)
		{
			CachedExtension retVal;
			int index;
			object sortKey = null;
			CachedExtension foundCachedExtension = null;
			foundCachedExtension = null;
			// The int is boxed because ArrayList.BinarySearch takes an object key. The default
			// comparer calls each stored CachedExtension's CompareTo with this boxed id, so the
			// list must stay sorted by that comparison.
			sortKey = id;
			index = m_pArrayList.BinarySearch(sortKey);
			// A negative index means BinarySearch found no match, and the method then returns
			// null.
			if (index >= 0)
			{
				foundCachedExtension = (CachedExtension)m_pArrayList[index];
				retVal = foundCachedExtension;
			}
			else
			{
				retVal = null;
			}
			return retVal;
		}
		private ArrayList m_pArrayList;
	}
	public partial class Unit : IDisposable
	{		
		/// <summary>
		/// Stores the native pointer as given. The wrapper does nothing else with the object here.
		/// </summary>
		public unsafe Unit(ahm.Unit * pnogcUnit)
		{			
			m_pnogcUnit = pnogcUnit;
		}
		public unsafe Unit()
		{			
			m_pnogcUnit = null;
		}
		/// <summary>
		/// Exposes the native pointer as an IntPtr for interop callers. An instance built by the
		/// parameterless constructor yields IntPtr.Zero.
		/// </summary>
		public unsafe IntPtr __UnitPtr
		{
			get 
			{
				return new System.IntPtr(m_pnogcUnit);
			}
		}
		internal unsafe ahm.Unit * __wrapped()
		{
			ahm.Unit * retVal;
			retVal = m_pnogcUnit;
			return retVal;
		}
		private unsafe ahm.Unit * m_pnogcUnit;
	}

	public partial class Units
	{
		public unsafe Units(ahm.Units * pnogcUnits)
		{			
			m_pnogcUnits = pnogcUnits;
		}
		public unsafe Units()
		{			
			m_pnogcUnits = null;
		}
		private unsafe ahm.Units * m_pnogcUnits;
	}

	public partial class UnitType
	{
		public unsafe UnitType(ahm.UnitType * pnogcUnitType)
		{			
			m_pnogcUnitType = pnogcUnitType;
		}
		public unsafe UnitType()
		{			
			m_pnogcUnitType = null;
		}
		private unsafe ahm.UnitType * m_pnogcUnitType;
	}

	public partial class Interface
	{
		public unsafe Interface(ahm.Interface * pnogcInterface)
		{			
			m_pnogcInterface = pnogcInterface;
		}
		public unsafe Interface()
		{			
			m_pnogcInterface = null;
		}
		private unsafe ahm.Interface * m_pnogcInterface;
	}

	public partial class Interfaces
	{
		public unsafe Interfaces(ahm.Interfaces * pnogcInterfaces)
		{			
			m_pnogcInterfaces = pnogcInterfaces;
		}
		public unsafe Interfaces()
		{			
			m_pnogcInterfaces = null;
		}
		private unsafe ahm.Interfaces * m_pnogcInterfaces;
	}

	public partial class HardwareModel : IDisposable
	{
		/// <summary>
		/// Selects which hardware model TheHardwareModel builds: the local one (0) or the LAS one
		/// (1).
		/// </summary>
		private enum EHWMSel
		{
			HWM_LOCAL = 0,
			HWM_LAS = 1
		};
		public unsafe HardwareModel()
		{
			m_pnogcHardwareModel = null;
		}
		/// <summary>
		/// Passes the local selector with no directory. TheHardwareModelLAS and
		/// TheHardwareModelInDirectory call the same two-argument overload with the LAS selector or
		/// with a directory instead.
		/// </summary>
		public static HardwareModel TheHardwareModel()
		{
			return TheHardwareModel(HardwareModel.EHWMSel.HWM_LOCAL, null);
		}
		/// <summary>
		/// clients can register their own extensions;
		/// the returned unit registration identifier is used to create wrapper-proxies
		/// without the need of hardwiring the ranges of certain extension IIDs.
		/// </summary>
		public int RegisterExtension(Extensions.IWrapperExtension pWrapperExtension)
		{
			// The result follows AddExtension: -1 for null, -2 when the same extension is already
			// present, otherwise its MinIId. A range held by a differently named extension throws.
			return ExtensionsCache.TheExtensionsCache().AddExtension(pWrapperExtension);
		}
        /// <summary>
        /// Remove registered extension from the registry
        /// </summary>
        /// <param name="regid">RegistryId of wrapper extension to remove</param>
        public void UnregisterExtension(int regid) 
        {
            // regid is the value RegisterExtension returned, which is the extension's MinIId.
            ExtensionsCache.TheExtensionsCache().RemoveExtension(regid);
        }
		/// <summary>
		/// Deliver the one instance of HardwareModel for LAS or AXIO . 
		/// There is only one instance of HardwareModel for a complete 
		/// application address space.
		/// </summary>
		public static HardwareModel TheHardwareModelLAS()
		{
			return TheHardwareModel(HardwareModel.EHWMSel.HWM_LAS, null);
		}
		/// <summary>
		/// Deliver the one instance of HardwareModel for specific directory (i.e: ".\Simulation"). 
		/// There is one instance of HardwareModel for each directory.
		/// </summary>
		public static HardwareModel TheHardwareModelInDirectory(string pStrDirectory)
		{
			return TheHardwareModel(HardwareModel.EHWMSel.HWM_LOCAL, pStrDirectory);
		}
		public unsafe IntPtr __HardwareModelPtr
		{
			get 
			{
				return new System.IntPtr(m_pnogcHardwareModel);
			}
		}
		private unsafe ahm.HardwareModel * m_pnogcHardwareModel;
		/// <summary>
		/// Both static fields are shared by every HardwareModel instance in the process.
		/// </summary>
		private static HardwareModel theHardwareModel;
		private static unsafe AHMCoreDll * theCoreDll;

	}

	public partial class DriverInfo
	{
		public unsafe DriverInfo(ahm.DriverInfo * pnogcDriverInfo, int nVersion)
		{			
			m_pnogcDriverInfo = pnogcDriverInfo;			
			m_nVersion = nVersion;
		}
		public unsafe DriverInfo()
		{			
			m_pnogcDriverInfo = null;			
			m_nVersion = 0;
		}
		private unsafe ahm.DriverInfo * m_pnogcDriverInfo;
		private int m_nVersion;
	}

	public partial class Exception : System.Exception 
	{
		/// <summary>
		/// The base System.Exception is built with its parameterless constructor, so Message does
		/// not carry pStrErrText. Read the text with GetErrorText instead.
		/// </summary>
		public Exception(int errclass, int errcode, string pStrErrText)
		{			
			m_nErrorClass = errclass;			
			m_nErrorCode = errcode;			
			m_pStrErrorText = pStrErrText;
		}
		public Exception()
		{			
			// -1 for both class and code, plus an empty text, marks an exception built without
			// error details.
			m_nErrorCode = -1;			
			m_nErrorClass = -1;			
			m_pStrErrorText = "";
		}
		public int GetErrorClass()
		{
			return m_nErrorClass;
		}
		public int GetErrorCode()
		{
			return m_nErrorCode;
		}
		public string GetErrorText()
		{
			return m_pStrErrorText;
		}
		private int m_nErrorClass;
		private int m_nErrorCode;
		private string m_pStrErrorText;
	}

	public partial class SnapshotsException : Exception
	{
		public SnapshotsException()
		{
			// Defaults are no related unit and control value -1, which GetErrorUnit and
			// GetErrorControlValue return unchanged.
			m_pUnit = null;			
			m_nControlValue = -1;
		}
		public  Unit GetErrorUnit()
		{
			return m_pUnit;
		}
		public int GetErrorControlValue()
		{
			return m_nControlValue;
		}
		private Unit m_pUnit;
		private int m_nControlValue;
	}

	public partial class BasicControlValue
	{
		public unsafe BasicControlValue(ahm.BasicControlValue * pnogcBasicControlValue)
		{			
			m_pnogcBasicControlValue = pnogcBasicControlValue;
		}
		public unsafe BasicControlValue()
		{			
			m_pnogcBasicControlValue = null;
		}
		private unsafe ahm.BasicControlValue * m_pnogcBasicControlValue;
	}

	public partial class TestHardwareFailure
	{
		public unsafe TestHardwareFailure(ahm.TestHardwareFailure * pnogcTestHardwareFailure)
		{			
			m_pnogcTestHardwareFailure = pnogcTestHardwareFailure;
		}
		public unsafe TestHardwareFailure()
		{			
			m_pnogcTestHardwareFailure = null;
		}
		private unsafe ahm.TestHardwareFailure * m_pnogcTestHardwareFailure;
	}

	public partial class BasicConfiguration
	{
		public unsafe BasicConfiguration(ahm.BasicConfiguration * pnogcBasicConfiguration)
		{			
			m_pnogcBasicConfiguration = pnogcBasicConfiguration;
		}
		public unsafe BasicConfiguration()
		{			
			m_pnogcBasicConfiguration = null;
		}
		private unsafe ahm.BasicConfiguration * m_pnogcBasicConfiguration;
	}

	public partial class MetricsConverter
	{
		public unsafe MetricsConverter(ahm.MetricsConverter * pnogcMetricsConverter)
		{			
			m_pnogcMetricsConverter = pnogcMetricsConverter;
		}
		public unsafe MetricsConverter()
		{			
			m_pnogcMetricsConverter = null;
		}
		private unsafe ahm.MetricsConverter * m_pnogcMetricsConverter;
	}

	public partial class MetricsConverters
	{
		public unsafe MetricsConverters(ahm.MetricsConverters * pnogcMetricsConverters)
		{			
			m_pnogcMetricsConverters = pnogcMetricsConverters;
		}
		public unsafe MetricsConverters()
		{			
			m_pnogcMetricsConverters = null;
		}
		private unsafe ahm.MetricsConverters * m_pnogcMetricsConverters;
	}

	public partial class DeltaControlValue
	{
		public unsafe DeltaControlValue(ahm.DeltaControlValue * pnogcDeltaControlValue)
		{			
			m_pnogcDeltaControlValue = pnogcDeltaControlValue;
		}
		public unsafe DeltaControlValue()
		{			
			m_pnogcDeltaControlValue = null;
		}
		private unsafe ahm.DeltaControlValue * m_pnogcDeltaControlValue;
	}

	public partial class LimitControlValue
	{
		public unsafe LimitControlValue(ahm.LimitControlValue * pnogcLimitControlValue, int nVersion)
		{			
			m_pnogcLimitControlValue = pnogcLimitControlValue;			
			m_nVersion = nVersion;
		}
		public unsafe LimitControlValue()
		{			
			m_pnogcLimitControlValue = null;			
			// Unlike DriverInfo and DCAutofocusInit, whose parameterless constructors set version
			// 0, this one defaults to version 1.
			m_nVersion = 1;
		}
		private unsafe ahm.LimitControlValue * m_pnogcLimitControlValue;
		private int m_nVersion;
	}

	public partial class BasicControlState
	{
		public unsafe BasicControlState(ahm.BasicControlState * pnogcBasicControlState)
		{			
			m_pnogcBasicControlState = pnogcBasicControlState;
		}
		public unsafe BasicControlState()
		{			
			m_pnogcBasicControlState = null;
		}
		private unsafe ahm.BasicControlState * m_pnogcBasicControlState;
	}

	public partial class HaltControlValue
	{
		public unsafe HaltControlValue(ahm.HaltControlValue * pnogcHaltControlValue)
		{			
			m_pnogcHaltControlValue = pnogcHaltControlValue;
		}
		public unsafe HaltControlValue()
		{			
			m_pnogcHaltControlValue = null;
		}
		private unsafe ahm.HaltControlValue * m_pnogcHaltControlValue;
	}

	public partial class DirectedControlValueAsync
	{
		public unsafe DirectedControlValueAsync(ahm.DirectedControlValueAsync * pnogcDirectedControlValueAsync)
		{			
			m_pnogcDirectedControlValueAsync = pnogcDirectedControlValueAsync;
		}
		public unsafe DirectedControlValueAsync()
		{			
			m_pnogcDirectedControlValueAsync = null;
		}
		private unsafe ahm.DirectedControlValueAsync * m_pnogcDirectedControlValueAsync;
	}

	public partial class AsyncResult : IDisposable
	{
		/// <summary>
		/// Ordered from a running operation (0) to the three ways it can end: completed, stopped or
		/// overridden.
		/// </summary>
		public enum EState
		{
			INPROGRESS = 0,
			COMPLETED = 1,
			STOPPED = 2,
			OVERRIDDEN = 3
		};
		public unsafe AsyncResult(ahm.AsyncResult * pnogcAsyncResult)
		{			
			m_pnogcAsyncResult = pnogcAsyncResult;
		}
		public unsafe AsyncResult()
		{			
			m_pnogcAsyncResult = null;
		}
		private unsafe ahm.AsyncResult * m_pnogcAsyncResult;
	}

	public partial class BasicControlValueAsync
	{
		public unsafe BasicControlValueAsync(ahm.BasicControlValueAsync * pnogcBasicControlValueAsync)
		{			
			m_pnogcBasicControlValueAsync = pnogcBasicControlValueAsync;
		}
		public unsafe BasicControlValueAsync()
		{			
			m_pnogcBasicControlValueAsync = null;
		}
		private unsafe ahm.BasicControlValueAsync * m_pnogcBasicControlValueAsync;
	}

	public partial class FactorySettings
	{
		public unsafe FactorySettings(ahm.FactorySettings * pnogcFactorySettings)
		{			
			m_pnogcFactorySettings = pnogcFactorySettings;
		}
		public unsafe FactorySettings()
		{			
			m_pnogcFactorySettings = null;
		}
		private unsafe ahm.FactorySettings * m_pnogcFactorySettings;
	}

	public partial class AutoCalibration
	{
		public unsafe AutoCalibration(ahm.AutoCalibration * pnogcAutoCalibration)
		{			
			m_pnogcAutoCalibration = pnogcAutoCalibration;
		}
		public unsafe AutoCalibration()
		{			
			m_pnogcAutoCalibration = null;
		}
		/// <summary>
		/// For a TirfCalibration this returns the pointer that its constructor cast to
		/// ahm.AutoCalibration*.
		/// </summary>
		internal unsafe ahm.AutoCalibration * __wrapped()
		{
			ahm.AutoCalibration * retVal;
			retVal = m_pnogcAutoCalibration;
			return retVal;
		}
		private unsafe ahm.AutoCalibration * m_pnogcAutoCalibration;
	}

	public partial class IdNames
	{
		public unsafe IdNames(ahm.IdNames * pnogcIdNames)
		{			
			m_pnogcIdNames = pnogcIdNames;
		}
		public unsafe IdNames()
		{			
			m_pnogcIdNames = null;
		}
		private unsafe ahm.IdNames * m_pnogcIdNames;
	}

	public partial class IdList
	{
		public unsafe IdList(ahm.IdList * pnogcIdList)
		{			
			m_pnogcIdList = pnogcIdList;
		}
		public unsafe IdList()
		{			
			m_pnogcIdList = null;
		}
		private unsafe ahm.IdList * m_pnogcIdList;
	}

	public partial class DefinedControlValues
	{
		public unsafe DefinedControlValues(ahm.DefinedControlValues * pnogcDefinedControlValues)
		{			
			m_pnogcDefinedControlValues = pnogcDefinedControlValues;
		}
		public unsafe DefinedControlValues()
		{			
			m_pnogcDefinedControlValues = null;
		}
		/// <summary>
		/// Lower-case alias that returns exactly what FindDefinedControlValue returns. The snapshot
		/// classes below pair their methods the same way.
		/// </summary>
		public DefinedControlValue findDefinedControlValue(int id)
		{
			return FindDefinedControlValue(id);
		}
		private unsafe ahm.DefinedControlValues * m_pnogcDefinedControlValues;
	}

	public partial class DefinedControlValue
	{
		public unsafe DefinedControlValue(ahm.DefinedControlValue * pnogcDefinedControlValue)
		{			
			m_pnogcDefinedControlValue = pnogcDefinedControlValue;
		}
		public unsafe DefinedControlValue()
		{			
			m_pnogcDefinedControlValue = null;
		}
		private unsafe ahm.DefinedControlValue * m_pnogcDefinedControlValue;
	}

	public partial class DirectedControlValueAsyncVelocity
	{
		public unsafe DirectedControlValueAsyncVelocity(ahm.DirectedControlValueAsyncVelocity * pnogcDirectedControlValueAsyncVelocity)
		{			
			m_pnogcDirectedControlValueAsyncVelocity = pnogcDirectedControlValueAsyncVelocity;
		}
		public unsafe DirectedControlValueAsyncVelocity()
		{			
			m_pnogcDirectedControlValueAsyncVelocity = null;
		}
		private unsafe ahm.DirectedControlValueAsyncVelocity * m_pnogcDirectedControlValueAsyncVelocity;
	}

	public partial class AlternatingControlUnits
	{
		public unsafe AlternatingControlUnits(ahm.AlternatingControlUnits * pnogcAlternatingControlUnits)
		{			
			m_pnogcAlternatingControlUnits = pnogcAlternatingControlUnits;
		}
		public unsafe AlternatingControlUnits()
		{			
			m_pnogcAlternatingControlUnits = null;
		}
		private unsafe ahm.AlternatingControlUnits * m_pnogcAlternatingControlUnits;
	}

	public partial class TirfCalibration : AutoCalibration
	{
		/// <summary>
		/// Casts the derived native pointer to ahm.AutoCalibration* so the base class stores it and
		/// its __wrapped() returns it.
		/// </summary>
		public unsafe TirfCalibration(ahm.TirfCalibration * pnogcTirfCalibration) : base((ahm.AutoCalibration *)pnogcTirfCalibration)
		{			
		}
		public TirfCalibration()
		{		
		}
	}

	public partial class AllSessions
	{
		public unsafe AllSessions(ahm.AllSessions * pnogcAllSessions)
		{			
			m_pnogcAllSessions = pnogcAllSessions;
		}
		public unsafe AllSessions()
		{			
			m_pnogcAllSessions = null;
		}
		private unsafe ahm.AllSessions * m_pnogcAllSessions;
	}

	public partial class Session
	{
		public unsafe Session(ahm.Session * pnogcSession)
		{			
			m_pnogcSession = pnogcSession;
		}
		public unsafe Session()
		{			
			m_pnogcSession = null;
		}
		private unsafe ahm.Session * m_pnogcSession;
	}

	public partial class LimitSwitch
	{
		public unsafe LimitSwitch(ahm.LimitSwitch * pnogcLimitSwitch)
		{			
			m_pnogcLimitSwitch = pnogcLimitSwitch;
		}
		public unsafe LimitSwitch()
		{			
			m_pnogcLimitSwitch = null;
		}
		private unsafe ahm.LimitSwitch * m_pnogcLimitSwitch;
	}

	public partial class LimitSwitches
	{
		public unsafe LimitSwitches(ahm.LimitSwitches * pnogcLimitSwitches)
		{			
			m_pnogcLimitSwitches = pnogcLimitSwitches;
		}
		public unsafe LimitSwitches()
		{			
			m_pnogcLimitSwitches = null;
		}
		private unsafe ahm.LimitSwitches * m_pnogcLimitSwitches;
	}

	public partial class Logging
	{
		public unsafe Logging(ahm.Logging * pnogcLogging)
		{			
			m_pnogcLogging = pnogcLogging;
		}
		public unsafe Logging()
		{			
			m_pnogcLogging = null;
		}
		private unsafe ahm.Logging * m_pnogcLogging;
	}

	public partial class DeltaControlValueAsync
	{
		public unsafe DeltaControlValueAsync(ahm.DeltaControlValueAsync * pnogcDeltaControlValueAsync)
		{			
			m_pnogcDeltaControlValueAsync = pnogcDeltaControlValueAsync;
		}
		public unsafe DeltaControlValueAsync()
		{			
			m_pnogcDeltaControlValueAsync = null;
		}
		private unsafe ahm.DeltaControlValueAsync * m_pnogcDeltaControlValueAsync;
	}

	public partial class InitState
	{
		public unsafe InitState(ahm.InitState * pnogcInitState)
		{			
			m_pnogcInitState = pnogcInitState;
		}
		public unsafe InitState()
		{			
			m_pnogcInitState = null;
		}
		private unsafe ahm.InitState * m_pnogcInitState;
	}

	public partial class UnitList
	{
		public unsafe UnitList(ahm.UnitList * pnogcUnitList)
		{			
			m_pnogcUnitList = pnogcUnitList;
		}
		public unsafe UnitList()
		{			
			m_pnogcUnitList = null;
		}
		internal unsafe ahm.UnitList * __wrapped()
		{
			ahm.UnitList * retVal;
			retVal = m_pnogcUnitList;
			return retVal;
		}
		private unsafe ahm.UnitList * m_pnogcUnitList;
	}

	public partial class SnapshotRecallOption
	{
		public enum EOptionState
		{
			UNDEF = 0,
			PASSED = 1,
			PROBLEM = 2,
			IGNORE_PROBLEM = 3
		};
		public enum ERecallOptionType
		{
			RECALL_XY = 0,
			RECALL_Z = 1
		};
		public unsafe SnapshotRecallOption(ahm.SnapshotRecallOption * pnogcSnapshotRecallOption)
		{			
			m_pnogcSnapshotRecallOption = pnogcSnapshotRecallOption;
		}
		public unsafe SnapshotRecallOption()
		{			
			m_pnogcSnapshotRecallOption = null;
		}
		/// <summary>
		/// Each lower-case method here forwards unchanged to its PascalCase counterpart.
		/// </summary>
		public SnapshotRecallOption.ERecallOptionType optionType()
		{
			return GetOptionType();
		}
		public SnapshotRecallOption.EOptionState optionState()
		{
			return GetOptionState();
		}
		public void ignore()
		{
			Ignore();
		}
		private unsafe ahm.SnapshotRecallOption * m_pnogcSnapshotRecallOption;
	}

	public partial class SnapshotRecallResult
	{
		public unsafe SnapshotRecallResult(ahm.SnapshotRecallResult * pnogcSnapshotRecallResult)
		{			
			m_pnogcSnapshotRecallResult = pnogcSnapshotRecallResult;
		}
		public unsafe SnapshotRecallResult()
		{			
			m_pnogcSnapshotRecallResult = null;
		}
		public SnapshotRecallOption relatedOption()
		{
			return GetRelatedOption();
		}
		public SnapshotsException snapshotsException()
		{
			return GetSnapshotsException();
		}
		private unsafe ahm.SnapshotRecallResult * m_pnogcSnapshotRecallResult;
	}

	public partial class SnapshotRecallResults
	{
		public unsafe SnapshotRecallResults(ahm.SnapshotRecallResults * pnogcSnapshotRecallResults)
		{			
			m_pnogcSnapshotRecallResults = pnogcSnapshotRecallResults;
		}
		public unsafe SnapshotRecallResults()
		{			
			m_pnogcSnapshotRecallResults = null;
		}
		public int numResults()
		{
			return NumResults();
		}
		/// <summary>
		/// index is passed through as given, with no range check in this method.
		/// </summary>
		public SnapshotRecallResult getResult(int index)
		{
			return GetResult(index);
		}
		private unsafe ahm.SnapshotRecallResults * m_pnogcSnapshotRecallResults;
	}

	public partial class SnapshotRecallOptions
	{
		public unsafe SnapshotRecallOptions(ahm.SnapshotRecallOptions * pnogcSnapshotRecallOptions)
		{			
			m_pnogcSnapshotRecallOptions = pnogcSnapshotRecallOptions;
		}
		public unsafe SnapshotRecallOptions()
		{			
			m_pnogcSnapshotRecallOptions = null;
		}
		public int numOptions()
		{
			return NumOptions();
		}
		public SnapshotRecallOption addOptionOfType(SnapshotRecallOption.ERecallOptionType type)
		{
			return AddOptionOfType(type);
		}
		public SnapshotRecallOption findOptionOfType(SnapshotRecallOption.ERecallOptionType type)
		{
			return FindOptionOfType(type);
		}
		private unsafe ahm.SnapshotRecallOptions * m_pnogcSnapshotRecallOptions;
	}

	public partial class SnapshotRecallInfo : IDisposable
	{
		public unsafe SnapshotRecallInfo(ahm.SnapshotRecallInfo * pnogcSnapshotRecallInfo)
		{			
			m_pnogcSnapshotRecallInfo = pnogcSnapshotRecallInfo;
		}
		public unsafe SnapshotRecallInfo()
		{			
			m_pnogcSnapshotRecallInfo = null;
		}
		public SnapshotRecallOptions options()
		{
			return GetOptions();
		}
		public SnapshotRecallResults results()
		{
			return GetResults();
		}
		public int recallInfoVersion()
		{
			return GetRecallInfoVersion();
		}
		/// <summary>
		/// Gives internal callers the raw native pointer. It is null for an instance built by the
		/// parameterless constructor.
		/// </summary>
		internal unsafe ahm.SnapshotRecallInfo * __wrapped()
		{
			ahm.SnapshotRecallInfo * retVal;
			retVal = m_pnogcSnapshotRecallInfo;
			return retVal;
		}
		private unsafe ahm.SnapshotRecallInfo * m_pnogcSnapshotRecallInfo;
	}

	public partial class Snapshot : IDisposable
	{
		public unsafe Snapshot(ahm.Snapshot * pnogcSnapshot)
		{			
			m_pnogcSnapshot = pnogcSnapshot;
		}
		public unsafe Snapshot()
		{			
			m_pnogcSnapshot = null;
		}
		private unsafe ahm.Snapshot * m_pnogcSnapshot;
	}

	public partial class Snapshots
	{
		public unsafe Snapshots(ahm.Snapshots * pnogcSnapshots)
		{			
			m_pnogcSnapshots = pnogcSnapshots;
		}
		public unsafe Snapshots()
		{			
			m_pnogcSnapshots = null;
		}
		private unsafe ahm.Snapshots * m_pnogcSnapshots;
	}

	namespace InteropServices
	{
		partial class TypeConversion2
		{
			// toolbox function of C++: assume a null terminated string is stored in a CppUnicodeString
			// for adapting C++ strings: we need a method, which converts a std::wstring to a System::String^
			public static unsafe string GetSystemString(char* wsz)
			{
				string retval;
				// new String(char*) reads up to the first null character. A null pointer gives a
				// null string, not an empty one, so callers must handle null.
				if (wsz != null)
				{
					retval = new String(wsz);
				}
				else
				{
					retval = null;
				}
				return retval;
			}
			// toolbox function of C++: assume a null terminated string is stored in a CppASCIIString
			public static unsafe string GetSystemString(sbyte* sz)
			{
				string retval;
				if (sz != null)
				{
					// strlen counts the bytes before the terminator, so only the string's own
					// bytes are decoded. For example, three characters plus the terminating zero
					// give nlen 3.
					int nlen = (int)AHMCoreDll2.strlen(sz);
					retval = new String(sz, 0, nlen);
				}
				else
				{
					retval = null;
				}
				return retval;
			}
			// toolbox function of C++: assume a rect struct
			public static unsafe System.Drawing.Rectangle GetDrawingRectangle(ahm.INT_RECT * rect)
			{
				System.Drawing.Rectangle retval;
				if (rect != null)
				{
					// The native rect holds origin and size, while FromLTRB expects edges, so
					// right and bottom are x + w and y + h. For example, x 10, y 20, w 30, h 40
					// gives Left 10, Top 20, Right 40, Bottom 60, i.e. width 30 and height 40.
					retval = System.Drawing.Rectangle.FromLTRB(rect->x, rect->y, rect->x + rect->w, rect->y + rect->h);
				}
				else
				{
					// A null pointer yields an empty rectangle at the origin instead of throwing.
					retval = System.Drawing.Rectangle.FromLTRB(0,0,0,0);
				}
				return retval;
			}
		}
		public partial class TypeConversion
		{
			// toolbox function of C++: assume a stringResult contains a null terminated string for user display
			public static unsafe string GetSystemString(ahm.UnicodeStringResult * pnogcResult)
			{
				// These overloads forward to TypeConversion2, making TypeConversion the public
				// entry point for the string conversions.
				return TypeConversion2.GetSystemString(pnogcResult);
			}
			public static unsafe string GetSystemString(ahm.StringResult* pnogcStringResult)
			{
				return TypeConversion2.GetSystemString(pnogcStringResult);
			}
			// toolbox function of C++: assume a null terminated string is stored in a CppUnicodeString
			// for adapting C++ strings: we need a method, which converts a std::wstring to a System::String^
			public static unsafe string GetSystemString(char* wsz)
			{
				return TypeConversion2.GetSystemString(wsz);
			}
			// toolbox function of C++: assume a null terminated string is stored in a CppASCIIString
			public static unsafe string GetSystemString(sbyte* sz)
			{
				return TypeConversion2.GetSystemString(sz);
			}
			public static unsafe sbyte * GetString(string sysstr)
			{
				sbyte * retval;
				// StringToHGlobalAnsi allocates unmanaged memory holding an ANSI copy with a
				// terminating null, or returns IntPtr.Zero for a null string. The caller owns the
				// returned pointer and must release it with Marshal.FreeHGlobal.
				System.IntPtr ptr = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(sysstr);
				retval = (sbyte*)ptr.ToPointer();
				return retval;
			}
		}
	}
}
