using System;
using System.Drawing;
using System.Windows.Forms;


namespace VelmeTro.Framework.MicBasicControlGUI
{
	/// <summary>
	/// Summary description for MicBasicControlNewGUIClass.
	/// </summary>
	public class MicBasicControlNewGUIClass : System.Windows.Forms.UserControl
	{
        	private System.Drawing.Point _pHostLocation = new System.Drawing.Point(0,0);
        	public string m_sHelpfile="";
        	public string m_strToolbarButtonText="?";
        	public MicComponentBaseClass _theMicComponent;

		/// <summary>
		/// This is only stored here. The container classes set it through SetHostLocation.
		/// </summary>
		public System.Drawing.Point HostLocation
		{
			get
			{               
                		return _pHostLocation;				
			}

			set
			{
				_pHostLocation = value;
				
			}
		}

		public MicBasicControlNewGUIClass()
		{
						
		}
        
        
        	///ATTENTION: These two functions are quiet radical but at this time a necessary compromise.  
		/// Controls have to be inherited from GUILibs MicBasicControlNewGUIClass. This class inherits
		///  from UserControl like all other GUIs as well but MicBasicControlNewGUIClass contains a pointer
		/// to MicComponentBase. Therefore a conceptually unclear mechanism has been crafted into the controls
		///themselves.
		public virtual void AttachToMicroscopeComponent(MicComponentBaseClass miccomp)
		{
		}

		/// <summary>
		/// The base returns true. Activate, Deactivate, AttachToMicroscopeComponent and
		/// EnableControl are empty hooks for derived controls.
		/// </summary>
		public virtual bool Initialise()
		{
			return true;		
		}

		public virtual void Activate()
		{
		}

		public virtual void Deactivate()
		{
		}
		
		private void InitializeComponent()
		{
			this.Font = VelmeTro.General.FontHelper.GetUnivers57Font(9, FontStyle.Bold);
			// 
			// MicBasicControlNewGUIClass
			// 
			this.Name = "MicBasicControlNewGUIClass";
		}

		// Toggles access to this control/panel inside Tabs, Panels, PopOuts, etc
		public virtual void EnableControl(bool bState)
		{
		}
					
		/// <summary>
        /// Helper method for subscribing event handlers and which is aware of the the thread
	    	/// If a invoke is required the call will be queued to be happen in main GUI thread 
        	/// </summary>
        	/// <param name="method">The method being called</param>
        	/// <param name="args">The arguments to pass to the method</param>
        	/// <returns>true if the call is queued, false if not</returns>
        	protected bool InvokeSelf( Delegate method, params object[] args )
        	{
            		// Use this at the top of a handler as "if (InvokeSelf(handler, args))
            		// return;", so the body runs once, on the UI thread. With no window handle
            		// yet, InvokeRequired is false and the call runs on the calling thread.
            		if( !InvokeRequired )
                		return false;
            		//Invokes an anonymous delegate asynchronously on the thread which owns the underlying window handle of the control             
			BeginInvoke( method, args ); 
            		// The call is queued, not awaited, so the caller must not rely on its effects.
            		return true;
        	}


	}
}
