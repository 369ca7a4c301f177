/// <summary>The buttons a store message shows.</summary>
public enum PromptType
{
	OK,
	CLOSE,
	OK_CLOSE
}
