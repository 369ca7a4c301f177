// Stand-in for Prime31's P31RestKit: the scripts only import the namespace and use none of its
// types; one internal type makes the namespace exist in the assembly.
namespace P31RestKit
{
	internal static class Namespace { }
}
