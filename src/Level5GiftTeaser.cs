/*
 * Hides its own game object through NGUITools whenever OnFinished is called.
 */
using UnityEngine;

public class Level5GiftTeaser : MonoBehaviour {

	public void OnFinished() {
		NGUITools.SetActive(this.gameObject, false);
	}
}
