/*
 * Connects a save/restore plugin wrapper to the framework's GUI. Save and load requests for
 * hardware settings go to the wrapper, each gated by a stored Always/Ask/Never preference, and the
 * wrapper's progress and error callbacks are republished as this module's public events.
 * Initialise creates the wrapper and preferences plugins, builds the undo snapshot path and loads
 * preferences. Activate then hooks the wrapper callbacks, the preferences tab, the device panel
 * and the image viewer events, and Deactivate removes them again. Each grabbed image that is saved
 * gets a settings file beside it, and selecting a gallery thumbnail shows that file's XML
 * description as indented text and enables recall, which can snapshot the current state first so
 * an undo button can reload it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;
using System.Diagnostics;
using System.Text;
using System.IO;

using VelmeTro.GUI;
using VelmeTro.Framework.Diagnostics;
using VelmeTro.HardwareModel;
using Exception = VelmeTro.HardwareModel.Exception;

namespace VelmeTro.Framework
{
	/// <summary>
	/// Enumeration SR Types
	/// </summary>
	public enum RecallSettings{Always,Ask,Never}

	/// <summary>
	/// Enumeration Image Display Mode
	/// </summary>
	public enum ImageModeSettings{Live, Captured}

	/// <summary>
	/// All four delegates share one shape: sender, a numeric id (an error id or a step id) and a
	/// message. The public events below use them to pass on what the wrapper reports.
	/// </summary>
	public delegate void RestoreErrorEventHandler(object sender, Int32 iErrorID, String sErrorMessage);
	public delegate void RestoreProgressEventHandler(Object sender, Int32 iStepID, String sMessage);
	public delegate void SaveErrorEventHandler(object sender, Int32 iErrorID, String sErrorMessage);
	public delegate void SaveProgressEventHandler(Object sender, Int32 iStepID, String sMessage);

	/// <summary>
	/// The overridden lifecycle methods decide when the plugin wrapper exists and when its
	/// callbacks and GUI hooks are connected. The ISaveRestoreMethod members forward to the
	/// wrapper.
	/// </summary>
	public class SaveRestoreModule : BaseModule, ISaveRestoreMethod
	{
		/// <summary>
		/// Type codes passed through to the wrapper. This module's own calls use only STATE, both
		/// for image-linked settings files and for the undo snapshot.
		/// </summary>
		public enum SRTYPE
		{
			NONE = 0,
			PROFILE = 1,
			STATE = 2
		}

		/// <summary>
		/// Extension given to the settings file kept beside each saved image and to the undo
		/// snapshot file.
		/// </summary>
		private const string SandRExt = ".snr";

		///--- private class members --------------------
		private SaveRestoreWrp              _theSRWrapper;
		/// <summary>
		/// _sFilename and _iType record the type and file of the last load or multi-unit save. The
		/// restore error handler reuses them to resume a load after a wrong home mode is confirmed.
		/// </summary>
		private String						_sFilename = "";
		/// <summary>
		/// Guards Activate and Deactivate so that repeated calls do not attach or remove the
		/// handlers twice.
		/// </summary>
		private Boolean						_bIsActive;
		/// <summary>
		/// When false, restore errors from the wrapper are dropped: no dialog is shown and no
		/// RestoreError event is raised.
		/// </summary>
		private Boolean 					_bEnableInternalErrorProcessing = true;
		/// <summary>
		/// These field values hold only until RecallPreferences runs in Initialise, which replaces
		/// them with stored preferences.
		/// </summary>
		private RecallSettings 				recallSettings = RecallSettings.Ask;
		private RecallSettings 				storeSettings = RecallSettings.Ask;
		/// <summary>
		/// When true, a recall first saves the current state to previousSettingsFile so the undo
		/// button can reload it.
		/// </summary>
		private Boolean 					enableUndoRecall = true;
		private int							_iType;

		/// <summary>
		/// Backing stores for the public events further down. Their add and remove accessors only
		/// forward to these fields.
		/// </summary>
		private event EventHandler			_OnRecallPerformed;
		private event RestoreProgressEventHandler _OnRestoreProgress;
		private event SaveProgressEventHandler 	_OnSaveProgress;
		private event SaveErrorEventHandler		_OnSaveError;
		private event RestoreErrorEventHandler	_OnRestoreError;

		///--- private trace switch ---------------------
		private TraceSwitch          theTraceSwitcher;     
	        
		///--- private resource manager -----------------
		private ResourceManager theResourceManager;

		///--- private GUI class members ---
		private PreferencesView prefsView;
		/// <summary>
		/// With Live, save and load switch the active workflow item back to live mode afterwards.
		/// With Captured, the current workflow item is left alone.
		/// </summary>
		private ImageModeSettings imageMode;
		private DeviceInfoPanel devicePanel;
		private prefTabPage prefs;
		/// <summary>
		/// Path of the undo snapshot, built in Initialise under the framework's common application
		/// data folder.
		/// </summary>
		private string previousSettingsFile;

		/// <summary>
		/// Kept as fields so that DetachErrorHandlers can remove the same delegate instances that
		/// AttachErrorHandlers added. They are created once, in Initialise, and only when the
		/// wrapper exists.
		/// </summary>
		private SaveRestoreWrp.RestoreError  _HandlerOnRestoreError;
		private SaveRestoreWrp.RestoreProgress  _HandlerOnRestoreProgress;
		private SaveRestoreWrp.SaveError  _HandlerOnSaveError;
		private SaveRestoreWrp.SaveProgress  _HandlerOnSaveProgress;

		/// <summary>
		/// This is the SaveRestoreModule constructor.
		/// </summary>
		public SaveRestoreModule()
		{
			// Created first because every trace call that follows, including those in
			// InitDataMember, reads this switch's levels.
			theTraceSwitcher		= new TraceSwitch("SaveRestoreModule", "The Alrinor 'SaveRestoreModule' Tracer");

			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "SaveRestoreModule.SaveRestoreModule()"); 
			IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Modules/SaveRestoreModule/SaveRestoreModule.cs 19    12/01/05 13:08 jsmith $"); 

			csName = "SaveRestoreModule";

			// data member initial
			InitDataMember();

			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "SaveRestoreModule.SaveRestoreModule()"); 
		}

		///***************************************************
		///* Destroy module                                  *
		///***************************************************
		public override void Destroy()
		{
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "SaveRestoreModule.Destroy()"); 
			
			// always call BaseModule method
			base.Destroy();

			// Failures while destroying the plugins are only traced, not rethrown.
			try
			{
				// destroy
				if(_theSRWrapper != null)
				{
					theFramework.PluginManager.DestroyPlugin(_theSRWrapper);
					_theSRWrapper = null;

					// The preferences view is destroyed only inside this branch, so only when a
					// wrapper was also created.
					if (prefsView != null) 
					{
						theFramework.PluginManager.DestroyPlugin(prefsView);
						prefsView = null;
					}
				}																															
			}
			catch (System.Exception Exp)
			{
				IxleNor.Trace(true, "Exception Message: {0}; Source: {1}; StackTrace: {2}", Exp.Message, Exp.Source, Exp.StackTrace);
			}
			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "SaveRestoreModule.Destroy()");
		}

		///***************************************************
		///* Init module                                     *
		///***************************************************
		public override void Initialise()
		{
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "SaveRestoreModule.Initialise()"); 

			// always call BaseModule method
			base.Initialise();

			// Any exception during plugin creation or preference loading is traced and swallowed.
			// The fields not yet assigned stay null.
			try
			{
				// --------------------------------------------------
				// CREATE PLUGIN ===> Framework-Created-Handle, because we want to use Interfaces
				// --------------------------------------------------
				_theSRWrapper				= (SaveRestoreWrp)theFramework.PluginManager.CreatePlugin("SaveRestoreWrp", ownerApp);
				// The 'as' cast leaves prefsView null if the plugin is of another type. The direct
				// cast on the wrapper throws instead, which sends control to the catch.
				prefsView = theFramework.PluginManager.CreatePlugin("PreferencesView", ownerApp) as PreferencesView;

				// Handlers exist only together with a wrapper. AttachErrorHandlers and
				// DetachErrorHandlers test the same condition, so they never add or remove null
				// delegates.
				if(_theSRWrapper != null)
				{
					_HandlerOnRestoreError		= new SaveRestoreWrp.RestoreError(_theSRWrapper_OnRestoreError);
					_HandlerOnRestoreProgress	= new SaveRestoreWrp.RestoreProgress(_theSRWrapper_OnRestoreProgress);
					_HandlerOnSaveError			= new SaveRestoreWrp.SaveError(_theSRWrapper_OnSaveError);
					_HandlerOnSaveProgress		= new SaveRestoreWrp.SaveProgress(_theSRWrapper_OnSaveProgress);
				}

				// The file name is combined with the common application data folder, and
				// ChangeExtension then keeps the path on the module's own .snr extension.
				previousSettingsFile = Path.Combine(theFramework.CommonAppDataPath, "Undo Device Settings.snr");
				previousSettingsFile = Path.ChangeExtension(previousSettingsFile, SandRExt);
				
				// Loads the stored policies so they apply from the first save or load onward.
				RecallPreferences();
			}
			catch (System.Exception Exp)
			{
				IxleNor.Trace(true, "Message: {0};\n  Source: {1};\n  StackTrace: {2}", Exp.Message, Exp.Source, Exp.StackTrace);
			}

			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "SaveRestoreModule.Initialise()");
		}
		
		///***************************************************
		///* Deactivate module                               *
		///***************************************************
		public override void Deactivate()
		{
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "SaveRestoreModule.Deactivate()"); 

			// Acts only on an active module that has a wrapper. The steps below mirror Activate.
			// Handlers built with 'new' can still be removed, because delegates compare equal when
			// they target the same method on the same object.
			if(_theSRWrapper != null && _bIsActive == true)
			{
				// deactive module
				_bIsActive = false;

				DetachErrorHandlers();

				// remove preferences UI
				if (prefsView != null && prefs != null) {
					prefsView.RemoveTabPage(prefs.storeAndRecallTabPage, new EventHandler(OnPrefsOK));
				}

				// remove Image preview UI stuff
				if ( devicePanel != null )
				{
					theFramework.GUIManager.RemoveCollapsiblePanel(WorkflowTopic.ImageViewerMode, 
						theResourceManager.GetString("Image"), 
						devicePanel.storeRecallPanel, 
						new EventHandler(this.OnTabPageActivated));
				}

				// ImageViewer is tested before each unsubscription, so a missing viewer skips both
				// removals.
				if ( this.theFramework.GUIManager.ImageViewer != null )
					this.theFramework.GUIManager.ImageViewer.ImageGallery.ActiveThumbnailChanged -= new EventHandler(this.OnTabPageActivated);

				if ( this.theFramework.GUIManager.ImageViewer != null )
					this.theFramework.GUIManager.ImageViewer.GrabbedImageSaved -= new GrabbedImageSavedEventHandler(ImageViewer_GrabbedImageSaved);
			}

			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "SaveRestoreModule.Deactivate()");
		}

		///***************************************************
		///* Activate module                                 *
		///***************************************************
		public override void Activate()
		{
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "SaveRestoreModule.Activate()"); 

			// Only an inactive module with a wrapper is activated, which keeps the subscriptions
			// below from being doubled.
			if(_theSRWrapper != null && _bIsActive == false)
			{
				_bIsActive = true;

				AttachErrorHandlers(); 

				// user preferences
				if(prefsView != null && prefs != null)
				{
					// RemoveTabPage in Deactivate receives the same OnPrefsOK handler.
					prefsView.AddTabPage(prefs.storeAndRecallTabPage, new EventHandler(OnPrefsOK));
					// Before each showing of the preferences dialog, the tab's controls are
					// refreshed from the stored preferences.
					prefsView.PreferencesAboutToBeShown += new EventHandler(prefsView_PreferencesAboutToBeShown);
				}

				// add tool view info
				if ( this.devicePanel != null )
					this.theFramework.GUIManager.AddCollapsiblePanel(WorkflowTopic.ImageViewerMode, 
						this.theResourceManager.GetString("Image"), 
						this.devicePanel.storeRecallPanel,
						(int)DockStyle.Bottom, new EventHandler(OnTabPageActivated));

				// Every grabbed image that is saved gets a settings file beside it, and every
				// change of the active thumbnail refreshes the device panel.
				this.theFramework.GUIManager.ImageViewer.GrabbedImageSaved	+= new GrabbedImageSavedEventHandler(this.ImageViewer_GrabbedImageSaved);
				this.theFramework.GUIManager.ImageViewer.ImageGallery.ActiveThumbnailChanged	+= new EventHandler(this.OnTabPageActivated);
			}

			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "SaveRestoreModule.Activate()");
		}

		/// <summary>
		/// Called from Activate. It routes the wrapper's four callbacks to the private relay
		/// methods below.
		/// </summary>
		private void AttachErrorHandlers()
		{
			if(_theSRWrapper != null)
			{
				this._theSRWrapper.OnRestoreError			+= this._HandlerOnRestoreError; 
				this._theSRWrapper.OnRestoreProgress		+= this._HandlerOnRestoreProgress; 
				this._theSRWrapper.OnSaveError				+= this._HandlerOnSaveError;
				this._theSRWrapper.OnSaveProgress			+= this._HandlerOnSaveProgress; 
			}

		}

		/// <summary>
		/// Called from Deactivate. It removes exactly the delegate instances added by
		/// AttachErrorHandlers.
		/// </summary>
		private void DetachErrorHandlers()
		{
			if(_theSRWrapper != null)
			{
				this._theSRWrapper.OnRestoreError			-= this._HandlerOnRestoreError; 
				this._theSRWrapper.OnRestoreProgress		-= this._HandlerOnRestoreProgress; 
				this._theSRWrapper.OnSaveError				-= this._HandlerOnSaveError;
				this._theSRWrapper.OnSaveProgress			-= this._HandlerOnSaveProgress; 
			}
		}

		///***************************************************
		///* helper functions                                *
		///***************************************************
		// init data members of the class
		private void InitDataMember()
		{
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "SaveRestoreModule.InitDataMember()");

			// Supplies the "Image" panel title and the "store" and "recall" prompt texts used
			// below.
			theResourceManager = new ResourceManager("VelmeTro.Framework.SaveRestoreModuleStrings", Assembly.GetExecutingAssembly());

			devicePanel = new DeviceInfoPanel();
			prefs	= new prefTabPage();

			if(devicePanel != null)
			{
                // The recall button is shown but stays disabled until UpdateDisplayedDeviceInfo
                // finds a settings file for the active thumbnail.
                devicePanel.recallBtn.Visible = true;
                devicePanel.recallBtn.Enabled = false;

				// Wired once at construction, so these buttons respond whether or not the module
				// is active.
				devicePanel.recallBtn.Click += new EventHandler(this.recallBtn_Click);
				devicePanel.undoButton.Click += new EventHandler(this.undoButton_Click);
			}

			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "SaveRestoreModule.InitDataMember()");
			return;
		}

		///***************************************************
		///* Interface implementation                        *
		///* ISaveRestoreMethod                              *
		///***************************************************
		//      
		// Public Methode EnableInternalErrorProcessing
		// Typ: void
		// Parameter: mode boolean
		// Beschreibung: Enable or disable the internal error processing
		public void EnableInternalErrorProcessing(Boolean bMode){ _bEnableInternalErrorProcessing = bMode; }

		//
		// Public Methode SaveHardwareSettings
		// Typ: void
		// Parameter: int type, string filename
		// Beschreibung: Save loaded Hardware-Settings (One Level SAVE)
		public void SaveHardwareSettings(int iType, String sFullFilename)
		{
			// save settings?
			Boolean bSaveSettings = true; 

			// Ask shows a Yes/No box titled with the product name, and only No cancels the save.
			// Never cancels it silently, and Always saves without a prompt.
			if (this.storeSettings == RecallSettings.Ask) 
			{
				String strMessage = theResourceManager.GetString("store");
				String hwNameStr = Application.ProductName;
				MessageBoxButtons messageBtn = MessageBoxButtons.YesNo;
				MessageBoxIcon iconBtn = MessageBoxIcon.Question;
				DialogResult resultBtn = RALVONOMessageBox.Show(strMessage, hwNameStr, messageBtn, iconBtn);

				if (resultBtn == DialogResult.No) {
					bSaveSettings = false;
				}
			} 
			else if (this.storeSettings == RecallSettings.Never) 
			{
				bSaveSettings = false;
			}

			// call wrapper save functio
			if (bSaveSettings == true && _theSRWrapper != null) 
			{
				try 
				{
					// The single-unit save neither records _iType and _sFilename nor switches the
					// workflow, unlike the multi-unit overload.
					_theSRWrapper.SaveHardwareSettings(iType, sFullFilename);
				} 
				catch (NullReferenceException ex) 
				{
					// Exceptions of these two types are logged as the unit not supporting store
					// and recall. Any other exception reaches the caller.
					IxleNor.Trace(theTraceSwitcher.TraceError, "Hardware unit does not support Store and Recall\nError Message: {0}", ex.ToString());
				}
				catch (VelmeTro.HardwareModel.Exception ex)
				{
					IxleNor.Trace(theTraceSwitcher.TraceError, "Hardware unit does not support Store and Recall\nError Message: {0}", ex.GetErrorText());
				}
			}

		}

		//
		// Public Methode SaveHardwareSettings
		// Typ: void
		// Parameter: int type, Unit[] unitlist, string filename
		// Beschreibung: Save N Hardware-Settings (Multi Level SAVE)
		public void SaveHardwareSettings(int iType, Unit[] unitlist, String sFullFilename)
		{
			// store settings?
			Boolean bSaveSettings = true; 

			// Same Always/Ask/Never gate as the single-unit overload, driven by storeSettings.
			if (this.storeSettings == RecallSettings.Ask) 
			{
				String strMessage = theResourceManager.GetString("store");
				String hwNameStr = Application.ProductName;
				MessageBoxButtons messageBtn = MessageBoxButtons.YesNo;
				MessageBoxIcon iconBtn = MessageBoxIcon.Question;
				DialogResult resultBtn = RALVONOMessageBox.Show(strMessage, hwNameStr, messageBtn, iconBtn);

				if (resultBtn == DialogResult.No) {
					bSaveSettings = false;
				}
			} 
			else if (this.storeSettings == RecallSettings.Never) 
			{
				bSaveSettings = false;
			}


			// call wrapper save function
			if (bSaveSettings == true)
			{
				if(_theSRWrapper != null)
				{
					// Recorded for the restore error handler's resume path.
					_iType = iType;
					_sFilename = sFullFilename;

					IxleNor.Trace(theTraceSwitcher.TraceVerbose, "FILENAME: {0}", sFullFilename);

					try 
					{
						// save with list of units (SAVE_TYPE_3)
						_theSRWrapper.SaveHardwareSettings(iType, unitlist, sFullFilename);
					} 
					catch ( VelmeTro.HardwareModel.Exception ex ) 
					{
						IxleNor.Trace(theTraceSwitcher.TraceError, "Hardware unit does not support Store and Recall\nError Message: {0}", ex.GetErrorText() );
					}
				}

				// The workflow switch happens whenever saving was allowed, even when there is no
				// wrapper or the save threw.
				if(imageMode == ImageModeSettings.Live)
					theFramework.GUIManager.ActiveWorkflowItem = WorkflowTopic.LiveMode;
			}
		}

		//
		// Public Methode LoadHardwareSettings
		// Typ: Boolean
		// Parameter: int type, string filename
		// Beschreibung: Load N Hardware-Settings (Multi Level SAVE)
		public Boolean LoadHardwareSettings(int iType, String sFullFilename)
		{
			// recall settings?
			Boolean bRecallSettings = true; 

			// Same gate pattern, but driven by recallSettings and using the "recall" prompt text.
			if (this.recallSettings == RecallSettings.Ask) 
			{
				String strMessage = theResourceManager.GetString("recall");
				String hwNameStr = Application.ProductName;
				MessageBoxButtons messageBtn = MessageBoxButtons.YesNo;
				MessageBoxIcon iconBtn = MessageBoxIcon.Question;
				DialogResult resultBtn = RALVONOMessageBox.Show(strMessage, hwNameStr, messageBtn, iconBtn);

				if (resultBtn == DialogResult.No) {
					bRecallSettings = false;
				}
			} 
			else if (this.recallSettings == RecallSettings.Never) 
			{
				bRecallSettings = false;
			}

			// call wrapper load function
			if (bRecallSettings == true)
			{
				if(_theSRWrapper != null)
				{
					_iType = iType;
					_sFilename = sFullFilename;
					try 
					{
						//load 
						_theSRWrapper.LoadHardwareSettings(iType, sFullFilename);
					} 
					catch ( VelmeTro.HardwareModel.Exception ex ) 
					{
						IxleNor.Trace(true, "LoadHardwareSettings error.\nMessage {0}", ex.GetErrorText());
					}
				}

				// RecallPerformed is raised whenever recall was allowed, even if there is no
				// wrapper or the load failed.
				OnRecallPerformed();

				if(imageMode == ImageModeSettings.Live)
					theFramework.GUIManager.ActiveWorkflowItem = WorkflowTopic.LiveMode;
			}

			// The result tells whether recall was permitted, not whether it succeeded. For
			// example, Ask followed by Yes and a load that throws still returns true, and
			// recallBtn_Click then shows the undo button.
			return bRecallSettings;
		}

		//
		// Public Methode ContinueLoadHardwareSettings
		// Typ: void
		// Parameter: int type, string filename
		// Beschreibung: Load N Hardware-Settings continue after a abort of a wrong homen mode
		public void ContinueLoadHardwareSettings(int iType, String sFullFilename)
		{
			// call wrapper load function
			if (_theSRWrapper != null)
			{
				// Reached from the restore error handler once the user confirms the position. It
				// skips the Always/Ask/Never gate, does not raise RecallPerformed, and any
				// exception is traced and swallowed.
				_iType = iType;
				_sFilename = sFullFilename;
				try
				{
					// load 
					_theSRWrapper.LoadHardwareSettings(iType, sFullFilename);
				}
				catch
				{
					IxleNor.Trace(true, "Exception Message: SaveAndRestoreModule -> Can not continue load HardwareSettings after an Error !");
				}
			}

			if(imageMode == ImageModeSettings.Live)
				theFramework.GUIManager.ActiveWorkflowItem = WorkflowTopic.LiveMode;
		}

		//
		// Public Methode GetXMLDescription
		// Typ: String
		// Parameter: filename
		// Beschreibung: get xml description from xml file
		public String GetXMLDescription(String sFullFilename)
		{
			// "???" marks a missing wrapper. UpdateDisplayedDeviceInfo tests for it and then
			// disables recall.
			if(_theSRWrapper != null)
			{
				return _theSRWrapper.GetXMLDescription(sFullFilename);
			}
			else
			{
			 return "???";
			}
		}


		//
		// Public Methode GetXMLDescription
		// Typ: String
		// Parameter: root, filename
		// Beschreibung: get xml description from xml file
		public String GetXMLDescription(String strXMLRoot, String sFullFilename)
		{
			if(_theSRWrapper != null)
			{
				return _theSRWrapper.GetXMLDescription(strXMLRoot, sFullFilename);
			}
			else
			{
				return "???";
			}
		}

		///***************************************************
		///* Public Methode AddUnit                          *
		///* Typ: void                                       *
		///* Parameter: unit                                 *
		///* Beschreibung: Add unit to unit_list for         *
		///* multi save/recall action                        *
		///***************************************************
		public void AddUnit(Unit newunit)
		{
			// Adds a unit to the wrapper's list for multi-unit save and recall. The call is
			// ignored when there is no wrapper.
			if(_theSRWrapper != null)
				_theSRWrapper.AddUnit(newunit);
		}


		///***************************************************
		///* Public Methode IsActive                         *
		///* Typ: bool                                       *
		///* Beschreibung: get current module state          *
		///***************************************************
		public Boolean IsActive{ get{return _bIsActive; } }

		/// <summary>
		/// Subscribers are stored in the private backing events. Raising happens only through the
		/// private relay methods below.
		/// </summary>
		public event EventHandler RecallPerformed
		{
			add
			{
				this._OnRecallPerformed += value; 
			}
			remove
			{
				this._OnRecallPerformed -= value; 
			}
		}

		public event RestoreProgressEventHandler RestoreProgress
		{
			add
			{
				this._OnRestoreProgress += value; 
			}
			remove
			{
				this._OnRestoreProgress -= value; 
			}
		}

		public event SaveProgressEventHandler SaveProgress
		{
			add
			{
				this._OnSaveProgress += value; 
			}
			remove
			{
				this._OnSaveProgress -= value; 
			}
		}

		public event SaveErrorEventHandler SaveError
		{
			add
			{
				this._OnSaveError += value; 
			}
			remove
			{
				this._OnSaveError -= value; 
			}
		}

		public event RestoreErrorEventHandler RestoreError
		{
			add
			{
				this._OnRestoreError += value; 
			}
			remove
			{
				this._OnRestoreError -= value; 
			}
		}


		///***************************************************
		///* EVENTS                     implementation       *
		///***************************************************
		private void OnRecallPerformed()
		{
			// A null backing event means there are no subscribers, so nothing is raised.
			if(_OnRecallPerformed  != null)
			{	
				_OnRecallPerformed(this, new EventArgs());
			}
		}




		/// <summary>
		/// Relays restore errors. Home-category errors also get a dialog, and a wrong home mode can
		/// resume the interrupted load.
		/// </summary>
		private void _theSRWrapper_OnRestoreError(Object sender, Int32 ErrorID, String strErrorMessage)
		{
			String strMessage = "";
			String strUserMess= "";
			Boolean bForceContinue = false;
			Int32 iCurErrorClass = 0;
			Int32 iCurErrorCode = 0;

			// The sender must be a SnapshotsException. Any other sender makes this cast throw
			// InvalidCastException.
			SnapshotsException exp = (SnapshotsException) sender;
			iCurErrorClass = exp.GetErrorClass();
			iCurErrorCode = exp.GetErrorCode();

			// Check if User wants to processing (Default => Messages)
			if (this._bEnableInternalErrorProcessing == true)
			{
				// process special error stuff (Error-handling is now in this module!!!)
				if (iCurErrorClass == (Int32) ErrorCategory.ErrorCat_Home)
				{
					// Only home-category errors show a dialog. A wrong home mode asks the user to
					// correct the position, where OK resumes and Cancel stops, and other home
					// errors show the exception message with a Stop icon. Errors of any other
					// category raise the event only.
					if (iCurErrorCode == (Int32) HomeErrors.Err_WrongHomeMode)
					{
						strUserMess = "\n\nPlease set the correct position, then press [OK] to continue !\n";
						// The RestoreError event is raised before the resume, so subscribers see
						// the error before ContinueLoadHardwareSettings runs with the stored type
						// and file.
						strMessage = exp.GetErrorText() + strUserMess;

						// process special error handling
						if ( DialogResult.OK == RALVONOMessageBox.Show( strMessage, "Restore-Information", MessageBoxButtons.OKCancel, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1))
							bForceContinue = true;
					}
					else
					{
						// standard error handling
						RALVONOMessageBox.Show(exp.Message, "Restore-Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
					}
				}

				// standard error logging
				if(_OnRestoreError != null)
					_OnRestoreError(sender, ErrorID, strErrorMessage);

				// force Continue
				if (bForceContinue == true)
					this.ContinueLoadHardwareSettings(this._iType, this._sFilename);
			}
		}

		/// <summary>
		/// The parameter named ErrorID carries the step id, and it is passed on unchanged.
		/// </summary>
		private void _theSRWrapper_OnRestoreProgress(Object sender, Int32 ErrorID, String strErrorMessage)
		{
			// standard Progress logging
			this.OnRestoreProgress(sender, ErrorID, strErrorMessage);
		}

		private void OnRestoreProgress(Object sender, Int32 iStepID, String sMessage)
		{
			if(_OnRestoreProgress != null)	
				_OnRestoreProgress(sender, iStepID, sMessage);
		}

		/// <summary>
		/// Save progress and save errors are relayed directly, with no dialogs, and
		/// _bEnableInternalErrorProcessing does not affect them.
		/// </summary>
		private void _theSRWrapper_OnSaveProgress(Object sender, Int32 iStepID, String sMessage)
		{
			if(_OnSaveProgress != null	)
				_OnSaveProgress(sender, iStepID, sMessage);
		}

		private void _theSRWrapper_OnSaveError(Object sender, Int32 ErrorID, String strErrorMessage)
		{
			if(_OnSaveError != null	)
				_OnSaveError(sender, ErrorID, strErrorMessage);
		}

		private void RecallPreferences() 
		{
			// Each value assigned just before a read is the default handed to GetUserPreference
			// when no entry exists: store Always, recall Ask, image mode Live, undo enabled. Enum
			// values are stored as ints under the module's Name.
			this.storeSettings = RecallSettings.Always;
			this.storeSettings = (RecallSettings) theFramework.UserManager.GetUserPreference("SnRStore", (int) this.storeSettings, this.Name);

			this.recallSettings = RecallSettings.Ask;
			this.recallSettings = (RecallSettings) theFramework.UserManager.GetUserPreference("SnRRecall", (int) this.recallSettings, this.Name);

			this.imageMode = ImageModeSettings.Live;
			this.imageMode = (ImageModeSettings) theFramework.UserManager.GetUserPreference("SnRImageMode", (int) this.imageMode, this.Name);

			this.enableUndoRecall = true;
			this.enableUndoRecall = (Boolean) theFramework.UserManager.GetUserPreference("SnREnableUndo", this.enableUndoRecall, this.Name);
		}

		/// <summary>
		/// Writes the same four keys that RecallPreferences reads, so preferences saved by
		/// OnPrefsOK are read back on the next recall.
		/// </summary>
		private void StorePreferences() 
		{
			theFramework.UserManager.SaveUserPreference("SnRStore", (int) this.storeSettings, this.Name);
			theFramework.UserManager.SaveUserPreference("SnRRecall", (int) this.recallSettings, this.Name);
			theFramework.UserManager.SaveUserPreference("SnRImageMode", (int) this.imageMode, this.Name);
			theFramework.UserManager.SaveUserPreference("SnREnableUndo", this.enableUndoRecall, this.Name);
		}

		private void OnTabPageActivated(Object sender, EventArgs e)
		{
			// update the device panel
			this.UpdateDisplayedDeviceInfo();
		}

		/// <summary>
		/// Maps the radio buttons back to policies. Ask is the fallback when neither Always nor
		/// Never is checked, and Captured is chosen only when the still-after button is checked.
		/// The result is persisted at once.
		/// </summary>
		private void OnPrefsOK(Object sender, EventArgs e)
		{
			// read settings into preferences
			this.storeSettings = RecallSettings.Ask;
			if (this.prefs.alwaysStoreRadioBtn.Checked == true) {
				this.storeSettings = RecallSettings.Always;
			} 
			else if (this.prefs.neverStoreRadioBtn.Checked == true) {
				this.storeSettings = RecallSettings.Never;
			}

			this.recallSettings = RecallSettings.Ask;
			if (this.prefs.alwaysRecallRadioBtn.Checked == true) {
				this.recallSettings = RecallSettings.Always;
			} 
			else if (this.prefs.neverRecallRadioBtn.Checked == true) {
				this.recallSettings = RecallSettings.Never;
			}

			this.imageMode = ImageModeSettings.Live;
			if (this.prefs.stillAfterRadioBtn.Checked == true) 
			{
				this.imageMode = ImageModeSettings.Captured;
			} 

			this.enableUndoRecall = prefs.enableUndoCheckbox.Checked;

			// save preferences
			this.StorePreferences();
		}

		/// <summary>
		/// Turns an XML element name into a display label. It lowercases and trims the name, turns
		/// '_' and '-' into spaces, and capitalises the first letter after each separator and at
		/// the start. For example, "MOTOR_POS" becomes "motor_pos" and then "Motor Pos".
		/// </summary>
		string Beautify(string parseBlock)
		{
			parseBlock = parseBlock.ToLower().Trim();

			bool bCapitalise = true;
			char[] chars = parseBlock.ToCharArray();

			for (int ix = 0; ix < chars.Length; ++ix) 
			{
				if (chars[ix] == '_' || chars[ix] == '-') 
				{
					chars[ix] = ' ';
					// A separator only sets the flag, so for "x--y" the character that gets
					// capitalised is the 'y', giving "X  Y".
					bCapitalise = true;
				} 
				else if (bCapitalise == true) 
				{
					chars[ix] = Char.ToUpper(chars[ix]);
					bCapitalise = false;
				}
			}

			return (new string(chars));
		}

		void Parse(ref StringBuilder parsedInfo, XmlNode node)
		{
			Parse(ref parsedInfo, node, 0);
		}

		/// <summary>
		/// Appends one line per element, as an indented beautified name plus ": desc" when a desc
		/// attribute exists, and then recurses into the children with depth plus one.
		/// </summary>
		void Parse(ref StringBuilder parsedInfo, XmlNode node, int depth)
		{
			if (node != null) 
			{
				// Runs depth*2 times and appends two spaces each time, giving four spaces per
				// level: a child of the root gets 4 and a grandchild gets 8.
				for (int ix = 0; ix < (depth * 2); ++ix) {
					parsedInfo.Append("  ");
				}

				parsedInfo.Append(Beautify(node.Name));

				XmlNode attr = node.Attributes.GetNamedItem("desc");
				if (attr != null) 
				{
					string desc = attr.Value;
					// The comparison ignores case because ToUpper is applied first. A description
					// equal to the TWAIN image source text is replaced by a fixed device label.
					if (desc.ToUpper() == "TWAIN IMAGE SOURCE") 
					{
						desc = "Alrinor DC500";
					}
					parsedInfo.Append(": " + desc);
				}

				parsedInfo.Append("\r\n");

				int index = 0;
				foreach (XmlNode childNode in node.ChildNodes) 
				{
					// A blank line goes before each child of the root, separating the top-level
					// groups in the output.
					if (depth == 0) 
					{
						parsedInfo.Append("\r\n");
					}

					Parse(ref parsedInfo, childNode, depth + 1);
				}

				if (index > 0) 
				{
					parsedInfo.Append("\r\n");
				}

				index++;
			}
		}

		string ParseSaveRestoreXMLString(string storedInfo) 
		{
			// With XmlResolver set to null, loading does not fetch any external resources such as
			// DTDs or entities.
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			StringReader reader = new StringReader(storedInfo);
			StringBuilder parsedInfo = new StringBuilder();

			// An XmlException from Load is traced and an empty string is returned, because Parse
			// runs only after a successful load.
			try 
			{
				// read the scripting info
				doc.Load(reader);
				Parse(ref parsedInfo, doc.DocumentElement);
			} 
			catch (XmlException ex)
			{
				IxleNor.Trace(theTraceSwitcher.TraceError, "Message: {0}; Source: {1}; StackTrace: {2}", ex.Message, ex.Source, ex.StackTrace);
			}

			// return the parsed data
			return parsedInfo.ToString();
		}

		void UpdateDisplayedDeviceInfo()
		{
			try
			{
				string xmlDesc = null;

				// Without an active thumbnail the method returns early, leaving the panel's
				// previous text and button state as they were.
				if ( this.theFramework.GUIManager.ImageViewer.ImageGallery.ActiveThumbnail == null )
					return;

				string filename = GetSaveRecallFileName(this.theFramework.GUIManager.ImageViewer.ImageGallery.ActiveThumbnail.ImageFilename);

				// When no settings file exists, the button is disabled and the text is cleared.
				if (this._theSRWrapper != null && File.Exists(filename)) 
				{
					xmlDesc = GetXMLDescription(filename);

					this.devicePanel.recallBtn.Enabled = true; // will be disabled if there is not a valid recall device saved

					// An empty or "???" description disables recall and shows that raw text
					// instead of a parsed tree.
					if (xmlDesc.Length == 0 || xmlDesc == "???")
					{
						this.devicePanel.recallBtn.Enabled = false;
						this.devicePanel.deviceDesc.Text = xmlDesc;
					}
					else
					{
						this.devicePanel.deviceDesc.Text = ParseSaveRestoreXMLString(xmlDesc);
					}
				}
				else
				{
					this.devicePanel.recallBtn.Enabled = false;
					this.devicePanel.deviceDesc.Text = "";
				}
			}
			catch(System.Exception ex)
			{
				IxleNor.Trace(theTraceSwitcher.TraceError, ex.Message);
			}
		}


		/// <summary>
		/// Prefers the .snr file beside the image and falls back to the .xml name: "a.tif" gives
		/// "a.snr", or "a.xml" when "a.snr" does not exist. The fallback is not checked for
		/// existence, so callers test File.Exists themselves.
		/// </summary>
		private static String GetSaveRecallFileName(String fileName)
		{
			String filename = Path.ChangeExtension(fileName, SandRExt);

			// try old format of save recall files
			if ( !File.Exists(filename) )
				filename = Path.ChangeExtension(filename, ".xml");

			return filename;
		}

		private void recallBtn_Click(Object sender, EventArgs e)
		{
			// Any exception in the recall sequence, including a failed undo snapshot, hides the
			// undo button.
			try
			{
				if (this.enableUndoRecall == true) 
				{
					// The snapshot is written before LoadHardwareSettings can prompt, so it exists
					// even if the user then declines the recall.
					this._theSRWrapper.SaveHardwareSettings(((int) SRTYPE.STATE), this.previousSettingsFile);
				}

				Boolean recalled = false;

				if ( this.theFramework.GUIManager.ImageViewer.ImageGallery.ActiveThumbnail != null )
				{
					String filename = GetSaveRecallFileName(this.theFramework.GUIManager.ImageViewer.ImageGallery.ActiveThumbnail.ImageFilename);

					recalled = this.LoadHardwareSettings(((int) SRTYPE.STATE), filename);
				}

				// Undo is offered only when it is enabled and LoadHardwareSettings reported the
				// recall as permitted.
				this.ShowUndoButton(this.enableUndoRecall && recalled);
			}
			catch 
			{
				// recall failed
				this.ShowUndoButton(false);
			}
		}

		/// <summary>
		/// Visibility and enabled state always change together, so a hidden undo button can never
		/// be clicked.
		/// </summary>
		void ShowUndoButton(Boolean show)
		{
			this.devicePanel.undoButton.Visible = show;
			this.devicePanel.undoButton.Enabled = show;
		}

		private void undoButton_Click(Object sender, EventArgs e)
		{
			// Hidden first, so each snapshot can be undone from the button only once.
			this.ShowUndoButton(false);

			try
			{
				// Calls the wrapper directly, which skips the Always/Ask/Never recall prompt.
				this._theSRWrapper.LoadHardwareSettings(((int) SRTYPE.STATE), this.previousSettingsFile);
			}
			catch(VelmeTro.HardwareModel.Exception ex) 
			{
				IxleNor.Trace(true, "Can't undo recall.\nReason: {0}", ex.GetErrorText());
			}

			// RecallPerformed and the live-mode switch happen even when the undo load failed.
			this.OnRecallPerformed();

			if(this.imageMode == ImageModeSettings.Live)
				this.theFramework.GUIManager.ActiveWorkflowItem = WorkflowTopic.LiveMode;
		}

		private void ImageViewer_GrabbedImageSaved(Object sender, GrabbedImageSavedEventArgs e)
		{
			// For example, "grab01.bmp" becomes "grab01.snr", the name GetSaveRecallFileName looks
			// for first. The save still follows the storeSettings gate.
			String filename = Path.ChangeExtension(e.Filename, SandRExt);
			this.SaveHardwareSettings(((int) SRTYPE.STATE), filename);
		}

		/// <summary>
		/// Rereads the stored preferences first, so radio button changes from an earlier showing
		/// that were never confirmed with OK are discarded before the controls are set.
		/// </summary>
		private void prefsView_PreferencesAboutToBeShown(object sender, EventArgs e)
		{
			this.RecallPreferences();

			switch (this.storeSettings) {
				case RecallSettings.Always:
					this.prefs.alwaysStoreRadioBtn.Checked = true;
					break;
				case RecallSettings.Ask:
					this.prefs.askStoreRadioBtn.Checked = true;
					break;
				case RecallSettings.Never:
					this.prefs.neverStoreRadioBtn.Checked = true;
					break;
			}
			switch (this.recallSettings) {
				case RecallSettings.Always:
					this.prefs.alwaysRecallRadioBtn.Checked = true;
					break;
				case RecallSettings.Ask:
					this.prefs.askRecallRadioBtn.Checked = true;
					break;
				case RecallSettings.Never:
					this.prefs.neverRecallRadioBtn.Checked = true;
					break;
			}
			switch (this.imageMode) {
				case ImageModeSettings.Captured:
					this.prefs.stillAfterRadioBtn.Checked = true;
					break;
				case ImageModeSettings.Live:
					this.prefs.liveAfterRadioBtn.Checked = true;
					break;
			}

			this.prefs.enableUndoCheckbox.Checked = this.enableUndoRecall;
		}
	}
}
