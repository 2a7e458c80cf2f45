/*
 * Event data for a camera selection change, holding the chosen index and name, both read-only
 * after construction.
 */
using System;

namespace VelmeTro.Framework.Camera
{
	public class SelectedCameraChangedArgs: EventArgs
	{
		public int SelectedIndex { get; private set; }
		public string Name { get; private set; }

		public SelectedCameraChangedArgs(int selectedIndex, string name)
		{
            SelectedIndex = selectedIndex;
            Name = name;
		}
	}
}
