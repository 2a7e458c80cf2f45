/*
 * Model for autofocusing that, in Initialise, creates the hardware wrapper, camera and
 * microscope-control plugins, then builds the method collection and the controller. The order
 * matters: the wrapper and camera must exist before InitAFMethods, because CreateHardwareAutoFocus
 * hands them to the new method. Methods and Controller stay null until Initialise has run; if it
 * throws part way, they can remain null while some plugins already exist. Destroy hands each
 * created plugin back to the plugin manager.
 */
namespace VelmeTro.Framework.AutoFocusing {
    using System;
	using System.Resources;
	using System.Diagnostics;

	using VelmeTro.Framework.Diagnostics;

	/// <summary>
	/// Summary description for AutoFocusModel.
	/// </summary>
	public class AutoFocusModel : BaseModel {
		public AutoFocusModel() {
			m_trace = new TraceSwitch("AutoFocusModel", "The Alrinor 'AutoFocusModel' Tracer");
			IxleNor.Enter(m_trace.TraceVerbose, "AutoFocusModel.AutoFocusModel()");
			IxleNor.Trace(m_trace.TraceVerbose, @"$Header: /RALVONO/Models/AutoFocusModel/AutofocusModel.cs 2     10/12/04 12:37 jsmith $");

			csName = "AutoFocusModel";
			InitDataMember();
			IxleNor.Leave(m_trace.TraceVerbose, "AutoFocusModel.AutoFocusModel()");
		}

		#region Member functions
		/// <summary>
		/// Initialize function
		/// </summary>
		public override void Initialise() {
			IxleNor.Enter(m_trace.TraceVerbose, "AutoFocusModel.Initialise()");
			base.Initialise();

			try {
				// Created first because CreateHardwareAutoFocus needs it.
				hwModelWrp = theFramework.PluginManager.CreatePlugin("HWModelWrp", ownerApp) as HWModelWrp;

				m_imageSource = theFramework.PluginManager.CreatePlugin("CameraHWModel", ownerApp) as CameraHWModel;
				// The camera is only initialised when the plugin was created as a CameraHWModel. A
				// null camera is still passed to the focus method later.
				if(ImageSource != null) {
					ImageSource.InitialiseImageSource();
				}

				m_mcm = theFramework.PluginManager.CreatePlugin("MicControlModel", ownerApp) as MicControlModel;
				if(MCM != null) {
					MCM.ConnectToHardware();
				}

				// Must follow the plugin creation above. An exception here means the controller is
				// never created.
				InitAFMethods();
				m_controller = new AutoFocusController();
			} catch(System.Exception ex) {
				IxleNor.Trace(true, "Message: {0};\n  Source: {1};\n  StackTrace: {2}", ex.Message, ex.Source, ex.StackTrace);
				throw;
			}
			IxleNor.Leave(m_trace.TraceVerbose, "AutoFocusModel.Initialise()");
		}

		public override void Destroy() {
			IxleNor.Enter(m_trace.TraceVerbose, "AutoFocusModel.Destroy()");
			base.Destroy();

			// Only plugins that were actually created are destroyed. The method collection and
			// controller are not touched.
			if(ImageSource != null) {
				theFramework.PluginManager.DestroyPlugin(ImageSource);
			}

			if(MCM != null) {
				theFramework.PluginManager.DestroyPlugin(MCM);
			}

			if(hwModelWrp != null) {
				theFramework.PluginManager.DestroyPlugin(hwModelWrp);
			}

			IxleNor.Leave(m_trace.TraceVerbose, "AutoFocusModel.Destroy()");
		}

		/// <summary>
		/// SelfTest function
		/// </summary>
		public override void SelfTest() {
			IxleNor.Enter(m_trace.TraceVerbose, "AutoFocusModel.SelfTest()");
			IxleNor.Leave(m_trace.TraceVerbose, "AutoFocusModel.SelfTest()");

		}

		/// <summary>
		/// Null until Initialise has built it.
		/// </summary>
		public AutoFocusMethodCollection Methods {
			get {
				return m_methods;
			}
		}

		/// <summary>
		/// Null until Initialise has finished.
		/// </summary>
		public AutoFocusController Controller {
			get {
				return m_controller;
			}
		}

		/// <summary>
		/// Init member data for me
		/// </summary>
		private void InitDataMember() {
			IxleNor.Enter(m_trace.TraceVerbose, "AutoFocusModel.InitDataMember()");
			m_resources = new ResourceManager(
			  "VelmeTro.Framework.Resources.AutofocusModelStrings",  // use full name 
			  System.Reflection.Assembly.GetExecutingAssembly());  // look for resourses in this Assembly
			IxleNor.Leave(m_trace.TraceVerbose, "AutoFocusModel.InitDataMember()");
		}

		private void InitAFMethods() {
			IxleNor.Enter(m_trace.TraceVerbose, "AutoFocusMod.InitAFMethods()");

			// Create AutoFocusMethod collection
			m_methods = new AutoFocusMethodCollection();

			// For each method setup
			m_methods.Add(CreateHardwareAutoFocus());

			IxleNor.Leave(m_trace.TraceVerbose, "AutoFocusMod.InitAFMethods()");
		}

		/// <summary>
		/// The method is returned and added to the collection even when the wrapper is missing. In
		/// that case it is left uninitialised and only an error trace records it.
		/// </summary>
		private AutoFocusMethod CreateHardwareAutoFocus() {
			IxleNor.Enter(m_trace.TraceVerbose, "AutoFocusModel.CreateHardwareAFM()");

			HardwareAutoFocus method = new HardwareAutoFocus();

			if(hwModelWrp != null) {
				method.Initialise(m_imageSource, hwModelWrp);
			} else {
				IxleNor.Trace(m_trace.TraceError, "Create HWModelWrp FAILED.");
			}

			IxleNor.Leave(m_trace.TraceVerbose, "AutoFocusModel.CreateHardwareAFM()");
			return method;
		}
		#endregion

		#region Private properties
		private CameraHWModel ImageSource {
			get {
				return m_imageSource;
			}
		}

		private MicControlModel MCM {
			get {
				return m_mcm;
			}
		}
		#endregion Private properties

		#region Private members

		// My members
		// ... member of AFMethod list
		private AutoFocusMethodCollection m_methods;

		private AutoFocusController m_controller;

		private ResourceManager m_resources;
		private System.Diagnostics.TraceSwitch m_trace;

		private CameraHWModel m_imageSource;
		private MicControlModel m_mcm;

		// Instance of HWModelWrp
		private HWModelWrp hwModelWrp;

		#endregion Private members
	}
}
