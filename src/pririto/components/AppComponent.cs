using UnityEngine;

namespace pririto.components
{
	/// <summary>
	/// A part of the app that App builds and runs through its lifecycle: onStartApp at boot,
	/// initializeOnMainThread (for those that RunInMainThread), the pause state, and the server
	/// updates (the first, then each later one).
	/// </summary>
	public abstract class AppComponent
	{
		protected string componentName = "AppComponent";
		protected string gameName;
		protected string GAME_OBJECT_NAME;

		public AppComponent(string gameName, string gameObjectName)
		{
			this.gameName = gameName;
			GAME_OBJECT_NAME = gameObjectName;
		}

		public virtual bool RunInMainThread { get { return false; } }

		public virtual void onStartApp() { }
		public virtual void initializeOnMainThread() { }
		public virtual void onApplicationPause(bool pauseStatus) { Log(pauseStatus ? "paused" : "resumed"); }
		public virtual void onInitialServerUpdate() { Log("first server update"); }
		public virtual void onServerUpdate() { Log("server update"); }

		protected void Log(string message)
		{
			Debug.Log(componentName + ": " + message);
		}
	}
}
