/*
 * Starts the debug object hidden, disables itself on devices AllowedDevices.CompanyDevice()
 * rejects, toggles the debug object on each OnDoubleClick, and switches the FPS panel via
 * ShowFPS/HideFPS.
 */
using UnityEngine;

public class DebugGameTriggerBox : MonoBehaviour {

	private bool showDebug = false;
	public GameObject debugObject;
	public GameObject FPSPanel;

	// Use this for initialization
	public void Start () {
		NGUITools.SetActive(debugObject, false);

		if (!AllowedDevices.CompanyDevice()) {
			NGUITools.SetActive(gameObject, false);
		}
	}
	
	public void OnDoubleClick () {
		showDebug = !showDebug;
		NGUITools.SetActive(debugObject, showDebug);
	}

	public void ShowFPS () {
		NGUITools.SetActive(FPSPanel, true);
	}

	public void HideFPS () {
		NGUITools.SetActive(FPSPanel, false);
	}
}
