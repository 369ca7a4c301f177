/*
 * Holds the chosen local axes at the values they had in Awake and restores them each LateUpdate,
 * after other scripts have moved the object, while unfrozen axes keep their new values.
 */
using UnityEngine;

/// <summary>
/// Freeze the specified local axis' position.
/// </summary>
public class FreezeLocalPosition : MonoBehaviour
{
	public bool freezeX = false;
	public bool freezeY = false;
	public bool freezeZ = false;

	Vector3 mStartPosition = Vector3.zero;
	
	void Awake ()
	{
		mStartPosition = transform.localPosition;
	}

	void LateUpdate ()
	{
		if (transform.localPosition != mStartPosition)
		{
			transform.localPosition = new Vector3(
				freezeX ? mStartPosition.x : transform.localPosition.x,
				freezeY ? mStartPosition.y : transform.localPosition.y,
				freezeZ ? mStartPosition.z : transform.localPosition.z);
		}
	}
}
