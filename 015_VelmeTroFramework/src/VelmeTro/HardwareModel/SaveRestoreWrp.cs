/*
 * Saves and restores hardware unit settings to and from snapshot files. Initialise finds a
 * persistence unit in a hardware model, takes a snapshot factory from its interface 261, and
 * builds a unit list from the units given to the constructor. Each save or load then creates a
 * snapshot for that call and moves settings between a unit list and a file: either that list, or a
 * temporary list built from a caller's array. Progress and error events are raised along the way.
 * For type 1 the file holds separate Customer and Factory sections, and the device's settings are
 * switched around each section by special commands sent to the unit of type 0x1000; for type 2,
 * registered extensions receive the file as XML around the write to the units.
 */
namespace VelmeTro.HardwareModel
{
    using VelmeTro.Framework.Diagnostics;
    using VelmeTro.Framework;
    using System;
    using VelmeTro.Framework.SaveRestore;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// Implements ISaveRestoreExtensionManager by forwarding registration to a private
    /// SaveRestoreExtensionManager. Its extensions are called only during type 2 loads.
    /// </summary>
    public class SaveRestoreWrp : BaseModel, ISaveRestoreExtensionManager
    {
        public static SRTYPE srtype;
        private RestoreProgress _restoreProgress;
        private SaveProgress _saveProgress;
        private SaveError _saveError;
        private RestoreError _restoreError;
        /// <summary>
        /// Built in Initialise from the snapshot factory and filled with the constructor's units.
        /// The save and load overloads without a Unit[] read and write this list, and AddUnit
        /// extends it; it stays null if Initialise fails.
        /// </summary>
        protected UnitList _theSnapshotUnitList;
        /// <summary>
        /// Object behind interface 261 of the "ahmpersist" unit. It stays null until Initialise
        /// succeeds, and every save and load method checks it before doing anything.
        /// </summary>
        protected Snapshots theSnapshotFactory;
        protected Unit theAHMSnapshotUnit;
        /// <summary>
        /// Array from the constructor parameter. It stays null with the parameterless constructor
        /// or a different parameter type, and ExecuteSpecialCommand(string) then searches the
        /// snapshot list instead.
        /// </summary>
        private Unit[] _theUnitlist;
        protected ResourceManager theResouceManager;
        protected TraceSwitch theTraceSwitcher;
        protected bool _bDemoMode;
        /// <summary>
        /// Holds the most recent Save(1) result until RestoreCustomersBackup applies and disposes
        /// it.
        /// </summary>
        protected Backup theUserSettingsBackup;
        /// <summary>
        /// Found through interface 2304 on the first BackupCustomersSettings call and cached for
        /// every later one.
        /// </summary>
        protected BackupSystem theMicroscopeBackupSystem;
        /// <summary>
        /// Last command property found by ExecuteSpecialCommand(Unit, string); it stays set across
        /// calls.
        /// </summary>
        protected Property theSpecialProp;
        protected int _iDemoConfig = -1;
        /// <summary>
        /// An empty value makes Initialise use TheHardwareModelLAS; any other value, null included,
        /// selects the model in libraries\hwmodel with this file as its configuration.
        /// </summary>
        private string _sExternalAHMConfigFile = "";
        /// <summary>
        /// The progress texts stay empty until InitDataMember fills them from the resources.
        /// ResourceManager.GetString returns null for a missing name, so a handler may then receive
        /// null as the message.
        /// </summary>
        private string _sLoadFactoryFromFile = "";
        private string _sRestoreFactory = "";
        private string _sLoadHardwareFromFile = "";
        private string _sRestoreHardware = "";
        private string _sLoadCustomerFromFile = "";
        private string _sRestoreCustomer = "";
        private string _sRestoreHardwareCompleted = "";
        private string _sSaveCustomerToFile = "";
        private string _sSaveFactoryToFile = "";
        private string _sStoreHardwareCompleted = "";
        private string _sReadHardware = "";
        /// <summary>
        /// Created with the instance and cleared both by Destroy and by each Initialise that finds
        /// a hardware model.
        /// </summary>
        private readonly SaveRestoreExtensionManager _extensionManager = new SaveRestoreExtensionManager();

        static SaveRestoreWrp()
        {
        }

        /// <summary>
        /// No unit array is stored here, so the snapshot list built by Initialise starts empty
        /// until AddUnit adds units.
        /// </summary>
        public SaveRestoreWrp()
        {
            this.theTraceSwitcher = new TraceSwitch("SaveRestoreWrp", "The Alrinor 'SaveRestoreWrp' Tracer");
            IxleNor.Enter(this.theTraceSwitcher.TraceVerbose,
                           "SaveRestoreWrp.SaveRestoreWrp()");
            IxleNor.Trace(this.theTraceSwitcher.TraceVerbose,
                           "$Header: /RALVONO/Models/SaveRestoreWrp/SaveRestoreWrp.cs 14    14/01/05 17:23 Author-a $");
            this.csName = "SaveRestoreWrp";
            // Loads the progress texts before anything can raise a progress event.
            this.InitDataMember();
            IxleNor.Leave(this.theTraceSwitcher.TraceVerbose,
                           "SaveRestoreWrp.SaveRestoreWrp()");
        }

        /// <summary>
        /// Only a parameter of exactly type SaveRestoreWrpParameter supplies the unit array; for
        /// any other type the object is built without one.
        /// </summary>
        public SaveRestoreWrp(PluginParamBase plgParameter)
        {
            this.theTraceSwitcher = new TraceSwitch("SaveRestoreWrp", "The Alrinor 'SaveRestoreWrp' Tracer");
            IxleNor.Enter(this.theTraceSwitcher.TraceVerbose,
                           "SaveRestoreWrp.SaveRestoreWrp( aryAdditionalParameter({0}) )", new object[] { plgParameter });
            IxleNor.Trace(this.theTraceSwitcher.TraceVerbose,
                           "$Header: /RALVONO/Models/SaveRestoreWrp/SaveRestoreWrp.cs 14    14/01/05 17:23 Author-a $");
            this.csName = "SaveRestoreWrp";
            this.InitDataMember();
            // This is an exact type comparison, so a subclass of SaveRestoreWrpParameter does not
            // match. A null plgParameter throws on GetType.
            if (typeof(SaveRestoreWrpParameter) == plgParameter.GetType())
            {
                this._theUnitlist = ((SaveRestoreWrpParameter)plgParameter).UnitList;
            }

            IxleNor.Leave(this.theTraceSwitcher.TraceVerbose, "SaveRestoreWrp.SaveRestoreWrp(...)");
        }

