using UnityEngine;

/// <summary>
/// The action the app was launched with (a base64 JSON gift), as the native side reports it; empty
/// when there is none.
/// </summary>
public class DeeplinkPlugin
{
	public static string GetAction()
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			Debug.Log("DeeplinkPlugin not implemented on your platform");
			return string.Empty;
		}
		using (AndroidJavaClass deeplinkPlugin = new AndroidJavaClass("com.pririto.plugins.deeplink.DeeplinkPlugin"))
		{
			return deeplinkPlugin.CallStatic<string>("getAction") ?? string.Empty;
		}
	}
}
