/*
 * Contract for reading and choosing the stand's contrast method, either by name or by info object,
 * with a change event.
 */
using System.Collections;
using System.Collections.Generic;

namespace VelmeTro.Framework.MicControl
{
	public delegate void ContrastMethodChangedEventHandler(object sender, ContrastMethodChangedEventArgs e);

	public interface IStandContrastMethods
	{
		/// <summary>
		/// A non-generic collection, so this interface does not fix the element type.
		/// </summary>
		ICollection AllMethods { get; }

		ContrastMethodInfo CurrentMethodInfo { get; set; }

		string CurrentMethod { get; set; }

		event ContrastMethodChangedEventHandler ContrastMethodsChangedEvent;	
	}
}
