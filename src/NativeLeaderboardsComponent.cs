/*
 * Component whose app-start hook checks the virtual ShouldInitializeLeaderboards flag, which
 * defaults to true and can be overridden by subclasses.
 */
using UnityEngine;
using pririto.components;
using pririto.plugins;
using pririto.storage;

public class NativeLeaderboardsComponent : AppComponent {
    public NativeLeaderboardsComponent(string gameName, string gameObjectName) : base(gameName, gameObjectName) {
        componentName = "NativeLeaderboardsComponent";
    }

    public override void onStartApp() {
        if(!ShouldInitializeLeaderboards) {
            return;
        }
    }

    virtual public bool ShouldInitializeLeaderboards {
        get { return true; }
    }
}
