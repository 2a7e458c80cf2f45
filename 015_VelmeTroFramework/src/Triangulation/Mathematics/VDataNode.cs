/*
 * Node that carries one input data point as a Vector.
 */
namespace  Triangulation.Mathematics
{
	internal class VDataNode : VNode
	{
			public Vector DataPoint;

			public VDataNode(Vector DP)
			{
				DataPoint = DP;
			}
	}
}
