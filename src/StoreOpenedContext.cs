/// <summary>Why the store was opened; StoreClosedContextHandler acts on it when the store closes.</summary>
public enum StoreOpenedContext
{
	NONE = 0,
	OUT_OF_CREDITS
}
