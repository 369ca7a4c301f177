/*
 * Gives any MonoBehaviour type one shared instance, found in the scene or created on first access.
 */
using UnityEngine;

public class MonoSingletonSelfGenerating<T>: MonoBehaviour
	where T : MonoBehaviour
{
    private static T _Instance;

    public static T Instance
    {
        get
        {
            if (null == _Instance)
            {
                // The scene search runs only while the cached reference compares equal to null.
                // Unity's overloaded null check also matches a destroyed object, so a destroyed
                // instance is looked up again.
                _Instance = FindObjectOfType( typeof(T) ) as T;
                if (null == _Instance)
                {
                    GameObject go = new GameObject( typeof(T).ToString()  + "_(self-generated)");

                    _Instance = (T)go.AddComponent( typeof(T) ); 

                }
            }

            return _Instance;
        }
    }
}
