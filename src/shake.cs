/*
 * On each enable, starts iTween shakes on this object's rotation, its position, or both, as the
 * flags choose. Both shakes use the same delay, duration and loop type, each with its own per-axis
 * magnitude.
 */
using UnityEngine;
using System.Collections;

public class shake : MonoBehaviour 
{
	public bool shakePosition;
	public bool shakeRotate;

	public Vector3 rotationMagnitude = Vector3.zero;
	public Vector3 positionMagnitude = Vector3.zero;
	public float startDelay = 1.0f;
	public float duration = 1.0f;
	public iTween.LoopType loopType = iTween.LoopType.pingPong;

	private Hashtable rotationParam;
	private Hashtable positionParam;

	void OnEnable()
	{
		Shake();
	}

	public void Shake()
	{
		if(shakeRotate)
		{
			// A new Hashtable is built on every call, because Hashtable.Add throws on a key that
			// is already present.
			rotationParam = new Hashtable();
			rotationParam.Add("delay", startDelay);
			rotationParam.Add("time", duration);
			rotationParam.Add("amount", rotationMagnitude);
			rotationParam.Add("looptype", loopType);
			// Only the rotation shake sets a space, which is local.
			rotationParam.Add("space", Space.Self);
			rotationParam.Add("ignoreTimeScale", false);

			iTween.ShakeRotation (gameObject, rotationParam);
		}

		if(shakePosition)
		{
			positionParam = new Hashtable();
			positionParam.Add("delay", startDelay);
			positionParam.Add("time", duration);
			positionParam.Add("looptype", loopType);
			positionParam.Add("amount", positionMagnitude);
			positionParam.Add("ignoreTimeScale", false);

			iTween.ShakePosition(gameObject, positionParam);
		}
	}
	

}
