// Stand-in for Google Play Games' BasicApi.Multiplayer namespace: the scripts only import it; one
// internal type makes the namespace exist in the assembly.
namespace GooglePlayGames.BasicApi.Multiplayer
{
	internal static class Namespace { }
}
