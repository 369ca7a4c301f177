/// <summary>The screen layout a popup saved before it changed the orientation.</summary>
public enum UISavedLayoutType
{
	PORTRAIT,
	LANDSCAPE
}
