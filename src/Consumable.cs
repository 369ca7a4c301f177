/// <summary>What a purchase, gift or award gives.</summary>
public enum Consumable
{
	credits,
	keys,
	eggs,
	powerups
}
