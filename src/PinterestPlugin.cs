using UnityEngine;

/// <summary>
/// The native Pinterest pin dialog; the native side answers the share popup's NativeCallback.
/// </summary>
public class PinterestPlugin
{
	public static void PinIt(string url, string imageUrl, string description)
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			Debug.Log("PinterestPlugin not implemented on your platform");
			return;
		}
		using (AndroidJavaClass pinterestPlugin = new AndroidJavaClass("com.pririto.plugins.pinterest.PinterestPlugin"))
		{
			pinterestPlugin.CallStatic("pinIt", url, imageUrl, description);
		}
	}
}
