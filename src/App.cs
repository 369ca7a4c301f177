using UnityEngine;

/// <summary>
/// The scene's App object: it loads the player on Awake and holds the app-wide services
/// reached through its static side.
/// </summary>
public class App : MonoBehaviour
{
	private static Player _player;
	private static TrackingHub _tracker = new TrackingHub();

	public static Player Player { get { return _player; } }
	public static TrackingHub Tracker { get { return _tracker; } }

	void Awake()
	{
		_tracker = new TrackingHub();
		_player = new Player();
	}
}
