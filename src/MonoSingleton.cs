using UnityEngine;

/// <summary>
/// Inherit any of your singletons from this and just run the Instance property to get the single instance of your class.
/// </summary>
/// <typeparam name="T"></typeparam>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	/// <summary>
	/// One static per T; found lazily and searched again only after it compares equal to null.
	/// </summary>
	private static T _Instance;
	public static T Instance
	{
		get
		{
			if(null == _Instance)
			{
				_Instance = FindObjectOfType<T>();
			}
			
			return _Instance;
		}
	}
}
