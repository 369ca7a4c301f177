using UnityEngine;

/// <summary>
/// This example script shows how easy it is to create a mouse rotation script for any object in NGUI.
/// Attach this script to any object to make it rotate when dragged with the mouse.
/// </summary>

[AddComponentMenu("NGUI/Examples/Spin With Mouse")]
public class SpinWithMouse : MonoBehaviour
{
	public Transform target;
	public float speed = 1f;
	Transform mTrans;

	void Start ()
	{
		mTrans = transform;
	}

	void OnDrag (Vector2 delta)
	{
		// A drag cancels the pending click, so releasing after a spin does not also click.
		UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;

		if (target != null)
		{
			// Half a degree per pixel at speed 1. Pre-multiplying turns the target about its
			// parent's Y axis.
			target.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * target.localRotation;
		}
		else
		{
			mTrans.localRotation = Quaternion.Euler(0f, -0.5f * delta.x * speed, 0f) * mTrans.localRotation;
		}
	}
}
