using UnityEngine;

/// <summary>
/// This isn't an example script for doing something in NGUI, but more of a set of example tips,
/// so it's not laid out in a clean fashion. Still, you are free to use this script as-is.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/Examples/Set Color on Selection")]
[RequireComponent(typeof(UIWidget))]
public class SetColorOnSelection : MonoBehaviour
{
	private UIWidget mWidget;

	/// <summary>
	/// Meant as a popup list change handler, so it only acts while UIPopupList.current is set.
	/// </summary>
	public void SetSpriteBySelection ()
	{
		if (UIPopupList.current == null) return;
		// Fetched lazily; RequireComponent guarantees a widget exists.
		if (mWidget == null) mWidget = GetComponent<UIWidget>();

		// Set the color based off of popup list's selected value
		switch (UIPopupList.current.value)
		{
			// Any other value leaves the color unchanged, and matching is case-sensitive.
			case "White":		mWidget.color = Color.white;	break;
			case "Red":			mWidget.color = Color.red;		break;
			case "Green":		mWidget.color = Color.green;	break;
			case "Blue":		mWidget.color = Color.blue;		break;
			case "Yellow":		mWidget.color = Color.yellow;	break;
			case "Cyan":		mWidget.color = Color.cyan;		break;
			case "Magenta":		mWidget.color = Color.magenta;	break;
		}
	}
}
