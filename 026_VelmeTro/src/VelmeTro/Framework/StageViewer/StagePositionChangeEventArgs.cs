using System;

namespace VelmeTro.Framework.StageViewer
{
	/// <summary>
	/// Event data for a stage move; the setters let handlers change the X and Y values after
	/// construction.
	/// </summary>
	public class StagePositionChangeEventArgs : EventArgs
	{
		private double _positionX;
		private double _positionY;

		// Constructor which sets the private data members.

		public StagePositionChangeEventArgs(double positionX, double positionY)
		{
			_positionX = positionX;
			_positionY = positionY;
		}

		// Properties to get/set the values of x- and y-posiiton.

		public double PositionX
		{
			get
			{
				return _positionX;
			}
			set
			{
				_positionX = value;
			}
		}

		public double PositionY
		{
			get
			{
				return _positionY;
			}
			set
			{
				_positionY = value;
			}
		}
	}
}
