/// <summary>The currency art the store shows for its main currency.</summary>
public enum StoreCurrencySprites
{
	Coins
}
