/*
 * Node tied to one Voronoi edge. Flipped decides which of the edge's two data points is passed
 * first to the parabola cut.
 */
using System;


namespace  Triangulation.Mathematics
{
	internal class VEdgeNode : VNode
	{
			public VoronoiEdge Edge;
			public bool Flipped;

			public VEdgeNode(VoronoiEdge E, bool Flipped)
			{
				Edge = E;
				this.Flipped = Flipped;
			}

			/// <summary>
			/// Returns x minus the cut point of the two parabolas at sweep ys, rounded to 10
			/// places. The result is positive when x lies right of the cut.
			/// </summary>
			public double Cut(double ys, double x)
			{
				if (!Flipped)
				{	return Math.Round(x - Fortune.ParabolicCut(Edge.LeftData[0],
						Edge.LeftData[1],Edge.RightData[0],Edge.RightData[1],ys),10); }
				else
				{return Math.Round(x - Fortune.ParabolicCut(Edge.RightData[0],
						Edge.RightData[1],Edge.LeftData[0],Edge.LeftData[1],ys),10); }
			}

	}
}
