// Stand-in for the parts of the ZStack ActiveX type library (ZSTACKLib) that part 003's interop files name but do
// not hold: the coclass interface and the source-event interface. The events stay on the event provider.
namespace ZSTACKLib
{
    public interface ZStack : _DZStack, _DZStackEvents_Event { }

    public interface _DZStackEvents_Event { }
}
