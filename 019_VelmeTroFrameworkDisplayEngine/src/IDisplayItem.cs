using Microsoft.DirectX.Direct3D;

namespace VelmeTro.Framework.DisplayEngine
{
  /// <summary>
  /// Public interface that must be implemented by all items that can be added to the display engine list.
  /// </summary>
  public interface IDisplayItem
  {
    /// <summary>
    /// Sets the site of an item.
    /// </summary>
    /// <param name="site">The site for this item.</param>
    /// <remarks>
    /// <para>This method is called immediately after the item is added to the display list, or whenever the display engine to which
    /// an item is attached needs to be reset (e.g. after a display engine orientation change).</para>
    /// 
    /// <para>When overriding this method, it is mandatory to take note of the site that is passed in.</para>
    /// </remarks>
    void SetSite(IDisplayItemSite site);

    /// <summary>
    /// Called when a new monoscopic frame is about to be displayed.
    /// </summary>
    /// <param name="re">A reference to the render event data.</param>
    void BeginRender(RenderEventArgs re);

    /// <summary>
    /// Called to render display items in monoscopic mode.
    /// </summary>
    /// <param name="re">A reference to the render event data.</param>
    void Render(RenderEventArgs re);

    /// <summary>
    /// Called when a monoscopic frame has finished displaying.
    /// </summary>
    /// <param name="re">A reference to the render event data.</param>
    void EndRender(RenderEventArgs re);

    /// <summary>
    /// Called once per frame for display items to signal device reset.
    /// </summary>
    /// <param name="re">A reference to the reset event data.</param>
    /// <remarks>
    /// This event is fired just before <see cref="DeviceLost()"/> is called on any display items that want it.
    /// </remarks>
    void Reset(ResetEventArgs re);

    /// <summary>
    /// Called once per frame for a display item to signal device lost.
    /// </summary>
    void DeviceLost();
  }
}
