/*
 * Shows debugObject after a press, drag and release that moves far enough to the right; Start
 * hides it and turns off this gesture object unless AllowedDevices.CompanyDevice passes.
 */
using UnityEngine;

public class DebugGameSwipeGesture : MonoBehaviour
{
	public GameObject debugObject;
	public float minimumDragMagnitude = 16.0f;
	private Vector2 draggedAmountSincePressed;
	
	private bool showDebug = false;
	
	public void Start()
	{
		NGUITools.SetActive(debugObject, false);

		if (!AllowedDevices.CompanyDevice ()) {
			NGUITools.SetActive (gameObject, false);
		}
	}
	
	public void OnPress (bool isPressed)
	{
		if (isPressed)
			draggedAmountSincePressed = Vector2.zero;
		else
			OnRelease ();
	}
	
	public void OnDrag (Vector2 delta)
	{
		draggedAmountSincePressed += delta;
	}
	
	public void OnRelease ()
	{
		if (draggedAmountSincePressed.magnitude < this.minimumDragMagnitude)
			return;
		
		// Both checks must pass: with the default 16, a summed drag of (20, -5) shows the object,
		// while (-20, 0) fails here.
		if (draggedAmountSincePressed.x < this.minimumDragMagnitude)
			return;
		
		NGUITools.SetActive(debugObject, true);
	}
}
