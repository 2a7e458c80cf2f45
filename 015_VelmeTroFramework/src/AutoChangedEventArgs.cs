/*
 * Declares the handler signature for events that carry AutoChangedEventArgs data.
 */
namespace VelmeTro.Framework
{
	public delegate void AutoChangedEventHandler(object sender, AutoChangedEventArgs e);

}
