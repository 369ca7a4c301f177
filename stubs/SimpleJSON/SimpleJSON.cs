// Stand-in for the SimpleJSON library: the scripts only import the namespace; one internal type
// makes the namespace exist in the assembly.
namespace SimpleJSON
{
	internal static class Namespace { }
}
