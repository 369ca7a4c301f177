/*
 * Listens on the default notification center for credit, key, egg and power-up bribe messages, and
 * shows the same bribe window object for every one of them, so which message arrived does not
 * change what appears.
 */
using UnityEngine;

public class BribeWindow : MonoBehaviour {
    public GameObject bribeWindow;
    public GeneralPurchaseWindow storeWindow;

    void Start() {
        // The string registered here is the notification name, and the handler methods below carry
        // the same names.
        NotificationCenter.DefaultCenter.AddObserver(this, "OnCreditBribe");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnKeyBribe");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnEggBribe");
        NotificationCenter.DefaultCenter.AddObserver(this, "OnPowerUpBribe");

        closeEffects();
    }

    /// <summary>
    /// The note defaults to null so the handler can also be called directly; its contents are never
    /// read.
    /// </summary>
    public void OnCreditBribe(Notification note = null) {
        bribeWindow.SetActive(true);
    }

    public void OnKeyBribe(Notification note = null) {
        bribeWindow.SetActive(true);
    }

    public void OnEggBribe(Notification note = null) {
        bribeWindow.SetActive(true);

    }

    public void OnPowerUpBribe(Notification note = null) {
        bribeWindow.SetActive(true);

    }

    public void closeEffects() {

    }
}
