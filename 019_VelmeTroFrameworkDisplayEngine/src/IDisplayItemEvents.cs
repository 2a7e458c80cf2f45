using System;

namespace VelmeTro.Framework.DisplayEngine
{
	/// <summary>
	/// Public interface defining the display item events API.
	/// </summary>
	public interface IDisplayItemEvents
	{
		/// <summary>
		/// Event that is signalled when starting to render a mono or stereo view port.
		/// </summary>
		event RenderEventHandler BeginRender;

		/// <summary>
		/// Event that is signalled when rendering the mono or stereo view port.
		/// </summary>
		event RenderEventHandler Render;

		/// <summary>
		/// Event that is signalled when finished rendering the mono or stereo view port.
		/// </summary>
		event RenderEventHandler EndRender;

		/// <summary>
		/// Event that is signalled once per frame and allows create of device resources.
		/// </summary>
		event ResetEventHandler Reset;

		/// <summary>
		/// Event that is signalled once per frame if display item wants it to destroy device resources or to recreate.
		/// </summary>
		event EventHandler DeviceLost;
	}
}
