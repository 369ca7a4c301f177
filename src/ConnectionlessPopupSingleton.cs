/*
 * Gives each T one static Instance, taken from ConnectionlessPopupManager.GetWindow and cached
 * once it is non-null.
 */
using UnityEngine;

public class ConnectionlessPopupSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _Instance;
	public static T Instance
	{
		get
		{
			if(null == _Instance)
			{
				_Instance = ConnectionlessPopupManager.GetWindow<T>();
			}
			
			return _Instance;
		}
	}
}