        /// <summary>
        /// SaveRestoreWrpParameter is protected, so outside code gets one through this method,
        /// typed as the base class, and passes it to the second constructor.
        /// </summary>
        public static PluginParamBase GetParameterObject(Unit[] unitlist)
        {
            return new SaveRestoreWrpParameter(unitlist);
        }

        /// <summary>
        /// Disposes the snapshot list and the persistence unit, and empties the extension manager.
        /// The unit array is only dropped, not disposed, and theSnapshotFactory keeps its value.
        /// </summary>
        public override void Destroy()
        {
            IxleNor.Enter(this.theTraceSwitcher.TraceVerbose,
                           "SaveRestoreWrp.Destroy()");
            base.Destroy();
            this._extensionManager.Clear();
            if (this._theSnapshotUnitList != null)
            {
                this._theSnapshotUnitList.Clear();
                this._theSnapshotUnitList.Dispose();
            }
            if (this.theAHMSnapshotUnit != null)
            {
                this.theAHMSnapshotUnit.Dispose();
            }
            if (this._theUnitlist != null)
            {
                this._theUnitlist = null;
            }
            IxleNor.Leave(this.theTraceSwitcher.TraceVerbose,
                           "SaveRestoreWrp.Destroy()");
        }

        /// <summary>
        /// Only traces entry and exit.
        /// </summary>
        public override void SelfTest()
        {
            IxleNor.Enter(this.theTraceSwitcher.TraceVerbose,
                           "SaveRestoreWrp.SelfTest()");
            IxleNor.Leave(this.theTraceSwitcher.TraceVerbose,
                           "SaveRestoreWrp.SelfTest()");
        }

