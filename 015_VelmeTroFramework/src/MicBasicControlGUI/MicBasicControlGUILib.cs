using System.Diagnostics;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

using VelmeTro.Framework.Diagnostics;


namespace VelmeTro.Framework.MicBasicControlGUI
{
    	/// <summary>
	/// Summary description for resource generation
	/// .
	/// </summary>
	
	
	
	public class MicBasicControlGUILib
	{
		protected TraceSwitch theTraceSwitcher;	
		protected ResourceManager theResouceManager = null;


		/// <summary>
		/// The constructor. It invokes the setting of data members.
		/// </summary>
		public MicBasicControlGUILib()
		{
			// The switch name "MicBasicControlGUILib" is the key a configuration file uses to set
			// this tracer's level. All trace calls here are gated by TraceVerbose.
			theTraceSwitcher = new TraceSwitch("MicBasicControlGUILib", "The Alrinor 'MicBasicControlGUILib' Tracer");
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "MicBasicControlGUILib.MicBasicControlGUILib()");
			IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /Test Code/Test Libraries/MicBasicControlGUILib/MicBasicControlGUILib.cs 1     25/09/03 11:47 Roe-k $");
			
			// InitDataMember traces through theTraceSwitcher, so the switch must already exist.
			InitDataMember();
			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "MicBasicControlGUILib.MicBasicControlGUILib()");
		}

		/// <summary>
		/// This method initializes the data member of this class.
		/// </summary>
		protected void InitDataMember()
		{
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "MicBasicControlGUILib.InitDataMember()");
            		// The base name uses the namespace VelmeTro.Framework.MicBasicControlGUILib,
            		// which is not this class's namespace. It has to match the embedded resource
            		// name.
            		theResouceManager = new ResourceManager("VelmeTro.Framework.MicBasicControlGUILib.MicBasicControlGUILibStrings", Assembly.GetExecutingAssembly());
			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "MicBasicControlGUILib.InitDataMember()");
		}
	}
}
