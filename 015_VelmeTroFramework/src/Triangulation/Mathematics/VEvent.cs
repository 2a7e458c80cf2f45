/*
 * Base for the events. They sort by Y, then by X on a tie. Example: (1,2) comes before (0,3), and
 * (0,3) before (1,3).
 */
using System;


namespace  Triangulation.Mathematics
{

	internal abstract class VEvent : IComparable
	{

			public abstract double Y
			{
				get;
			}

			public abstract double X
			{
				get;
			}

			public int CompareTo(object obj)
			{
				if (!(obj is VEvent))
				{
					// Comparing with any object that is not a VEvent throws here.
					throw new ArgumentException("obj not VEvent!");
				}
				int diff;
				//Handle normal posittion compare
				diff = Y.CompareTo(((VEvent)obj).Y);
				if (diff != 0)
				{ return diff;}
				return X.CompareTo(((VEvent)obj).X);
			}

	}
}
