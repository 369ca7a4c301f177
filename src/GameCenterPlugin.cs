/*
 * Provides one lazily created shared instance through Instance. The public Init,
 * DisplayAchievements and UnlockAchievement have empty bodies, so calls to them return with no
 * effect. Each private handler takes an error, path, category or identifier string, or nothing,
 * and writes one line starting with "GameCenter" to the Unity console; playerAuthenticated writes
 * nothing.
 */
using UnityEngine;
	
public class GameCenterPlugin {
	private void playerAuthenticated ()
	{
		// do nothing
	}
	
	private void playerFailedToAuthenticate (string error)
	{
		Debug.Log ("GameCenter playerFailedToAuthenticate: " + error);
	}
	
	private void playerLoggedOut ()
	{
		Debug.Log ("GameCenter playerLoggedOut");
	}
	
	private void loadPlayerDataFailed (string error)
	{
		Debug.Log ("GameCenter loadPlayerDataFailed: " + error);
	}
	
	private void profilePhotoLoaded (string path)
	{
		Debug.Log ("GameCenter profilePhotoLoaded: " + path);
	}
	
	private void profilePhotoFailed (string error)
	{
		Debug.Log ("GameCenter profilePhotoFailed: " + error);
	}
	
	private void loadCategoryTitlesFailed (string error)
	{
		Debug.Log ("GameCenter loadCategoryTitlesFailed: " + error);
	}
	
	private void retrieveScoresFailed (string error)
	{
		Debug.Log ("GameCenter retrieveScoresFailed: " + error);
	}
	
	private void retrieveScoresForPlayerIdFailed (string error)
	{
		Debug.Log ("GameCenter retrieveScoresForPlayerIdFailed: " + error);
	}
	
	private void reportScoreFinished (string category)
	{
		Debug.Log ("GameCenter reportScoreFinished for category: " + category);
	}
	
	private void reportScoreFailed (string error)
	{
		Debug.Log ("GameCenter reportScoreFailed: " + error);
	}
	
	private void retrieveAchievementMetadataFailed (string error)
	{
		Debug.Log ("GameCenter retrieveAchievementMetadataFailed: " + error);	
	}
	
	private void resetAchievementsFinished ()
	{
		Debug.Log ("GameCenter resetAchievmenetsFinished");
	}
	
	private void resetAchievementsFailed (string error)
	{
		Debug.Log ("GameCenter resetAchievementsFailed: " + error);
	}
	
	private void loadAchievementsFailed (string error)
	{
		Debug.Log ("GameCenter loadAchievementsFailed: " + error);
	}
	
	private void reportAchievementFinished (string identifier)
	{
		Debug.Log ("GameCenter reportAchievementFinished: " + identifier );	
	}
	
	private void reportAchievementFailed (string error)
	{
		Debug.Log ("GameCenter reportAchievementFailed: " + error);
	}
	
	private void challengesFailedToLoadEvent (string error)
	{
		Debug.Log ("GameCenter challengesFailedToLoadEvent: " + error);
	}

    /// <summary>
    /// Holds the single instance; it stays null until Instance is first read, and that same object
    /// is then reused on every later read.
    /// </summary>
    private static GameCenterPlugin instance;
    private bool hasFriends;

    /// <summary>
    /// Private, so the Instance getter is the only way to get an object, which keeps a single
    /// instance.
    /// </summary>
    private GameCenterPlugin() { }

    public void Init() { 
    }

    public static GameCenterPlugin Instance {
        get {
            // The first read creates the instance; each later read skips this branch and returns
            // the same object.
            if (instance == null) {
                instance = new GameCenterPlugin();
            }
            return instance;
        }
    }

    /// <summary>
    /// Static, so it needs no instance; the body is empty and a call has no effect.
    /// </summary>
    public static void DisplayAchievements() {
    }

    public static void UnlockAchievement(string achievementId) {
    }
}
