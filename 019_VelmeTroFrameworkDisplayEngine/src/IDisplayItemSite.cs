using System;
using System.Windows.Forms;
using Microsoft.DirectX.Direct3D;

namespace VelmeTro.Framework.DisplayEngine
{
	/// <summary>
	/// This interface must be implemented by sites of display list items.
	/// </summary>
	/// <remarks>
	/// Sites are specific to both the implementation of <see cref="IDisplayEngine"/> and the
	/// <see cref="IDisplayItem"/> that uses the site, although the interface itself is generic.
	/// </remarks>
  public interface IDisplayItemSite : IServiceProvider
	{
    /// <summary>
    /// Gets a reference to the graphics device that the display engine is using to render.
    /// </summary>
    /// <value>The graphics device.</value>
    Device GraphicsDevice
    {
      // The device can be lost or reset. Items should not cache device resources across
      // Reset/DeviceLost.
      get;
    }

    /// <summary>
    /// Called when a request to redraw is received.
    /// </summary>
    void Invalidate();

    /// <summary>
    /// Called to report an error that occured in one or more of the display items.
    /// </summary>
    /// <param name="error">The exception that occured.</param>
    /// <param name="methodName">The name of the method in which the error occured.</param>
    void ReportError(Exception error, string methodName);

    /// <summary>
    /// Gets the display window associated with this display item site.
    /// </summary>
    /// <value>The display window.</value>
    Control DisplayWindow
    {
      // Overlays use this window's bounds to convert pixel rectangles into fractions.
      get;
    }
	}
}
