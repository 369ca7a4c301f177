/// <summary>The data a UI label can be bound to (UIDataBinding).</summary>
public enum DefaultDataType
{
	SUPPORT_ID,
	VERSION,
	EMAIL,
	PLAYER_CREDITS,
	PLAYER_LEVEL
}
