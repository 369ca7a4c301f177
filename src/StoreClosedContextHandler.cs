/*
 * When the store closes after being opened for out-of-credits and the player is not a purchaser,
 * queues the video popup. Context then goes back to NONE, and observers are registered on Awake
 * and after each level load.
 */
using UnityEngine;

public class StoreClosedContextHandler : MonoSingleton<StoreClosedContextHandler>
{
	public StoreOpenedContext Context;

	void Awake()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnStoreClose");
	}

	void OnLevelWasLoaded()
	{
		NotificationCenter.DefaultCenter.AddObserver(this, "OnStoreClose");
	}

	void OnStoreClose()
	{
		if ( Context == StoreOpenedContext.OUT_OF_CREDITS && AdsWrapper.IsPurchaser()==false )
		{
			EarnMoreWindow.SetContext(EarnMoreWindow.Context.OutOfCredits);
			ConnectionlessPopupManager.EnableWindow<WatchVideosPopupStandalone>( 128, true );
		}

		Context = StoreOpenedContext.NONE;
	}
}
