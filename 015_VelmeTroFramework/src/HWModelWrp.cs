/*
 * Wraps a hardware model object and manages the units taken from it. Initialise creates the model,
 * and GetUnit also creates it lazily. For one application name the model is loaded from a
 * directory and given an external config file; otherwise the default factory is used. Units are
 * handed out in two ways. Shared units sit in a name-sorted list with reference counts and
 * microscope-model slots at the same index. Exclusive units sit in a plain list. DisposeUnit
 * checks the exclusive list first and then releases shared units by count. A single microscope
 * model is shared through a counter. Further members read the AHM XML config for the microscope,
 * stand and image sources, and keep two TID sets used as update lists. Destroy and the finalizer
 * both release everything through InternalRemoveAllocatedThings.
 */
using VelmeTro.Framework.Diagnostics;
using System;
using System.Diagnostics;
using System.Resources;
using System.Reflection;
using System.Runtime.CompilerServices;
using VelmeTro.HardwareModel;
using Microsoft.Win32;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Exception = System.Exception;

namespace VelmeTro.Framework
{
    /// <summary>
    /// Wrapper for the Hardware Model
    /// </summary>
    public class HWModelWrp : BaseHardwareModel
    {
        /// <summary>
        /// Empty means no external file. AHMConfigFileName then builds the path from the common app
        /// data directory, and GetUnit's lazy creation uses the default factory. Initialise sets it
        /// for one application, and DisposeSimplifiedMicroscopeModel resets it to empty.
        /// </summary>
        private string _sExternalAHMConfigFile = "";
        /// <summary>
        /// The values are given explicitly, so any code that stores this mode as an integer relies
        /// on Sync=0, Left=1 and Right=2 staying fixed.
        /// </summary>
        public enum EDMFSCControlMode
        {
            Sync = 0,
            Left = 1,
            Right = 2,
        };
        /// <summary>
        /// Handler signature for OnInitComponentEvent; the combined handlers are passed to the
        /// MicroscopeBaseClass constructor when the shared model is created.
        /// </summary>
        public delegate void InitComponent(string filename);

        /// <summary>
        /// GetUnit returns null without touching the model when asked for exactly this name. For
        /// example, with "Stage" set, GetUnit("Stage") gives null while GetUnit("Camera") proceeds.
        /// The comparison is exact and case-sensitive.
        /// </summary>
        string _sConfigTestFailed = "";
        public string ConfigTestFailed { get { return _sConfigTestFailed; } set { _sConfigTestFailed = value; } }

  #region Constructor
		/// <summary>
		/// the constructor
		/// </summary>
        public HWModelWrp()
        {
            // Created before anything else because every Enter, Trace and Leave call below reads
            // its TraceVerbose level.
            theTraceSwitcher = new TraceSwitch("HWModelWrp", "The Alrinor 'HWModelWrp' Tracer");
	        IxleNor.Enter(theTraceSwitcher.TraceVerbose, "HWModelWrp::HWModelWrp()");

            IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Models/HWModelWrp/HWModelWrp.cs 43    22/12/04 8:38 devuser $");
            csName = "HWModelWrp";
            // Must run after the trace switch exists, since InitDataMember traces through it; it
            // sets up the resource manager later passed to the microscope model.
            this.InitDataMember();
            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "HWModelWrp::HWModelWrp()");
        }

        /// <summary>
        /// the destructor
        /// </summary>
        ~HWModelWrp()
        {
            // InternalRemoveAllocatedThings catches and traces System.Exception itself, so
            // failures during cleanup are logged from the finalizer thread rather than rethrown.
            ConfigTestFailed = "";
            this.InternalRemoveAllocatedThings();
        }
  #endregion

