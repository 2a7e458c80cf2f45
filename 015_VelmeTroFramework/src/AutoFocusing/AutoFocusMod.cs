/*
 * Wires an autofocus view, model and camera plugin together inside a framework module. Initialise
 * creates the three plugins and attaches handlers only when all three were created. View events
 * then drive the model's controller, and the method collection's step and completion events drive
 * the view's progress display. When a focus finishes, and when the tab is activated, the camera is
 * returned to live imaging. Destroy detaches the handlers and hands the plugins back to the plugin
 * manager.
 */
namespace VelmeTro.Framework.AutoFocusing {
	using System;
	using System.Collections.Specialized;
	using System.Diagnostics;
	using System.Drawing;
	using System.Resources;

	using VelmeTro.Framework.Diagnostics;

	public class AutoFocusMod : BaseModule {
		public AutoFocusMod() {
			m_trace = new TraceSwitch("AutoFocusMod", "The Alrinor 'AutoFocusMod' Tracer");
			IxleNor.Enter(m_trace.TraceVerbose, "AutoFocusMod::AutoFocusMod()");
			IxleNor.Trace(m_trace.TraceVerbose, @"$Header: /RALVONO/Modules/AutoFocusMod/AutoFocusMod.cs 1     10/12/04 13:54 jsmith $");

			csName = "AutoFocusMod";
			InitDataMember();
			IxleNor.Leave(m_trace.TraceVerbose, "AutoFocusMod::AutoFocusMod()");
		}

		#region Memeber function
		public override void Destroy() {
			IxleNor.Enter(m_trace.TraceVerbose, "AutoFocusMod::Destroy()");
			base.Destroy();

			// Each plugin is checked separately because Initialise may have created only some of
			// them.
			if(m_imageSource != null) {
				theFramework.PluginManager.DestroyPlugin(m_imageSource);
			}

			if(m_model != null) {
				// Detach events

				m_model.Methods.StepCompleted -= new EventHandler(selectedMethod_StepCompleted);
				m_model.Methods.FocusCompleted -= new EventHandler(selectedMethod_FocusCompleted);

				theFramework.PluginManager.DestroyPlugin(m_model);
				// destroy this model
			}

			if(m_view != null) {
				// destroy all the view that we need  
				m_view.StartClicked -= new EventHandler(view_StartClicked);
				m_view.SelectedMethodChanged -= new EventHandler(selectedMethodChanged);

				theFramework.PluginManager.DestroyPlugin(m_view);
			}

			IxleNor.Leave(m_trace.TraceVerbose, "AutoFocusMod::Destroy()");
		}

		public override void Initialise() {
			IxleNor.Enter(m_trace.TraceVerbose, "AutoFocusMod::Initialise()");
			base.Initialise();

			try {
				// The as casts yield null for a plugin of another type. In that case the check
				// below skips all wiring and the module stays inert.
				m_view = theFramework.PluginManager.CreatePlugin("AutoFocusView", ownerApp) as AutoFocusView;
				m_model = theFramework.PluginManager.CreatePlugin("AutoFocusModel", ownerApp) as AutoFocusModel;
				m_imageSource = theFramework.PluginManager.CreatePlugin("CameraHWModel", ownerApp) as CameraHWModel;

				if(m_view != null && m_model != null && m_imageSource != null) {
					// Set up
					m_imageSource.InitialiseImageSource();

					// Attach events to the view
					m_view.StartClicked += new EventHandler(view_StartClicked);
					m_view.SelectedMethodChanged += new EventHandler(selectedMethodChanged);					
					m_view.AutoFocusTab.Activated += new EventHandler(tab_Activate);
					m_view.SetupChanged += new EventHandler(view_SetupChanged);

					// Attach events to the model
					m_model.Methods.StepCompleted += new EventHandler(selectedMethod_StepCompleted);
					m_model.Methods.FocusCompleted += new EventHandler(selectedMethod_FocusCompleted);

					// Set them up as needed
					m_view.Methods = m_model.Methods;
				}
			} catch(System.Exception ex) {
				IxleNor.Trace(true, "Message: {0}; Source: {1}; StackTrace: {2}", ex.Message, ex.Source, ex.StackTrace);
				// The bare throw keeps the original stack trace after it has been logged.
				throw;
			}
			IxleNor.Leave(m_trace.TraceVerbose, "AutoFocusMod::Initialise()");
		}

		public override void SelfTest() {
			IxleNor.Enter(m_trace.TraceVerbose, "AutoFocusMod::SelfTest()");
			IxleNor.Leave(m_trace.TraceVerbose, "AutoFocusMod::SelfTest()");
		}

		public override void Deactivate() {
			IxleNor.Enter(m_trace.TraceVerbose, "AutoFocusMod::Deactivate()");
			IxleNor.Leave(m_trace.TraceVerbose, "AutoFocusMod::Deactivate()");
		}

		public override void Activate() {
			IxleNor.Enter(m_trace.TraceVerbose, "AutoFocusMod::Activate()");
			IxleNor.Leave(m_trace.TraceVerbose, "AutoFocusMod::Activate()");
		}

