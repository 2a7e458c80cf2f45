using hwmod = VelmeTro.HardwareModel;

namespace VelmeTro.Framework.MicControl
{
	/// <summary>
	/// Component type of a shutter.
	/// </summary>
	public class ShutterComponentType : IMcmComponentType
	{
	}

	/// <summary>
	/// Component type of the incident light shutter.
	/// </summary>
	public class ShutterComponentTypeILAxis : ShutterComponentType
	{
	}

	/// <summary>
	/// Component type of the transmitted light shutter.
	/// </summary>
	public class ShutterComponentTypeTLAxis : ShutterComponentType
	{
	}
}
