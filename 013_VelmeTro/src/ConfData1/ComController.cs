/*
 * Declares the callback signature used to report a new value for a row's combo box.
 */
using System;
namespace ConfData1
{
	public delegate void ComboValueChanged(int changingRow, Object newValue);
}
