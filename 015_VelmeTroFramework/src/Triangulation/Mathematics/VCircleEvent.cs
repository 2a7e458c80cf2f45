/*
 * Circle event at the bottom of a circle. Y is the center's y plus the radius to NodeN's point,
 * rounded to 10 places. Example: center (0,0) and point (3,4) give Y 5.
 */
using System;

namespace  Triangulation.Mathematics
{
	/// <summary>
	/// 	Encapsulates a Circle event.
	/// </summary>
	internal class VCircleEvent : VEvent
	{
			public VDataNode NodeN;
			public VDataNode NodeL;
			public VDataNode NodeR;
			public Vector Center;
			public bool Valid=true;

			public override double Y
			{
				get{return Math.Round(Center[1]+
						MathTools.Dist(NodeN.DataPoint[0],NodeN.DataPoint[1],
						Center[0],Center[1]),10);}
			}

			public override double X
			{
				get{return Center[0];}
			}
	}
}
