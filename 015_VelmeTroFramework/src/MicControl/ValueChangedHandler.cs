/*
 * Delegate for handlers that receive the new value as ValueChangedEventArgs.
 */
namespace VelmeTro.Framework.MicControl
{
	public delegate void ValueChangedHandler(object sender, ValueChangedEventArgs newValue);
}
