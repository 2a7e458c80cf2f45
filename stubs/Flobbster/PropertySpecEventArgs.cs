// Stand-in for the event arguments of the Flobbster PropertyBag library, named by 013's FlobProps.cs
// (a lone delegate; no caller raises it).
namespace Flobbster.Windows.Forms
{
    public class PropertySpecEventArgs : System.EventArgs
    {
    }
}
