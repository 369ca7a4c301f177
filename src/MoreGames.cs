/*
 * Fills a grid with one tile per game in a fixed package list, showing each game's name, icon,
 * installed state and store link. CheckDisplayAmount queries InstalledAppsPlugin and sets
 * displayAmount to the size of the returned dictionary. Refresh grows or shrinks the tile list to
 * that count, passing through CreateGameTitles or CleanItems back into Refresh until the counts
 * match, then configures each tile from the parallel arrays by index. Both run again on enable and
 * on resume from pause.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using pririto.events;
using Mirovio.Bonus;
using pririto.plugins;
using SimpleJSON;

public class MoreGames : MonoBehaviour {

	public int displayAmount = 12;
	public UIGrid grid;
	public GameObject prefab;
	public float progressMaxDelta = 2.0f;
	bool hasCollected = false;

	public List<UnityEngine.Texture> gameIcons = new List<Texture>();
	
	private List<MoreGamesTile> GameList = new List<MoreGamesTile>();
	/// <summary>
	/// These four arrays are parallel: index i in each refers to the same game, and Refresh reads
	/// them by tile index, so they must keep matching order and length.
	/// </summary>
	private string[] packagesToCheckAndroid = {
		"com.pririto.heaven.slots",
		"com.pririto.heaven.vpoker",
		"com.ralrevio.android.blackjack.view",
		"com.fenvitia.solitaire",
	};

    private string[] packagesToCheckKindle = {
		"com.pririto.heaven.slots.kindle",
		"com.pririto.heaven.vpoker.kindle",
		"com.ralrevio.android.blackjack.view",
		"com.fenvitia.solitaire",
	};


    private string[] marketURLAndroid = {
		"https://play.google.com/store/apps/details?id=com.pririto.heaven.slots",
		"https://play.google.com/store/apps/details?id=com.pririto.heaven.vpoker",
		"https://play.google.com/store/apps/details?id=com.ralrevio.android.blackjack.view",
		"https://play.google.com/store/apps/details?id=com.fenvitia.solitaire",
	};

    private string[] marketURLKindle = {
		"amzn://apps/android?p=com.pririto.heaven.slots.kindle",
		"amzn://apps/android?p=com.pririto.heaven.vpoker.kindle",
		"amzn://apps/android?p=com.ralrevio.android.blackjack.view",
		"amzn://apps/android?p=com.fenvitia.solitaire",
	};
    
    private Dictionary<string, bool> installedPackages = new Dictionary<string, bool>();
	

	/// <summary>
	/// Maps a package ID to its display name, giving store variants one shared name. Unknown IDs
	/// give an empty string.
	/// </summary>
	private string GetUniqueNameFromPackage(string package)
	{
		string uName = string.Empty;
		
		switch(package)
		{
		case "com.pririto.heaven.bingo":
		case "com.pririto.heaven.bingo.kindle":
			uName = "Bingo";
			break;
	
		case "com.pririto.heaven.bingo.hd":
		case "com.pririto.heaven.bingo.kindle.hd":
			uName = "Bingo HD";
			break;
			
		case "com.pririto.heaven.slots":
		case "com.pririto.heaven.slots.kindle":
			uName = "Slots Heaven";
			break;
			
		case "com.pririto.heaven.slots.hd":
		case "com.pririto.heaven.slots.kindle.hd":
			uName = "Slots Heaven HD";
			break;
			
		case "com.pririto.heaven.vpoker":
		case "com.pririto.heaven.vpoker.kindle":
			uName = "Video Poker";
			break;
			
		case "com.pririto.heaven.vpoker.hd":
		case "com.pririto.heaven.vpoker.kindle.hd":
			uName = "Video Poker HD";
			break;
			
		case "com.fenvitia.topbibleslots":
			uName = "Bible Slots";
			break;
			
		case "com.fenvitia.topbibleslots.hd":
			uName = "Bible Slots HD";
			break;
			
		case "com.pririto.heaven.baccarat":
			uName = "Baccarat";
			break;
			
		case "com.pririto.heaven.baccarat.hd":
			uName = "Baccarat HD";
			break;
			
		case "com.ralrevio.android.blackjack.view":
			uName = "Black Jack 21";
			break;
			
		case "com.ralrevio.android.blackjack.view.premium":
			uName = "Black Jack 21 HD";
			break;
			
		case "com.pririto.heaven.lotto":
		case "com.pririto.heaven.lotto.kindle":
			uName = "Lotto Scratchers";
			break;

		case "com.pririto.heaven.lotto.hd":
			uName = "Lotto Scratchers HD";
			break;

		case "com.fenvitia.solitaire":
			uName = "Solitaire";
			break;

		case "com.fenvitia.solitaire.hd":
			uName = "Solitaire HD";
			break;

		case "com.welteren.videopoker":
				uName = "Video Poker Blue";
				break;
			
		}
		
		return uName;
	}

	/// <summary>
	/// Maps a package ID to an icon looked up by name in gameIcons, with variants sharing one icon.
	/// Unknown IDs keep a new empty Texture.
	/// </summary>
	private Texture GetImageFromPackage(string package)
	{
		Texture texture = new Texture();
		
		switch(package)
		{
		case "com.pririto.heaven.bingo":
		case "com.pririto.heaven.bingo.kindle":
		case "com.pririto.heaven.bingo.hd":
		case "com.pririto.heaven.bingo.kindle.hd":
			texture = findImage("Bingo");
			break;
			
		case "com.pririto.heaven.slots":	
		case "com.pririto.heaven.slots.kindle":
		case "com.pririto.heaven.slots.hd":
		case "com.pririto.heaven.slots.kindle.hd":
			texture = findImage("SlotsHeaven");
			break;
			
		case "com.pririto.heaven.vpoker":
		case "com.pririto.heaven.vpoker.kindle":
		case "com.pririto.heaven.vpoker.hd":
		case "com.pririto.heaven.vpoker.kindle.hd":
			texture = findImage("VPoker");
			break;
			
		case "com.fenvitia.topbibleslots":
		case "com.fenvitia.topbibleslots.hd":
			texture = findImage("Bible_Slots");
			break;
			
		case "com.pririto.heaven.baccarat":
		case "com.pririto.heaven.baccarat.hd":	
			texture = findImage("Baccarat");
			break;
			
		case "com.ralrevio.android.blackjack.view":
		case "com.ralrevio.android.blackjack.view.premium":
			texture = findImage("Blackjack");
			break;

		case "com.pririto.heaven.lotto":
		case "com.pririto.heaven.lotto.kindle":
		case "com.pririto.heaven.lotto.hd":
			texture = findImage("Lotto");
			break;

		case "com.fenvitia.solitaire":
		case "com.fenvitia.solitaire.hd":
			texture = findImage("Solitaire");
			break;

		case "com.welteren.videopoker":
			texture = findImage("Video_Poker_Blue");
			break;
		}
		
		return texture;
	}

	/// <summary>
	/// Linear scan that keeps the last icon whose name matches. With no match, a fresh empty
	/// Texture is returned.
	/// </summary>
	public Texture findImage(string image)
	{
		Texture image2return = new Texture();
		foreach (Texture texture in gameIcons) {
			if(texture.name == image){
				image2return = texture;
			}
		}
		return image2return;
	}
	
	
	void OnEnable()
	{
		hasCollected = false;
		
		CheckDisplayAmount();
		
		Refresh();
	}

	/// <summary>
	/// On resume the installed set is read again, so tiles reflect apps installed or removed in the
	/// background.
	/// </summary>
	void OnApplicationPause(bool pauseState) {
    if(pauseState){
      Debug.Log("Application in background");
    }else {
      Debug.Log("Application resumes refreshing BonusBonus");
      CheckDisplayAmount();
      Refresh();
    }
  }

	void CheckDisplayAmount()
	{
		// displayAmount comes from the returned dictionary's count, overriding any inspector
		// value.
		installedPackages = InstalledAppsPlugin.GetInstalledApps(packagesToCheckAndroid);
		displayAmount = installedPackages.Count;
	}
	
	/// <summary>
	/// New tiles start inactive. The Refresh call at the end then sees a full list and configures
	/// and activates them.
	/// </summary>
	private void CreateGameTitles(int num)
	{
		for(int i = 0; i < num; i++)
		{
			GameObject go = NGUITools.AddChild(grid.gameObject, prefab);
			
			go.transform.localScale = prefab.transform.localScale;
			
			MoreGamesTile title = go.GetComponent<MoreGamesTile>();
			GameList.Add(title);
			
			NGUITools.SetActive(title.gameObject, false);
		}
		
		Refresh();
	}

	public void Refresh()
	{
		// Example: with 4 needed and 2 present it creates 2; with 6 present and 4 needed it
		// removes 2. Each path returns after its nested Refresh has done the configuring.
		if(GameList.Count > 0)
		{
			// CREATE game titles as needed
			if(GameList.Count < displayAmount)
			{
				int number2Create = displayAmount - GameList.Count;
				CreateGameTitles (number2Create);
				return;
			}
			
			// CLEAN UP extra game tiles...
			if(GameList.Count > displayAmount)
			{
				int number2Clean = GameList.Count - displayAmount;
				CleanItems(number2Clean);
				return;
			}
			
			for(int i = 0; i < GameList.Count; i++)
			{
				MoreGamesTile title = GameList[i];
				// The install lookup uses the Android package at index i, and the icon uses the
				// other package list at the same index, which maps to the same image.
				bool isInstalled = installedPackages[packagesToCheckAndroid[i]];
				title.SetParams(i, GetUniqueNameFromPackage(packagesToCheckAndroid[i]), GetImageFromPackage(packagesToCheckKindle[i]), isInstalled, marketURLAndroid[i]);  
				NGUITools.SetActive(title.gameObject, true);
			}
		} else {
		//IF   THE GAMELIST IS NOT CREATED YET, CREATE GAMELIST UPON THE NUMBER OF GAMES
			if (GameList.Count != displayAmount) {
					// With displayAmount 0 nothing is created, and the grid is repositioned with
					// no tiles.
					CreateGameTitles(displayAmount);
			}
		}
		grid.Reposition();
	}
	
	public void CleanItems(int num){
		for(int i = 0; i < num; i++)
		{
			// Removes from the front each time. The remaining tiles are reconfigured by their new
			// index in the following Refresh.
			MoreGamesTile title = GameList[0];
			GameList.Remove(title);
			NGUITools.Destroy(title.gameObject);
		}
		Refresh ();
	}
}
