using System;

namespace VelmeTro.Framework.DisplayEngine
{
	/// <summary>
	/// Event args for notifying a control host that a display engine has been created.
	/// </summary>
	public class DisplayEngineCreatedEventArgs : EventArgs
	{
		/// <param name="engine">The newly created display engine.</param>
		public DisplayEngineCreatedEventArgs(DisplayEngine engine)
		{
			// A null engine is stored as it is.
			theDisplayEngine = engine;
		}
		
		/// <summary>
		/// The newly created display engine.
		/// </summary>
		public DisplayEngine DisplayEngine
		{
			get { return theDisplayEngine; }
		}
		
		private readonly DisplayEngine theDisplayEngine;
	}
}
