using UnityEngine;

/// <summary>
/// The native loading dialog shown while the app starts; C# hands the call to the Java side.
/// </summary>
public class LoadingDialogPlugin
{
	public static void hide()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass loadingDialogPlugin = new AndroidJavaClass("com.pririto.plugins.loadingdialog.LoadingDialogPlugin"))
			{
				loadingDialogPlugin.CallStatic("hide");
			}
		}
		else
		{
			Debug.Log("LoadingDialogPlugin not implemented on your platform");
		}
	}
}
