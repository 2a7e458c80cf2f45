// Stand-in for MSComctlLib (Microsoft Windows Common Controls 6.0): the tree-view node that the SVG parser control's
// NodeClick event passes (part 001/007).
namespace MSComctlLib
{
    public interface Node { }
}
