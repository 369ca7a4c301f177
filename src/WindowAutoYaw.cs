using UnityEngine;

/// <summary>
/// Very simple example script that automatically changes the local yaw (Y rotation) of an object
/// based on where it is relative to the center of the screen. Useful for making windows that
/// automatically twist to the sides to reveal more of what's under them.
/// </summary>

[AddComponentMenu("NGUI/Examples/Window Auto-Yaw")]
public class WindowAutoYaw : MonoBehaviour
{
	public int updateOrder = 0;
	public float yawAmount = 20f;
	public Camera uiCamera;
	Transform mTrans;

	/// <summary>
	/// Resets the rotation so a disabled window is not left twisted.
	/// </summary>
	void OnDisable () { mTrans.localRotation = Quaternion.identity; }

	void OnEnable ()
	{
		// Falls back to the camera that draws this object's layer.
		if (uiCamera == null) uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		mTrans = transform;
	}

	void Update ()
	{
		if (uiCamera != null)
		{
			Vector3 pos = uiCamera.WorldToViewportPoint(mTrans.position);
			// Viewport x from 0 to 1 becomes -1 to 1, so the left edge yaws by -yawAmount and the
			// center by zero.
			mTrans.localRotation = Quaternion.Euler(0, (pos.x * 2f - 1f) * yawAmount, 0);
		}
	}
}
