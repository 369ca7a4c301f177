/*
 * Represents one store entry: Setup stores its price, amount, id and click callback and writes the
 * amount and dollar price labels, and a click hands the stored id back through the callback. Two
 * load messages, relayed from a child sale label, set flags so that price label setup runs when
 * the second of them arrives, in either order.
 */
using UnityEngine;

public class BuyItem : MonoBehaviour {

    private bool priceLoaded = false;
    private bool salePriceLoaded = false;
    public UILabel priceLabel;
    public UILabel itemValueLabel;
    public UISprite itemSprite;
    private int amount;
    private float price;
    private string id;

    private System.Action<string> clickCallback;

    public GameObject[] disableWhenOnSale;

    public bool freeItem = false;

    void Start () {
    }

    void Update() {

    }


    /// <summary>
    /// Called by the buyItems sale label when the price has loaded
    /// </summary>
    void OnPriceLoaded() {
        
        // The flag is set after this check, so the first of the two loads never triggers setup and
        // the second one does.
        if (salePriceLoaded) {
            SetupPriceLabels();
        }
        
        priceLoaded = true;
    }

    /// <summary>
    /// Called by the buyItems sale label when the sale price has loaded
    /// </summary>
    void OnSalePriceLoaded() {
      
        if (priceLoaded) {
            SetupPriceLabels();
        }
        
        salePriceLoaded = true;
    }

    void SetupPriceLabels() {
        if (freeItem) {

 
            return;
        } 

  

    }

    public void OnClick()
    {
        Debug.Log("clicked");
        if (clickCallback != null)
        {
            // The callback receives the id given to Setup, so its owner can tell which entry was
            // clicked.
            this.clickCallback(id);
        }
    }

    public void Setup(float price, int amount, string id, System.Action<string> clickCallback)
    {
        this.price = price;
        this.amount = amount;
        this.id = id;
        this.clickCallback = clickCallback;
        
        Repaint();
    }

    public void Repaint()
    {
        // Groups thousands with no decimals: 12500 shows as 12,500, and 5 shows as 5 because only
        // the last digit is forced.
        itemValueLabel.text = this.amount.ToString("##,##0");
        // Always two decimals after the dollar sign: 4.5 becomes $4.50 and 1234.99 becomes
        // $1,234.99.
        priceLabel.text = "$" + this.price.ToString("##,##0.00");
    }
}
