/*
 * Handles an NGUI click by asking target, through SendMessage, to run PurchaseMiniWindow with
 * packageToBuy. Nothing happens while the component is disabled or target is unset, and the caller
 * value changes only the work done before the message.
 */
using UnityEngine;
using System.Collections.Generic;

public class PurchaseWithCaller : MonoBehaviour {

    public enum PurchaseCaller { CollectBonus, Store, OutOfCredits, LevelUpWindow }

    public GameObject target;

    public PurchaseCaller caller;

    public int packageToBuy = 1;

	void OnClick () 
	{
		if (!enabled)
			return;

		if(target == null)
			return;

        switch (caller)
        {
            case PurchaseCaller.CollectBonus:

                // packageToBuy is one-based here, so the default 1 looks up the credit package at
                // index 0.
                var package = PackagesManager.GetIdByIndex("credits", packageToBuy - 1);

                if (App.Player.isNew)
                {
                    Dictionary<string, object> parameters = new Dictionary<string, object>();
                    parameters.Add("Count", "1");
                }

                var p = new Dictionary<string, object>();
                p.Add("Package Selected", package);                

                break;

            case PurchaseCaller.LevelUpWindow:
                break;

            case PurchaseCaller.OutOfCredits:
                break;

            case PurchaseCaller.Store:
                break;
        }

		// The message goes out for every caller value, including those whose case does nothing.
		target.SendMessage("PurchaseMiniWindow", packageToBuy);
	}

    void Update()
    {
    }
	
}
