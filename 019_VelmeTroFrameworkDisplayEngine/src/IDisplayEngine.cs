using System;
using System.Windows.Forms;
using Microsoft.DirectX.Direct3D;

namespace VelmeTro.Framework.DisplayEngine
{
	/// <summary>
	/// Public interface that must be implemented by a display engine.
	/// </summary>
	public interface IDisplayEngine : IServiceProvider
	{
    /// <summary>
    /// Forces the display engine to render a new frame.
    /// </summary>
    void Invalidate();

		/// <summary>
		/// Gets a reference to the <see cref="IDisplayItemCollection"/> managed by this display.
		/// </summary>
		/// <value>The display list.</value>
		IDisplayItemCollection DisplayList
    {
      get;
    }

    /// <summary>
    /// Gets the display window associated with this display item site.
    /// </summary>
    /// <value>The display window.</value>
    Control DisplayWindow
    {
      // May be null before the engine is attached to a window.
      get;
    }
	}
}
