/*
 * A MonoBehaviour whose Start and Update methods are both empty.
 */
using UnityEngine;

using pririto.extensions;
using storage = pririto.storage.PlayerPrefs;

public class StoreWindow : MonoBehaviour
{	
	void Start()
	{}

	void Update()
	{}
}
