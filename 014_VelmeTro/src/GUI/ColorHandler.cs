namespace VelmeTro.GUI
{
	/// <summary>
	/// A colour in its two forms: red/green/blue and hue/saturation/value.
	/// </summary>
	public class ColorHandler
	{
		public struct RGB
		{
			public int Red;
			public int Green;
			public int Blue;
		}

		public struct HSV
		{
			public int Hue;
			public int Saturation;
			public int Value;
		}
	}
}
