namespace pririto.components
{
	/// <summary>
	/// Sets up the trackers at boot: the currency tracker (totals posted to the server) and the
	/// analytics tracker, both added to App.Tracker; the game names the events each one takes.
	/// </summary>
	public abstract class TrackingComponent : AppComponent
	{
		protected CurrencyTracker currencyTracker;
		protected Tracker amplitude;

		public TrackingComponent(string gameName, string gameObjectName) : base(gameName, gameObjectName)
		{
			componentName = "TrackingComponent";
		}

		/// <summary>Finished hands between two interstitial ads.</summary>
		protected virtual int GamesToShowAds { get { return 0; } }

		public override void onStartApp()
		{
			currencyTracker = new CurrencyTracker();
			amplitude = new AmplitudeTracker();
			amplitude.identify(App.Player.id);
			AdsWrapper.gamesToShowAds = GamesToShowAds;
			App.Tracker.Trackers.Add(currencyTracker);
			App.Tracker.Trackers.Add(amplitude);
			initializeSpecificEvents();
			postTrackerLogic();
			Log("trackers ready");
		}

		protected abstract void initializeSpecificEvents();

		protected virtual void postTrackerLogic() { }
	}
}
