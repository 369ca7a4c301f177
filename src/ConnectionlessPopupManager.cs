using UnityEngine;

/// <summary>
/// Finds the scene's popup windows by type, shown or hidden, and shows them through the windows
/// manager's queue.
/// </summary>
public static class ConnectionlessPopupManager
{
	public static T GetWindow<T>() where T : MonoBehaviour
	{
		Object[] windows = Resources.FindObjectsOfTypeAll(typeof(T));
		return windows.Length > 0 ? (T)windows[0] : null;
	}

	public static void EnableWindow<T>() where T : MonoBehaviour
	{
		EnableWindow<T>(WindowsManager.WindowAttributes.DefaultPriorityIndex, true);
	}

	/// <summary>A window that needs no connection state (connectionState_t.none) shows as any other.</summary>
	public static void EnableWindow<T>(connectionState_t state, bool queued) where T : MonoBehaviour
	{
		EnableWindow<T>(WindowsManager.WindowAttributes.DefaultPriorityIndex, queued);
	}

	/// <summary>queued: wait for the windows before it; otherwise the window shows at once.</summary>
	public static void EnableWindow<T>(int priority, bool queued) where T : MonoBehaviour
	{
		T window = GetWindow<T>();
		if (window == null)
		{
			Debug.LogError("ConnectionlessPopupManager: no " + typeof(T).Name + " in the scene");
			return;
		}
		if (queued)
			AbstractWindowsManager.Instance.AddToQueue(window.gameObject, priority);
		else
			NGUITools.SetActive(window.gameObject, true);
	}
}
