// Stand-in for the WingroveAudio library: the scripts only import the namespace; one internal
// type makes the namespace exist in the assembly.
namespace WingroveAudio
{
	internal static class Namespace { }
}