		public override Icon GetIcon() {
			IxleNor.Enter(m_trace.TraceVerbose, "AutoFocusMod::GetIcon()");

			Icon rv;
			// A new ResourceManager is built on each call. GetObject returns null for a missing
			// resource, and that null is traced and returned.
			ResourceManager rm = new ResourceManager(
						"VelmeTro.Framework.Resources.AutoFocusIcons",  // use full name 
						GetType().Assembly);  // look for resourses in this Assembly

			rv = (Icon)(rm.GetObject("MainIcon"));
			IxleNor.Trace(null == rv, "AutoFocusMod::GetIcon() Error Icon load failed!");
			IxleNor.Leave(m_trace.TraceVerbose, "AutoFocusMod::GetIcon() return: {0}", rv);

			return rv;
		}

		public override string GetIconName() {
			IxleNor.Enter(m_trace.TraceVerbose, "AutoFocusMod::GetIconName()");
			string rv = "AutoFocusMod";
			IxleNor.Leave(m_trace.TraceVerbose, "AutoFocusMod::GetIconName() return: {0}", rv);
			return rv;
		}

		#endregion

		#region Private member function
		private void InitDataMember() {
			IxleNor.Enter(m_trace.TraceVerbose, "AutoFocusMod::InitDataMember()");
			m_resource = new ResourceManager(
			  "VelmeTro.Framework.Resources.AutoFocusStrings",  // use full name 
			  System.Reflection.Assembly.GetExecutingAssembly());  // look for resourses in this Assembly
			IxleNor.Leave(m_trace.TraceVerbose, "AutoFocusMod::InitDataMember()");
		}

		/// <summary>
		/// Each step of any method in the collection advances the view's progress by one.
		/// </summary>
		private void selectedMethod_StepCompleted(object sender, EventArgs e) {
			m_view.IncrementProgress();
		}

		/// <summary>
		/// The focus has ended, so the view is finished and the camera goes back to live.
		/// </summary>
		private void selectedMethod_FocusCompleted(object sender, EventArgs e) {
			m_view.Complete();
			StartLive();
		}

        /// <summary>
        /// Maps a method's runtime type to the control type that the view shows for it, building
        /// the map on first use. Keys are matched on the exact Type, so a subclass of
        /// HardwareAutoFocus is not found, and any unmapped type returns null.
        /// </summary>
        private Type GetTypeForMethod(Type type)
        {
            if (m_methodMap == null)
            {
                m_methodMap = new System.Collections.Specialized.HybridDictionary();
                m_methodMap.Add(typeof(HardwareAutoFocus), typeof(HWFocusControl));
            }
            if (m_methodMap.Contains(type))
                return (Type)m_methodMap[type];
            return null;
        }

		private void StartLive() {
			// With no camera, nothing changes.
			if(m_imageSource != null && m_imageSource.HasCamera) {
				if(!m_imageSource.IsLive) {
					((BasePlugin)m_imageSource).Initialise();
					theFramework.GUIManager.ImageViewer.State = ImageViewerState.Live;
					m_imageSource.StartLive();
				}

				// Even when the camera was already live, the viewer is forced into the Live state.
				if(theFramework.GUIManager.ImageViewer.State != ImageViewerState.Live) {
					theFramework.GUIManager.ImageViewer.State = ImageViewerState.Live;
				}
			}
		}
		#endregion

		#region AutoFocusMod events
		private void tab_Activate(object sender, EventArgs e) {
			StartLive();
		}

		private void view_StartClicked(object sender, EventArgs e) {
			// When the controller cannot start, the click is ignored. Otherwise the view is
			// switched to its started state before Start runs.
			if(m_model.Controller.CanStart) {
				m_view.Started();
				m_model.Controller.Start();
			}
		}

		private void selectedMethodChanged(object sender, System.EventArgs e) {
			MethodEventArgs mea = e as MethodEventArgs;
			// Event data of any other type is ignored.
			if(mea != null) {
				AutoFocusMethod method = mea.Method;
				m_model.Controller.SelectedMethod = method;
				m_view.ShowControl(GetTypeForMethod(method.GetType()));

				// enable or disable the start button
				m_view.CanStart = m_model.Controller.CanStart;

				// A synchronous method reports one step, so its progress range is 0 to 1.
				if(!method.IsAsynchronous) {
					// default start and end are 0, so there's a single step
					m_view.ProgressMax = 1;
				}
			}
		}

		private void view_SetupChanged(object sender, EventArgs e) {
			AutoFocusSetupEventArgs asea = e as AutoFocusSetupEventArgs;
			if(asea != null) {
				// The setup is forwarded only when the selected method implements IAutoFocusSetup.
				// Where AutoFocusMethod's own implementation applies, the value is discarded.
				IAutoFocusSetup method = m_model.Controller.SelectedMethod as IAutoFocusSetup;
				if(method != null) {
					method.Setup = asea.Setup;
				}
			}
		}
		#endregion

		#region Private members
		CameraHWModel m_imageSource;
		AutoFocusModel m_model;
		AutoFocusView m_view;

		ResourceManager m_resource;
		TraceSwitch m_trace;
		#endregion
        #region Private Variable
        /// <summary>
        /// Built lazily by GetTypeForMethod.
        /// </summary>
        private HybridDictionary m_methodMap;
        #endregion
	}
}
