using System.Drawing;

namespace VelmeTro.Framework.DisplayEngine
{
	/// <summary>
	/// This interface defines the requirements for any <see cref="IOverlayItem"/> that wants to be used in 
  /// designer mode.
	/// </summary>
  public interface IDesignableOverlayItem : IOverlayItem
	{
    /// <summary>
    /// Gets or sets the designer of this item.
    /// </summary>
    /// <value>The designer.</value>
		IOverlayDesigner Designer
		{
			// Null when the item is not being designed.
			get;
			set;
		}

    /// <summary>
    /// Gets or sets the bounding box.
    /// </summary>
    /// <value>The bounding box.</value>
    RectangleF BoundingBox
    {
      // Coordinates are in the item's own coordinate system.
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the rotation angle.
    /// </summary>
    /// <value>The rotation angle.</value>
    double RotationAngle
    {
      // Units are as used by the implementing item.
      get;
      set;
    }
	}
}
