using System.Windows.Forms;

namespace VelmeTro.Framework.MicBasicControlGUI
{
	public enum MicControlOrientation
	{
		/// <summary>
		/// Control is placed horizontally.
		/// </summary>
		HORIZONTAL = 0,

		/// <summary>
		/// Control is placed vertically.
		/// </summary>
		VERTICAL = 1,

		/// <summary>
		/// Control is placed into some parent.
		/// </summary>
		EMBEDDED = 2
	}
}
