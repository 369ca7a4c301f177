// Stand-in for the Mirovio bonus library: the scripts only import the namespace; one internal type
// makes the namespace exist in the assembly.
namespace Mirovio.Bonus
{
	internal static class Namespace { }
}
