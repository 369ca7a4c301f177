/*
 * Sets up the ad networks on the main thread and shows a prestitial ad at startup and each time
 * the app resumes. initializeOnMainThread initializes AdsWrapper first, then creates the
 * Chartboost plugin from two App.Config keys and starts AppLovin with this component's game object
 * name, setting each network's flag as it goes. Both the initial server update and every later one
 * are forwarded to AdsWrapper.Update.
 */
using UnityEngine;
using pririto.components;

public class AdsComponent : AppComponent {

    private bool initializedChartboost = false;

    private ChartboostPlugin chartboost;
    private bool amazonAdsInitialized = false;
    private bool applovinInitialized = false;

    public AdsComponent(string gameName, string gameObjectName) : base(gameName, gameObjectName) {
        componentName = "AdsComponent";
    }

    public override bool RunInMainThread {
        get { return true; }
    }

    public bool ChartboostInitialized {
        get { return initializedChartboost; }
    }

    public void InitializeChartboost() {
        Debug.Log("GB: Chartboost init!");
        chartboost = new ChartboostPlugin(App.Config.Key("chartboostAppId"), App.Config.Key("chartboostAppSignature"));
        initializedChartboost = true;
    }

    public bool AmazonAdsInitialized {
        get { return false; }
    }

    public void InitializeAmazonAds() {
    }

    public bool AppLovinInitialized {
        get { return applovinInitialized; }
    }

    public void InitializeAppLovin() {
        Debug.Log("GB: Applovin init!");
        AppLovinWrapper.Init(GAME_OBJECT_NAME);
        applovinInitialized = true;
    }

    public override void initializeOnMainThread() {
        System.DateTime m1 = System.DateTime.UtcNow;
        AdsWrapper.Init();
        Debug.Log("GB: AdsComponent init!");
        InitializeChartboost();
        InitializeAppLovin();
        // The elapsed milliseconds since m1 cover AdsWrapper.Init and both network setups; the log
        // runs before the prestitial is shown, so showing the ad is not counted.
        Debug.Log("PROFILING :: AdsComponent ends in "+(System.DateTime.UtcNow-m1).TotalMilliseconds);
        AdsWrapper.ShowPrestitial();
    }
    public override void onApplicationPause(bool pauseStatus) {
        // A pauseStatus of false means the app is returning to the foreground, so only a resume
        // shows the prestitial, not a pause.
        if (pauseStatus == false) {
            AdsWrapper.ShowPrestitial();
        }
    }

    public override void onInitialServerUpdate() {
        AdsWrapper.Update();
    }

    public override void onServerUpdate() {
        AdsWrapper.Update();
    }
}
