// Stand-in for stdole (the OLE Automation type library stdole2.tlb, interop assembly stdole.dll):
// only the types the interop parts name. Fonts and pictures cross to COM through AxHost.GetIFontFromFont /
// GetIPictureFromPicture as objects; these interfaces only give the casts a type.
namespace stdole
{
    public interface IFontDisp { }

    public interface IPictureDisp { }

    public interface StdFont : IFontDisp { }
}
