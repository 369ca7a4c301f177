/// <summary>
/// A gift the server holds for the player: kind names a Consumable ("credits" when empty).
/// </summary>
public class Award
{
	public string id;
	public string kind;
	public decimal amount;
}
