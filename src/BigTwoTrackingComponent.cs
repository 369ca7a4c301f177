/*
 * Game-specific tracking component that registers events on the base class's currencyTracker and
 * amplitude trackers, then passes the Amplitude tracker to the property and UI button log
 * managers. initializeSpecificEvents fills in the registrations and postTrackerLogic does the
 * hand-off. Both methods override base hooks, so when they run is decided by TrackingComponent.
 */
using UnityEngine;
using pririto.components;
using pririto.plugins;

public class BigTwoTrackingComponent : TrackingComponent {

    public BigTwoTrackingComponent(string gameName, string gameObjectName) : base(gameName, gameObjectName) {
        componentName = "BigTwoTrackingComponent";
    }

    protected override int GamesToShowAds {
        get { return 20; }
    }

    protected override void initializeSpecificEvents() {

        { // Currency Tracker
            // Each currency event is paired with the name of its amount field. Purchase events use
            // "Quantity", while in-game grants and spends such as egg credits, hand wins and key
            // use use "Amount".
            currencyTracker.AddEvent(Events.PURCHASE_CREDITS, "Quantity");
            currencyTracker.AddEvent(Events.PURCHASE_KEYS, "Quantity");
            currencyTracker.AddEvent(Events.PURCHASE_EGGS, "Quantity"); 
            currencyTracker.AddEvent(Events.EGG_CREDITS, "Amount");
            currencyTracker.AddEvent(Events.SCRAPBOOK_CREDITS_WIN, "Amount");
            currencyTracker.AddEvent(Events.SCRAPBOOK_CREDITS_SELLBACK, "Amount");
            currencyTracker.AddEvent(Events.LEVELUP_KEYS, "Amount");
            currencyTracker.AddEvent(Events.HAND_SPEND, "Amount");
            currencyTracker.AddEvent(Events.HAND_WIN, "Amount");
            currencyTracker.AddEvent(Events.KEY_WIN, "Amount");
            currencyTracker.AddEvent(Events.KEY_USED, "Amount");
        }
        { // Amplitude
            // Amplitude events are registered with a null second argument, unlike the currency
            // events. They cover LEVEL_UP_2_FTUX through LEVEL_UP_10_FTUX, coupons, the four
            // bribes, level gifts and the two bet tips.
            amplitude.AddEvent(Events.LEVEL_UP_2_FTUX, null);
            amplitude.AddEvent(Events.LEVEL_UP_3_FTUX, null);
            amplitude.AddEvent(Events.LEVEL_UP_4_FTUX, null);
            amplitude.AddEvent(Events.LEVEL_UP_5_FTUX, null);
            amplitude.AddEvent(Events.LEVEL_UP_6_FTUX, null);
            amplitude.AddEvent(Events.LEVEL_UP_7_FTUX, null);
            amplitude.AddEvent(Events.LEVEL_UP_8_FTUX, null);
            amplitude.AddEvent(Events.LEVEL_UP_9_FTUX, null);
            amplitude.AddEvent(Events.LEVEL_UP_10_FTUX, null);
            amplitude.AddEvent(Events.COUPONS_RECEIVE_COUPONS, null);
            amplitude.AddEvent(Events.BRIBES_BRIBE_1, null);
            amplitude.AddEvent(Events.BRIBES_BRIBE_2, null);
            amplitude.AddEvent(Events.BRIBES_BRIBE_3, null);
            amplitude.AddEvent(Events.BRIBES_BRIBE_4, null);
            amplitude.AddEvent(Events.LEVEL_GIFT, null);
            amplitude.AddEvent(Events.BET_TIP_1, null);
            amplitude.AddEvent(Events.BET_TIP_2, null);

            // Store flow: pack selection, then purchase success or failure.
            amplitude.AddEvent(Events.STORE_PACK_SELECTED, null);
            amplitude.AddEvent(Events.STORE_PURCHASE_SUCCESS, null);
            amplitude.AddEvent(Events.STORE_PURCHASE_FAILED, null);

            // One event for each help-notification setting change, plus one for changing all of
            // them at once.
            amplitude.AddEvent(Events.HELP_NOTIFICATION_ALL_CHANGED, null);
            amplitude.AddEvent(Events.HELP_NOTIFICATION_BONUS_CREDITS_CHANGED, null);
            amplitude.AddEvent(Events.HELP_NOTIFICATION_BRIBES_CHANGED, null);
            amplitude.AddEvent(Events.HELP_NOTIFICATION_COUPONS_CHANGED, null);
            amplitude.AddEvent(Events.HELP_NOTIFICATION_HAPPY_HOUR_CHANGED, null);
            amplitude.AddEvent(Events.HELP_NOTIFICATION_SCRAPBOOKS_CHANGED, null);
            amplitude.AddEvent(Events.HELP_NOTIFICATION_EGGS_CHANGED, null);
        }
    }

    protected override void postTrackerLogic() {
        // Both managers get the same amplitude tracker that the base class set up and this class
        // filled with events.
        PropertyLogManager.Init(amplitude);
        UIButtonLogManager.Init(amplitude);
    }
}
