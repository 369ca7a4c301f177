using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Soomla;
using p31;

public class MoreGamesWindow : MonoBehaviour
{
	
	public UIGrid grid;
	public GameObject itemPrefab;

	private List<Dictionary<string, object>> data;
	
	// Fills the grid at the first opening that finds the server's campaigns in (the first sync brings them)
	void OnEnable ()
	{
		// Expects the nested path otherCampaigns["promotions"]["data"]. Every promotion shares the
		// asset given by the first entry.
		Dictionary<string, object> finalData = StoreConfig.otherCampaigns;
		if (data != null || !finalData.ContainsKey ("promotions"))
			return;

		Dictionary<string, object> dataPromise = (Dictionary<string, object>)finalData ["promotions"];

		data = ((List<object>)dataPromise ["data"]).ConvertAll (promotion => (Dictionary<string, object>)promotion);
		
		Dictionary<string, object> assetData = (Dictionary<string, object>)data [0] ["asset"];
		Dictionary<string, object> assetPath = (Dictionary<string, object>)assetData ["en"];
		Dictionary<string, object> assetVersion = (Dictionary<string, object>)assetData ["version"];

		loadRemoteAsset(assetPath ["android"].ToString(),assetVersion ["android"].ToString());
	}

	private void loadRemoteAsset(string assetPath,string versionNumber){
		Debug.Log ("loadRemoteAsset from "+assetPath + " Version number "+versionNumber);
		// The version string must parse as an integer. It keys the bundle cache, so changing it
		// forces a fresh download.
		StartCoroutine (asyncAssetLoad (assetPath,Convert.ToInt32(versionNumber)));
	}

	IEnumerator asyncAssetLoad(string url,int version)
	{
		// Wait for the Caching system to be ready
		while (!Caching.ready)
		{
			yield return null;
		}
		
		// Load the AssetBundle file from Cache if it exists with the same version or download and store it in the cache
		WWW www = WWW.LoadFromCacheOrDownload(url, version);
		// Yields until the download finishes or the cache read completes.
		yield return www;  

		// If no bundle loads, the grid stays empty.
		if (www.assetBundle == null)  
		{  
			yield break;
		}

		Texture2D promotionSprite = (Texture2D)www.assetBundle.mainAsset;  

		// This is ceiling division. For example, 5 promotions with rows of 4 give 2 rows.
		int totalRows = (data.Count + CrosspromoItem.ROW_LENGTH - 1)/CrosspromoItem.ROW_LENGTH;
	
		foreach(Dictionary<string, object> promotion in data) 
		{
			GameObject newItem = NGUITools.AddChild(grid.gameObject,itemPrefab);

			newItem.GetComponent<CrosspromoItem>().init(
				promotion["tag"].ToString(),
            	data.IndexOf(promotion),
            	totalRows,
            	promotionSprite,
            	((Dictionary<string, object>)promotion["urls"]).ToDictionary (url => url.Key, url => url.Value.ToString ()),
            	OnItemClick);
		};

		grid.repositionNow = true;
	}

	private void OnItemClick() {
		NGUITools.SetActive(this.gameObject,false);
	}
}
