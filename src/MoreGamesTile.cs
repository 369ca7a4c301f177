/*
 * One tile in the more-games grid. SetParams stores a game's name, icon, install state and store
 * URL; Refresh labels the button PLAY or GET IT; a click opens the stored URL.
 */
using UnityEngine;
using pririto.plugins;

public class MoreGamesTile : MonoBehaviour {
	public UILabel gameName;
	public UITexture gameImage;
	public GameObject installButton;
	public UILabel buttonLabel;
	
	public int gameIndex = 0;
	private bool isInstalled;
	private string marketURL = string.Empty;
	
	public bool IsInstalled
	{
		get {
			return isInstalled;
		}
		
		set {
			isInstalled = value;
		}
	}
	
	public void SetParams(int GameIndex, string GameName, Texture GameIcon, bool installed, string url)
	{
		gameIndex = GameIndex;
		gameName.text = GameName;
		gameImage.mainTexture = GameIcon;
		isInstalled = installed;
		marketURL = url;
		
		Refresh();
	}

	public void Refresh()
	{
		if(isInstalled)
		{
			buttonLabel.text = "PLAY";
		}
		else
		{
			buttonLabel.text = "GET IT";
		}
	}
	
	
	
	/// <summary>
	/// Opens the URL passed to SetParams, whether or not the game is installed. The URL is empty
	/// until SetParams runs.
	/// </summary>
	public void InstallGame()
	{
		Application.OpenURL(marketURL);
	}                               
	
	void OnClick()
	{
		InstallGame();
	}
}
