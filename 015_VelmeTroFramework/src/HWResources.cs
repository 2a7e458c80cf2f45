using System.Diagnostics;
using System.Reflection;
using System.Resources;

using VelmeTro.Framework.Diagnostics;


namespace VelmeTro.Framework
{
	/// <summary>
	///  This file contains resources that are common to all hardware components in the CORE product.
	/// </summary>
	public class HWResources
	{
		protected TraceSwitch theTraceSwitcher;
		protected ResourceManager theResouceManager = null;

		/// <summary>
		/// The constructor. It invokes the setting of data members.
		/// </summary>
		public HWResources()
		{
			// The switch name "HWResources" is the key a configuration file uses to set this
			// tracer's level. Every trace call in this class is gated by TraceVerbose.
			theTraceSwitcher = new TraceSwitch("HWResources", "The Alrinor 'HWResources' Tracer");
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "HWResources::HWResources()");
			IxleNor.Trace(theTraceSwitcher.TraceVerbose, "$Header: /RALVONO/Libraries/HWResources/HWResources.cs 1     27/01/03 15:50 Doe-j $");
                        // InitDataMember traces through theTraceSwitcher, so the switch has to be
                        // created before this call.
                        InitDataMember();
			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "HWResources::HWResources()");
		}

		/// <summary>
		/// This method initializes the data member of this class.
		/// </summary>
		protected void InitDataMember()
		{
			IxleNor.Enter(theTraceSwitcher.TraceVerbose, "HWResources::InitDataMember()");
            // The base name must match the embedded resource name in this assembly. A mismatch
            // does not fail here; it fails at the first string lookup.
            theResouceManager = new ResourceManager("VelmeTro.Framework.Resources.HWResourcesStrings", Assembly.GetExecutingAssembly());
			IxleNor.Leave(theTraceSwitcher.TraceVerbose, "HWResources::InitDataMember()");
		}
	}
}
