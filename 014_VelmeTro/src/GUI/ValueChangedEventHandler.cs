using System;

namespace VelmeTro.GUI
{
	/// <summary>
	/// The event delegate for the thumbnail event.
	/// </summary>
	public delegate void ValueChangedEventHandler(Object Sender);
}
