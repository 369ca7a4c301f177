/*
 * Each time it is enabled, fills three BuyItem containers with consecutive credit packages and
 * sends a container click on to App.Purchases. containerThree always gets the lowest index and
 * containerOne the highest.
 */
using UnityEngine;

public class ScalePurchaseOnShow : MonoBehaviour
{
    public BuyItem containerOne;
    public BuyItem containerTwo;
    public BuyItem containerThree;

	// Use this for initialization
	void Start () 
	{
	}
	
	void OnEnable()
	{
		// A value of a single space skips the parsing below and uses the fixed indices 1, 2 and 3.
		if (App.Player.MaxItemPurchased == " ")
		{
			PopulateGroup(containerThree, PackagesManager.GetPackageByIndex("credits", 1));
			PopulateGroup(containerTwo, PackagesManager.GetPackageByIndex("credits", 2));
            PopulateGroup(containerOne, PackagesManager.GetPackageByIndex("credits", 3));
            return;
		}

		var max = App.Player.MaxItemPurchased;
		// Only the last character is parsed, so a value ending in 12 reads as 2, and a non-digit
		// ending makes int.Parse throw. Example: an ending of 5 with 6 packages gives 6, which is
		// capped to 3, so the indices used are 3, 4 and 5.
		int curMax = int.Parse(max.Substring(max.Length-1, 1));
		curMax++;

		int total = PackagesManager.GetPackages("credits").Count;

		if(curMax > total - 3)
			curMax = total-3;

		Debug.Log("max = " + curMax);

		PopulateGroup(containerThree, PackagesManager.GetPackageByIndex("credits", curMax));
		PopulateGroup(containerTwo, PackagesManager.GetPackageByIndex("credits", ++curMax));
		PopulateGroup(containerOne, PackagesManager.GetPackageByIndex("credits", ++curMax));
	}

	void PopulateGroup(BuyItem itemGroup, pririto.storage.JsonDictionary itemDefinition)
	{
		var total = PackagesManager.GetTotalAmountByPackage(itemDefinition);
		float price = itemDefinition.getFloat("price", 0);
		var tag = itemDefinition.getString("tag", string.Empty);

		itemGroup.Setup(price, total, tag, ClickedPackage);
	}

	void ClickedPackage(string package)
	{
		App.Purchases.Purchase(package);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
