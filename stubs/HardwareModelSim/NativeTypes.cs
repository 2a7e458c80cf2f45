// Stand-in for the native hardware-model headers (ahm, ahmcore, cm, dsm): the wrappers of parts 016/018
// (and 010) hold pointers to these native types. Here they are opaque structs; a pointer to one is a handle
// of a simulated device object (see Native.cs), never dereferenced.
namespace ahm
{
	public struct INT_RECT { public int x, y, w, h; }
	public struct AllSessions { }
	public struct AlternatingControlUnits { }
	public struct AsyncResult { }
	public struct AutoBlackBalance { }
	public struct AutoCalibration { }
	public struct AutoColourCalibration { }
	public struct AutoWhiteBalance { }
	public struct Autofocus { }
	public struct BasicConfiguration { }
	public struct BasicControlState { }
	public struct BasicControlValue { }
	public struct BasicControlValueAsync { }
	public struct BasicImageStream { }
	public struct ColourCalibration { }
	public struct DCAutofocusInit { }
	public struct DefinedControlValue { }
	public struct DefinedControlValues { }
	public struct DeltaControlValue { }
	public struct DeltaControlValueAsync { }
	public struct DirectExactZFocus { }
	public struct DirectShowImageStream { }
	public struct DirectedControlValueAsync { }
	public struct DirectedControlValueAsyncVelocity { }
	public struct DriverInfo { }
	public struct Event { }
	public struct EventSource { }
	public struct ExactZFocusObjectiveZones { }
	public struct FactorySettings { }
	public struct FocusScore { }
	public struct HaltControlValue { }
	public struct HardwareModel { }
	public struct HardwareTreeSurrogate { }
	public struct IdList { }
	public struct IdNames { }
	public struct Image { }
	public struct ImageAcquireUI { }
	public struct ImageChannelInfo { }
	public struct ImageControl { }
	public struct ImageFileSourceManager { }
	public struct ImageFormatControl { }
	public struct ImageGrabber { }
	public struct ImageInfo { }
	public struct ImageInfoResult { }
	public struct ImageReader { }
	public struct ImageStream { }
	public struct InitState { }
	public struct Interface { }
	public struct Interfaces { }
	public struct LimitControlValue { }
	public struct LimitSwitch { }
	public struct LimitSwitches { }
	public struct LiveImageDirectShow { }
	public struct LiveImageInfo { }
	public struct LiveImageStream { }
	public struct LiveImageWindow { }
	public struct Logging { }
	public struct MetricsConverter { }
	public struct MetricsConverters { }
	public struct MicroscopeContrastingMethods { }
	public struct MicroscopeContrastingMethodsLookahead { }
	public struct MicroscopeContrastingMethodsUpdate { }
	public struct MicroscopeDVMAutofocus { }
	public struct MicroscopeFilesObjectives { }
	public struct MicroscopeIlFastFilterWheelCalibration { }
	public struct MicroscopeIlTurretRFIDSetup { }
	public struct MicroscopeMemory { }
	public struct MicroscopeReflection { }
	public struct MicroscopeSceneSequence { }
	public struct MicroscopeSequencerControl { }
	public struct MicroscopeSequencerTimestamps { }
	public struct MicroscopeShearing { }
	public struct MicroscopeZoomCalibration { }
	public struct PathItemPropertyValue { }
	public struct PerformanceLogging { }
	public struct Properties { }
	public struct PropertiesResult { }
	public struct PropertiesUI { }
	public struct Property { }
	public struct PropertyInfo { }
	public struct PropertyInfoEnum { }
	public struct PropertyInfoRange { }
	public struct PropertyInfoRect { }
	public struct PropertyValue { }
	public struct PropertyValueArray { }
	public struct PropertyValueBool { }
	public struct PropertyValueFloat { }
	public struct PropertyValueFloatRect { }
	public struct PropertyValueIndex { }
	public struct PropertyValueInt { }
	public struct PropertyValueIntRect { }
	public struct PropertyValueProperties { }
	public struct PropertyValueRect { }
	public struct PropertyValueString { }
	public struct Session { }
	public struct ShadingCorrection { }
	public struct ShearingEntry { }
	public struct ShearingTable { }
	public struct Snapshot { }
	public struct SnapshotRecallInfo { }
	public struct SnapshotRecallOption { }
	public struct SnapshotRecallOptions { }
	public struct SnapshotRecallResult { }
	public struct SnapshotRecallResults { }
	public struct Snapshots { }
	public struct SourceManager { }
	public struct StringResult { }
	public struct TestHardwareFailure { }
	public struct TirfCalibration { }
	public struct UnicodeStringResult { }
	public struct Unit { }
	public struct UnitList { }
	public struct UnitType { }
	public struct Units { }
}
namespace ahmcore
{
	public struct IBootLoader { }
	public struct IBootLoaderInfo { }
	public struct IUniversalChannelEnumerator { }
}
namespace cm
{
	public struct PropertyValue { }
}
namespace dsm
{
	public struct CDirectShowManager { }
	public struct CMediaSampleImage { }
	public struct DirectShowClientHolder { }
	public struct IDirectShowManagerEvents { }
}
public struct AHMCoreDll { }
public struct EventDispatchingSink { }
public struct CAhmImageReceiverImpl { }

/// <summary>The C runtime's strlen as the wrapper imported it.</summary>
public static class AHMCoreDll2
{
	public static unsafe uint strlen(sbyte* sz)
	{
		uint n = 0;
		while (sz[n] != 0) n++;
		return n;
	}
}

// Namespaces that 018's files import and that hold nothing used.
namespace VelmeTro.Logging { }
namespace VelmeTro.Numerics { }
namespace VelmeTro.DataStorage { }
namespace VelmeTro.InterfaceAccess { }
