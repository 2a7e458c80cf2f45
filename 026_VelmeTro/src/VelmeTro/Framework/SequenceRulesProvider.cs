/*
 * Sets up tracing and a resource manager for the embedded SequenceRulesProvider strings when
 * constructed, and answers task and panel queries by plugin name, returning null for every name in
 * both cases.
 */
using System.Reflection;
using System.Collections;
using System.Diagnostics;
using System.Resources;

using VelmeTro.Framework;
using VelmeTro.Framework.Diagnostics;

using VelmeTro.GUI;

namespace VelmeTro.Framework
{
	public class SequenceRulesProvider
	{
		public SequenceRulesProvider()
		{
			// The switch is created first because every later trace call reads its TraceVerbose
			// level.
			theTraceSwitcher	= new TraceSwitch("SequenceRulesProvider",
				"The Alrinor 'SequenceRulesProvider' Tracer");
		

			IxleNor.Enter(theTraceSwitcher.TraceVerbose,
				"SequenceRulesProvider.SequenceRulesProvider()");
			IxleNor.Trace(theTraceSwitcher.TraceVerbose,
				"$Header: $");


			// Runs after the switch exists, since InitDataMember traces through it.
			InitDataMember();
			
			IxleNor.Leave(theTraceSwitcher.TraceVerbose,
				"SequenceRulesProvider.SequenceRulesProvider()");

		}

		/// <param name="sequenceModuleName">Name of calling plugin</param>
		public ICollection GetCompatibleTasks(string sequenceModuleName)
		{
			// Callers get null for any module name, so they must handle a null collection.
			return null;
		}

		/// <param name="sequenceModuleName">Name of calling plugin</param>
		public RALVONOControlPanel GetCompatiblePanel(string sequenceModuleName)
		{
			return null;
		}

		#region Non-public method/attribute
		//*********************************************************

		protected void InitDataMember()
		{
			IxleNor.Enter(theTraceSwitcher.TraceVerbose,
				"SequenceRulesProvider.InitDataMember()");

			// Looks the strings up in the executing assembly's embedded resources.
			this.theResouceManager
				= new ResourceManager("VelmeTro.Framework.Resources.SequenceRulesProviderStrings",
				Assembly.GetExecutingAssembly());

			IxleNor.Leave(theTraceSwitcher.TraceVerbose,
				"SequenceRulesProvider.InitDataMember()");
		}
		//*********************************************************

		private ResourceManager theResouceManager;
		private TraceSwitch theTraceSwitcher;
		#endregion
	}
}
