/*
 * On each enable, sets alpha on this object's UIPanel and UIWidget, if present. With runOnce set,
 * only the first enable does so.
 */
using UnityEngine;

public class SetAlphaOnEnable : MonoBehaviour {

	public float alpha = 0f;
	public bool runOnce = false;
	private bool ranAlready = false;
	public void OnEnable () {

		if(runOnce && ranAlready)
		{
			return;
		}

		ranAlready = true;

		UIPanel panel = this.gameObject.GetComponent<UIPanel>();
		if(panel != null)
		{
			panel.alpha = alpha;
		}
		UIWidget widget = this.gameObject.GetComponent<UIWidget>();
		if(widget != null)
		{
			widget.alpha = alpha;
		}
	}
	public void Update () {
	}
}
