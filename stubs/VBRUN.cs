// Stand-in for VBRUN, the Visual Basic 6 runtime type library, as far as part 001's and 007's interop files name it:
// the colour and OLE drag/drop enums (no member is used) and the OLE drag/drop data object.
namespace VBRUN
{
    public enum ColorConstants { }

    public enum OLEDragConstants { }

    public enum OLEDropConstants { }

    public interface DataObject { }
}
