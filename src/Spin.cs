using UnityEngine;

/// <summary>
/// Attaching this script to an object will cause it to continuously spin.
/// </summary>

[AddComponentMenu("NGUI/Examples/Spin")]
public class Spin : MonoBehaviour
{
	public Vector3 rotationsPerSecond = new Vector3(0f, 0.1f, 0f);

	Rigidbody mRb;
	Transform mTrans;

	void Start ()
	{
		mTrans = transform;
		mRb = rigidbody;
	}

	/// <summary>
	/// With a rigidbody, rotation runs in FixedUpdate through MoveRotation so physics stays in
	/// step; otherwise the transform turns every frame.
	/// </summary>
	void Update () { if (mRb == null) ApplyDelta(Time.deltaTime); }

	void FixedUpdate () { if (mRb != null) ApplyDelta(Time.deltaTime); }

	/// <summary>
	/// Apply the rotation change.
	/// </summary>

	public void ApplyDelta (float delta)
	{
		// Turns become degrees: 0.1 rotations per second at a delta of 0.02 gives 0.72 degrees.
		delta *= 360f;

		Quaternion q = Quaternion.Euler(rotationsPerSecond * delta);

		if (mRb == null)
		{
			mTrans.rotation = mTrans.rotation * q;
		}
		else
		{
			mRb.MoveRotation(mRb.rotation * q);
		}
	}
}
