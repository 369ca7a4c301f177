using UnityEngine;

/// <summary>
/// The device's id and the app's version, from the native side.
/// </summary>
public class DeviceIdPlugin
{
	private static string CallJava(string method)
	{
		if (Application.platform != RuntimePlatform.Android)
		{
			Debug.Log("DeviceIdPlugin not implemented on your platform");
			return string.Empty;
		}
		using (AndroidJavaClass deviceIdPlugin = new AndroidJavaClass("com.pririto.plugins.deviceid.DeviceIdPlugin"))
		{
			return deviceIdPlugin.CallStatic<string>(method);
		}
	}

	public static string GetDeviceId() { return CallJava("getDeviceId"); }
	public static string GetClientVersion() { return CallJava("getClientVersion"); }
}
