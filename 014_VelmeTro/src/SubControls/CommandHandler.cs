using System;

namespace VelmeTro.SubControls
{
	/// <summary>
	/// Delegate for executing the command events
	/// </summary>
	public delegate void CommandHandler(MenuCommand item);
}
