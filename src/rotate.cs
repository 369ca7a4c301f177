/*
 * Spins the object about its local Z axis at rotateSpeed degrees per second.
 */
using UnityEngine;

public class rotate : MonoBehaviour
{
	public float rotateSpeed = 1;
	void Update() 
	{
		transform.Rotate( 0,0,1*Time.deltaTime*rotateSpeed );
	}
}
