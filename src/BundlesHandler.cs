/*
 * Turns bundle records from PackagesManager into player rewards and purchase details.
 * ProcessPurchase looks up the bundle by the purchase Id, hands its credits, eggs, powerups and
 * keys amounts to RewardPlayer, records the same amounts on the purchase, and then copies the sale
 * and regular prices into it. The index-based getters read single fields from a bundle record, and
 * any missing key counts as zero. Instance lazily creates one handler that survives scene loads.
 */
using pririto.storage;
using UnityEngine;

public class BundlesHandler : DefaultHandler{

    static BundlesHandler _instance;

    static bool _initialized = false;

    // ------------------
    // PURCHASING
    // ------------------

    public void ProcessPurchase(ref PurchaseModel purchase){

        // One lookup serves both the rewards and the prices, and the purchase Id is used directly
        // as the bundle id.
        JsonDictionary currentBundle = GetBundleById(purchase.Id);
        GiveRewardsToPlayer(currentBundle, ref purchase);
        // Both price keys default to 1 rather than 0, so a bundle with neither key reports a sale
        // price and a regular price of 1.
        purchase.SalePrice = currentBundle.getFloat("sale_price", 1f);
        purchase.FalsePrice = currentBundle.getFloat("regular_price", 1f);
    }

    void GiveRewardsToPlayer(JsonDictionary rewards, ref PurchaseModel purchase){

        // An absent key reads as 0, so a bundle that lists only credits still makes all four
        // RewardPlayer calls, three of them with 0.
        RewardPlayer(Consumable.credits, rewards.getInt(CREDITS, 0));
        RewardPlayer(Consumable.eggs, rewards.getInt(EGGS, 0));
        RewardPlayer(Consumable.powerups, rewards.getInt(POWERUPS, 0));
        RewardPlayer(Consumable.keys, rewards.getInt(KEYS, 0));
       
        // The purchase gets the same four amounts under the same keys, so it records what was
        // granted even when an amount is 0.
        purchase.AddReward(CREDITS, rewards.getInt(CREDITS, 0));
        purchase.AddReward(EGGS, rewards.getInt(EGGS, 0));
        purchase.AddReward(POWERUPS, rewards.getInt(POWERUPS, 0));
        purchase.AddReward(KEYS, rewards.getInt(KEYS, 0));
    }

    // ------------------
    // OTHER
    // ------------------
     

    /// <summary>
    /// Get the bundle by its index
    /// </summary>
    public JsonDictionary GetBundleByIndex(int index){

        return PackagesManager.GetBundleByIndex(index);
    }

    /// <summary>
    /// Gets the bundle by ID so we can look up the rewards.
    /// </summary>
    /// <returns>The bundle by ID.</returns>
    public JsonDictionary GetBundleById(string bundleId){
    
        return PackagesManager.GetBundleById(bundleId);
    }

    public int GetBundlesCount(){

        return PackagesManager.GetBundlesCount();
    }

    public float GetPriceOfBundleByIndex(int index){

        JsonDictionary currentBundle = GetBundleByIndex(index);
        // Unlike the purchase prices, a missing "price" key here reads as 0.
        return currentBundle.getFloat("price", 0f);
    }

    public float GetCreditsOfBundleByIndex(int index){

        JsonDictionary currentBundle = GetBundleByIndex(index);
        // The stored integer count is widened to float by the return type, so 50 credits comes
        // back as 50f.
        return currentBundle.getInt(CREDITS, 0);
    }

    public float GetKeysOfBundleByIndex(int index){

        JsonDictionary currentBundle = GetBundleByIndex(index);
        return currentBundle.getInt(KEYS, 0);
    }

    public float GetPowerupsOfBundleByIndex(int index){

        JsonDictionary currentBundle = GetBundleByIndex(index);
        return currentBundle.getInt(POWERUPS, 0);
    }

    public float GetEggsOfBundleByIndex(int index){

        JsonDictionary currentBundle = GetBundleByIndex(index);
        return currentBundle.getInt(EGGS, 0);
    }


    // ------------------
    // INITIALIZATION
    // ------------------

    void Awake(){
        // Unity keeps only root objects across scene loads with DontDestroyOnLoad, so the object
        // is detached from any parent first.
        gameObject.transform.parent = null;
        _instance = this;
        DontDestroyOnLoad(gameObject);
        _initialized = true;
    }

    public static BundlesHandler Instance{
        get{
            // AddComponent runs Awake at once on the new active object, and Awake assigns
            // _instance to that same component.
            if(_instance == null){
                var newGO = new GameObject("BundlesHandler");
                _instance = newGO.AddComponent<BundlesHandler>();
            }   
            return _instance;
        }
    }
}
