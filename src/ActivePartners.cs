/*
 * Mirrors this object's enabled state onto the partners array, switching each non-null partner on
 * when this enables and off when it disables.
 */
using UnityEngine;

public class ActivePartners : MonoBehaviour {
	
	public GameObject[] partners = new GameObject[]{};
	
	void OnEnable() {
		ActivatePartners(true);
	}
	
	void OnDisable() {
		ActivatePartners(false);
	}
	
	void ActivatePartners(bool isActive) {
		if (partners.Length > 0) {
			for (int i = 0; i < partners.Length; i++) {
				if (partners[i]) {
					partners[i].SetActive(isActive);
				}
			}
		}
	}
}
