using pririto.core;
using pririto.extensions;
using pririto.storage.utils;
using pririto.storage.io;
using pririto.view.core;

using UnityEngine;

/// <summary>
/// Out-of-credits banner that can open the coin store and then fades itself out.
/// </summary>
[RequireComponent(typeof(FadeOutWhenTriggered))]
public class OutOfCreditsMessage : MonoBehaviour
{
	/// <summary>
	/// Window that will trigger the coin store
	/// </summary>
	private GeneralPurchaseWindow purchaseManager;

	public UILabel header;

	private bool reset;

	/// <summary>
	/// The store opens 0.1 seconds before the fade starts, 4.2 against 4.3.
	/// </summary>
	public float timeToShowWindow = 4.2f;
	public float timeToDisableSelf = 4.3f;

	private FadeOutWhenTriggered fadeOutWhenTriggered;

	/// <summary>
	/// This bool toggles whether or not to show the store.
	/// </summary>
	public bool showStore = true;
	
	void Awake()
	{
 		fadeOutWhenTriggered = GetComponent<FadeOutWhenTriggered>();
		purchaseManager = GameObject.FindObjectOfType<GeneralPurchaseWindow>();
		if (purchaseManager == null)
		{
			Debug.LogError("Did not find GeneralPurchaseWindow");
		}
	}
	
	public void Setup(string messageKey)
	{
		if (string.IsNullOrEmpty(messageKey))
		{
			messageKey = "out_of_credits";
		}
		
		header.text = Localization.Localize(messageKey);
	}
	
	/// <summary>
	/// Reset runs on the first frame after enable, so showStore set right after enabling still
	/// counts.
	/// </summary>
	void Update()
	{
		if(!reset)
		{
			Reset();
		}
	}
	
	void DisableSelf()
	{	
		fadeOutWhenTriggered.FadeOut();
		reset = false;
	}
	
	void OnDisable()
	{
		reset = false;
	}
	
	/// <summary>
	/// Clears pending invokes so a second enable does not stack timers.
	/// </summary>
	void Reset()
	{
		this.CancelInvoke();
		
		reset = true;
	
		if(showStore)
		{
			Invoke("showBuyWindow", timeToShowWindow);
		}
		
		Invoke("DisableSelf", timeToDisableSelf);
	}
	
	// call this via invoke when you want the buy window to pop up in ooc
	void showBuyWindow()
	{
		// Throws if Awake found no GeneralPurchaseWindow.
		purchaseManager.context = GeneralPurchaseWindow.CALLER_CONTEXT.OutOfCredits;
		purchaseManager.ShowBuyWindow(gameObject);
	}
}
