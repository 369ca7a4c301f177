/*
 * Wraps the Facebook SDK in two static login flows. FBConnect logs in and fires a one-shot connect
 * or error callback. FBChainInvite runs LoginFlow to log in and load friend IDs, then sends an app
 * request to up to 50 shuffled friends. Both flows share the inited flag, so FB.Init is called at
 * most once and later calls go straight to the login check. Each Fire helper invokes its stored
 * callback if set and then clears it, so one registration fires at most once.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public static class FacebookManager {
  /// <summary>
  /// Continuation and cancel handler for LoginFlow. GotFriends calls Next after filling friendIds;
  /// a failed login or friend fetch calls Cancelled.
  /// </summary>
  static private System.Action Next = null;
  static private System.Action Cancelled;
  static bool inited = false;
  /// <summary>
  /// Null until the first successful friend fetch. ChainedInvite treats null as not ready and
  /// reruns the login flow.
  /// </summary>
  static List<string> friendIds = null;

  static Action ConnectCallback;
  static Action ConnectErrorCallback;

  static Action ChainedInviteCallback;
  static Action ChainedInviteErrorCallback;
  
  static public void FBConnect(Action callback, Action error) {
    ConnectCallback = callback;
    ConnectErrorCallback = error;
    // Once inited is set, FBConnect checks login directly. Otherwise Init starts and
    // InitCompleteLogin continues the flow.
    if(inited) {
      if(!FB.IsLoggedIn) {
        FB.Login("publish_actions", LoggedInConnect);
      } else {
        FireConnectCallback();
      }
    } else {
      inited = true;
      FB.Init(InitCompleteLogin, null);
    }
  }

  static public void InitCompleteLogin() {
    if(FB.IsLoggedIn) {
      FireConnectCallback();
    } else {
      FB.Login("publish_actions", LoggedInConnect);
    }
  }

  /// <summary>
  /// Login handler for FBConnect. It checks FB.IsLoggedIn and never reads the result parameter.
  /// </summary>
  static public void LoggedInConnect(FBResult result = null) {
    if(FB.IsLoggedIn) {
      UnlockAchievement();
      FireConnectCallback();
    } else {
      FireConnectErrorCallback();
    }
  }

  static void FireConnectCallback() {
    if(ConnectCallback != null) {
      ConnectCallback();
    }
    ConnectCallback = null;
  }

  static void FireConnectErrorCallback() {
    if(ConnectErrorCallback != null) {
      ConnectErrorCallback();
    }
    ConnectErrorCallback = null;
  }

  static void FireChainedInviteCallback( FBResult result ) {
    if(ChainedInviteCallback != null) {
      ChainedInviteCallback();
    }

    ChainedInviteCallback = null;
  }

  static void FireChainedInviteErrorCallback() {
    if(ChainedInviteErrorCallback != null) {
      ChainedInviteErrorCallback();
    }

    ChainedInviteErrorCallback = null;
  }

  /// <summary>
  /// Stores both callbacks before ChainedInvite runs, since ChainedInvite may pass through
  /// LoginFlow and come back to itself.
  /// </summary>
  static public void FBChainInvite(Action chainInviteCallback, Action chainInviteErrorCallback) {
    ChainedInviteCallback = chainInviteCallback;
    ChainedInviteErrorCallback = chainInviteErrorCallback;
    ChainedInvite();
  }
  
  static public void ChainedInvite() {
    
    Debug.Log("FacebookManager::ChainedInvite");
    // If any piece is missing, the flow goes through LoginFlow with ChainedInvite as the
    // continuation, so it runs again after GotFriends. A failed login fires the chained error
    // callback.
    if(!inited || ! FB.IsLoggedIn || null == friendIds)
    {
      LoginFlow(ChainedInvite, FireChainedInviteErrorCallback);
      return;
    }
    Debug.Log("FacebookManager::ChainedInvite - LOGGED IN AND GOOD TO GO");

    // shuffle
    System.Random random = new System.Random();
    // Fisher-Yates shuffle in place: a walks down from the last index to 1 and swaps with a random
    // b in 0..a. With 3 IDs, a=2 draws b from 0..2, then a=1 draws b from 0..1.
    for (int a = friendIds.Count - 1; a > 0; a--)
    {
      int b = random.Next(a + 1);
      string value = friendIds[b];
      friendIds[b] = friendIds[a];
      friendIds[a] = value;
    }

    string title = "Try this amazing game!";
    // Takes at most the first 50 shuffled IDs, so 120 friends yield a random 50 and 7 friends
    // yield all 7.
    string[] friends = friendIds.GetRange(0, Math.Min(50, friendIds.Count)).ToArray();

    // The request result goes to FireChainedInviteCallback, which fires the success callback
    // without checking the result.
    FB.AppRequest(title, friends,
                  null,
        	          null,
      	            50, string.Empty, string.Empty,
      	            FireChainedInviteCallback
    	           );
  }


  /// <summary>
  /// Unlike FBConnect, an already-initialized manager calls InitComplete directly, which fetches
  /// friends again when logged in.
  /// </summary>
  static public void LoginFlow(System.Action next, System.Action cancelled) {
    Next = next;
    Cancelled = cancelled;
    if(inited) {
      InitComplete();
    } else {
      inited = true;
      FB.Init(InitComplete, null);
    }
  }
  
  static void InitComplete() {
    Debug.Log("FacebookManager::InitComplete");
    if(FB.IsLoggedIn) {
      UnlockAchievement();
      GetFriends();
    } else {
      FB.Login("publish_actions", LoggedIn);
    }
  }

  static void LoggedIn(FBResult result = null) {
    Debug.Log("FacebookManager::LoggedIn");
    // Success needs both a null error and a logged-in state. Otherwise only Cancelled runs and
    // Next is not called.
    if(result.Error == null && FB.IsLoggedIn) {
      UnlockAchievement();
      GetFriends();
    } else {
      if(Cancelled != null) {
        Cancelled();
      }
    }
  }


  static void UnlockAchievement() {
    Debug.Log("FacebookManager::UnlockAchievement");
    var parameters = new Dictionary<string, string>();
    // The achievement is named by a URL on the game's own server. The post has no callback, so its
    // outcome is not observed.
    string url = App.Config.GetServerURL() + "/facebook/achievements/1";
    parameters.Add("achievement", url);
    FB.API("/me/achievements", Facebook.HttpMethod.POST, null, parameters);
  }

  static void GetFriends() {
    Debug.Log("FacebookManager::GetFriends");
    FB.API("/me/friends", Facebook.HttpMethod.GET, GotFriends);
  }

  static void GotFriends(FBResult result) {
    Debug.Log("FacebookManager::GotFriends");
    if(result.Error != null) {
      Debug.Log("FacebookManager::GotFriends - ERROR");
      Debug.Log(result.Error);
      if(Cancelled != null) {
        Cancelled();
      }
      return;
    }
    Debug.Log(result.Text);
    
    // Rebuilt on each fetch from the JSON data array, keeping only each entry's id as a string.
    friendIds = new List<string>();
    var dict = Facebook.MiniJSON.Json.Deserialize(result.Text) as Dictionary<string, object>;
    var data = (List<object>) dict["data"];
    foreach(object obj in data) {
      var entry = (Dictionary<string, object>) obj;
      friendIds.Add(entry["id"].ToString());
    }

    // Continues the pending flow, for example ChainedInvite, now that friendIds is set.
    Next();
  }



}
