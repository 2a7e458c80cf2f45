using System;

namespace VelmeTro.Framework.MicControl
{
	/// <summary>
	/// Data passed to any subscribers of the StagePositionChanged event.
	/// </summary>
	public class StagePositionChangedEventArgs : EventArgs
	{
		private double positionX, positionY;

		/// <summary>
		/// Internal, so only code in this assembly can raise a stage position change with these
		/// values.
		/// </summary>
		internal StagePositionChangedEventArgs (double posX, double posY)
		{
			positionX = posX;
			positionY = posY;
		}
		
		/// <summary>
		/// The new X-dimension position.
		/// </summary>
		public double PositionX
		{
			get
			{
				return positionX;
			}
		}

		/// <summary>
		/// The new Y-dimension position.
		/// </summary>
		public double PositionY
		{
			get
			{
				return positionY;
			}
		}
	}
}
