using Microsoft.DirectX.Direct3D;

namespace VelmeTro.Framework.DisplayEngine
{
  /// <summary>
  /// Public interface for an alpha-blending provider.
  /// </summary>
  public interface IAlphaBlending
  {
    /// <summary>
    /// Gets or sets the source blend factor.
    /// </summary>
    /// <value>The source blend factor.</value>
    Blend SourceBlendFactor
    {
      // Ignored unless AlphaBlendingEnabled is true.
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the destination blend factor.
    /// </summary>
    /// <value>The destination blend factor.</value>
    Blend DestinationBlendFactor
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets a value indicating whether [alpha blending enabled].
    /// </summary>
    /// <value><c>true</c> if [alpha blending enabled]; otherwise, <c>false</c>.</value>
    bool AlphaBlendingEnabled
    {
      // When false, both blend factors are expected to have no effect on drawing.
      get;
      set;
    }
  }
}