  #region Destroy
		/// <summary>
		/// the clean up method
		/// </summary>
        public override void Destroy()
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "HWModelWrp::Destroy()");
            // The base class is destroyed first, then this wrapper's units, shared model and
            // hardware model.
            base.Destroy();
            try
            {
                // This already disposes theHWModel and sets it to null when it exists, so the
                // following check normally finds null; only HardwareModel.Exception is caught in
                // this block.
                this.InternalRemoveAllocatedThings();
                if (theHWModel != null)
                {
                    theHWModel.Dispose();
                }
                // Leaving the field null lets a later GetUnit call recreate the model lazily.
                theHWModel = null;
            }
            catch (VelmeTro.HardwareModel.Exception hmex)
            {
                IxleNor.Trace(true, "Message: {0}; Source: {1}; StackTrace: {2}", hmex.GetErrorText(), hmex.Source, hmex.StackTrace);
            }
            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "HWModelWrp::Destroy()");
        }
  #endregion

  #region SelfTest
		/// <summary>
		/// the Component Test
		/// </summary>
        public override void SelfTest()
        {
            // No test is performed; only entry and exit are traced.
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "HWModelWrp::SelfTest()");

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "HWModelWrp::SelfTest()");
        }
  #endregion

  #region Initialise
		/// <summary>
		/// the Initialisation
		/// </summary>
        public override void Initialise()
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "HWModelWrp::Initialise()");

            // Base initialisation runs before the hardware model is created.
            base.Initialise();

            try
            {
                // Only for this application name is an external config file used. It is the file
                // next to the executable, and the model comes from the "libraries\\hwmodel"
                // directory. Setting sExternalAHMConfigFile also redirects AHMConfigFileName and
                // GetUnit's lazy creation to that file.
                if (ownerApp.ApplicationName == AlrinorConstants.EZ4DAppName)
                {
                    sExternalAHMConfigFile = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), AlrinorConstants.EZ4DAHMConfigFile);
                    theHWModel = VelmeTro.HardwareModel.HardwareModel.TheHardwareModelInDirectory("libraries\\hwmodel");
                    if (theHWModel != null)
                    {
                        theHWModel.SetConfigFileName(sExternalAHMConfigFile);                        
                    }
                }
                else
                {
                    theHWModel = VelmeTro.HardwareModel.HardwareModel.TheHardwareModelLAS();
                }

                // The trace fires only when creation returned null; the message names the default
                // factory whichever branch ran.
                IxleNor.Trace((null == theHWModel), "HWModelWrp::Initialise() creation of the TheHardwareModelLAS() failed.");
            }
            catch (VelmeTro.HardwareModel.Exception hmex)
            {
                // The exception is traced and swallowed, leaving theHWModel null so the next
                // GetUnit call retries creation.
                IxleNor.Trace(true, "Message: {0}; Source: {1}; StackTrace: {2}", hmex.GetErrorText(), hmex.Source, hmex.StackTrace);
            }
            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "HWModelWrp::Initialise()");
        }
  #endregion

        /// <summary>
        /// Calls to this method are removed by the compiler unless DEBUG is defined.
        /// </summary>
        [Conditional("DEBUG")]
        void DebugRegistryCheck()
        {
            // Acts only when the model could not be created: it compares the install-directory
            // registry value with the folder this assembly was loaded from.
            if (theHWModel == null)
            {
                string strHKey = @"HKEY_LOCAL_MACHINE\SOFTWARE\Alrinor Digital Microscopy";
                string strValueName = @"RALVONOFrameworkInstallDir";
                string strRegValue = (string)Registry.GetValue(strHKey, strValueName, null);
                if (strRegValue == null)
                {
                    // The placeholder makes the message readable and guarantees the comparison
                    // below reports a mismatch.
                    strRegValue = "<NULL>";
                }
                string strShouldBe = Path.GetDirectoryName(this.GetType().Assembly.Location);
                // The comparison ignores case, so "C:\App" and "c:\app" count as equal and no
                // dialog is shown.
                if (String.Compare(strRegValue, strShouldBe, true) != 0)
                {
                    if (DialogResult.Yes == MessageBox.Show(String.Format(
                            "Is your registry looks wrong.\r\n" +
                            "in '{0}'\r\n" +
                            "name '{1}'\r\n" +
                            "the value is '{2}'\r\n" + 
                            "we are  here '{3}'\r\n" + 
                            "Press yes to automatically fix it, otherwise press No.", strHKey, strValueName, strRegValue, strShouldBe), "Bad Reg Value", MessageBoxButtons.YesNo))
                    {
                        try
                        {
                            // Writes the expected folder and retries the default factory; any
                            // failure, such as lacking write access to the machine hive, is shown
                            // in a message box instead.
                            Registry.SetValue(strHKey, strValueName, strShouldBe);
                            theHWModel = VelmeTro.HardwareModel.HardwareModel.TheHardwareModelLAS();
                        }
                        catch (Exception ex0)
                        {
                            MessageBox.Show("Sorry got an exception \r\n." + ex0.Message, "Update reg failed");
                        }
                    }
                }
                else if (!Directory.Exists(Path.Combine(strShouldBe, "Libraries\\HWModel")))
                {
                    MessageBox.Show(String.Format(
                            "I'd expect to find a sub directory  'Libraries\\HWModel'\r\n" +
                            "in '{0}'\r\n" +
                            "Copy the one in perforce.", strShouldBe), "missing libraries\\hwmodel folder");
                }
                else if (!File.Exists(Path.Combine(strShouldBe, "ahmcorelocator.dll")))
                {
                    MessageBox.Show(String.Format(
                            "I'd expect to find a copy of 'ahmcorelocator.dll'\r\n" +
                            "in '{0}'\r\n" +
                            "There is a copy in the Alrinor directory.", strShouldBe), "Missing AHM Core Locator");
                }
            }
        }


  #region GetUnit
        /// <summary>
        /// gets a Unit by name
        /// this method is done for sharing Units in a transparent way
        /// if the caller doesn't want a shared Unit
        /// it must call GetUnitExclusive
        /// </summary>
        /// <param name="csHardwareName">the unit name</param>
        /// <returns>a Unit</returns>
        public VelmeTro.HardwareModel.Unit GetUnit(String csHardwareName)
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "HWModelWrp::GetUnit( csHardwareName({0}) )", csHardwareName);

            // Index shared by the three parallel lists: sorted names, counts and microscope-model
            // slots.
            int             iCounter = -1;
            VelmeTro.HardwareModel.Unit unit = null;

            // A name recorded as failing its configuration test short-circuits to a null result.
            if (ConfigTestFailed != csHardwareName)
            {
                try
                {
                    // Lazy creation mirrors Initialise. After DisposeSimplifiedMicroscopeModel has
                    // cleared the external file name, a model re-created here uses the default
                    // factory.
                    if (theHWModel == null)
                    {
                        if (sExternalAHMConfigFile != "")
                        {
                            theHWModel = VelmeTro.HardwareModel.HardwareModel.TheHardwareModelInDirectory("libraries\\hwmodel");
                            if (theHWModel != null)
                            {
                                theHWModel.SetConfigFileName(sExternalAHMConfigFile);
                            }
                        }
                        else
                        {
                            theHWModel = VelmeTro.HardwareModel.HardwareModel.TheHardwareModelLAS();
                        }
                    }

                    // Empty names and names starting with '#' get null without a lookup; for
                    // example "#Stage" returns null and changes no counts.
                    if (theHWModel != null && csHardwareName != "" && !csHardwareName.StartsWith("#"))
                    {
                        // An already shared name reuses the stored unit and raises its count. For
                        // example, a third caller for "Stage" moves the count from 2 to 3 and
                        // receives the same Unit instance.
                        if (_theSharedUnitList.Contains(csHardwareName))
                        {
                            iCounter = _theSharedUnitList.IndexOfKey(csHardwareName);
                            // After Contains succeeded this index is never -1; the guard only
                            // protects the list accesses below.
                            if (iCounter > -1)
                            {
                                int iValue = (int)_theSharedUnitCounterList[iCounter];
                                iValue++;
                                _theSharedUnitCounterList[iCounter] = iValue;
                                unit = (VelmeTro.HardwareModel.Unit)_theSharedUnitList.GetByIndex(iCounter);
                            }
                        }
                        else
                        {
                            unit = theHWModel.GetUnit(csHardwareName);
                            // The three shared lists are added to together; SortedList.Add puts
                            // the name at its sorted place, and the two ArrayList entries are
                            // inserted at that same place.
                            _theSharedUnitList.Add(csHardwareName, unit);
                            iCounter = _theSharedUnitList.IndexOfKey(csHardwareName);
                            _theSharedMicroscopeModelList.Insert(iCounter, null);
                            // Example: with keys "Camera" and "Stage" present, adding "Lamp" gives
                            // index 1, so counts [c, s] become [c, 1, s] and stay aligned with the
                            // keys.
                            _theSharedUnitCounterList.Insert(iCounter, 1);
                        }
                    }
                }
                catch (VelmeTro.HardwareModel.Exception hmex)
                {
                    IxleNor.Trace(true, "Message: {0}; Source: {1}; StackTrace: {2}", hmex.GetErrorText(), hmex.Source, hmex.StackTrace);
                    // Rethrown after tracing, so the caller sees the failure; when the model's
                    // GetUnit throws, nothing has been added to the lists.
                    throw;
                }
            }
            return unit;
        }
  #endregion

  #region DisposeUnit
        /// <summary>
        /// dispose a Unit
        /// Search in the coresponding List
        /// Then remove it from the coresponding list
        /// and dispos 
        /// </summary>
        /// <param name="unit">the Unit to be disposed</param>
        public void DisposeUnit(VelmeTro.HardwareModel.Unit unit)
        {
            int iIndex              = -1;
            int iCounter            = -1;

            try
            {
                if (unit != null)
                {
                    // Exclusive units are searched first by reference; a match is removed and
                    // disposed at once, with no counting.
                    iIndex = _theExclusiveUnitList.IndexOf(unit);
                    if (iIndex > -1 && iIndex < _theExclusiveUnitList.Count)
                    {
                        _theExclusiveUnitList.RemoveAt(iIndex);
                        unit.Dispose();
                    }
                    else
                    {
                        // The value's index in the sorted list is also its index in the count and
                        // microscope-model lists.
                        iIndex = _theSharedUnitList.IndexOfValue(unit);
                        if (iIndex > -1 && iIndex < _theSharedUnitList.Count)
                        {
                            iCounter = (int)_theSharedUnitCounterList[iIndex];
                            // While other holders remain, only the count drops (for example 3 to
                            // 2) and the unit stays alive.
                            if (iCounter > 1)
                            {
                                iCounter--;
                                _theSharedUnitCounterList[iIndex] = iCounter;
                            }
                            else if (iCounter == 1)
                            {
                                VelmeTro.HardwareModel.Unit    disposeThisUnit = (VelmeTro.HardwareModel.Unit)_theSharedUnitList.GetByIndex(iIndex);
                                // If a microscope model is held in this slot, it is flagged for
                                // destruction and its auto update stopped before the unit goes
                                // away.
                                MicroscopeBaseClass microModel = (MicroscopeBaseClass)_theSharedMicroscopeModelList[iIndex];

                                if (microModel != null)
                                {
                                    microModel._bDestroyModel = true;
                                    microModel.StopAutoUpdate();
                                    microModel = null;
                                    _theSharedMicroscopeModelList.Insert(iIndex, null);
                                }
                            
                                // don't dispose the last unit if it is the mircoscope model unit
                                if (_theSMM_Unit == null)
                                {
                                    // The count entry and the key are removed together so the
                                    // remaining entries in both lists stay aligned.
                                    _theSharedUnitCounterList.RemoveAt(iIndex);
                                    _theSharedUnitList.RemoveAt(iIndex);
                                    disposeThisUnit.Dispose();
                                }
                                else if (_theSMM_Unit.GetName() != unit.GetName())
                                {
                                    _theSharedUnitCounterList.RemoveAt(iIndex);
                                    _theSharedUnitList.RemoveAt(iIndex);
                                    disposeThisUnit.Dispose();
                                }
                            }
                        }
                    }
                }
            }
            catch (VelmeTro.HardwareModel.Exception hmex)
            {
                // Only HardwareModel.Exception is caught here; it is traced and the caller is not
                // told that disposal failed.
                IxleNor.Trace(true, "Message: {0}; Source: {1}; StackTrace: {2}", hmex.GetErrorText(), hmex.Source, hmex.StackTrace);
            }
        }
  #endregion

  #region GetUnitExclusive
        /// <summary>
        /// gets a Unit by name for creating a exclusive
        /// this method returns a unit that is not transparnt
        /// the caller doesn't share it 
        /// </summary>
        /// <param name="csHardwareName">the unit name</param>
        /// <returns>a Unit</returns>
        public VelmeTro.HardwareModel.Unit GetUnitExclusive(String csHardwareName)
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "HWModelWrp::GetUnitExclusive( csHardwareName({0}) )", csHardwareName);
                        
            VelmeTro.HardwareModel.Unit unit       = null;

            // Same name rules as GetUnit, but without lazy model creation or the ConfigTestFailed
            // check, so a missing model yields null.
            if (theHWModel != null && csHardwareName != "" && !csHardwareName.StartsWith("#"))
            {
                unit = theHWModel.GetUnit(csHardwareName);
                // Each call adds one entry, even for a repeated name, and each entry needs its own
                // DisposeUnit call.
                _theExclusiveUnitList.Add(unit);
            }
            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "HWModelWrp::GetUnitExclusive() return: {0}", unit);
            return unit;
        }
  #endregion


  #region GetMicroscopeModel
        /// <summary>
        /// gets a MicroscopeModel
        /// this methods is for the case, that there are many 
        /// clients using the method to get the MicroscopeModel
        /// this means, sharing without knowledge of each other
        /// </summary>
        /// <param name="rootUnit">the Unit to build the MicroscopeModel</param>
        /// <returns>the MicroscopeModel</returns>
        public MicroscopeBaseClass GetSimplifiedMicroscopeModel(VelmeTro.HardwareModel.Unit rootUnit)
        {
            // IsUnitOfType calls into the unit and its type, so a null rootUnit throws
            // NullReferenceException here.
            if (this.IsUnitOfType(rootUnit, (int)VelmeTro.HardwareModel.TID.TID_MICROSCOPE_CLASS))
            {
                String csUnitName = rootUnit.GetName();
                if (_theMicroscopeModel == null)
                {
                    // The first qualifying caller creates the single shared model, using the event
                    // handlers combined in cb at this moment, and records its root unit and name.
                    _theMicroscopeModel = new MicroscopeBaseClass(rootUnit, cb, theResouceManager);
                    _theSharedMicroscopeModelName = csUnitName;
                    _theSMM_Unit = rootUnit;
                }
                // Only one model exists. If "DM6" created it, a later call with "DM4" gets null,
                // while a call with "DM6" gets the same instance and raises the counter.
                if (_theSharedMicroscopeModelName == csUnitName)
                {
                    if (_theMicroscopeModel != null)
                    {
                        // The creating call is counted too, so the first call leaves the counter
                        // at 1.
                        _theSharedMicroscopeModelCounter++;
                    }
                    return _theMicroscopeModel;
                }
                return null;
            }
            else
            {
                return null;
            }
        }
  #endregion

  #region DisposeMicroscopeModel
        /// <summary>
        /// disposes a MicroscopeModel
        /// decrements the counter of MicroscopeModels
        /// if that value is 0 the MicroscopeModes will be destroyed
        /// </summary>
        /// <param name="MicroscopeModel"></param>
        public void DisposeSimplifiedMicroscopeModel(MicroscopeBaseClass MicroscopeModel)
        {
            // The argument is used only as a null check; the counter and the stored shared model
            // are what get released, whatever instance is passed.
            if (MicroscopeModel != null)
            {
                // Reset on every call, so later config-file lookups and lazy model creation fall
                // back to the app-data file and the default factory.
                _sExternalAHMConfigFile = "";  // reset the external hw model file info
                if (_theSharedMicroscopeModelCounter > 0)
                {
                    // The counter never goes below zero. Example: at 2, the first call leaves 1
                    // and keeps the model, and the second reaches 0 and tears it down.
                    _theSharedMicroscopeModelCounter--;
                }
                if ((_theSharedMicroscopeModelCounter == 0) && (_theMicroscopeModel != null))
                {
                    // The model is flagged, stopped and killed before its reference is dropped.
                    // The root unit is then disposed and cleared, which also ends the name
                    // protection DisposeUnit applies to it.
                    _theMicroscopeModel._bDestroyModel = true;
                    _theMicroscopeModel.StopAutoUpdate();
                    _theMicroscopeModel.KillAutoUpdate();
                    _theMicroscopeModel = null;
                    _theSharedMicroscopeModelName = "";
                    if (_theSMM_Unit != null)
                    {
                        _theSMM_Unit.Dispose();
                        _theSMM_Unit = null;
                    }
                }
            }
        }
  #endregion

  #region InsertIntoUpdateList
        /// <summary>
        /// inserts a TID of a Unit into a UpdateList
        /// NOT ThreadSafe !!!!
        /// </summary>
        /// <param name="unit">the unit</param>
        public void InsertIntoUpdateList(VelmeTro.HardwareModel.Unit unit)
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "HWModelWrp.InsertIntoUpdateList( unit({0}) )", unit);

            VelmeTro.HardwareModel.TID unitTID;
            try
            {
                // A null unit throws here and is caught below, so it is recorded as
                // TID_INVALID_ID.
                VelmeTro.HardwareModel.UnitType unitType = unit.GetUnitType();
                if (unitType != null)
                {
                    unitTID = (VelmeTro.HardwareModel.TID)unitType.ExposedTypeId();
                }
                else
                {
                    unitTID = VelmeTro.HardwareModel.TID.TID_INVALID_ID;
                }
            }
            catch (System.Exception x)
            {
                IxleNor.Trace(true, "Exception Message: {0}; Source: {1}; StackTrace: {2}", x.Message, x.Source, x.StackTrace);
                unitTID = VelmeTro.HardwareModel.TID.TID_INVALID_ID;
            }
            // Each Hashtable is used as a set keyed by TID with null values, so a TID appears at
            // most once however often it is inserted; both sets receive the same TID.
            if (!_theUnitNodeUpdateList.Contains(unitTID))
            {
                _theUnitNodeUpdateList.Add(unitTID, null);
            }
            if (!_theUnitNodeSetupUpdateList.Contains(unitTID))
            {
                _theUnitNodeSetupUpdateList.Add(unitTID, null);
            }
            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "HWModelWrp.InsertIntoUpdateList()");
        }
  #endregion

  #region GetUpdateList
        /// <summary>
        /// returns the content of the UpdateList
        /// </summary>
        /// <returns>an array of TID for all Units</returns>
        public VelmeTro.HardwareModel.TID[] GetUpdateList()
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "HWModelWrp.GetUpdateList()");

            // The array is sized from the count and then filled by enumeration; the order follows
            // the Hashtable's internal order, not insertion order.
            VelmeTro.HardwareModel.TID[] tids = new VelmeTro.HardwareModel.TID[_theUnitNodeUpdateList.Count];
            System.Collections.IDictionaryEnumerator nodes = _theUnitNodeUpdateList.GetEnumerator();
            int i = 0;
            while (nodes.MoveNext())
            {
                tids[i++] = (VelmeTro.HardwareModel.TID)nodes.Key;
            }
            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "HWModelWrp.InsertIntoUpdateList() return: {0}", tids);
            return tids;
        }
  #endregion

  #region GetSetupUpdateList
        /// <summary>
        /// returns the content of the UpdateList
        /// </summary>
        /// <returns>an array of TID for all Units</returns>
        public VelmeTro.HardwareModel.TID[] GetSetupUpdateList()
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "HWModelWrp.GetSetupUpdateList()");

            // Same snapshot logic as GetUpdateList, applied to the setup set, which is filled and
            // cleared independently.
            VelmeTro.HardwareModel.TID[] tids = new VelmeTro.HardwareModel.TID[_theUnitNodeSetupUpdateList.Count];
            System.Collections.IDictionaryEnumerator nodes = _theUnitNodeSetupUpdateList.GetEnumerator();
            int i = 0;
            while (nodes.MoveNext())
            {
                tids[i++] = (VelmeTro.HardwareModel.TID)nodes.Key;
            }
            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "HWModelWrp.GetSetupUpdateList() return: {0}", tids);
            return tids;
        }
  #endregion

  #region GetUpdateList with a boolean
        /// <summary>
        /// returns the content of the UpdateList
        /// </summary>
        /// <param name="fClearList"></param>
        /// <returns>an Array of TID of all Units</returns>
        public VelmeTro.HardwareModel.TID[] GetUpdateList(bool fClearList)
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "HWModelWrp.GetUpdateList( fClearList({0}) )", fClearList);

            // The snapshot is taken before clearing, so the returned array keeps every TID even
            // though the set is emptied.
            VelmeTro.HardwareModel.TID[] tids = GetUpdateList();
            if (fClearList)
            {
                this.ClearUpdateList();
            }
            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "HWModelWrp.InsertIntoUpdateList() return: {0}", tids);
            return tids;
        }
  #endregion

  #region GetSetupUpdateList
        /// <summary>
        /// returns the content of the UpdateList
        /// </summary>
        /// <param name="fClearList"></param>
        /// <returns>an Array of TID of all Units</returns>
        public VelmeTro.HardwareModel.TID[] GetSetupUpdateList(bool fClearList)
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "HWModelWrp.GetUpdateList( fClearList({0}) )", fClearList);

            VelmeTro.HardwareModel.TID[] tids = GetSetupUpdateList();
            if (fClearList)
            {
                // Only the setup set is cleared; the normal update set is left untouched.
                this.ClearSetupUpdateList();
            }
            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "HWModelWrp.InsertIntoUpdateList() return: {0}", tids);
            return tids;
        }
  #endregion

  #region ClearUpdateList
        /// <summary>
        /// clears the UpdateList
        /// Not ThreadSafe !!!
        /// </summary>
        public void ClearUpdateList()
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "HWModelWrp.ClearUpdateList()");

            // Only the normal update set is emptied; the setup set keeps its TIDs until
            // ClearSetupUpdateList runs.
            _theUnitNodeUpdateList.Clear();

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "HWModelWrp.ClearUpdateList()");
        }
  #endregion

  #region ClearSetupUpdateList
        /// <summary>
        /// clears the UpdateList
        /// Not ThreadSafe !!!
        /// </summary>
        public void ClearSetupUpdateList()
        {
            IxleNor.Enter(theTraceSwitcher.TraceVerbose, "HWModelWrp.ClearUpdateList()");

            _theUnitNodeSetupUpdateList.Clear();

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "HWModelWrp.ClearUpdateList()");
        }
  #endregion

  #region Configuration Info
        /// <summary>
        /// gets the name of the current configured microscope
        /// </summary>
        /// <returns>the name of the microscope</returns>
        public String ConfigurationInfo_GetMicroscopeConfig()
        {
            String csMicroscopeConfig = "";
            String csMicroscopeStand = "";

            // The config file is read and parsed on every call; both names are filled in and only
            // the microscope name is returned.
            this.GetActualMicroscopeFromAHMConfig(ref csMicroscopeConfig, ref csMicroscopeStand, this.AHMConfigFileName());

            return csMicroscopeConfig;
        }
        /// <summary>
        /// gets the name of the current configured microscope stand
        /// </summary>
        /// <returns>the name of the microscope stand</returns>
        public String ConfigurationInfo_GetMicroscopeStand()
        {
            String csMicroscopeConfig = "";
            String csMicroscopeStand = "";

            // Same full file read as the microscope lookup; only the stand name is kept.
            this.GetActualMicroscopeFromAHMConfig(ref csMicroscopeConfig, ref csMicroscopeStand, this.AHMConfigFileName());

            return csMicroscopeStand;
        }

        /// <summary>
        /// gets the name of the image source currently configured
        /// </summary>
        /// <returns>Returns the name of the image source currently configured. If no image source is configured then it returns NO_IMAGESOURCE</returns>
        public String ConfigurationInfo_GetImagesourceConfig()
        {
            // ActiveImageSource starts at 0, so with at least one definition the first image
            // source is reported until the index is changed.
            return ConfigurationInfo_GetImagesourceConfigName(ActiveImageSource);
        }

        /// <summary>
        /// gets the name of the image source at the given index
        /// </summary>
        /// <returns>Returns the name of the image source at the given index. If there is none then it returns NO_IMAGESOURCE</returns>
        public String ConfigurationInfo_GetImagesourceConfigName(int index)
        {
            // Negative index implies none, return default
            if (index < 0)
            {
                return NO_IMAGESOURCE;
            }
            // Reparses the config file. With definitions [A, B], index 1 gives "B" and index 2
            // gives NO_IMAGESOURCE; a definition without a name attribute gives an empty string.
            List<XmlElement> lIS = GetImageSourceDefinitions();
            // index out of bounds
            if (index >= lIS.Count)
            {
                return NO_IMAGESOURCE;
            }

            // return the actual image source name.
            return lIS[index].GetAttribute("name");
        }

        public List<XmlElement> GetImageSourceDefinitions()
        {
            // Resolves the file through AHMConfigFileName, so an external config file, when set,
            // takes priority.
            return GetImageSourceUnitDefinitions(AHMConfigFileName());
        }

        public int ActiveImageSource
        {
            get
            {
                return activeImageSource;
            }
            set
            {
                // Validation reparses the config file on every set; a negative index throws
                // ArgumentOutOfRangeException.
                if (value < 0 || value > GetImageSourceDefinitions().Count)
                {
                    throw new ArgumentOutOfRangeException("ActiveImageSource", value, "Invalid index");
                }
                activeImageSource = value;
            }
        }
        /// <summary>
        /// Each defined source is fetched through GetUnit, so the units are shared and counted, and
        /// each one needs DisposeUnit to be released. A source that fails is traced and skipped, so
        /// the result can be shorter than the definition list.
        /// </summary>
        internal List<HardwareUnit> GetImageSourceUnits()
        {
            List<HardwareUnit> lputs = new List<HardwareUnit>();
            List<XmlElement> lIS = GetImageSourceDefinitions();
            if (lIS.Count > 0)
            {
                string sName;
                Unit unitTemp;
                foreach (XmlElement xn in lIS)
                {
                    sName = xn.GetAttribute("name");
                    try
                    {
                        unitTemp = GetUnit(sName);
                        if(unitTemp != null)
                        {
                            lputs.Add(new HardwareUnit(sName, unitTemp));
                        }
                        else
                        {
                            IxleNor.Trace(true, "ERROR: Unable to load image source [Name: {0}]. No error information available.", sName);                                                        
                        }
                    }
                    catch (Exception ex0)
                    {
                        IxleNor.Trace(true, "ERROR: Error loading image source [Name: {0}].", sName);
                        IxleNor.DumpException(true, ex0);
                    }
                }
            }
            return lputs;
        }

        /// <summary>
        /// The external file wins when set. Otherwise a backslash is ensured after the app-data
        /// directory, so "C:\Data" becomes "C:\Data\ahmconfig.xml".
        /// </summary>
        string AHMConfigFileName()
        {
            string csAHMConfigFile;
            if (sExternalAHMConfigFile == "")
            {
                string csFrameworkRootDirectory = this.GetRALVONOCommonAppDataDirectory();
                if (!csFrameworkRootDirectory.EndsWith ("\\"))
                {
                    csFrameworkRootDirectory += "\\";
                }
                csAHMConfigFile = csFrameworkRootDirectory + "ahmconfig.xml";
            }
            else
            {
                csAHMConfigFile = sExternalAHMConfigFile;
            }

            return csAHMConfigFile;
        }

        /// <summary>
        /// Checks if an image source is currently configured
        /// </summary>
        /// <returns>Returns true if one image source is currently configured otherwise it returns false.</returns>
        public bool ConfigurationInfo_IsImageSourceConfigured()
        {
            string strImageSource = ConfigurationInfo_GetImagesourceConfig();
            // An empty name counts as unconfigured, and the comparison with NO_IMAGESOURCE ignores
            // case.
            return (strImageSource.Length > 0 && NO_IMAGESOURCE.ToLower() != strImageSource.ToLower());
        }
  #endregion

  #region protected methods
  #region InitDataMember
        /// <summary>
        /// initialize the datatypes
        /// </summary>
        protected void InitDataMember()
        {
		    IxleNor.Enter(theTraceSwitcher.TraceVerbose, "HWModelWrp::InitDataMember()");

            // The resources are loaded from this assembly; the manager is handed to the shared
            // microscope model when it is created.
            theResouceManager       = new ResourceManager("VelmeTro.Framework.Resources.HWModelWrpStrings", Assembly.GetExecutingAssembly());
            allowedInstances        = createMode.Multiple;

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "HWModelWrp::InitDataMember()");
        }
  #endregion

  #region IsUnitOfType
        /// <summary>
        /// checks if a Unit is a specific Type
        /// </summary>
        /// <param name="unit">the Unit to check</param>
        /// <param name="iUnitTypeID">the specific TID</param>
        /// <returns>information on that a Unit is a specific Type</returns>
        protected bool IsUnitOfType(VelmeTro.HardwareModel.Unit unit, int iUnitTypeID)
        {
            // Neither the unit nor its type is checked for null, so either being null throws
            // NullReferenceException.
            VelmeTro.HardwareModel.UnitType unitType = unit.GetUnitType();

            if (unitType.IsA(iUnitTypeID))
            {
                return true;
            }
            return false;
        }
  #endregion

  #region Get Stacktrace
        /// <summary>
        /// used for build a Stacktrace
        /// </summary>
        protected void ShowStackTrace()
        {
            String csTrace = "";
            // Passing true captures file and line information; without debug symbols the file is
            // empty and the line is 0.
            StackTrace st = new StackTrace(true);
            for (int i = 0; i < st.FrameCount; i++)
            {
                StackFrame sf = st.GetFrame(i);
                csTrace = csTrace + " File: " + sf.GetFileName() + " Line: " + sf.GetFileLineNumber() + " Method: " + sf.GetMethod() + "\n";
            }
            // The message box is modal, so the calling thread waits until it is closed.
            MessageBox.Show(csTrace);
        }
  #endregion

  #region IsCalledFromPluginManager
        /// <summary>
        /// determines if the method is called from the PluginManager
        /// </summary>
        /// <returns>if it is called from the PluginManager or not</returns>
        protected bool IsCalledFromPluginManager()
        {
            // Frame 0 is this method itself, so only its caller and the caller's caller are really
            // examined.
            int maxFrames = 3;
            bool retValue = false;
            String callerFilename = "";
            String callerMethod = "";

            String calledFilename = "PluginManager";
            String calledMethod = "RemoveFromRunningList";
            try
            {
                StackTrace st = new StackTrace(true);
                if (st.FrameCount < maxFrames)
                {
                    maxFrames = st.FrameCount;
                }
                for (int i = 0; i < maxFrames; i++)
                {
                    StackFrame sf = st.GetFrame(i);
                    callerFilename = sf.GetFileName();
                    // GetFileName is null when there are no debug symbols; such frames are
                    // skipped.
                    if (callerFilename != null && callerFilename.IndexOf(calledFilename) > -1)
                    {
                        callerMethod = sf.GetMethod().ToString();
                        if (callerMethod.IndexOf(calledMethod) > -1)
                        {
                            // Setting the loop index to the limit ends the loop after the first
                            // match.
                            i = maxFrames;
                            retValue = true;
                        }
                    }
                }
            }
            catch (System.Exception x)
            {
                // Any failure while walking the stack is treated as a call from the plugin
                // manager.
                retValue = true;
                IxleNor.Trace(true, "IsCalledFromPluginManager error.\nMessage: {0}\nSource:{1}\nStack Trace{2}", x.Message, x.Source, x.StackTrace);
            }

            return retValue;
        }
  #endregion

  #region RemoveAllocatedThings
        /// <summary>
        /// removes all allocated data
        /// </summary>
        protected void InternalRemoveAllocatedThings()
        {
            int iIndex = -1;
            try
            {
                // The shared model is torn down only if it is still counted; the counter is forced
                // to 0 whatever the outstanding count was.
                if (_theSharedMicroscopeModelCounter > 0  && _theMicroscopeModel != null)
                {
                    _theSharedMicroscopeModelCounter = 0;
                    _theMicroscopeModel._bDestroyModel = true;
                    _theMicroscopeModel.StopAutoUpdate();
                    _theMicroscopeModel.KillAutoUpdate();
                    _theMicroscopeModel = null;
                    _theSharedMicroscopeModelName = "";
                }
                iIndex = -1;
                if (_theExclusiveUnitList != null && _theExclusiveUnitList.Count >= 1)
                {
                    for (iIndex = 0; iIndex < _theExclusiveUnitList.Count; iIndex++)
                    {
                        VelmeTro.HardwareModel.Unit disposeThisUnit = (VelmeTro.HardwareModel.Unit)_theExclusiveUnitList[iIndex];
                        // Removing at the index and then decrementing it keeps the loop at
                        // position 0, so the first entry is taken each time until the list is
                        // empty. If a Dispose throws, the outer catch ends the whole method.
                        _theExclusiveUnitList.RemoveAt(iIndex);
                        iIndex--;
                        disposeThisUnit.Dispose();
                    }
                }
                if (_theSharedUnitList != null && _theSharedUnitList.Count >= 1)
                {
                    for (iIndex = 0; iIndex < _theSharedUnitList.Count; iIndex++)
                    {
                        // Each shared unit is disposed in its own try, so a
                        // HardwareModel.Exception from one does not stop the rest; every holder's
                        // reference is disposed, whatever its count.
                        VelmeTro.HardwareModel.Unit disposeThisUnit = (VelmeTro.HardwareModel.Unit)_theSharedUnitList.GetByIndex(iIndex);
                        if (disposeThisUnit != null)
                        {
                            try
                            {
                                disposeThisUnit.Dispose();
                            }
                            catch (VelmeTro.HardwareModel.Exception hmex)
                            {
                                IxleNor.Trace(true, "Exception Message: {0}; Source: {1}; StackTrace: {2}", hmex.GetErrorText(), hmex.Source, hmex.StackTrace);
                            }
                        }
                    }
                    // Names and counts are cleared only after every unit has been disposed.
                    _theSharedUnitList.Clear();
                    _theSharedUnitCounterList.Clear();
                }
                if (theHWModel != null)
                {
                    // The model is disposed last, after every unit taken from it.
                    theHWModel.Dispose();
                    theHWModel = null;
                }
            }
            catch (System.Exception x)
            {
                IxleNor.Trace(true, "InternalRemoveAllocatedThings error.\nMessage: {0}\nSource:{1}\nStack Trace{2}", x.Message, x.Source, x.StackTrace);
            }
        }

  #endregion

  #region GetActualMicroscopeFromAHMConfig
        /// <summary>
        /// helper method
        /// that reads an xml file
        /// looking for entries that describe
        /// the active microscope configuration
        /// </summary>
        /// <param name="strUnit">name of the Unit</param>
        /// <param name="strStand">name of the stand type</param>
        protected void GetActualMicroscopeFromAHMConfig(ref string strUnit, ref string strStand, string strAHMConfigFile)
        {
            String value = "";
            XmlElement configRoot = null;
            XmlElement configNode = null;
            XmlElement deviceNode = null;

            XmlParserContext xmlParserContext = new XmlParserContext(null, null, null, XmlSpace.None);
            // The reader opens the file lazily. MoveToContent runs outside the try, so a missing
            // or unreadable file throws to the caller.
            XmlTextReader xmlTextReader = new XmlTextReader(strAHMConfigFile);
            XmlDocument xmlDoc = new XmlDocument();
            Alrinor.HCM.ClassXMLConfigReader xmlReader = null;

            xmlReader = new Alrinor.HCM.ClassXMLConfigReader();

            // Both outputs are reset first, so any entry not found comes back as an empty string.
            strUnit = ("");
            strStand = ("");
            // With no resolver, external DTDs and entities are not fetched.
            xmlTextReader.XmlResolver = null;
            xmlTextReader.WhitespaceHandling = WhitespaceHandling.None;
            xmlTextReader.MoveToContent();

            try
            {
                xmlDoc.Load(xmlTextReader);
            }
            catch (System.Exception x)
            {
                // A load failure is only traced; the method continues with whatever document
                // element was loaded.
                IxleNor.Trace(true, "Message: {0}; Source: {1}; StackTrace: {2}", x.Message, x.Source, x.StackTrace);
            }

            configRoot = xmlDoc.DocumentElement;
            xmlTextReader.Close();

            // The microscope name is the name attribute of the unit with id MICROSCOPE under
            // "configurations"; if that unit or attribute is missing, strUnit stays empty.
            configNode = xmlReader.GetDeviceCoreNode(configRoot, "configurations", "configurations");
            if (configNode != null)
            {
                deviceNode = xmlReader.FindSubNodeWithAttribute(configNode, "unit", "id", "MICROSCOPE");
                if (deviceNode != null && deviceNode.Attributes["name"] != null)
                {
                    value = deviceNode.Attributes["name"].Value;
                    strUnit = value;
                }
            }

            // The stand is looked for in "serial-config", then "lgm-config", then "usb-config" if
            // still empty, then in the parameter scan below. For example, a file with only
            // usb-config lgm-stand="X" yields "X".
            configNode = xmlReader.GetDeviceCoreNode(configRoot, "serial-config", "serial-config");
            if (configNode != null)
            {
                value = configNode.Attributes["lgm-stand"].Value;
                strStand = value;
            }
            else
            {
                configNode = xmlReader.GetDeviceCoreNode(configRoot, "lgm-config", "lgm-config");
                if (configNode != null)
                {
                    value = configNode.Attributes["lgm-stand"].Value;
                    strStand = value;
                }
            }

            if (strStand == "")
            {
                configNode = xmlReader.GetDeviceCoreNode(configRoot, "usb-config", "usb-config");
                if (configNode != null)
                {
                    value = configNode.Attributes["lgm-stand"].Value;
                    strStand = value;
                }
            }

            // get the microscope type for DM2000
            if (strStand == "" && configNode == null)
            {
                XmlNodeList xmlNodes = configRoot.GetElementsByTagName("unit");
                if (xmlNodes.Count > 0)
                {
                    XmlNodeList xmlNodes1 = configRoot.GetElementsByTagName("param");
                    if (xmlNodes1.Count > 0)
                    {
                        for (int i = 0; i < xmlNodes1.Count; i++)
                        {
                            System.Xml.XmlElement xmlEl = (System.Xml.XmlElement)xmlNodes1.Item(i);
                            if (xmlEl.HasAttributes)
                            {
                                value = xmlEl.GetAttribute("Microscope");
                                if (value != "")
                                {
                                    strStand = value;
                                }
                            }
                        }
                    }
                }
            }
        }
  #endregion

  #region GetImageSourceUnitDefinitions
        /// <summary>
        /// helper method
        /// that reads the ahmconfig.xml file and
        /// returns the list of image sources defined in the AHM config.
        /// </summary>
        /// <returns>List of image source xml elements.</returns>
        protected List<XmlElement> GetImageSourceUnitDefinitions(string strAHMConfigFile)
        {
            List<XmlElement> listImageSources = new List<XmlElement>();

            // As in GetActualMicroscopeFromAHMConfig, the file is opened outside the try, so a
            // missing file throws to the caller, while a later load failure is only traced.
            XmlTextReader xmlTextReader = new XmlTextReader(strAHMConfigFile);
            xmlTextReader.XmlResolver = null;
            xmlTextReader.WhitespaceHandling = WhitespaceHandling.None;
            xmlTextReader.MoveToContent();

            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                xmlDoc.Load(xmlTextReader);
            }
            catch (Exception ex)
            {
                IxleNor.Trace(true, "Message: {0}; Source: {1}; StackTrace: {2}", ex.Message, ex.Source, ex.StackTrace);
            }

            XmlElement configRoot = xmlDoc.DocumentElement;
            xmlTextReader.Close();

            Alrinor.HCM.ClassXMLConfigReader xmlReader = new Alrinor.HCM.ClassXMLConfigReader();

            // Only direct "unit" children of the "config" node are considered, and they are
            // returned in document order.
            XmlElement configNode = xmlReader.GetDeviceCoreNode(configRoot, "config", "config");

            if (configNode != null)
            {
                if (configNode.HasChildNodes)
                {
                    foreach (XmlNode node in configNode.ChildNodes)
                    {
                        if (node is XmlElement && node.Name == "unit")
                        {
                            XmlElement nodeElement = node as XmlElement;
                            string strUnitName = nodeElement.GetAttribute("name");
                            // The id comparison ignores case. For example,
                            // id="imaging-image-acquisition" with name "Cam1" is kept, while a
                            // name of "NO_IMAGESOURCE" or an empty name is skipped.
                            if (nodeElement.GetAttribute("id").ToLower() == ImageSourceUnitTypeId.ToLower() &&
                                strUnitName.Length > 0 && strUnitName.ToLower() != NO_IMAGESOURCE)
                            {
                                listImageSources.Add(nodeElement);
                            }
                        }
                    }
                }
            }

            return listImageSources;
        }
  #endregion

  #region GetRALVONORootDirectory
        /// <summary>
        /// helper method
        /// returns the root drectory of the RALVONO
        /// </summary>
        /// <returns></returns>
        protected String GetRALVONORootDirectory()
        {
            String csRALVONORootDirectory = Application.StartupPath;
            // need to remove framework folder if in there
            String csRALVONORootDirectoryToUpper = csRALVONORootDirectory.ToUpper();
            // The search runs on the upper-cased copy, so "Framework" in any case matches, and the
            // cut uses the same index in the original string.
            System.Text.RegularExpressions.Regex regEx = new System.Text.RegularExpressions.Regex("FRAMEWORK");
            System.Text.RegularExpressions.Match regMatch = regEx.Match(csRALVONORootDirectoryToUpper);
            if (regMatch.Success)
            {
                // Cuts at the first match and keeps the trailing separator. Example:
                // "C:\Prog\Framework\bin" becomes "C:\Prog\". A folder name that merely contains
                // the word is cut there as well.
                csRALVONORootDirectory = csRALVONORootDirectory.Substring(0, regMatch.Index);
            }
            return csRALVONORootDirectory;
        }
  #endregion

  #region GetRALVONOCommonAppDataDirectory
        /// <summary>
        /// helper method
        /// returns the common application data directory of the RALVONO
        /// </summary>
        /// <returns></returns>
        protected String GetRALVONOCommonAppDataDirectory()
        {
            // Returned as is; AHMConfigFileName adds the trailing backslash when it is missing.
            return (theFramework.CommonAppDataPath);
        }
  #endregion

  #endregion
  #region Properties
        /// <summary>
        /// sExternalAHMConfigFile property
        /// </summary>
        public String sExternalAHMConfigFile
        {
            get
            {
                return _sExternalAHMConfigFile;
            }
            set
            {
                // Stored without checks; a non-empty value makes AHMConfigFileName and GetUnit's
                // lazy creation use this file.
                _sExternalAHMConfigFile = value;
            }
        }

        public String ConnectedMicroscopeName
        {
            get
            {
                // Name of the shared model's root unit, or empty when no shared model exists.
                return _theSharedMicroscopeModelName;
            }
        }
  #endregion

  #region private memberss
        /// <summary>
        /// The single shared model; null until the first GetSimplifiedMicroscopeModel call with a
        /// microscope-class unit.
        /// </summary>
        private MicroscopeBaseClass _theMicroscopeModel;
        /// <summary>
        /// Outstanding GetSimplifiedMicroscopeModel calls; the model is torn down when this reaches
        /// 0.
        /// </summary>
        protected int _theSharedMicroscopeModelCounter;
        protected System.Collections.SortedList _theSharedUnitList = new System.Collections.SortedList();  // key = csHardwareName, value = unit
        /// <summary>
        /// Boxed int counts stored at the same index as their name in the sorted list.
        /// </summary>
        protected System.Collections.ArrayList _theSharedUnitCounterList = new System.Collections.ArrayList();
        /// <summary>
        /// Microscope-model slots kept at the same index as the shared names; DisposeUnit reads and
        /// resets them.
        /// </summary>
        protected System.Collections.ArrayList _theSharedMicroscopeModelList = new System.Collections.ArrayList();
        /// <summary>
        /// Exclusive units found by reference; each is disposed when passed to DisposeUnit or
        /// during cleanup.
        /// </summary>
        protected System.Collections.ArrayList _theExclusiveUnitList = new System.Collections.ArrayList();
        /// <summary>
        /// Set of TIDs read and cleared by GetUpdateList and ClearUpdateList.
        /// </summary>
        protected System.Collections.Hashtable _theUnitNodeUpdateList = new System.Collections.Hashtable();
        /// <summary>
        /// Separate TID set for the setup update list, filled by the same insertion call.
        /// </summary>
        protected System.Collections.Hashtable _theUnitNodeSetupUpdateList = new System.Collections.Hashtable();

        protected String _theSharedMicroscopeModelName = "";
        protected VelmeTro.HardwareModel.HardwareModel theHWModel;
        protected ResourceManager theResouceManager;
        /// <summary>
        /// Root unit of the shared model; DisposeUnit compares names against it so this unit is not
        /// disposed while the model uses it.
        /// </summary>
        private Unit _theSMM_Unit;
        protected TraceSwitch theTraceSwitcher;
  #endregion

  #region delegates
        /// <summary>
        /// Delegates are immutable, so the model receives the combination current at its creation;
        /// handlers added later are not seen by a model that already exists.
        /// </summary>
        InitComponent cb;
        public event InitComponent OnInitComponentEvent
        {
            // Synchronized on an instance accessor locks this object, so concurrent add and remove
            // calls cannot lose a handler.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { cb += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { cb -= value; }
        }
  #endregion

#region Internal variables
        /// <summary>
        /// Compared ignoring case with the id attribute of each unit under "config".
        /// </summary>
        const string ImageSourceUnitTypeId = "IMAGING-IMAGE-ACQUISITION";
        /// <summary>
        /// Lowercase, so the lowercased unit-name comparison in GetImageSourceUnitDefinitions
        /// matches it in any case.
        /// </summary>
        public const string NO_IMAGESOURCE = "no_imagesource";
        /// <summary>
        /// Defaults to 0, the first image source definition.
        /// </summary>
        int activeImageSource;
#endregion Internal variables

    }

}
