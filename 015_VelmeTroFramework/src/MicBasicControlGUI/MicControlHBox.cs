/*
 * Docking sides for Mic controls, where NONE is 0, plus a value-changed delegate that takes only
 * the sender.
 */
using System.Windows.Forms;

namespace VelmeTro.Framework.MicBasicControlGUI
{
	public enum MicControlDockingOrientation
	{
		NONE = 0,
		LEFT = 1,
		RIGHT = 2,
		TOP = 3,
		BOTTOM = 4
	}

	public delegate void ValueChangedEventHandler(object Sender);
}
