// Stand-in for VBA, the Visual Basic for Applications type library: part 001 imports the namespace (using VBA) but
// names none of its types.
namespace VBA
{
}
