/*
 * Reads a pending deep-link action when the app starts on the main thread and again each time it
 * resumes. The action arrives as Base64-encoded JSON, and its keys are checked in a fixed order.
 * First, a newer required version shows an update prompt, a used one-time key stops processing,
 * and a past expiry time stops it too. After that come a promo sale and rewards of credits, keys
 * and eggs added to the player.
 */
using System;
using System.Text;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;
using pririto.components;
using pririto.plugins;

public class DeeplinkComponent : AppComponent {

    public DeeplinkComponent(string gameName, string gameObjectName) : base(gameName, gameObjectName) {
        componentName = "DeeplinkComponent";
    }

    public override bool RunInMainThread {
        get { return true; }
    }

    public override void initializeOnMainThread() {
        PerformAction();
    }

    public override void onApplicationPause(bool pauseStatus) {
        if(pauseStatus == false) {
            PerformAction();
        }
    }

    private static void PerformAction() {
        string deeplinkAction = DeeplinkPlugin.GetAction();

        Debug.Log("DEEPLINK ACTION HASH: " + deeplinkAction);

        // An empty action decodes to an empty string and stops at the check below. The decode runs
        // before that check, so the raw string must be valid Base64.
        byte[] data = System.Convert.FromBase64String(deeplinkAction);
        string action = System.Text.Encoding.UTF8.GetString(data);
        Debug.Log("DEEPLINK ACTION JSON: " + action);

        if(string.IsNullOrEmpty(action)) {
            return;
        }
            
        // JSON that is not an object, such as an array, casts to null and is ignored.
        Dictionary<string, object> actionDict = Json.Deserialize(action) as Dictionary<string, object>;
        if(actionDict == null) {
            return;
        }

        foreach(KeyValuePair<string, object> item in actionDict) {
            Debug.Log("DEEPLINK ACTION DATA: " + item.Key + " : " + item.Value.ToString());
        }

        // This is the link format the client supports. A link with v of 3 or more is refused, and
        // the user is sent to the android_url from the knobs' update prompt configuration instead.
        int clientVersion = 2;
        if(actionDict.ContainsKey("v")) {
            // int.Parse throws on a non-integer value, both here and for the later numeric keys,
            // so a malformed field stops the whole action.
            int version = int.Parse(actionDict["v"].ToString());
            Debug.Log("DEEPLINK CLIENT VERSION: " + clientVersion.ToString());
            Debug.Log("DEEPLINK PASSED VERSION: " + version.ToString());
            if(version > clientVersion) {

                Debug.Log("DEEPLINK CLIENT VERSION IS BEHIND PASSED VERSION!");

                string uri = App.Storage.getKnobs().getUpdatePromptConfiguration().getString("android_url", string.Empty);
               
                UpdateAppPrompt.Show("You must update to the lastest version to claim this gift!", 
                                     "OK",
                                     uri,
                                     false);
                return;
            }
        }

        // Used keys are kept in PlayerPrefs as one comma-joined string, and each new key is added
        // with a leading comma. For example, using "a" and then "b" stores ",a,b". A key already
        // in the list ends processing before any reward is given.
        if(actionDict.ContainsKey("onetimekey")) {
            string onetimeused = actionDict["onetimekey"].ToString();
            string onetimekeys = PlayerPrefs.GetString("onetimekeys", string.Empty);
            Debug.Log("DEEPLINK ALL ONETIMEKEYS: " + onetimekeys);

            if(Array.IndexOf(onetimekeys.Split(','), onetimeused) >= 0) {
                
                Debug.Log("DEEPLINK ONETIMEKEY ALREADY USED: " + onetimeused);
                return;
            } else {
                
                // The key is recorded before the expiry check, so a link that turns out to be
                // expired still uses up its key.
                PlayerPrefs.SetString("onetimekeys", onetimekeys + "," + onetimeused);
            }
        }

        // expires counts seconds from this UTC epoch and is compared with the current UTC time.
        // The link is still accepted at exactly that second.
        DateTime onemillyyears = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        if(actionDict.ContainsKey("expires")) {
            int expires = int.Parse(actionDict["expires"].ToString());
            Debug.Log("DEEPLINK EXPIRES AT: " + onemillyyears.AddSeconds(expires).ToString());
            if(System.DateTime.UtcNow > onemillyyears.AddSeconds(expires)) {
                Debug.Log("DEEPLINK EXPIRED!");
                return;
            }
        }

        if(actionDict.ContainsKey("promo")) {
            string promo = actionDict["promo"].ToString();
            Debug.Log("DEEPLINK PROMO: " + promo);
            // The promo sale is shown before any rewards are granted, and the rewards below still
            // apply alongside it.
            SaleWindowManager.Instance.SetSaleAndShow(promo);
        }

        List<ConsumableAmountPair> consumablePairs = new List<ConsumableAmountPair>();
        int creditsEarned = 0;
        if(actionDict.ContainsKey("credits")) {
            // Each granted reward is also recorded in consumablePairs as a GIFT
            // ConsumableAmountPair with a count of 1.
            creditsEarned = int.Parse(actionDict["credits"].ToString());
            App.Player.AddCredits(creditsEarned);

            ConsumableAmountPair creditPair = new ConsumableAmountPair(Consumable.credits,
                                                                       (decimal)creditsEarned,
                                                                       1,
                                                                       ReceiptType.GIFT);
            consumablePairs.Add(creditPair);
        }

        int keysEarned = 0;
        if(actionDict.ContainsKey("keys")) {
            keysEarned = int.Parse(actionDict["keys"].ToString());
            App.Player.Properties.keys += keysEarned;
            ConsumableAmountPair keyPair = new ConsumableAmountPair(Consumable.keys,
                                                                    (decimal)keysEarned,
                                                                    1,
                                                                    ReceiptType.GIFT);
            consumablePairs.Add(keyPair);
        }

        int eggsEarned = 0;
        if(actionDict.ContainsKey("eggs")) {
            eggsEarned = int.Parse(actionDict["eggs"].ToString());
            // Eggs are added with one call per egg, so a value of 0 or less adds none, but it is
            // still recorded as a pair.
            for(int i = 0; i < eggsEarned; i++) {
                App.Player.Properties.AddEgg();
            }

            ConsumableAmountPair eggPair = new ConsumableAmountPair(Consumable.eggs,
                                                                    (decimal)eggsEarned,
                                                                    1,
                                                                    ReceiptType.GIFT);
            consumablePairs.Add(eggPair);
        }

        int powerupsEarned = 0;
        if(actionDict.ContainsKey("powerups")) {
            powerupsEarned = int.Parse(actionDict["powerups"].ToString());

            ConsumableAmountPair powerupPair = new ConsumableAmountPair(Consumable.powerups,
                                                                        (decimal)powerupsEarned,
                                                                        1,
                                                                        ReceiptType.GIFT);
            consumablePairs.Add(powerupPair);
        }

        int xpEarned = 0;
        if(actionDict.ContainsKey("xp")) {
            xpEarned = int.Parse(actionDict["xp"].ToString());
        }
    }
}
