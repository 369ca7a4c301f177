// Stand-in for Prime31's p31 namespace: the scripts only import it; one internal type makes the
// namespace exist in the assembly.
namespace p31
{
	internal static class Namespace { }
}
