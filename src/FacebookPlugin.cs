/*
 * On Android, calls a static Java method to open the native share dialog with the configured
 * recommender URL; other platforms only log.
 */
using UnityEngine;

/// <summary>
/// The native Facebook share dialog.
/// </summary>
public class FacebookPlugin
{
	public static void ShareDialog()
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			Debug.Log("FacebookPlugin not implemented on your platform");
			return;
		}
		// The using block disposes the wrapper, releasing its Java class reference once the call
		// returns.
		using (AndroidJavaClass facebookPlugin = new AndroidJavaClass("com.pririto.plugins.facebook.FacebookPlugin"))
		{
			facebookPlugin.CallStatic("shareDialog", App.Config.recommenderUrl);
		}
	}
}
