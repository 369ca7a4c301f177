/*
 * Drives a rewarded-video window whose video button shows one of three states (enabled, loading or
 * disabled), and whose closing may show an interstitial depending on a static caller context.
 * Callers set the context with SetContext before opening, and OnDisable reads it and resets it to
 * None. A video click either plays rewards at once when offers are ready or subscribes to a
 * download, whose callback plays the video or shows the disabled state. Redraw returns the buttons
 * to the enabled state on start, enable, resume and video finish.
 */
using UnityEngine;
using System.Diagnostics;

public class EarnMoreWindow : MonoBehaviour {

	public enum Context
	{
		None = 0,
		OutOfCredits
	}
	
	/// <summary>
	/// Set on any video click. OnDisable uses it to skip the interstitial for one close and then
	/// clears it.
	/// </summary>
	public bool watchedVideoWhileThisWasLastOpen;
	
	[SerializeField] private GameObject    videoButton_enabled;
	[SerializeField] private GameObject    videoButton_loading;
	[SerializeField] private GameObject    videoButton_disabled;
	[SerializeField] private GameObject    closeButton;

    private bool gameHasVideos = true;

    private bool VideosAvailable { get { return AdsWrapper.VideoRewardsAvailable(); } }

	/// <summary>
	/// Static so a caller can set it before the window is enabled. It is shared by every instance.
	/// </summary>
	private static Context callerContext = Context.None;
	
    void Start()
    {
        // Registers for the OnVideoFinished notification, which reaches the method of that name
        // and redraws.
        NotificationCenter.DefaultCenter.AddObserver(this, "OnVideoFinished");

        Redraw();
    }

	// Called when the user watches a SponsorPay or Smatto video reward
	void OnVideoFinished()
	{
		UnityEngine.Debug.Log("~~~~~~~~~~~~~~~~~~~~> OnVideoFinished.");
		Redraw();
	}
	
    void OnEnable()
    {
        Redraw();
    }

	void OnDisable()
	{
		// Cleared at this close, so later closes show the interstitial again; the context is reset
		// either way.
		if( watchedVideoWhileThisWasLastOpen )
		{
			watchedVideoWhileThisWasLastOpen = false;
			SetContext(Context.None);
			return;	// Do not send shunt interstitial after watching one.
		}
		
		if( callerContext == Context.None )
		{
			return;
		}
		
		// Only the OutOfCredits context shows an interstitial on close.
		if( callerContext == Context.OutOfCredits )
		{
            AdsWrapper.ShowInterstitial(InterstitialContext.EXTERNAL_FEATURE);
        }

        SetContext(Context.None);
    }

    public static void SetContext(Context theCallerContext)
    {
        callerContext = theCallerContext;
    }

    /// <summary>
    /// Always returns to the enabled layout without checking availability. The close button is
    /// optional and may be unassigned, hence the null checks.
    /// </summary>
    private void Redraw()
    {
        NGUITools.SetActive(videoButton_enabled, true);
        NGUITools.SetActive(videoButton_loading, false);
        NGUITools.SetActive(videoButton_disabled, false);
		if( null != closeButton )
			NGUITools.SetActive(closeButton, true);
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            // If suspended, we don't need to do anything.
        }
        else
        {
            Redraw();
        }
    }

    private void videoClicked()
    {
		watchedVideoWhileThisWasLastOpen = true;
		
		UnityEngine.Debug.Log("%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%% VIDEO CLICKED");
		// When offers are ready the video plays directly. Otherwise the button shows loading and
		// the close button stays hidden until the download callback reports.
		if( SponsorPayPlugin.OffersAvailable )
		{
			watchVideoCallback(true);
		}
		else
		{
			NGUITools.SetActive(videoButton_enabled, false);
			if( null != closeButton )
				NGUITools.SetActive(closeButton, false);
			NGUITools.SetActive(videoButton_loading, true);
			SponsorPayPlugin.Instance.SubscribeToDownload(watchVideoCallback);
		}
    }

    private void watchVideoCallback(bool success)
    {
        if (success)
        {
            AdsWrapper.ShowVideoRewards();
        }
        else
        {
            // The download failed: hide loading, restore the close button and show the disabled
            // button in place of the enabled one.
            NGUITools.SetActive(videoButton_loading, false);
			if (null != closeButton)
				NGUITools.SetActive(closeButton, true);
			NGUITools.SetActive(videoButton_disabled, true);
        }
    }
}
