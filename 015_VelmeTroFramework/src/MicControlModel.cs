/*
 * Sets up a plugin model that reaches the microscope hardware through a component factory. Both
 * constructors set up tracing, the model name and the resource manager. Initialise stores the main
 * form as the timer synchronisation object, creates the HWModelWrp plugin, wraps it in an
 * MCMClassFactory, and then creates the camera and calibration plugins. HardwareConnected,
 * ConnectToHardware, GetMcmObject and ILAxis use the factory without a null check, so Initialise
 * must run first. Destroy releases the axis, the factory and the three plugins.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Reflection;
using VelmeTro.Framework.Diagnostics;
using VelmeTro.Framework.MicControl;


namespace VelmeTro.Framework
{
	public class MicControlModel : BaseModel
	{
		#region docastyle(ignore) declarations

		// Note: The following declarations should be used only in this file.

		private ResourceManager theResourceManager;
		private System.Diagnostics.TraceSwitch theTraceSwitcher;
		private HWModelWrp hwModelWrpObject;
		private VelmeTro.Framework.MicControl.MCMClassFactory factory;
		/// <summary>
		/// Created on first read of ILAxis, once the factory has a Root; Destroy calls its Destroy
		/// when it exists.
		/// </summary>
		private VelmeTro.Framework.MicControl.ILAxis m_ilAxis;
		// methods that expose singleton instances of common classes
		private static CameraHWModel imageSource;
		private static CalibrationModel calibModel;
 
		#endregion

		// Synchronization object used by all event handlers in the RALVONOFramework for timers
		private static ISynchronizeInvoke timerSyncObject = null;	

		#region Public methods

		public MicControlModel()
		{
			theTraceSwitcher = new System.Diagnostics.TraceSwitch("MicControlModel",
				"The Alrinor 'MicControlModel' Tracer");

			IxleNor.Enter(theTraceSwitcher.TraceVerbose,
				"MicControlModel.MicControlModel()");
			IxleNor.Trace(theTraceSwitcher.TraceVerbose, 
				"$Header: /RALVONO/Models/MicControlModel/MicControlModel.cs 16    8/03/05 8:40 asmith $");

			csName = "MicControlModel";
			InitDataMember();
			
			IxleNor.Leave(theTraceSwitcher.TraceVerbose,
				"MicControlModel.MicControlModel()");
		}
 
		/// <summary>
		/// Does the same setup as the parameterless constructor; parameterInfo is only written to
		/// the trace.
		/// </summary>
		public MicControlModel(PluginParamBase parameterInfo)
		{
			theTraceSwitcher = new System.Diagnostics.TraceSwitch("MicControlModel",
				"The Alrinor 'MicControlModel' Tracer");

			IxleNor.Enter(theTraceSwitcher.TraceVerbose,
				"MicControlModel.MicControlModel( aryAdditionalParameter({0}) )", 
				parameterInfo);
			IxleNor.Trace(theTraceSwitcher.TraceVerbose, 
				"$Header: /RALVONO/Models/MicControlModel/MicControlModel.cs 16    8/03/05 8:40 asmith $");

			csName = "MicControlModel";
			InitDataMember();

			IxleNor.Leave(theTraceSwitcher.TraceVerbose,
				"MicControlModel.MicControlModel(...)");
		}

		public override void Destroy()
		{
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "MicControlModel.Destroy()");

			// The base class is torn down first, then the axis and the factory, and the plugins
			// created in Initialise are released last.
			base.Destroy();

            if (m_ilAxis != null)
                m_ilAxis.Destroy();
			// If Initialise did not run, factory is null here and is skipped.
			if (factory != null)
				factory.DeInitialise();

			theFramework.PluginManager.DestroyPlugin(imageSource);		
			theFramework.PluginManager.DestroyPlugin(hwModelWrpObject);
			theFramework.PluginManager.DestroyPlugin(calibModel);

            IxleNor.Leave(theTraceSwitcher.TraceVerbose, "MicControlModel.Destroy()");

		}

		public override void SelfTest()
		{
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "MicControlModel.SelfTest()");

			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "MicControlModel.SelfTest()");
		}

		public override void Initialise()
		{	
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "MicControlModel.Initialise()");
			base.Initialise();

			try
			{
				// get RALVONO main application form reference for Invoke
				timerSyncObject = theFramework.GUIManager.GetMainForm();
				
				// manage reference counting by object model
				hwModelWrpObject = 
					theFramework.PluginManager.CreatePlugin("HWModelWrp", ownerApp) as HWModelWrp;				
				// A null plugin is only traced and Initialise goes on, so the factory below is
				// built over a null wrapper.
				if(hwModelWrpObject == null)
				{ string str = "PluginManager.CreatePlugin(\"HWModelWrp\", ownerApp ) returned null";
					IxleNor.Trace(true, str);
				}

				// Initialise and Retain a reference to the component factory (enables controlling Splash Screen)
				factory = new MCMClassFactory(hwModelWrpObject);

				// Need to setup model capturing and imaging here before Events subscribed...
				imageSource = 
					theFramework.PluginManager.CreatePlugin("CameraHWModel", ownerApp) as CameraHWModel;				
				// As with the wrapper, a missing camera plugin leaves the static ImageSource null
				// without stopping Initialise.
				if(imageSource == null)
				{ string str = "PluginManager.CreatePlugin(\"CameraHWModel\", ownerApp ) returned null";
					IxleNor.Trace(true, str);
				}

                calibModel = 
					theFramework.PluginManager.CreatePlugin("CalibrationModel", ownerApp) as CalibrationModel;				
				if(calibModel == null)
				{ string str = "PluginManager.CreatePlugin(\"CalibrationModel\", ownerApp ) returned null";
					IxleNor.Trace(true, str);
				}

			}
			catch(System.Exception ex)
			{ IxleNor.Trace(true, "Message: {0};\n  Source: {1};\n  StackTrace: {2}", 
				  ex.Message, ex.Source, ex.StackTrace);
			  // A bare throw keeps the original stack trace after it has been logged.
			  throw;     //rethrow the exception
			}

			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "MicControlModel.Initialise()");
		} 		

		#endregion 

		#region Properties

		internal static CameraHWModel ImageSource
		{
			get
			{
				return imageSource;
			}
		}

		internal static ISynchronizeInvoke TimerSynchronizationObject
		{
			get
			{
				return timerSyncObject;
			}
		}
 
		public virtual bool HardwareConnected
		{
			get 
			{
				// The factory is read without a null check, so this property needs Initialise to
				// have run first.
				return factory.HardwareConnected;		
			}
		}

		public virtual void ConnectToHardware() 
		{ 	
			// eg. 'error' timers in HMW may cause multiple calls
			if(!HardwareConnected )
			{
				// Initialises the factory only when it reports no connection, so repeated calls do
				// nothing once connected.
				factory.Initialise();
			}
		}

		/// <summary>
		/// Splash Screen display control
		/// </summary>
		public bool SplashScreenEnabled
		{
			get 
			{
				// Before Initialise there is no factory, so the splash screen reads as enabled and
				// the setter below ignores the value.
				bool result = true;
				if(factory != null)
				{
					result = factory.SplashScreenEnabled; 
				}
				return result;
			}
			set 
			{
				if(factory != null)
				{
					factory.SplashScreenEnabled = value;
				}
			}
		}

		public IMcmComponent GetMcmObject( String componentIdentifier)
		{
			// Passing null for the component type leaves the choice of type to the factory.
			return GetMcmObject(componentIdentifier, null);
		}

		public IMcmComponent GetMcmObject( String componentIdentifier, IMcmComponentType componentType)
		{
			return factory.GetObject(componentIdentifier, componentType);
		}

		/// <summary>
		/// The root (LF2L1 software root node for native HWModel) 
		/// for the Alrinor native hardware interface model
		/// </summary>
		/// 
		public VelmeTro.HardwareModel.Unit RootHardwareUnit
		{
			get 
			{
				VelmeTro.HardwareModel.Unit unit = null;
				if(factory != null)
				{ unit = factory.RootHardwareUnit; }
				return unit;
			}
		}

		/// <summary>
		/// Reads the ILAxis property, so checking this can build and cache the axis as a side
		/// effect.
		/// </summary>
		public bool HasIlAxis
		{ get{ return ILAxis != null; } }

		public virtual ILAxis ILAxis
		{
			get 
			{ 
				// While factory.Root is null this returns null and tries again on the next read.
				// Once an axis is built it is cached and reused.
				if(m_ilAxis == null && factory.Root != null)
				{ m_ilAxis = new ILAxis(factory.Root); }
				return m_ilAxis;
			}
		}

		public static CalibrationModel CalibrationModel
		{
			get 
			{	return calibModel;  }
		}

		#endregion

		protected void InitDataMember()
		{
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "MicControlModel.InitDataMember()");

			// The base name is joined into "VelmeTro.Framework.Resources.MicControlModelStrings"
			// and looked up in this assembly.
			theResourceManager = new ResourceManager("VelmeTro.Framework."
				+ "Resources.MicControlModelStrings", Assembly.GetExecutingAssembly());
 
			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "MicControlModel.InitDataMember()");
		}
 
	}
}
