/*
 * Opens a URL in an Android webview through a Java plugin's singleton instance; on other
 * platforms, and for a null URL, it only logs a message.
 */
using UnityEngine;

public class WebviewPlugin : MonoBehaviour {

	static AndroidJavaObject webviewPlugin;
	
	public static void OpenWebview(string url)
	{
		// Only null is rejected here; an empty string is still passed on to the plugin.
		if(url == null) 
		{
			Debug.Log ("URL was null, can't open that.");
			return;	
		}
		
		if (Application.platform == RuntimePlatform.Android)
		{
			// The using block disposes the class handle, and the URL goes to the object returned
			// by the plugin's instance method.
			using (AndroidJavaClass webviewPlugin = new AndroidJavaClass("com.pririto.plugins.webview.WebviewPlugin"))
			{
			AndroidJavaObject s_WebviewPlugin = webviewPlugin.CallStatic<AndroidJavaObject>("instance");
			s_WebviewPlugin.Call("openWebview", url);
			}
		}
		else
		{
			Debug.Log("WebviewPlugin not implemented on your platform");	
		}	
		
	}
	
}
