/*
 * Shows the update prompt from UpdatePromptConfig after the initial server update and after each
 * later one. Rating defaults are exposed as virtual properties that game subclasses can override.
 */
using UnityEngine;
using pririto.components;
using pririto.plugins;
using pririto.utils;
using pririto.storage;

public class AppRaterComponent : AppComponent {

    public AppRaterComponent(string gameName, string gameObjectName) : base(gameName, gameObjectName) {
        componentName = "AppRaterComponent";
    }

    override public void onStartApp() {
    }

    override public void onInitialServerUpdate() {
        ShowUpdatePrompt();
    }

    override public void onServerUpdate() {
        ShowUpdatePrompt();
    }

    private void ShowUpdatePrompt() {
        UpdatePrompt.Init(UpdatePromptConfig);
    }

    /// <summary>
    /// Defaults to an empty JsonDictionary, so UpdatePrompt.Init gets no settings unless a subclass
    /// overrides this.
    /// </summary>
    virtual public JsonDictionary UpdatePromptConfig {
        get { return new JsonDictionary(); }
    }

    virtual public int CreditsForRating {
        get { return 500; }
    }

    virtual public int DaysUntilPrompt {
        get { return 1; }
    }

    virtual public int LaunchesUntilPrompt {
        get { return 2; }
    }
}
