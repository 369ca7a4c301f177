/*
 * A share popup for the viral image. Init loads the image through ImageRequest and applies it at
 * once when a local copy exists. The texture is kept static so that later instances pick it up in
 * Start. The static Mode chooses which buttons and explanations appear. After a Pinterest
 * "complete" callback, the next resume closes the popup and grants 100 credits.
 */
using UnityEngine;

using pririto.logging;
using pririto.extensions.timedate;
using pririto.extensions;
using pririto.net;
using System;
using pririto.view;
using pririto.player;
using pririto.storage.utils;
using pririto.core;

using pririto.utils;
using pririto.view.core;

public class ShareViralPopup : MonoBehaviour
{
	public UITexture texture;
	
	private UISavedLayoutType savedLayout;
	
	private bool hasLaunched = false;
	public static bool imageSuccess = false;
	private static Texture2D _downloadTexture;
	
	public static string Mode = "pinterest";
	public UnityEngine.GameObject PinterestButton, FacebookButton;
	public UILabel TextLabel;

	[SerializeField] UnityEngine.GameObject PinterestExplanation;
	[SerializeField] UnityEngine.GameObject FacebookExplanation;
	
	void Start()
	{
		texture.mainTexture						= _downloadTexture;
	}

	void	OnEnable()
	{
		// In pinterest mode the popup hides itself as soon as it is enabled, so the toggles below
		// run only for other modes.
		if( Mode == "pinterest" )
		{
			NGUITools.SetActive(gameObject, false);
			return;
		}

		NGUITools.SetActive(PinterestButton, Mode=="pinterest");
		NGUITools.SetActive(FacebookButton, Mode=="facebook");
		
		NGUITools.SetActive(PinterestExplanation, Mode == "pinterest");
		NGUITools.SetActive(FacebookExplanation, Mode == "facebook");

	}

	public static void Init()
	{
		ShareViralPopup viral		= ConnectionlessPopupManager.GetWindow<ShareViralPopup>();
		
		if (viral != null)
		{
			viral.init();
		}
	}
	
	public void init()
	{
		// The tick count makes each request use a different URL.
		string image		= App.Config.GetServerURL() + App.Config.twitterViralImage + "&v="+DateTime.UtcNow.Ticks;
		string imageName	= "lol.png";
		
		ImageRequest loader	= new ImageRequest(image, imageName, onImageLoaded);
		
		// A stored copy is applied immediately, and onImageLoaded is also the callback given to
		// ImageRequest.
		if (ImageRequest.ImageInLocal(imageName))
		{
			onImageLoaded(loader.imageTexture);
		}
	}

	
	public void onImageLoaded(Texture2D t)
	{
		// A null texture is ignored, so imageSuccess and the current texture stay as they were.
		if (t == null)
		{
			return;
		}
		
		_downloadTexture		= t;
		imageSuccess			= true;
		texture.mainTexture		= _downloadTexture;
	}
	
	private void DoShare()
	{
		if(Mode == "facebook")
		{
			FacebookPlugin.ShareDialog();
			NGUITools.SetActive(gameObject, false);
		}
		else if(Mode == "pinterest")
		{
			string imageName	= App.Config.GetServerURL() + App.Config.pinterestViralImage + "&v="+DateTime.UtcNow.Ticks;
			string text			= App.Config.pinterestViralText + " " + App.Config.recommenderUrl;

			// The screen is forced to portrait before pinning, and closePopup resets the
			// orientation later.
			Screen.orientation = ScreenOrientation.Portrait;
			PinterestPlugin.PinIt(App.Config.recommenderUrl, imageName, text);
		}
	}
	
	void NativeCallback(string message)
	{
		if (message == "complete")
		{
			hasLaunched = true;

			Debug.LogError("NativeCallback for PinterestPlugin returned success!");
		}
		else
		{
			Debug.LogError("NativeCallback for PinterestPlugin returned message: " + message);
			closePopup();
		}
	}
	
	void OnApplicationPause(bool pauseState)
	{
		Debug.Log("PinterestPopup::OnApplicationPause(" + pauseState + ") hasLaunced = " + hasLaunched);
		
		// Only the first resume after a successful launch pays out, because the flag is cleared
		// first.
		if (hasLaunched && !pauseState)
		{
			hasLaunched = false;
			closePopup();

			// add coins
			App.Player.AddCredits(100);
		}
	}
	
	private void closePopup()
	{
		// Orientation is reset only in Pinterest mode and only while the popup is active.
		if (gameObject.activeSelf && Mode =="pinterest")
		{
			if (savedLayout == UISavedLayoutType.LANDSCAPE)
			{
				Screen.orientation		= ScreenOrientation.LandscapeLeft;
			}

			Screen.orientation			= ScreenOrientation.AutoRotation;
		}

		NGUITools.SetActive(gameObject, false);
	}
	
}
