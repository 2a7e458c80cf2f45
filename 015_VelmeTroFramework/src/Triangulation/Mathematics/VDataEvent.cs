/*
 * Site event for one input point. X and Y read vector components 0 and 1, so these events sort by
 * the point itself.
 */
namespace  Triangulation.Mathematics
{
	
	/// <summary>
	/// Encapsulates a voronoi DataEvent.
	/// </summary>
	internal class VDataEvent : VEvent
	{
			public Vector DataPoint;

			public VDataEvent (Vector DP)
			{
				DataPoint = DP;
			}

			public override double Y
			{
				get{return DataPoint[1];}
			}

			public override double X
			{
				get{return DataPoint[0];}
			}
	}
}
