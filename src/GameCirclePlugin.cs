/*
 * Defers achievement work until a static inited flag is true. When inited is false,
 * DisplayAchievements and UnlockQueuedAchievements add themselves to afterInitCallbacks, at most
 * once each, and call Init. ServiceReadyHandler later runs those callbacks in order and then
 * empties the list. UnlockAchievement first records its id, without duplicates, in
 * queuedAchievementIds. When inited is true, both branches are empty. ValidGameCircleApiKey works
 * only on Android, where it fetches a Java helper instance into the plugin field and checks its
 * API key against a placeholder.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public static class GameCirclePlugin
{
    private static AndroidJavaObject plugin;
    private static bool inited = false;
    private static List<Action> afterInitCallbacks = new List<Action>();
    private static List<string> queuedAchievementIds = new List<string>();

    public static void Init()
    {
        
    }

    //- callbacks -//
    private static void ServiceReadyHandler()
    {
        Debug.Log("GameCircle.ServiceReadyHandler()");
        Debug.Log("GameCirclePlugin not on Kindle, not initializing");
        Debug.Log("There are " + afterInitCallbacks.Count + " afterInitCallbacks!");
        // The list is replaced only after the loop. A callback that runs while inited is still
        // false therefore finds itself already listed and does not add itself again, because
        // adding would change the list during enumeration and throw InvalidOperationException.
        foreach(Action a in afterInitCallbacks)
        {
            a.Invoke();
        }
        afterInitCallbacks = new List<Action>();
    }

    private static void ServiceNotReadyHandler(string error)
    {
        Debug.Log("GameCircle.ServiceNotReadyHandler( " + error + " )");
    }
    
    private static void UpdateAchievementSucceededHandler(string achievementId)
    {
        Debug.Log("GameCircle.UpdateAchievementSucceededHandler( " + achievementId + " )");
    }
    
    private static void UpdateAchievementFailedHandler(string achievementId, string error)
    {
        Debug.Log("GameCircle.UpdateAchievementFailedHandler( " + achievementId + ", " + error + " )");
    }

    //- pubic methods -//
    public static void DisplayAchievements()
    {
        Debug.Log("GameCircle.DisplayAchievements()");
        if(inited)
        {
        }
        else if(!afterInitCallbacks.Contains(DisplayAchievements))
        {
            Debug.Log("GameCircle not yet inited, initing with DisplayAchievements callback!");
            afterInitCallbacks.Add(DisplayAchievements);
            Init();
        }
    }

    public static void UnlockAchievement(string achievementId)
    {
        Debug.Log("GameCircle.UnlockAchievement( " + achievementId + " )");
        // The duplicate check keeps one entry per id: calling with "a" twice leaves ["a"], while
        // the unlock attempt still runs on both calls.
        if(!queuedAchievementIds.Contains(achievementId))
        {
            queuedAchievementIds.Add(achievementId);
        }
        UnlockQueuedAchievements();
    }

    private static void UnlockQueuedAchievements()
    {
        if(inited)
        {
        }
        else if(!afterInitCallbacks.Contains(UnlockQueuedAchievements))
        {
            Debug.Log("GameCircle not yet inited, initing with UnlockQueuedAchievements callback!");
            afterInitCallbacks.Add(UnlockQueuedAchievements);
            Init();
        }
    }

    private static bool ValidGameCircleApiKey()
    {

        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass pluginClass = new AndroidJavaClass("com.pririto.plugins.GameCircleHelper");

            // The static field is overwritten on every call, so it holds the instance from the
            // latest check, or null.
            plugin = pluginClass.CallStatic<AndroidJavaObject>("instance");

            if (plugin == null)
            {
                return false;
            }

            string gameCircleApiKey = plugin.Call<string>("getGameCircleApiKey");
            // Any key other than this exact placeholder text counts as valid.
            bool result = (gameCircleApiKey != "TODO-SET-THIS");

            return result;
        }

        return false;
    }
}