        /// <summary>
        /// Builds the snapshot machinery once: later calls skip the build while theAHMSnapshotUnit
        /// is set. Any exception is traced and swallowed, so a failure leaves later fields null,
        /// and saves and loads then do nothing.
        /// </summary>
        public override void Initialise()
        {
            IxleNor.Enter(this.theTraceSwitcher.TraceVerbose,
                           "SaveRestoreWrp.Initialise()");
            base.Initialise();
            try
            {
                // For the application named by the constant, the external config path is set to a
                // fixed file name beside the executable, replacing any value set earlier through
                // sExternalAHMConfigFile.
                if (ownerApp.ApplicationName == AlrinorConstants.EZ4DAppName)
                {
                    // If the constant held a rooted path, Path.Combine would return it unchanged
                    // instead of joining it to the executable's folder.
                    this.sExternalAHMConfigFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(
                        System.Windows.Forms.Application.ExecutablePath),
                        AlrinorConstants.EZ4DAHMConfigFile); // look for configuration file on application path for EZ4D application
                }
                if (this.theAHMSnapshotUnit == null)
                {
                    HardwareModel ahmmodel = null;
                    // A null value set through the property is not equal to "", so it also takes
                    // this branch.
                    if (this.sExternalAHMConfigFile != "")
                    {
                        // If this returns null, the rest is skipped and the factory stays null.
                        ahmmodel = HardwareModel.TheHardwareModelInDirectory("libraries\\hwmodel");
                        if (ahmmodel != null)
                        {
                            ahmmodel.SetConfigFileName(this.sExternalAHMConfigFile);
                        }
                    }
                    else
                    {
                        ahmmodel = HardwareModel.TheHardwareModelLAS();
                    }
                    if (ahmmodel != null)
                    {
                        // Extensions registered before this point are dropped whenever a model is
                        // found.
                        _extensionManager.Clear();
                        // The persistence unit is looked up by the name "ahmpersist"; a model
                        // without it leaves the factory null.
                        this.theAHMSnapshotUnit = ahmmodel.GetUnit("ahmpersist");
                        if (this.theAHMSnapshotUnit != null)
                        {
                            // Returns null unless the unit exposes interface 261, in which case no
                            // unit list is built.
                            this.theSnapshotFactory = this.CreateSnapshotFactory(this.theAHMSnapshotUnit);
                            if (this.theSnapshotFactory != null)
                            {
                                this._theSnapshotUnitList = this.theSnapshotFactory.CreateUnitList();
                                if ((this._theSnapshotUnitList != null) && (this._theUnitlist != null))
                                {
                                    // GetLength(0) is the array length. These units are added
                                    // without the UniqueId check that AddUnit applies, so a unit
                                    // repeated in the array is added twice.
                                    int iCount = this._theUnitlist.GetLength(0);
                                    for (int iIdx = 0; iIdx < iCount; iIdx++)
                                    {
                                        this._theSnapshotUnitList.AddUnit(this._theUnitlist[iIdx]);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is traced unconditionally, whatever the switch level, and is not
                // rethrown.
                IxleNor.Trace(true, "Exception Message: {0}; Source: {1}; StackTrace: {2}", ex.GetErrorText(), ((System.Exception)ex).Source, ((System.Exception)ex).StackTrace);
            }
            IxleNor.Leave(this.theTraceSwitcher.TraceVerbose,
                           "SaveRestoreWrp.Initialise()");
        }

        public bool DemoMode
        {
            get
            {
                return this._bDemoMode;
            }
            set
            {
                this._bDemoMode = value;
            }
        }

        public int DemoConfig
        {
            get
            {
                return this._iDemoConfig;
            }
            set
            {
                this._iDemoConfig = value;
            }
        }

        public void SaveHardwareSettings(int iType, string sFullFilename)
        {
            this.SaveSnapshot(iType, "", sFullFilename);
        }

        public void SaveHardwareSettings(int iType, Unit[] unitlist, string sFullFilename)
        {
            this.SaveSnapshot(iType, unitlist, "", sFullFilename);
        }

        public void SaveHardwareSettings(int iType, string sXmlRoot, string sFullFilename)
        {
            this.SaveSnapshot(iType, sXmlRoot, sFullFilename);
        }

        public void SaveHardwareSettings(int iType, Unit[] unitlist, string sXmlRoot, string sFullFilename)
        {
            this.SaveSnapshot(iType, unitlist, sXmlRoot, sFullFilename);
        }

        public void LoadHardwareSettings(int iType, string sFullFilename)
        {
            this.LoadSnapshot(iType, "", sFullFilename);
        }

        public void LoadHardwareSettings(int iType, string sXmlRoot, string sFullFilename)
        {
            this.LoadSnapshot(iType, sXmlRoot, sFullFilename);
        }

        public void LoadHardwareSettings(int iType, Unit[] unitlist, string sXmlRoot, string sFullFilename)
        {
            this.LoadSnapshot(iType, unitlist, sXmlRoot, sFullFilename);
        }

        /// <summary>
        /// Reads the whole file as a snapshot and returns its description, disposing the snapshot
        /// on both paths. Any failure, including a factory that Initialise never created, returns
        /// an empty string.
        /// </summary>
        public string GetXMLDescription(string sFullFilename)
        {
            string xmldescription = "";
            Snapshot currentSnapshot = null;
            try
            {
                // A null factory throws here; the catch then returns the default result.
                currentSnapshot = this.theSnapshotFactory.CreateSnapshot();
                currentSnapshot.ReadFromFile(sFullFilename);
                xmldescription = currentSnapshot.GetXMLDescription();
                if (currentSnapshot != null)
                    currentSnapshot.Dispose();
                return xmldescription;
            }
            catch (Exception)
            {
                if (currentSnapshot != null)
                    currentSnapshot.Dispose();
                return xmldescription;
            }
        }

        /// <summary>
        /// Works like the one-argument form but reads the section under sXmlRoot, and on failure
        /// returns "???" instead of an empty string.
        /// </summary>
        public string GetXMLDescription(string sXmlRoot, string sFullFilename)
        {
            string xmldescription = "???";
            Snapshot currentSnapshot = null;
            try
            {
                currentSnapshot = this.theSnapshotFactory.CreateSnapshot();
                currentSnapshot.ReadFromXMLFile(sFullFilename, sXmlRoot);
                xmldescription = currentSnapshot.GetXMLDescription();
                if (currentSnapshot != null)
                    currentSnapshot.Dispose();
                return xmldescription;
            }
            catch (Exception)
            {
                if (currentSnapshot != null)
                    currentSnapshot.Dispose();
                return xmldescription;
            }
        }

        /// <summary>
        /// Does nothing before Initialise has created the list, for a null unit, or when a unit
        /// with the same UniqueId is already in the list.
        /// </summary>
        public void AddUnit(Unit newunit)
        {
            if ((this._theSnapshotUnitList != null) && (newunit != null) && !this.IsUnitInList(newunit))
            {
                this._theSnapshotUnitList.AddUnit(newunit);
            }
        }

        /// <summary>
        /// Sends five commands in a fixed order to the type 0x1000 unit of the constructor array.
        /// It does nothing when the array is null or has no such unit, and it never searches the
        /// snapshot list.
        /// </summary>
        public void SecretCommand()
        {
            Unit pCammode = null;

            if (this._theUnitlist != null)
            {
                pCammode = this.Internal_GetUnitFromList(this._theUnitlist, 0x1000);
                if (pCammode != null)
                {
                    this.ExecuteSpecialCommand(pCammode, "clear_settings 3");
                    this.ExecuteSpecialCommand(pCammode, "clear_settings 4");
                    this.ExecuteSpecialCommand(pCammode, "copy_settings 3");
                    this.ExecuteSpecialCommand(pCammode, "copy_settings 4");
                    this.ExecuteSpecialCommand(pCammode, "reset_display");
                }
            }
        }

        /// <summary>
        /// Prefers the constructor array. The snapshot list is searched only when the array is
        /// null, so a unit added through AddUnit is not found while an array is present.
        /// </summary>
        public void ExecuteSpecialCommand(string sCommand)
        {
            Unit pCammode = null;

            if (this._theUnitlist != null)
            {
                pCammode = this.Internal_GetUnitFromList(this._theUnitlist, 0x1000);
            }
            else
            {
                pCammode = this.Internal_GetUnitFromSnapshotList(0x1000);
            }
            if (pCammode != null)
            {
                this.ExecuteSpecialCommand(pCammode, sCommand);
            }
        }

        /// <summary>
        /// The Synchronized accessors lock on this instance while combining or removing delegates.
        /// The methods that raise these events read the fields without taking that lock.
        /// </summary>
        public event RestoreProgress OnRestoreProgress
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this._restoreProgress = (RestoreProgress)Delegate.Combine(this._restoreProgress, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this._restoreProgress = (RestoreProgress)Delegate.Remove(this._restoreProgress, value);
            }
        }

        public event SaveProgress OnSaveProgress
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this._saveProgress = (SaveProgress)Delegate.Combine(this._saveProgress, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this._saveProgress = (SaveProgress)Delegate.Remove(this._saveProgress, value);
            }
        }

        public event SaveError OnSaveError
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this._saveError = (SaveError)Delegate.Combine(this._saveError, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this._saveError = (SaveError)Delegate.Remove(this._saveError, value);
            }
        }

        public event RestoreError OnRestoreError
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this._restoreError = (RestoreError)Delegate.Combine(this._restoreError, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this._restoreError = (RestoreError)Delegate.Remove(this._restoreError, value);
            }
        }

        /// <summary>
        /// Searches the list by UniqueId, and setting iIdx to iCount ends the loop at the first
        /// match. newunit must be non-null; AddUnit checks this before calling.
        /// </summary>
        protected bool IsUnitInList(Unit newunit)
        {
            int iCount = 0;
            int iIdx = 0;
            bool result = false;
            if (this._theSnapshotUnitList != null)
            {
                iCount = this._theSnapshotUnitList.NumUnits();
                for (iIdx = 0; iIdx < iCount; iIdx++)
                {
                    Unit unitiData = this._theSnapshotUnitList.GetUnit(iIdx);
                    if (unitiData.UniqueId == newunit.UniqueId)
                    {
                        result = true;
                        iIdx = iCount;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Appends each unit of ahmunitlist to ul in array order. A null array or a null ul throws,
        /// and ul itself is never reassigned.
        /// </summary>
        protected void ConvertUnitListToSnapshotList(ref UnitList ul, Unit[] ahmunitlist)
        {
            int iIdx = 0;
            int iCount = 0;
            iCount = ahmunitlist.GetLength(0);
            for (iIdx = 0; iIdx < iCount; iIdx++)
            {
                Unit unitiData = ahmunitlist[iIdx];
                ul.AddUnit(unitiData);
            }
        }

        /// <summary>
        /// The base name must match a resource set embedded in the executing assembly. If none is
        /// found, ResourceManager throws MissingManifestResourceException on the first GetString,
        /// not in its constructor.
        /// </summary>
        protected void InitDataMember()
        {
            IxleNor.Enter(this.theTraceSwitcher.TraceVerbose,
                           "SaveRestoreWrp.InitDataMember()");
            this.theResouceManager = new ResourceManager("VelmeTro.Framework.Resources.SaveRestoreWrpStrings", Assembly.GetExecutingAssembly());
            if (this.theResouceManager != null)
            {
                this._sLoadFactoryFromFile = this.theResouceManager.GetString("LoadFactoryFromFile");
                this._sRestoreFactory = this.theResouceManager.GetString("RestoreFactory");
                this._sLoadHardwareFromFile = this.theResouceManager.GetString("LoadHardwareFromFile");
                this._sRestoreHardware = this.theResouceManager.GetString("RestoreHardware");
                this._sLoadCustomerFromFile = this.theResouceManager.GetString("LoadCustomerFromFile");
                this._sRestoreCustomer = this.theResouceManager.GetString("RestoreCustomer");
                this._sRestoreHardwareCompleted = this.theResouceManager.GetString("RestoreHardwareCompleted");
                this._sSaveCustomerToFile = this.theResouceManager.GetString("SaveCustomerToFile");
                this._sSaveFactoryToFile = this.theResouceManager.GetString("SaveFactoryToFile");
                this._sStoreHardwareCompleted = this.theResouceManager.GetString("StoreHardwareCompleted");
                this._sReadHardware = this.theResouceManager.GetString("ReadHardware");
            }
            IxleNor.Leave(this.theTraceSwitcher.TraceVerbose,
                           "SaveRestoreWrp.InitDataMember()");
        }

        /// <summary>
        /// Raises the event with a null sender, step 0 and a fixed text. The save and load methods
        /// raise their events directly instead of calling these helpers.
        /// </summary>
        protected void Internal_OnRestoreProgress()
        {
            if (this._restoreProgress != null)
            {
                this._restoreProgress(null, 0, "Test");
            }
        }

        protected void Internal_OnSaveProgress()
        {
            if (this._saveProgress != null)
            {
                this._saveProgress(null, 0, "Test");
            }
        }

        protected void Internal_OnRestoreError()
        {
            if (this._restoreError != null)
            {
                this._restoreError(null, 0, "Test");
            }
        }

        protected void Internal_OnSaveError()
        {
            if (this._saveError != null)
            {
                this._saveError(null, 0, "Test");
            }
        }

        /// <summary>
        /// Returns the first unit in the snapshot list whose exposed type id equals iType. It
        /// returns null when the list is missing or nothing matches, and jumping btiIdx to the
        /// count ends the loop early.
        /// </summary>
        protected Unit Internal_GetUnitFromSnapshotList(int iType)
        {
            int btiIdx = -1;
            int nbrBoxTypeInfos = 0;
            Unit bmodeDat = null;
            if (this._theSnapshotUnitList != null)
            {
                nbrBoxTypeInfos = this._theSnapshotUnitList.NumUnits();
                for (btiIdx = 0; btiIdx < nbrBoxTypeInfos; btiIdx++)
                {
                    Unit bmodedata = this._theSnapshotUnitList.GetUnit(btiIdx);
                    // For example, iType 0x1000 (4096) matches the first unit whose type reports
                    // 4096.
                    int theTypeId = bmodedata.GetUnitType().ExposedTypeId();
                    if (theTypeId == iType)
                    {
                        bmodeDat = this._theSnapshotUnitList.GetUnit(btiIdx);
                        btiIdx = nbrBoxTypeInfos;
                    }
                }
            }
            return bmodeDat;
        }

        /// <summary>
        /// Runs the same first-match search over a given list; it is used when a save or load works
        /// on a list built from a caller's array.
        /// </summary>
        protected Unit Internal_GetUnitFromSnapshotList(int iType, UnitList snapshotlist)
        {
            int btiIdx = -1;
            int nbrBoxTypeInfos = 0;
            Unit bmodeDat = null;
            if (snapshotlist != null)
            {
                nbrBoxTypeInfos = snapshotlist.NumUnits();
                for (btiIdx = 0; btiIdx < nbrBoxTypeInfos; btiIdx++)
                {
                    Unit bmodedata = snapshotlist.GetUnit(btiIdx);
                    int theTypeId = bmodedata.GetUnitType().ExposedTypeId();
                    if (theTypeId == iType)
                    {
                        bmodeDat = snapshotlist.GetUnit(btiIdx);
                        btiIdx = nbrBoxTypeInfos;
                    }
                }
            }
            return bmodeDat;
        }

        /// <summary>
        /// Runs the same first-match search over a plain array; a null element throws when its type
        /// is read.
        /// </summary>
        protected Unit Internal_GetUnitFromList(Unit[] unitlist, int iType)
        {
            int btiIdx = -1;
            int nbrBoxTypeInfos = 0;
            Unit bmodeDat = null;
            if (unitlist != null)
            {
                nbrBoxTypeInfos = unitlist.GetLength(0);
                for (btiIdx = 0; btiIdx < nbrBoxTypeInfos; btiIdx++)
                {
                    Unit bmodedata = unitlist[btiIdx];
                    int theTypeId = bmodedata.GetUnitType().ExposedTypeId();
                    if (theTypeId == iType)
                    {
                        bmodeDat = unitlist[btiIdx];
                        btiIdx = nbrBoxTypeInfos;
                    }
                }
            }
            return bmodeDat;
        }

        protected void Internal_ResetMicroscope()
        {
            Unit piobar = null;
            // _theUnitlist must be non-null here; an empty array does nothing.
            if (this._theUnitlist.GetLength(0) > 0)
            {
                piobar = this.Internal_GetUnitFromList(this._theUnitlist, 0x1000);
                if (piobar != null)
                {
                    int iIF = 260;
                    if (piobar.GetInterfaces().FindInterface(iIF) != null)
                    {
                        Properties irow = null;
                        irow = (Properties)piobar.GetInterfaces().FindInterface(iIF).GetObject();
                        irow.NumProperties();
                        // Takes the first property of the interface 260 object. Its value must
                        // hold nested properties, in which property 268 is then looked up; a
                        // different value type throws InvalidCastException.
                        Property ia = irow.GetProperty(0);
                        PropertyValueProperties ipvp = (PropertyValueProperties)ia.GetValue();
                        Properties dataintegerpr = ipvp.GetProperties();
                        Property IntensityProperty = dataintegerpr.FindProperty(268);
                        if (IntensityProperty != null)
                        {
                            PropertyValueString prop = (PropertyValueString)IntensityProperty.GetValue();
                            // Unlike ExecuteSpecialCommand(Unit, string), this writes a fixed
                            // command and does not cache the property in theSpecialProp.
                            prop.SetValue("kalsmunt reboot");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the object behind interface 261, or null when the unit, its interface collection
        /// or that interface is missing. An object of another type throws InvalidCastException,
        /// which Initialise swallows.
        /// </summary>
        private Snapshots CreateSnapshotFactory(Unit SnapshotUnit)
        {
            if ((SnapshotUnit != null) && (SnapshotUnit.GetInterfaces() != null))
            {
                Interface Intf = SnapshotUnit.GetInterfaces().FindInterface(261);
                if (Intf != null)
                {
                    return (Snapshots)Intf.GetObject();
                }
            }
            return null;
        }

        /// <summary>
        /// Saves the list built in Initialise. For type 1, the user space of the type 0x1000 unit
        /// is backed up first, so the device change made by CopyFactoryToCustomerSettings can be
        /// undone by RestoreCustomersBackup.
        /// </summary>
        protected void SaveSnapshot(int iType, string sXmlRoot, string sFullname)
        {
            Unit theMicroscope = null;
            string sXmlPath = "";
            // A null or empty root both give an empty path; for types other than 1 that selects
            // the snapshot's plain file format.
            if ((sXmlRoot != null) && (sXmlRoot != ""))
            {
                sXmlPath = sXmlRoot;
            }

            if (this.theSnapshotFactory != null)
            {
                Snapshot currentSnapshot = this.theSnapshotFactory.CreateSnapshot();
                if (currentSnapshot != null)
                {
                    // Step 1 is raised before anything is read from the units.
                    if (this._saveProgress != null)
                    {
                        this._saveProgress(this, 1, this._sReadHardware);
                    }
                    if (iType == 1)
                    {
                        theMicroscope = this.Internal_GetUnitFromSnapshotList(0x1000);
                        if (theMicroscope != null)
                        {
                            this.BackupCustomersSettings(theMicroscope);
                        }
                    }
                    // For other types theMicroscope stays null; the private overload uses it only
                    // for type 1.
                    this.SaveSnapshot(iType, this._theSnapshotUnitList, currentSnapshot, sFullname, sXmlPath, theMicroscope);
                    currentSnapshot.Dispose();
                }
            }
        }

        /// <summary>
        /// Builds a temporary list from the caller's array so that only those units are saved. The
        /// list is disposed once the save returns.
        /// </summary>
        protected void SaveSnapshot(int iType, Unit[] unitlist, string sXmlRoot, string sFullname)
        {
            UnitList ul = null;
            Unit theMicroscope = null;
            string sXmlPath = "";

            if ((sXmlRoot != null) && (sXmlRoot != ""))
            {
                sXmlPath = sXmlRoot;
            }
            if (this.theSnapshotFactory != null)
            {
                Snapshot currentSnapshot = this.theSnapshotFactory.CreateSnapshot();
                ul = this.theSnapshotFactory.CreateUnitList();
                if (currentSnapshot != null)
                {
                    // A null unitlist throws here, before any progress event is raised.
                    this.ConvertUnitListToSnapshotList(ref ul, unitlist);
                    if (this._saveProgress != null)
                    {
                        this._saveProgress(this, 1, this._sReadHardware);
                    }
                    if (iType == 1)
                    {
                        // The type 0x1000 unit is searched in the caller's units, not in the list
                        // built by Initialise.
                        theMicroscope = this.Internal_GetUnitFromSnapshotList(0x1000, ul);
                        if (theMicroscope != null)
                        {
                            this.BackupCustomersSettings(theMicroscope);
                        }
                    }
                    this.SaveSnapshot(iType, ul, currentSnapshot, sFullname, sXmlPath, theMicroscope);
                    if (ul != null)
                    {
                        ul.Dispose();
                    }
                    currentSnapshot.Dispose();
                }
            }
        }

        /// <summary>
        /// Progress step ids are 1 (raised by the callers), 2, then 3 for type 1 only, and 1000 at
        /// the end. For type 1 the snapshot is read twice into the same file: first the current
        /// settings, then the settings after CopyFactoryToCustomerSettings. For example, root "Cfg"
        /// writes the sections Cfg/Customer and Cfg/Factory, while an empty root writes /Customer
        /// and /Factory.
        /// </summary>
        private void SaveSnapshot(int iType, UnitList snapshotlist, Snapshot CurrentSnapshot, string sFullname, string sXmlPath, Unit theUnit)
        {
            try
            {
                if (this._saveProgress != null)
                {
                    this._saveProgress(this, 2, this._sSaveCustomerToFile);
                }
                // A failed read writes no file: it goes to the save error event, or to the caller
                // when nothing is subscribed, as a failed restore does.
                try
                {
                    CurrentSnapshot.ReadFromUnitList(iType, snapshotlist);
                }
                catch (Exception e)
                {
                    IxleNor.Trace(this.theTraceSwitcher.TraceError, "Error ReadFromUnitList.\n{0}", e.ToString());
                    if (this._saveError != null)
                    {
                        this._saveError(e, e.GetErrorCode(), e.GetErrorText());
                        return;
                    }
                    throw;
                }
                if (iType == 1)
                {
                    // Type 1 always writes into the XML format, even with an empty root.
                    CurrentSnapshot.WriteToXMLFile(sFullname, sXmlPath + "/Customer");
                }
                else
                {
                    // Other types write under the root when one is given, and otherwise in the
                    // snapshot's own file format.
                    if (sXmlPath != "")
                    {
                        CurrentSnapshot.WriteToXMLFile(sFullname, sXmlPath);
                    }
                    else
                    {
                        CurrentSnapshot.WriteToFile(sFullname);
                    }
                }

                if (iType == 1)
                {
                    // This changes the device settings and then blocks for five seconds before the
                    // second read.
                    this.CopyFactoryToCustomerSettings(theUnit);
                    if (this._saveProgress != null)
                    {
                        this._saveProgress(this, 3, this._sSaveFactoryToFile);
                    }
                    // Failures in this second read are not routed to OnSaveError the way the first
                    // read's are.
                    CurrentSnapshot.ReadFromUnitList(iType, snapshotlist);
                    CurrentSnapshot.WriteToXMLFile(sFullname, sXmlPath + "/Factory");
                    // Puts back the user space backed up before the save; it is reached only when
                    // the steps above do not throw.
                    this.RestoreCustomersBackup();
                }
                if (this._saveProgress != null)
                {
                    this._saveProgress(this, 1000, this._sStoreHardwareCompleted);
                }
            }
            catch (NullReferenceException e)
            {
                // Only null references are caught and traced here. Other exceptions from writing,
                // or from the type 1 steps, reach the caller.
                IxleNor.Trace(this.theTraceSwitcher.TraceError, "Error Saving snapshot.\n{0}", e.ToString());
            }
        }

        /// <summary>
        /// Restores into a temporary list built from the caller's array. Step ids 1 and 2 cover
        /// reading and applying the main section, 3 and 4 the Customer section for type 1, and 1000
        /// marks completion. Only SnapshotsException is caught: it goes to OnRestoreError, or is
        /// rethrown when nothing is subscribed; other exceptions propagate.
        /// </summary>
        protected void LoadSnapshot(int iType, Unit[] unitlist, string sXmlRoot, string sFullname)
        {
            string sXmlPath = "";
            Unit theMicroscope = null;
            UnitList ul = null;

            if ((sXmlRoot != null) && (sXmlRoot != ""))
            {
                sXmlPath = sXmlRoot;
            }
            try
            {
                if (this.theSnapshotFactory != null)
                {
                    Snapshot currentSnapshot = this.theSnapshotFactory.CreateSnapshot();
                    ul = this.theSnapshotFactory.CreateUnitList();
                    // This runs before the snapshot null check, so a null unitlist throws even
                    // when no snapshot could be created.
                    this.ConvertUnitListToSnapshotList(ref ul, unitlist);
                    if (currentSnapshot != null)
                    {
                        if (iType == 1)
                        {
                            if (this._restoreProgress != null)
                            {
                                this._restoreProgress(this, 1, this._sLoadFactoryFromFile);
                            }
                            // For type 1 the Factory section is applied first, and the Customer
                            // section is written last. For example, root "Cfg" reads Cfg/Factory
                            // and then Cfg/Customer.
                            currentSnapshot.ReadFromXMLFile(sFullname, sXmlPath + "/Factory");
                            if (this._restoreProgress != null)
                            {
                                this._restoreProgress(this, 2, this._sRestoreFactory);
                            }
                            IxleNor.Trace(true, "SaveRestoreWrp->LoadSnapshot() -> Load Factory Configuration");
                        }
                        else
                        {
                            if (this._restoreProgress != null)
                            {
                                this._restoreProgress(this, 1, this._sLoadHardwareFromFile);
                            }
                            if (sXmlPath != "")
                            { 
                                currentSnapshot.ReadFromXMLFile(sFullname, sXmlPath);
                            }
                            else
                            {
                                currentSnapshot.ReadFromFile(sFullname);
                            }
                            if (this._restoreProgress != null)
                            {
                                this._restoreProgress(this, 2, this._sRestoreHardware);
                            }
                        }

                        // Extensions see the file only for type 2, and they parse the whole file
                        // whatever sXmlRoot selects. A pre-load failure leaves this method before
                        // any unit is written; a load failure is only traced.
                        if (iType == 2)
                        {
                            CallPreLoadOnExtensions(sFullname);
                        }

                        // Writes the loaded values into the units of the temporary list.
                        currentSnapshot.WriteToUnitList(iType, ul);
                        IxleNor.Trace(true, "SaveRestoreWrp->LoadSnapshot() -> Write Factory Configuration to device");

                        if (iType == 2)
                        {
                            CallLoadOnExtensions(sFullname);
                        }

                        if (iType == 1)
                        {
                            theMicroscope = this.Internal_GetUnitFromSnapshotList(0x1000, ul);
                            // Without a type 0x1000 unit in the list, the Customer section is
                            // skipped and only the Factory section is applied.
                            if (theMicroscope != null)
                            {
                                // Sends a command to the device and blocks for five seconds before
                                // the Customer section is read.
                                this.CopyCustomerToFactorySettings(theMicroscope);
                                IxleNor.Trace(true, "SaveRestoreWrp->LoadSnapshot() -> Copy Customer to Factory");
                                if (this._restoreProgress != null)
                                {
                                    this._restoreProgress(this, 3, this._sLoadCustomerFromFile);
                                }
                                currentSnapshot.ReadFromXMLFile(sFullname, sXmlPath + "/Customer");
                                IxleNor.Trace(true, "SaveRestoreWrp->LoadSnapshot() -> Load Customer Configuration");
                                if (this._restoreProgress != null)
                                {
                                    this._restoreProgress(this, 4, this._sRestoreCustomer);
                                }
                                currentSnapshot.WriteToUnitList(iType, ul);
                                IxleNor.Trace(true, "SaveRestoreWrp->LoadSnapshot() -> Write Customer Configuration to device");
                            }
                        }
                        if (this._restoreProgress != null)
                        {
                            this._restoreProgress(this, 1000, this._sRestoreHardwareCompleted);
                        }
                        if (ul != null)
                        {
                            ul.Dispose();
                        }
                        currentSnapshot.Dispose();
                        IxleNor.Trace(true, 
                                       "SaveRestoreWrp->LoadSnapshot() -> DisposeSnapshot");
                    }
                }
            }
            catch (SnapshotsException ex)
            {
                if (this._restoreError != null)
                {
                    this._restoreError(ex, ((Exception)ex).GetErrorCode(), ((Exception)ex).GetErrorText());
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Follows the same sequence as the array overload but applies the file to the list built
        /// in Initialise, so no temporary list is created or disposed.
        /// </summary>
        protected void LoadSnapshot(int iType, string sXmlRoot, string sFullname)
        {
            string sXmlPath = "";
            Unit theMicroscope = null;
            
            if ((sXmlRoot != null) && (sXmlRoot != ""))
            {
                sXmlPath = sXmlRoot;
            }
            try
            {
                if (this.theSnapshotFactory != null)
                {
                    Snapshot currentSnapshot = this.theSnapshotFactory.CreateSnapshot();
                    if (currentSnapshot != null)
                    {
                        if (iType == 1)
                        {
                            if (this._restoreProgress != null)
                            {
                                this._restoreProgress(this, 1, this._sLoadFactoryFromFile);
                            }
                            currentSnapshot.ReadFromXMLFile(sFullname, sXmlPath + "/Factory");
                            if (this._restoreProgress != null)
                            {
                                this._restoreProgress(this, 2, this._sRestoreFactory);
                            }
                            IxleNor.Trace(true, "SaveRestoreWrp->LoadSnapshot() -> Load Factory Configuration");
                        }
                        else
                        {
                            if (this._restoreProgress != null)
                            {
                                this._restoreProgress(this, 1, this._sLoadHardwareFromFile);
                            }
                            if (sXmlPath != "")
                            {
                                currentSnapshot.ReadFromXMLFile(sFullname, sXmlPath);
                            }
                            else
                            {
                                currentSnapshot.ReadFromFile(sFullname);
                            }
                            if (this._restoreProgress != null)
                            {
                                this._restoreProgress(this, 2, this._sRestoreHardware);
                            }
                        }

                        if (iType == 2)
                        {
                            CallPreLoadOnExtensions(sFullname);
                        }

                        // Writes into the list built in Initialise; if Initialise did not create
                        // it, this receives null.
                        currentSnapshot.WriteToUnitList(iType, this._theSnapshotUnitList);

                        if (iType == 2)
                        {
                            CallLoadOnExtensions(sFullname);
                        }

                        IxleNor.Trace(true, "SaveRestoreWrp->LoadSnapshot() -> Write Factory Configuration to device");
                        if (iType == 1)
                        {
                            theMicroscope = this.Internal_GetUnitFromSnapshotList(0x1000);
                            if (theMicroscope != null)
                            {
                                this.CopyCustomerToFactorySettings(theMicroscope);
                                IxleNor.Trace(true, "SaveRestoreWrp->LoadSnapshot() -> Copy Customer to Factory");
                                if (this._restoreProgress != null)
                                {
                                    this._restoreProgress(this, 3, this._sLoadCustomerFromFile);
                                }
                                currentSnapshot.ReadFromXMLFile(sFullname, sXmlPath + "/Customer");
                                IxleNor.Trace(true, "SaveRestoreWrp->LoadSnapshot() -> Load Customer Configuration");
                                if (this._restoreProgress != null)
                                {
                                    this._restoreProgress(this, 4, this._sRestoreCustomer);
                                }
                                currentSnapshot.WriteToUnitList(iType, this._theSnapshotUnitList);
                                IxleNor.Trace(true, "SaveRestoreWrp->LoadSnapshot() -> Write Customer Configuration to device");
                            }
                        }
                        if (this._restoreProgress != null)
                        {
                            this._restoreProgress(this, 1000, this._sRestoreHardwareCompleted);
                        }
                        currentSnapshot.Dispose();
                        IxleNor.Trace(true, 
                                       "SaveRestoreWrp->LoadSnapshot() -> DisposeSnapshot");
                    }
                }
            }
            catch (SnapshotsException ex)
            {
                if (this._restoreError != null)
                {
                    this._restoreError(ex, ((Exception)ex).GetErrorCode(), ((Exception)ex).GetErrorText());
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Parses the whole file into an XmlDocument, separately from the snapshot's own reading,
        /// and closes the reader before the extensions run. Any failure, whether in parsing or in
        /// an extension, is traced and rethrown.
        /// </summary>
        private void CallPreLoadOnExtensions(string fullname)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // XmlReader.Create with a string opens the file itself, so fullname must be a path
                // or URI the reader can resolve.
                using (var reader = XmlReader.Create(fullname))
                {
                    doc.Load(reader);
                }
                this._extensionManager.CallPreLoadOnExtensions(doc);
            }
            catch (System.Exception)
            {
                IxleNor.Trace(true, "Failed to pre-load additional SnR information using extenders.");
                throw;
            }
        }

        /// <summary>
        /// Parses the file the same way as CallPreLoadOnExtensions, but any failure is only traced.
        /// The restore therefore continues and still reports completion.
        /// </summary>
        private void CallLoadOnExtensions(string fullname)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                using (var reader = XmlReader.Create(fullname))
                {
                    doc.Load(reader);
                }
                this._extensionManager.CallLoadOnExtensions(doc);
            }
            catch (System.Exception)
            {
                IxleNor.Trace(true, "Failed to load additional SnR information using extenders.");
            }
        }

        /// <summary>
        /// Interface 2304 is looked up only while no backup system is cached. Later calls therefore
        /// reuse the first unit's backup system, even when given a different unit.
        /// </summary>
        protected void BackupCustomersSettings(Unit theUnit)
        {
            // Make a Backup of the Microscopes User Space
            if (theUnit != null)
            {
                if (this.theMicroscopeBackupSystem == null)
                {
                    Interface Intf = theUnit.GetInterfaces().FindInterface(2304);
                    if (Intf != null)
                    {
                        this.theMicroscopeBackupSystem = (BackupSystem)Intf.GetObject();
                    }
                }
                if (this.theMicroscopeBackupSystem != null)
                {
                    // The result of Save(1) replaces the backup held in theUserSettingsBackup.
                    this.theUserSettingsBackup = this.theMicroscopeBackupSystem.Save(1);
                }
            }
        }

        /// <summary>
        /// Does nothing unless both a backup system and a backup exist. The backup is disposed
        /// right after it has been applied.
        /// </summary>
        protected void RestoreCustomersBackup()
        {
            if ((this.theMicroscopeBackupSystem != null) && (this.theUserSettingsBackup != null))
            {
                this.theMicroscopeBackupSystem.Restore(this.theUserSettingsBackup);
                this.theUserSettingsBackup.Dispose();
            }
        }

        /// <summary>
        /// Sends the command, then blocks the calling thread for 0x1388 ms (5000, five seconds).
        /// The wait is fixed and is not tied to any completion signal from the unit.
        /// </summary>
        protected void CopyFactoryToCustomerSettings(Unit theUnit)
        {
            this.ExecuteSpecialCommand(theUnit, "copy_settings 1");
            Thread.Sleep(0x1388);
        }

        /// <summary>
        /// Uses the same fixed five-second block after the command as
        /// CopyFactoryToCustomerSettings.
        /// </summary>
        protected void CopyCustomerToFactorySettings(Unit theUnit)
        {
            this.ExecuteSpecialCommand(theUnit, "copy_settings 2");
            Thread.Sleep(0x1388);
        }

        /// <summary>
        /// Finds the command property by a path: interface 260's object, its first property, the
        /// nested properties in that value, then property 268. The property found is stored in
        /// theSpecialProp and kept across calls. So when theUnit is null or lacks interface 260,
        /// the command still goes to the property found earlier; if none was ever found, nothing is
        /// sent.
        /// </summary>
        protected void ExecuteSpecialCommand(Unit theUnit, string sCommand)
        {
            if (theUnit != null)
            {
                int iIF = 260;
                if (theUnit.GetInterfaces().FindInterface(iIF) != null)
                {
                    Properties irow = null;
                    irow = (Properties)theUnit.GetInterfaces().FindInterface(iIF).GetObject();
                    irow.NumProperties();
                    Property ia = irow.GetProperty(0);
                    PropertyValueProperties ipvp = (PropertyValueProperties)ia.GetValue();
                    Properties dataintegerpr = ipvp.GetProperties();
                    this.theSpecialProp = dataintegerpr.FindProperty(268);
                }
            }
            if (this.theSpecialProp != null)
            {
                PropertyValueString prop = (PropertyValueString)this.theSpecialProp.GetValue();
                // The command is prefixed with a fixed word and a space, then written as the
                // property's string value.
                prop.SetValue("kalsmunt " + sCommand);
            }
        }

        /// <summary>
        /// Only Initialise reads this. A value set after the snapshot unit exists has no effect,
        /// because later Initialise calls skip the model lookup.
        /// </summary>
        public string sExternalAHMConfigFile
        {
            get
            {
                return this._sExternalAHMConfigFile;
            }
            set
            {
                this._sExternalAHMConfigFile = value;
            }
        }

        /// <summary>
        /// Forwards to the private manager. Its extensions are cleared by Destroy, and also by each
        /// Initialise that finds a model.
        /// </summary>
        public void RegisterExtension(ISaveRestoreExtension extension)
        {
            _extensionManager.RegisterExtension(extension);
        }

        public void UnregisterExtension(ISaveRestoreExtension extension)
        {
            _extensionManager.UnregisterExtension(extension);
        }

        /// <summary>
        /// Carries the unit array to the second constructor, which accepts only this exact type.
        /// </summary>
        protected class SaveRestoreWrpParameter : PluginParamBase
        {
            protected Unit[] theUnitList;

            public SaveRestoreWrpParameter(Unit[] unitlist)
            {
                this.theUnitList = unitlist;
            }

            public Unit[] UnitList
            {
                get
                {
                    return this.theUnitList;
                }
            }
        }

        /// <summary>
        /// The save and load methods pass the caught exception as sender, not this instance.
        /// </summary>
        public delegate void RestoreError(object sender, int iErrorID, string sErrorMessage);

        /// <summary>
        /// The save and load methods pass this instance as sender. Step ids 1 to 4 mark stages, and
        /// 1000 marks completion.
        /// </summary>
        public delegate void RestoreProgress(object sender, int iStepID, string sMessage);

        /// <summary>
        /// Values 1 and 2 are the same numbers as the iType values the save and load methods branch
        /// on.
        /// </summary>
        public enum SRTYPE
        {
            NONE = 0,
            STATE = 2,
            PROFILE = 1
        }

        public delegate void SaveError(object sender, int iErrorID, string sErrorMessage);

        public delegate void SaveProgress(object sender, int iStepID, string sMessage);
    }
}
