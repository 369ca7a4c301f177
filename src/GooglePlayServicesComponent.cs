/*
 * Component that starts the game services plugin on the main thread during app initialization; it
 * has no other hooks or state.
 */
using UnityEngine;
using pririto.components;
using pririto.plugins;
using pririto.net;
using pririto.apptit;
using pririto.storage;
using pririto.types;
using MiniJSON;

public class GooglePlayServicesComponent : AppComponent {
	
	public GooglePlayServicesComponent(string gameName, string gameObjectName) : base(gameName, gameObjectName) {
		componentName = "GooglePlayServicesComponent";
	}

	public override bool RunInMainThread {
		get { return true; }
	}

	public override void initializeOnMainThread () {
        GameServicesPlugin.Init();
	}
}
