// Stand-in for the Soomla store SDK: the scripts only import the namespace; one internal type
// makes the namespace exist in the assembly.
namespace Soomla
{
	internal static class Namespace { }
}
