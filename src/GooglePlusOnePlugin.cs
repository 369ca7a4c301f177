/*
 * On Android only, fetches a Java helper's static instance into the shared field and calls its
 * show method with the given URL, then logs two warning lines. On other platforms, or when the
 * instance is null, it returns without doing anything.
 */
using UnityEngine;

public class GooglePlusOnePlugin  {
    private static AndroidJavaObject plugin;

    public GooglePlusOnePlugin() { }

    public static void Show(string plusUrl)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        AndroidJavaClass pluginClass = new AndroidJavaClass("com.pririto.plugins.GooglePlusOnePlugin");

        plugin = pluginClass.CallStatic<AndroidJavaObject>("instance");

        if (plugin == null)
        {
            return;
        }

        plugin.Call("show", plusUrl);
        Debug.LogWarning("Finished showing plus one");
        Debug.LogWarning("*************************");
    }
}
