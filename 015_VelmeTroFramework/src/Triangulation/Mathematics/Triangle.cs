using System.Drawing;


namespace  Triangulation.Mathematics
{   

	/// <summary>
	/// Public class to store information about a triangle
	/// </summary>
	public class Triangle
	{

		/// <summary>
		/// The first point of the triangle
		/// </summary>
		public PointF Point1;
	
		/// <summary>
		/// The second point of the triangle
		/// </summary>
		public PointF Point2;

		/// <summary>
		/// The third point of the triangle
		/// </summary>
		public PointF Point3;
	}
}
