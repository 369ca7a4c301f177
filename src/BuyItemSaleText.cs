/*
 * Forwards price and sale-price load messages to the parent object, which handles them under the
 * same method names.
 */
using UnityEngine;

public class BuyItemSaleText : MonoBehaviour {

    void OnPriceLoaded() {
        transform.parent.SendMessage("OnPriceLoaded");
    }

    void OnSalePriceLoaded() {
        transform.parent.SendMessage("OnSalePriceLoaded");
    }
}
