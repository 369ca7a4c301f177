/// <summary>A purchase as the billing reports it to App.Purchases' listeners.</summary>
public class NativePurchase
{
	public string Sku;

	public NativePurchase(string sku)
	{
		Sku = sku;
	}
}
