namespace VelmeTro.Framework.DisplayEngine
{
  /// <summary>
  /// Hardware rendering display engine error event handler delegate.
  /// </summary>
  public delegate void DisplayEngineErrorEventHandler(object sender, DisplayEngineErrorEventArgs e);

  /// <summary>
  /// Graphics device event handler delegate.
  /// </summary>
  public delegate void GraphicsDeviceEventHandler(object sender, GraphicsDeviceEventArgs e);
}
