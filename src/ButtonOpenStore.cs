/*
 * Opens the shared purchase window when this button is clicked, and offers static helpers that
 * enable or disable every store button in the scene at once.
 */
using UnityEngine;

public class ButtonOpenStore : MonoBehaviour {

    GeneralPurchaseWindow generalPurchaseWindow;
    public GeneralPurchaseWindow.StoreCategoryNames category;
    private UIButton button;
    // Use this for initialization
    void Start () {
        // OnClick relies on a purchase window already existing in the scene when Start runs.
        generalPurchaseWindow = FindObjectOfType(typeof(GeneralPurchaseWindow)) as GeneralPurchaseWindow;

		button = gameObject.GetComponent<UIButton>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnClick() {
		generalPurchaseWindow.ShowBuyWindow(gameObject);
    }

	public static void DisableAll() {
		SetActiveAll(false);
	}
	
	public static void EnableAll() {
		SetActiveAll(true);
	}
	
	static void SetActiveAll(bool state) {
		// Scans the whole scene on each call, so buttons created later are covered, but a button
		// whose Start has not run yet has no cached UIButton and is only logged.
		ButtonOpenStore[] allOpenStores = FindObjectsOfType(typeof(ButtonOpenStore)) as ButtonOpenStore[];
		
		foreach(ButtonOpenStore openStore in allOpenStores) {
			if(openStore.button != null) {
				openStore.button.isEnabled = state;
			} else {
				Debug.LogError("No UIButton found on object " + openStore.gameObject.name);
			}
		}
	}
}
