/*
 * Collects every descendant tagged "AdsState", inactive ones included, and switches them all on or
 * off according to AdsWrapper.CanShowAds. CheckActive runs on enable, on the OnDataReady and
 * OnLevelUp notifications, and on resume from pause. Observers are added on enable and removed on
 * disable.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Awake also runs in the editor, which fills the serialized list there, while OnEnable returns
/// before registering outside play mode.
/// </summary>
[ExecuteInEditMode]
public class SlotsRemoveAdsTagHandler : MonoBehaviour
{
	// Keep a reference to this list as long as the app runs
	// so we can avoid a on-going FindGameObjectsWithTag
	[SerializeField] private List<GameObject> RemoveAdsObjects = new List<GameObject>();
	
	void Awake()
	{
		// Clearing first stops serialized entries from being added a second time.
		RemoveAdsObjects.Clear();
		// Passing true includes inactive children, so objects that are hidden now can still be
		// shown later.
		Transform[] tras = GetComponentsInChildren<Transform>(true);
		foreach (Transform tra in tras)
		{
			if (tra.tag == "AdsState")
			{
				RemoveAdsObjects.Add(tra.gameObject);
			}
		}
	}
	
	void OnEnable()
	{
		if (!Application.isPlaying)
		{
			return;
		}
		
		NotificationCenter.DefaultCenter.AddObserver(this, "OnDataReady");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnLevelUp");
		CheckActive();
	}
	
	void OnDataReady()
	{
		CheckActive();
	}

	void OnLevelUp()
	{
		CheckActive();
	}
	
	void OnApplicationPause( bool pauseStatus )
	{
		if (Application.isPlaying && !pauseStatus)
		{
			CheckActive();	
		}
	}
	
	void OnDisable()
	{
		if (null != NotificationCenter.DefaultCenter)
		{
			NotificationCenter.DefaultCenter
							  .RemoveObserver(this, "OnDataReady");
			NotificationCenter.DefaultCenter
							  .RemoveObserver(this, "OnLevelUp");
		}
	}
	
	private void CheckActive()
	{
		foreach(GameObject go in RemoveAdsObjects)
		{
			NGUITools.SetActive(go, AdsWrapper.CanShowAds());
		}
	}
}
