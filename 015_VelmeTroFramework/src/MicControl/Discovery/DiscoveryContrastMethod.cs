/*
 * Stores a contrast method name and, once at construction, maps it to a light axis. Both
 * properties return these stored values unchanged.
 */
using System;
using System.Globalization;

namespace VelmeTro.Framework.MicControl.Discovery
{
	/// <summary>
	/// Implementation of the <see cref="ContrastMethodInfo"/> abstract class for Discovery.
	/// </summary>
	public class DiscoveryContrastMethod : ContrastMethodInfo
	{
		ContrastMethodInfo.Axis axis;

		string name = "";

		internal DiscoveryContrastMethod(string methodName)
		{
			// Uses the invariant culture for upper-casing, so matching ignores case without
			// depending on the locale; for example, "tl-dic" becomes "TL-DIC" and maps to
			// Transmitted.
			name = methodName.ToUpper(CultureInfo.InvariantCulture);
			switch (name)
			{
				case "TL-BF":
				case "TL-PH":
				case "TL-DF":
				case "TL-DIC":
				case "TL-POL":
					this.axis = ContrastMethodInfo.Axis.Transmitted;
					return;

				case "IL-BF":
				case "IL-OBL":
				case "IL-DF":
				case "IL-DIC":
				case "IL-POL":
				case "FLUO":
					this.axis = ContrastMethodInfo.Axis.Incident;
					return;

				case "FLUO-PH":
				case "FLUO-DIC":
				case "BF-BF":
					this.axis = ContrastMethodInfo.Axis.Combi;
					return;

				// Any name not listed, including an empty one, gets Unknown, but the name is still
				// kept.
				default:
					this.axis = ContrastMethodInfo.Axis.Unknown;
					return;
			}
		}

		/// <summary>
		/// The contrast Method name.
		/// </summary>
		public override string Name
		{
			get
			{
				return name;
			}
		}

		/// <summary>
		/// the active axis
		/// </summary>
		public override ContrastMethodInfo.Axis ActiveAxis
		{
			get
			{
				return axis;
			}
		}
	}
}
