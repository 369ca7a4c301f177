/*
 * Scene-persistent MonoBehaviour that receives purchase results by message name and rebroadcasts
 * special purchases. OnPurchaseCompleted reduces the package to its kind and ignores the six
 * regular kinds. For any other kind, it stores the kind in lastPurchase, posts it through
 * NotificationCenter and sends it as a message name to each observer GameObject. Failures post PF
 * instead. Observers are cleared on every level load, and Instance finds the existing object or
 * creates one.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;
using System;

public class SpecialPurchasesManager : MonoBehaviour {
    [SerializeField]
    private GameObject[] observers;

    private bool initialized;

    [SerializeField]
    private string lastPurchase = string.Empty;

    public void Initialize() {
        if(initialized) {
            return;
        }
        initialized = true;
    }


    /// <summary>
    /// The notification name posted on any purchase failure; the error text is not passed on.
    /// </summary>
    public static string PF = "PurchaseFailed";
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
    void OnLevelWasLoaded()
    {
        observers = null;
    }
    void OnPurchaseCompleted( string packagePurchased )
    {
        if (!IsSpecialPurchase(packagePurchased))
        {
            return;
        }
        string kind = getPackageKind(packagePurchased);
        lastPurchase = kind;
        NotificationCenter.DefaultCenter.PostNotification(this, kind);
        if (observers != null)
        {
            // Each observer needs a method named after the kind in order to receive the message;
            // null entries are skipped.
            foreach (var o in observers)
            {
                if(o != null)
                    o.SendMessage(lastPurchase);
            }
        }
    }

    void OnPurchaseFailed( string errorFired )
    {
        NotificationCenter.DefaultCenter.PostNotification(
        this, PF);
    }

    //For determining if a release was a special purchase, and so needing an additional message beyond the normal purchases messages.
    //Invert it to be more efficient. If it is not a normal purchase, then it is a special purchase.
    bool IsSpecialPurchase(string package)
    {
        string kind = getPackageKind(package);
        bool yes = true;
        switch (kind)
        {
            case "credits":
            case "eggs":
            case "keys":
            case "powerups":
            case "bundle":
            case "powerspin":
                yes = false;
                break;
            default:
                break;
        }
        return yes;
    }

    //cheap convert
    string getPackageKind(string packageTag)
    {
        // Takes the text after the last underscore minus its final character. For example,
        // "pack_credits1" gives c = 4 and Substring(5, 7) = "credits". With no underscore, c is -1
        // and the whole tag except its last character is returned.
        int c = packageTag.LastIndexOf("_");
        return packageTag.Substring(c + 1, packageTag.Length - c - 2);
    }




    private static SpecialPurchasesManager _instance;
    public static SpecialPurchasesManager Instance {
        get {
            if(_instance == null) {
                _instance = (SpecialPurchasesManager)FindObjectOfType(typeof(SpecialPurchasesManager));
                if(_instance == null) {
                    GameObject go = new GameObject("SpecialPurchasesManager");
                    _instance = go.AddComponent("SpecialPurchasesManager")
                                as SpecialPurchasesManager;
                    _instance.Initialize();
                }
            }
            return _instance;
        }
    }

}
