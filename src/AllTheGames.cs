/// <summary>The games the app bootstrapper can load; this app is Big Two.</summary>
public enum AllTheGames
{
	BigTwo
}
