using UnityEngine;

// When placed on a GameObject, will load a prefab (from the same game folder) based on the value of _GameToBootstrap
//
// WHY: This reduces the number of prefabs we must handle with Git, or at least makes it more obvious what we may want
//      to have locked at any time
[ExecuteInEditMode]
public class GameAppBootstrapper : MonoBehaviour
{
	/// <summary>
	/// Both the prefab file and its folder are named from the enum value.
	/// </summary>
	[HideInInspector] public string GamePathName { get { return "SlotsApp_" + _GameToBootstrap.ToString(); } }
	[SerializeField] public AllTheGames _GameToBootstrap;
	private AllTheGames _LastGameToBootstrap;
	
	void Awake()
	{
		TryToLoadApp();
	}
	
	/// <summary>
	/// Editor only: changing the chosen game destroys the current App and loads the new prefab.
	/// </summary>
	void Update()
	{
		if(Application.isPlaying)
		{
			return;
		}
		
		if(_LastGameToBootstrap != _GameToBootstrap)
		{
			if(HasApp())
			{
				DestroyImmediate(ExistingApp.gameObject);
				Debug.LogError("Destroyed old <Game>App");
			}
			
			TryToLoadApp();
		}
	}
	
	void TryToLoadApp()
	{
		// Does nothing at runtime, so the prefab must already be in the scene when playing.
		if(Application.isPlaying)
		{
			return;
		}
		if(!HasApp())
		{
			// Resources path such as game/X/SlotsApp_X for enum value X.
			string path = "game/" + _GameToBootstrap.ToString() + "/" + GamePathName;
			
			GameObject prefab = (GameObject)Resources.Load(path) as GameObject;
			if(prefab == null)
			{
				Debug.LogError(this.gameObject + " tried to load a " + GamePathName + " for you, but no " + GamePathName + " prefab exists in game/" + GamePathName + "/ -- please move your <Game>App prefab to that location. -Alex :)");
				return;
			}
			
			GameObject i = Instantiate(prefab) as GameObject;
			i.name = GamePathName + "App (store copy)"; // we don't like cloning - just for clarity :)
			
			Debug.LogError(this.gameObject + " loaded a " + i.name + " for you! :)");
		}
		
		// Also runs when an App already exists, so Update does not retry every frame.
		_LastGameToBootstrap = _GameToBootstrap;
	}
	
	bool HasApp()
	{
		bool hasAppInstance = false;
		
		if(null != ExistingApp)
		{
			hasAppInstance = true;
		}
		
		return hasAppInstance;
	}
	
	/// <summary>
	/// Searches the whole scene on every access.
	/// </summary>
	App ExistingApp { get { return FindObjectOfType<App>(); } }

}
