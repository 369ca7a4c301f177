/*
 * Switches the UI between a letterboxed layout and a widescreen layout depending on the screen's
 * aspect ratio. Start records the UIRoot's own manual height before applying the first layout.
 * Update applies the layout again whenever the screen size differs from the size recorded at the
 * last application.
 */
using UnityEngine;

[RequireComponent(typeof(UIRoot))] 
public class AspectRatioManager : MonoBehaviour {
    UIRoot uiRoot;
    public UIPanel letterBoxPanel;
    int lastScreenSizeX;
    int lastScreenSizeY;
    public int letterBoxedUIRootHeight = 540;

    int defaultUIRootHeight = 480;
    public float letterBoxCutoffRatio = 1.49f; //smallest ratio that should be thinner
    public float aspectRatio = 1.333333f;

    /// <summary>
    /// Static, so all instances share it, and the instance that last ran SetAspect decides its
    /// value.
    /// </summary>
    static bool letterBoxed = false;

    // Use this for initialization
    void Start () {
        uiRoot = gameObject.GetComponent<UIRoot>();
        // This must be read before SetAspect replaces manualHeight, or the widescreen height would
        // be lost.
        defaultUIRootHeight = uiRoot.manualHeight;
        SetAspect();
    }

    private void SetAspect() {
        // For example, 1024x768 gives 1.333, which is below 1.49, so the screen is letterboxed at
        // height 540; 1920x1080 gives 1.778, which restores the default height.
        aspectRatio = (float)Screen.width / (float)Screen.height;
        lastScreenSizeX = Screen.width;
        lastScreenSizeY = Screen.height;
        print("Aspect ratio: " + aspectRatio);

        if (aspectRatio < letterBoxCutoffRatio) { //letterbox (narrow aspect ratio)
            letterBoxed = true;
            if (letterBoxPanel != null) {
                NGUITools.SetActive(letterBoxPanel.gameObject, true);
            }
            uiRoot.manualHeight = letterBoxedUIRootHeight;
        } else { //widescreen (wide aspect ratio)
            letterBoxed = false;
            if (letterBoxPanel != null) {
                NGUITools.SetActive(letterBoxPanel.gameObject, false);
            }
            uiRoot.manualHeight = defaultUIRootHeight;
        }
    }

    void Update() {
        if (lastScreenSizeX != Screen.width || lastScreenSizeY != Screen.height) {
            SetAspect();
        }
    }

}
