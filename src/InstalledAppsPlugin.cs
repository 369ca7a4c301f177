using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Which of the given packages are installed on the device, as the native side answers (a comma
/// separated list of the installed ones).
/// </summary>
public class InstalledAppsPlugin
{
	public static Dictionary<string, bool> GetInstalledApps(string[] packages)
	{
		string installed = string.Empty;
		if (Application.platform == RuntimePlatform.Android)
		{
			using (AndroidJavaClass plugin = new AndroidJavaClass("com.pririto.plugins.installedapps.InstalledAppsPlugin"))
			{
				installed = plugin.CallStatic<string>("getInstalledApps", string.Join(",", packages)) ?? string.Empty;
			}
		}
		List<string> found = new List<string>(installed.Split(','));
		Dictionary<string, bool> apps = new Dictionary<string, bool>();
		foreach (string package in packages)
			apps[package] = found.Contains(package);
		return apps;
	}
}
