/*
 * Keeps one copy of each window, keyed by name, under externalWindowsParent. The first request
 * clones the window as a child and moves it to this object's layer. Later requests with the same
 * name get the cached copy back.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ExternalStoreWindowControl : MonoBehaviour
{
	[SerializeField] private GameObject externalWindowsParent;
	
	// Key: base window name, Value: Duplicate instance
	private Dictionary<string, GameObject> windowDuplicates = new Dictionary<string, GameObject>();

	public GameObject GetDuplicateWindow(GameObject window)
	{
		String key = window.name;

		if (windowDuplicates.ContainsKey(key))
		{
			return windowDuplicates[key];
		}
		else
		if (windowDuplicates.ContainsValue(window))
		{
			Debug.LogError("You tried to make a duplicate of something that is already a duplicate, you sicko. :) It's okay. Not making a duplicate -- just returning your existing duplicate (" + window.name + ")");
			return window;
		}

		GameObject newInstance = NGUITools.AddChild(externalWindowsParent, window);
		NGUITools.SetLayer(newInstance, gameObject.layer);

		windowDuplicates.Add(key, newInstance);
		
		return newInstance;
	}
}
