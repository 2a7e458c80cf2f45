using System.Drawing;

namespace VelmeTro.Framework.DisplayEngine
{
	/// <summary>
	/// Public interface for a coordinate information provider.
	/// </summary>
	/// <remarks>
	/// <para>Currently, this interface is implemented by the Display Engine.</para>
	/// </remarks>
	/// <seealso cref="VelmeTro.Framework.DisplayEngine.CoordinateSystems"/>
	/// <seealso cref="IDisplayEngine"/>
	public interface ICoordinateInfoProvider
	{
		/// <summary>
		/// Gets a reference to the current <see cref="CoordinateTransforms"/> object.
		/// </summary>
		/// <value>The coordinate transforms.</value>
		CoordinateTransforms CoordinateTransforms
		{
			// Transforms between all CoordinateSystems values. Systems such as Logical or World
			// may be unavailable.
			get;
		}

		/// <summary>
		/// Gets the mapping region for a specified coordinate system.
		/// </summary>
		/// <param name="coordSys">The coordinate system to query.</param>
		/// <returns>The rectangle that contains the coordinate extents of the specified coordinate system.</returns>
		RectangleF GetMappingRegion(CoordinateSystems coordSys);
	}
}
