using UnityEngine;

public class DeactivateParentWhenAllChildrenAreInactive : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Counts only children whose own active flag is set, not inherited activity.
		int count = 0;
		for(int i = 0; i < transform.GetChildCount(); i++) {
			if(transform.GetChild(i).gameObject.activeSelf) {
				count++;
			}
		}
		// Zero children also counts as all inactive, so an empty object hides its parent.
		if(count == 0) {
			NGUITools.SetActive(transform.parent.gameObject, false);
		}
	}
}
