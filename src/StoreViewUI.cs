/*
 * A scene singleton found through MonoSingleton, with no members of its own.
 */
using UnityEngine;

public class StoreViewUI : MonoSingleton<StoreViewUI>
{
	
}
