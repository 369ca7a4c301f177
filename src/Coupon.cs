using System;
using System.Collections.Generic;

/// <summary>
/// A coupon the player holds, made from one of CouponsHandler's definitions: its id, the store
/// package that redeems it and when it runs out ("expiration" is in days from the award).
/// </summary>
public class Coupon
{
	public string Id;
	public string PurchaseId;
	public DateTime ExpirationDate;

	public Coupon(Dictionary<string, object> definition)
	{
		Id = (string)definition["id"];
		PurchaseId = definition.ContainsKey("purchase_id") ? (string)definition["purchase_id"] : Id;
		if (definition.ContainsKey("expiration_date"))
			ExpirationDate = DateTime.Parse((string)definition["expiration_date"], null, System.Globalization.DateTimeStyles.RoundtripKind);
		else
			ExpirationDate = DateTime.UtcNow.AddDays(Convert.ToDouble(definition["expiration"]));
	}

	/// <summary>The coupon as the player's saved data keeps it.</summary>
	public Dictionary<string, object> Encode()
	{
		Dictionary<string, object> json = new Dictionary<string, object>();
		json.Add("id", Id);
		json.Add("purchase_id", PurchaseId);
		json.Add("expiration_date", ExpirationDate.ToString("o"));
		return json;
	}

	public override string ToString()
	{
		return "Coupon " + Id + " (" + PurchaseId + ") expires " + ExpirationDate;
	}
}
