/*
 * Provides a club bonus purchase handler as a singleton that persists across scene loads.
 * ProcessPurchase rounds the purchase's sale price into currentCredits, and the static
 * ServerValidatedPurchase takes the purchase by reference.
 */
using pririto.storage;
using UnityEngine;

public class ClubsBonusHandler : DefaultHandler{

    static ClubsBonusHandler _instance;

    static bool _initialized = false;

    // ------------------
    // PURCHASING
    // ------------------

    public void ProcessPurchase(ref PurchaseModel currentPurchase){
        
        // Mathf.RoundToInt sends halves to the nearest even integer, so a sale price of 2.5 gives
        // 2 and 3.5 gives 4.
        var currentCredits = Mathf.RoundToInt(currentPurchase.SalePrice);
    }

    public static void ServerValidatedPurchase(ref PurchaseModel currentPurchase){

    }

    // ------------------
    // INITIALIZATION
    // ------------------

    void Awake(){
        gameObject.transform.parent = null;
        _instance = this;
        DontDestroyOnLoad(gameObject);
        _initialized = true;
    }

    public static ClubsBonusHandler Instance{
        get{
            // Awake normally sets the instance, so this branch runs only when no ClubsBonusHandler
            // exists in the scene.
            if(_instance == null){
                var newGO = new GameObject("ClubsBonusHandler");
                _instance = newGO.AddComponent<ClubsBonusHandler>();
            }   
            return _instance;
        }
    }
}
