using System;

namespace VelmeTro.Pattern
{
	/// <summary>
	/// Delegate for update
	/// </summary>
	public delegate void ObserverUpdateHandler(object source, ObserverUpdateArgs e);
}
