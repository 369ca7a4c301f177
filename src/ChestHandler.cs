/*
 * Provides a chest purchase handler as a singleton that persists across scene loads, using the
 * same Awake and lazy Instance pattern as the bundle handler. Its purchase methods take the
 * purchase by reference, but their bodies leave it unchanged.
 */
using pririto.storage;
using UnityEngine;


public class ChestHandler : DefaultHandler{

    static ChestHandler _instance;

    static bool _initialized = false;

    // ------------------
    // PURCHASING
    // ------------------

    public void ProcessPurchase(ref PurchaseModel purchase){

    }

    void GiveRewardsToPlayer(JsonDictionary rewards, ref PurchaseModel purchase){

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

    public static ChestHandler Instance{
        get{
            // A new GameObject is built only when no ChestHandler has run Awake yet.
            if(_instance == null){
                var newGO = new GameObject("ChestHandler");
                _instance = newGO.AddComponent<ChestHandler>();
            }   
            return _instance;
        }
    }
}
