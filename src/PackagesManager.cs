/*
 * Holds fixed in-app package catalogs for special items, credits, bundles, keys, eggs and powerups
 * in static lists that the static constructor fills once, and answers lookups on them. Every
 * lookup by type string goes through GetListToUseForGame, so an unknown type reads the credits
 * list. An id is resolved by inferring its type from words inside it, then searching that list by
 * tag, then falling back to the bundles. Amounts include a percentage bonus applied by
 * GetTotalAmountByPackage, and entries are handed out wrapped in JsonDictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using pririto.storage;
using UnityEngine;

public class PackagesManager
{
	/// <summary>
	/// GetListToUseForGame switches on these type strings, and InferPackageKind returns the same
	/// words.
	/// </summary>
	public const string CREDITS = "credits";

	public const string KEYS = "keys";

	public const string POWERUPS = "powerups";

	public const string EGGS = "eggs";

	public const string BUNDLES = "bundles";

	public const string SPECIAL = "special";

	/// <summary>
	/// Names the price key of the special entries; the other lists keep their price under "price".
	/// </summary>
	public const string PRICE = "sale_price";

	private readonly static List<Dictionary<string, object>> SpecialPackages;

	private readonly static List<Dictionary<string, object>> CreditPackages;

	private readonly static List<Dictionary<string, object>> Bundles;

	private readonly static List<Dictionary<string, object>> KeyPackages;

	private readonly static List<Dictionary<string, object>> EggPackages;

	private readonly static List<Dictionary<string, object>> PowerupPackages;

	private static Dictionary<string, int> cachedAmounts;

	/// <summary>
	/// Runs once before the class is first used. Credit, key, egg and powerup entries share one
	/// shape: "tag", an integer "amount", an integer percent "bonus" and "price" as a string.
	/// Special entries use "id" with string prices. Bundles use "id", a nested "reward" dictionary
	/// and a double "price".
	/// </summary>
	static PackagesManager()
	{
		List<Dictionary<string, object>> specialPackages = new List<Dictionary<string, object>>()
		{
			new Dictionary<string, object>()
			{
				{ "id", "removeads" },
				{
					"credits",
					0
				},
				{ "regular_price", "2.99" },
				{ "on_sale", false },
				{ "sale_price", "2.99" }
			},
			new Dictionary<string, object>()
			{
				{ "id", "moreballs" },
				{
					"credits",
					0
				},
				{ "regular_price", "0.99" },
				{ "on_sale", false },
				{ "sale_price", "0.99" }
			}
		};
		PackagesManager.SpecialPackages = specialPackages;
		List<Dictionary<string, object>> creditPackages = new List<Dictionary<string, object>>()
		{
			new Dictionary<string, object>()
			{
				{ "tag", "big_two_credits1" },
				{
					"amount",
					1000
				},
				{
					"bonus",
					0
				},
				{ "price", "1.99" }
			},
			new Dictionary<string, object>()
			{
				{ "tag", "big_two_credits2" },
				{
					"amount",
					2500
				},
				{
					"bonus",
					0
				},
				{ "price", "4.99" }
			},
			new Dictionary<string, object>()
			{
				{ "tag", "big_two_credits3" },
				{
					"amount",
					5000
				},
				{
					"bonus",
					20
				},
				{ "price", "9.99" }
			},
			new Dictionary<string, object>()
			{
				{ "tag", "big_two_credits4" },
				{
					"amount",
					14000
				},
				{
					"bonus",
					25
				},
				{ "price", "19.99" }
			},
			new Dictionary<string, object>()
			{
				{ "tag", "big_two_credits5" },
				{
					"amount",
					50000
				},
				{
					"bonus",
					20
				},
				{ "price", "49.99" }
			},
			new Dictionary<string, object>()
			{
				{ "tag", "big_two_credits6" },
				{
					"amount",
					125000
				},
				{
					"bonus",
					20
				},
				{ "price", "99.99" }
			},
			new Dictionary<string, object>()
			{
				{ "tag", "big_two_credits7" },
				{
					"amount",
					272000
				},
				{
					"bonus",
					25
				},
				{ "price", "199.99" }
			}
		};
		PackagesManager.CreditPackages = creditPackages;
		// Bundle entries have no "tag", "amount" or "bonus", so the tag-based and amount-based
		// helpers fit only the other lists; bundles are found by "id".
		List<Dictionary<string, object>> bundles = new List<Dictionary<string, object>>()
		{
			new Dictionary<string, object>()
			{
				{ "id", "slots_credits1" },
				{
					"reward",
					new Dictionary<string, int>()
					{
						{ "credits", 1000 },
						{ "keys", 1 },
						{ "powerups", 0 },
						{ "egss", 0 }
					}
				},
				{ "price", 0d }
			},
			new Dictionary<string, object>()
			{
				{ "id", "slots_credits2" },
				{
					"reward",
					new Dictionary<string, int>()
					{
						{ "credits", 3000 },
						{ "keys", 3 },
						{ "powerups", 0 },
						{ "egss", 1 }
					}
				},
				{ "price", 4.99 }
			},
			new Dictionary<string, object>()
			{
				{ "id", "slots_credits3" },
				{
					"reward",
					new Dictionary<string, int>()
					{
						{ "credits", 10000 },
						{ "keys", 6 },
						{ "powerups", 0 },
						{ "egss", 2 }
					}
				},
				{ "price", 9.99 }
			},
			new Dictionary<string, object>()
			{
				{ "id", "slots_credits4" },
				{
					"reward",
					new Dictionary<string, int>()
					{
						{ "credits", 25000 },
						{ "keys", 12 },
						{ "powerups", 0 },
						{ "egss", 3 }
					}
				},
				{ "price", 19.99 }
			},
			new Dictionary<string, object>()
			{
				{ "id", "slots_credits5" },
				{
					"reward",
					new Dictionary<string, int>()
					{
						{ "credits", 70000 },
						{ "keys", 24 },
						{ "powerups", 0 },
						{ "egss", 4 }
					}
				},
				{ "price", 49.99 }
			}
		};
		PackagesManager.Bundles = bundles;
		List<Dictionary<string, object>> keyPackages = new List<Dictionary<string, object>>()
		{
			new Dictionary<string, object>()
			{
				{ "tag", "slots_keys1" },
				{
					"amount",
					3
				},
				{
					"bonus",
					0
				},
				{ "price", "0.99" }
			},
			new Dictionary<string, object>()
			{
				{ "tag", "slots_keys2" },
				{
					"amount",
					16
				},
				{
					"bonus",
					0
				},
				{ "price", "4.99" }
			},
			new Dictionary<string, object>()
			{
				{ "tag", "slots_keys3" },
				{
					"amount",
					30
				},
				{
					"bonus",
					18
				},
				{ "price", "9.99" }
			},
			new Dictionary<string, object>()
			{
				{ "tag", "slots_keys4" },
				{
					"amount",
					80
				},
				{
					"bonus",
					25
				},
				{ "price", "19.99" }
			},
			new Dictionary<string, object>()
			{
				{ "tag", "slots_keys5" },
				{
					"amount",
					240
				},
				{
					"bonus",
					25
				},
				{ "price", "49.99" }
			}
		};
		PackagesManager.KeyPackages = keyPackages;
		List<Dictionary<string, object>> eggPackages = new List<Dictionary<string, object>>()
		{
			new Dictionary<string, object>()
			{
				{ "tag", "slots_eggs2" },
				{
					"amount",
					3
				},
				{
					"bonus",
					0
				},
				{ "price", "4.99" }
			},
			new Dictionary<string, object>()
			{
				{ "tag", "slots_eggs3" },
				{
					"amount",
					6
				},
				{
					"bonus",
					0
				},
				{ "price", "9.99" }
			},
			new Dictionary<string, object>()
			{
				{ "tag", "slots_eggs4" },
				{
					"amount",
					13
				},
				{
					"bonus",
					15
				},
				{ "price", "19.99" }
			},
			new Dictionary<string, object>()
			{
				{ "tag", "slots_eggs5" },
				{
					"amount",
					40
				},
				{
					"bonus",
					25
				},
				{ "price", "49.99" }
			}
		};
		PackagesManager.EggPackages = eggPackages;
		List<Dictionary<string, object>> powerupPackages = new List<Dictionary<string, object>>()
		{
			new Dictionary<string, object>()
			{
				{ "tag", "slots_powerups1" },
				{
					"amount",
					10
				},
				{
					"bonus",
					0
				},
				{ "price", "1.99" }
			},
			new Dictionary<string, object>()
			{
				{ "tag", "slots_powerups2" },
				{
					"amount",
					55
				},
				{
					"bonus",
					0
				},
				{ "price", "9.99" }
			},
			new Dictionary<string, object>()
			{
				{ "tag", "slots_powerups3" },
				{
					"amount",
					100
				},
				{
					"bonus",
					15
				},
				{ "price", "19.99" }
			},
			new Dictionary<string, object>()
			{
				{ "tag", "slots_powerups4" },
				{
					"amount",
					240
				},
				{
					"bonus",
					25
				},
				{ "price", "49.99" }
			},
			new Dictionary<string, object>()
			{
				{ "tag", "slots_powerups5" },
				{
					"amount",
					480
				},
				{
					"bonus",
					25
				},
				{ "price", "99.99" }
			}
		};
		PackagesManager.PowerupPackages = powerupPackages;
	}

	public PackagesManager()
	{
	}

	/// <summary>
	/// Uses only the first credits entry, so 1000 credits for "1.99" gives about 502.5 credits per
	/// unit of price. Unlike GetTotalAmountByPackage, this ratio leaves the bonus out.
	/// </summary>
	public static float GetAmountPerUnitSpent()
	{
		List<Dictionary<string, object>> listToUseForGame = PackagesManager.GetListToUseForGame("credits");
		JsonDictionary jsonDictionary = new JsonDictionary(listToUseForGame[0]);
		float price = jsonDictionary.getFloat("price", 0f);
		int amount = jsonDictionary.getInt("amount", 0);
		return amount / price;
	}

	/// <summary>
	/// Indexes the bundle list in declaration order; an index outside 0 to 4 throws
	/// ArgumentOutOfRangeException from the list indexer.
	/// </summary>
	public static JsonDictionary GetBundleByIndex(int index)
	{
		return new JsonDictionary(PackagesManager.GetListToUseForGame("bundles")[index]);
	}

	/// <summary>
	/// Scans the list with an exact, case-sensitive match on "id". It returns null rather than
	/// throwing when nothing matches, and GetPackageById relies on that null for its fallback.
	/// </summary>
	public static JsonDictionary GetBundleById(string bundleId)
	{
		foreach (Dictionary<string, object> listToUseForGame in PackagesManager.GetListToUseForGame("bundles"))
		{
			if (listToUseForGame["id"].ToString() != bundleId)
			{
				continue;
			}
			return new JsonDictionary(listToUseForGame);
		}
		return null;
	}

	public static int GetBundlesCount()
	{
		List<Dictionary<string, object>> listToUseForGame = PackagesManager.GetListToUseForGame("bundles");
		if (listToUseForGame != null)
		{
			return listToUseForGame.Count;
		}
		return 0;
	}

	/// <summary>
	/// Each type gets its own list, and "special" or any other string falls through to the credits
	/// list.
	/// </summary>
	private static List<Dictionary<string, object>> GetListToUseForGame(string packageType)
	{
		switch (packageType)
		{
			case KEYS:
				return PackagesManager.KeyPackages;
			case POWERUPS:
				return PackagesManager.PowerupPackages;
			case EGGS:
				return PackagesManager.EggPackages;
			case BUNDLES:
				return PackagesManager.Bundles;
			case CREDITS:
			default:
				return PackagesManager.CreditPackages;
		}
	}

	/// <summary>
	/// Works for any type, not only credits: it returns amount plus bonus for the entry at that
	/// index. For example, keys index 2 gives 30 * 1.18 = 35.4, which rounds to 35.
	/// </summary>
	public static int GetCreditsAmountByIndex(string packageType, int packageIndex)
	{
		List<Dictionary<string, object>> listToUseForGame = PackagesManager.GetListToUseForGame(packageType);
		return PackagesManager.GetTotalAmountByPackage(listToUseForGame[packageIndex]);
	}

	/// <summary>
	/// Reads the same "price" key as GetPriceByIndex and returns 1 when the key is absent; these
	/// lists hold no separate sale price.
	/// </summary>
	public static float GetSalePriceByIndex(string packageType, int index)
	{
		List<Dictionary<string, object>> listToUseForGame = PackagesManager.GetListToUseForGame(packageType);
		JsonDictionary jsonDictionary = new JsonDictionary(listToUseForGame[index]);
		return jsonDictionary.getFloat("price", 1f);
	}

	public static float GetPriceByIndex(string packageType, int index)
	{
		List<Dictionary<string, object>> listToUseForGame = PackagesManager.GetListToUseForGame(packageType);
		JsonDictionary jsonDictionary = new JsonDictionary(listToUseForGame[index]);
		return jsonDictionary.getFloat("price", 1f);
	}

	/// <summary>The first package of the type: the out-of-credits rewards are counted from it.</summary>
	public static JsonDictionary GetPackageByIndex(string packageType)
	{
		return PackagesManager.GetPackageByIndex(packageType, 0);
	}

	public static JsonDictionary GetPackageByIndex(string packageType, int index)
	{
		List<Dictionary<string, object>> listToUseForGame = PackagesManager.GetListToUseForGame(packageType);
		return new JsonDictionary(listToUseForGame[index]);
	}

	/// <summary>
	/// Wraps a raw entry so the JsonDictionary overload can score it.
	/// </summary>
	public static int GetTotalAmountByPackage(IDictionary thePack)
	{
		return PackagesManager.GetTotalAmountByPackage(new JsonDictionary(thePack));
	}

	/// <summary>
	/// Turns the bonus, a whole percentage, into a multiplier by writing it after "1.": "20"
	/// becomes 1.20. A single digit is zero-padded first, so "5" becomes "05" and gives 1.05 rather
	/// than 1.5. Only one- and two-digit bonuses read as percentages, since "100" would give 1.100,
	/// i.e. 1.1.
	/// </summary>
	public static int GetTotalAmountByPackage(JsonDictionary thePack)
	{
		string bonus = thePack.getString("bonus", "0");
		if (bonus.Length == 1)
		{
			bonus = string.Concat("0", bonus);
		}
		float multiplier = float.Parse(string.Concat("1.", bonus), CultureInfo.InvariantCulture);
		// A missing amount counts as 100. The product is a float, then rounded with Math.Round's
		// default round-to-even rule: 5000 * 1.20 gives 6000, and 13 eggs at 15 percent give
		// 14.95, which rounds to 15.
		return (int)Math.Round((double)(thePack.getInt("amount", 100) * multiplier));
	}

	/// <summary>
	/// Does not read currencyType, so the result is the same as the single-argument overload.
	/// </summary>
	public static int GetTotalAmountByPackage(JsonDictionary thePack, string currencyType)
	{
		string bonus = thePack.getString("bonus", "0");
		if (bonus.Length == 1)
		{
			bonus = string.Concat("0", bonus);
		}
		float multiplier = float.Parse(string.Concat("1.", bonus), CultureInfo.InvariantCulture);
		return (int)Math.Round((double)(thePack.getInt("amount", 100) * multiplier));
	}

	/// <summary>
	/// Reads "tag", so it fits the credit, key, egg and powerup lists; bundle entries have no
	/// "tag", and the dictionary indexer throws KeyNotFoundException for them.
	/// </summary>
	public static string GetIdByIndex(string packageType, int packageIndex)
	{
		return PackagesManager.GetListToUseForGame(packageType)[packageIndex]["tag"].ToString();
	}

	/// <summary>
	/// Returns the same list as GetPackagesByType, typed as the non-generic IList.
	/// </summary>
	public static IList GetPackages(string packageType)
	{
		return PackagesManager.GetPackagesByType(packageType);
	}

	/// <summary>
	/// Builds a new list of wrappers on each call, in catalog order.
	/// </summary>
	public static List<JsonDictionary> GetPackagesByType(string packageType)
	{
		List<Dictionary<string, object>> listToUseForGame = PackagesManager.GetListToUseForGame(packageType);
		List<JsonDictionary> jsonDictionaries = new List<JsonDictionary>();
		if (listToUseForGame != null)
		{
			for (int i = 0; i < listToUseForGame.Count; i++)
			{
				jsonDictionaries.Add(new JsonDictionary(listToUseForGame[i]));
			}
			return jsonDictionaries;
		}
		return null;
	}

	/// <summary>
	/// Matches when the given id contains a special id anywhere, so "x.removeads" finds
	/// "removeads", and the first match in list order wins. The sale price string is parsed with
	/// the invariant culture so that "2.99" reads the same in any locale. An id that matches
	/// nothing logs an error and returns 0.99.
	/// </summary>
	public static float GetPriceForSpecialPurchase(string packageId)
	{
		foreach (Dictionary<string, object> specialPackage in PackagesManager.SpecialPackages)
		{
			if (!packageId.Contains(specialPackage["id"].ToString()))
			{
				continue;
			}
			return float.Parse(specialPackage["sale_price"].ToString(), NumberStyles.Any, CultureInfo.InvariantCulture);
		}
		Debug.LogError(string.Concat("PackagesManager :: Purchase ", packageId, " needs to be added to special packages."));
		return 0.99f;
	}

	/// <summary>
	/// Takes the kind from words in the id, so "slots_keys3" searches the key list and returns its
	/// entry. "slots_credits2" infers credits, finds no such tag there, and is then found among the
	/// bundles.
	/// </summary>
	public static JsonDictionary GetPackageById(string packageId)
	{
		string packageKind = PackagesManager.InferPackageKind(packageId);
		List<Dictionary<string, object>> listToUseForGame = PackagesManager.GetListToUseForGame(packageKind);
		foreach (Dictionary<string, object> package in listToUseForGame)
		{
			// Exact, case-sensitive match on "tag".
			if (package["tag"].ToString() != packageId)
			{
				continue;
			}
			return new JsonDictionary(package);
		}
		// Bundle ids name their credits, not "bundle", so they are looked for among the bundles too.
		JsonDictionary bundle = PackagesManager.GetBundleById(packageId);
		if (bundle != null)
		{
			return bundle;
		}
		// An unknown id logs an error and returns null, so callers must check the result.
		Debug.LogError(string.Concat("No package found for id ", packageId));
		return null;
	}

	/// <summary>
	/// Runs the checks in this order, and the first hit wins: "slots_credits1" counts as credits
	/// although it is a bundle id, and an id with both "keys" and "eggs" counts as keys.
	/// LastIndexOf(...) &gt; -1 works as a case-sensitive contains test. An id with none of the
	/// words, such as "removeads", gives "special", which GetListToUseForGame treats as credits.
	/// </summary>
	private static string InferPackageKind(string packageId)
	{
		if (packageId.LastIndexOf("credits") > -1)
		{
			return "credits";
		}
		if (packageId.LastIndexOf("keys") > -1)
		{
			return "keys";
		}
		if (packageId.LastIndexOf("powerups") > -1)
		{
			return "powerups";
		}
		if (packageId.LastIndexOf("eggs") > -1)
		{
			return "eggs";
		}
		if (packageId.LastIndexOf("bundle") <= -1)
		{
			return "special";
		}
		return "bundles";
	}
}
