namespace VelmeTro.Framework.Camera
{
  /// <summary>
  /// Provides the global camera setup constants.
  /// </summary>
  public class CameraConstants
  {
    /// <summary>
    /// Settings key for the selected camera; renaming it orphans stored selections.
    /// </summary>
    public const string SelectedCamera = "SelectedCamera";
    /// <summary>
    /// Changing this breaks lookups by plugin name.
    /// </summary>
    public const string PluginName = "CameraSetupCtrlEducational";
  }
}
