/*
 * A host contract that exposes a control panel, a title, a GUI lock flag and a setup-change event.
 */
using System;
using VelmeTro.GUI;

namespace VelmeTro.Framework.AutoFocusing
{
	public interface ILMSPanelHost
	{
		RALVONOControlPanel Panel { get; }
		string Title { get; }
		bool IsGuiLocked { get; set; }
	    event EventHandler SetupChanged;
	}
}
