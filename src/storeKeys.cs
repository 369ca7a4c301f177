/*
 * Spawns key prefabs under keysRoot at positions copied from three marker objects, giving each a
 * random spring strength and random child masses. SpawnKeys clears the previous set first, while
 * DelayedSpawnKeys adds one key after half a second without clearing. Every spawned key is tracked
 * in currentKeys so that ClearKeys, which also runs on disable, can destroy them all and reset the
 * particles.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class storeKeys : MonoBehaviour
{
    /// <summary>
    /// Each clone needs a SpringPosition on itself or below it, and a Rigidbody on every direct
    /// child not named Ring; otherwise the spawn code throws.
    /// </summary>
    public GameObject keyRing; //ring prefab

    /// <summary>
    /// Only the world position and rotation of the markers are read, and the left and middle
    /// heights also set the offset of the second row.
    /// </summary>
    public GameObject positionLeft; //side objects, these will determine what ring

    public GameObject positionMiddle; //and what ring

    public GameObject positionRight; //and what ring

    public ParticleSystem keyParticles;

    /// <summary>
    /// Parent of every spawned key.
    /// </summary>
    public Transform keysRoot;

    /// <summary>
    /// Holds the keys spawned since the last ClearKeys; both spawn methods append to it.
    /// </summary>
    List<GameObject> currentKeys = new List<GameObject>();

    /// <summary>
    /// NGUITools.AddChild clones the prefab under keysRoot, and the world position and rotation are
    /// then overwritten with the given values.
    /// </summary>
    GameObject SpawnKeyInPosition(Vector3 pos, Quaternion rot)
    {
        var go = NGUITools.AddChild(keysRoot.gameObject, keyRing);
        go.transform.position = pos;
        go.transform.rotation = rot;
        return go;
    }
	
	/// <summary>
	/// Input 1 spawns the middle key and 2 a row of three. Input 3 spawns two rows of three, and
	/// any other value, including 0 or a negative, spawns two rows plus the particle burst.
	/// </summary>
	public void SpawnKeys(int input)
	{
		// Clearing first stops repeated calls from stacking keys and stops the particles from an
		// earlier call.
		ClearKeys();

        if(input == 1)
        {
			//first key
			GameObject tempMiddle = SpawnKeyInPosition(positionMiddle.transform.position, positionMiddle.transform.rotation);

			// The cast gives null if no SpringPosition exists under the key, and the next line
			// then throws.
			SpringPosition tempSpring = (SpringPosition)tempMiddle.GetComponentInChildren(typeof(SpringPosition));

			// The float overload returns a value from 4 to 7, so each key gets its own spring
			// strength.
			tempSpring.strength = Random.Range(4f, 7f);

			//randomly change the mass so that the keys don't all fall at the same rate
			ChangeKeyMass(tempMiddle);
			
			currentKeys.Add(tempMiddle);
        }

        else if( input == 2)
        {
			//first key
			GameObject tempLeft = SpawnKeyInPosition(positionLeft.transform.position, positionLeft.transform.rotation);
			GameObject tempMiddle = SpawnKeyInPosition(positionMiddle.transform.position, positionMiddle.transform.rotation);
			GameObject tempRight = SpawnKeyInPosition(positionRight.transform.position, positionRight.transform.rotation);

			SpringPosition tempSpring = (SpringPosition)tempLeft.GetComponentInChildren(typeof(SpringPosition));

			tempSpring.strength = Random.Range(4f, 7f);
			tempSpring = (SpringPosition)tempMiddle.GetComponentInChildren(typeof(SpringPosition));
			tempSpring.strength = Random.Range(4f, 7f);
			tempSpring = (SpringPosition)tempRight.GetComponentInChildren(typeof(SpringPosition));
			tempSpring.strength = Random.Range(4f, 7f);


			//randomly change the mass so that the keys don't all fall at the same rate
			ChangeKeyMass(tempLeft);
			ChangeKeyMass(tempMiddle);
			ChangeKeyMass(tempRight);

			currentKeys.Add(tempLeft);
			currentKeys.Add(tempMiddle);
			currentKeys.Add(tempRight);

		}

		else if (input == 3)
		{

			// Multiplication binds first, so this is leftY minus 1.07 times middleY. With leftY 2
			// and middleY 1 it gives 0.93, putting the second row 0.93 above the first. With both
			// at 1 it gives -0.07, a row just below, and with both at 0 the rows overlap.
			float diff = positionLeft.transform.position.y - positionMiddle.transform.position.y * 1.07f;

			// The offset points keep each marker's x and z and shift only y by diff.
			Vector3 pos1 = new Vector3(positionLeft.transform.position.x, positionLeft.transform.position.y + diff, positionLeft.transform.position.z);
			Vector3 pos2 = new Vector3(positionMiddle.transform.position.x, positionMiddle.transform.position.y + diff, positionMiddle.transform.position.z);
			Vector3 pos3 = new Vector3(positionRight.transform.position.x, positionRight.transform.position.y + diff, positionRight.transform.position.z);

			//must create a temporary groups in order to
			//manipulate the spring position
			GameObject tempLeft = SpawnKeyInPosition(positionLeft.transform.position, positionLeft.transform.rotation);
			GameObject tempMiddle = SpawnKeyInPosition(positionMiddle.transform.position, positionMiddle.transform.rotation);
			GameObject tempRight = SpawnKeyInPosition(positionRight.transform.position, positionRight.transform.rotation);
			GameObject tempLeft1 = SpawnKeyInPosition(pos1, positionLeft.transform.rotation);
			GameObject tempMiddle1 = SpawnKeyInPosition(pos2, positionMiddle.transform.rotation);
			GameObject tempRight1 = SpawnKeyInPosition(pos3, positionRight.transform.rotation);
            

			SpringPosition tempSpring = (SpringPosition)tempLeft.GetComponentInChildren(typeof(SpringPosition));
			tempSpring.strength = Random.Range(4f, 7f);
			tempSpring = (SpringPosition)tempMiddle.GetComponentInChildren(typeof(SpringPosition));
			tempSpring.strength = Random.Range(4f, 7f);
			tempSpring = (SpringPosition)tempRight.GetComponentInChildren(typeof(SpringPosition));
			tempSpring.strength = Random.Range(4f, 7f);
			tempSpring = (SpringPosition)tempLeft1.GetComponentInChildren(typeof(SpringPosition));
			tempSpring.strength = Random.Range(4f, 7f);
			tempSpring = (SpringPosition)tempMiddle1.GetComponentInChildren(typeof(SpringPosition));
			tempSpring.strength = Random.Range(4f, 7f);
			tempSpring = (SpringPosition)tempRight1.GetComponentInChildren(typeof(SpringPosition));
			tempSpring.strength = Random.Range(4f, 7f);


			//randomly change the mass so that the keys don't all fall at the same rate
			ChangeKeyMass(tempLeft);
			ChangeKeyMass(tempMiddle);
			ChangeKeyMass(tempRight);
			ChangeKeyMass(tempLeft1);
			ChangeKeyMass(tempMiddle1);
			ChangeKeyMass(tempRight1);

			// The base row is added before the offset row, so the list order is left, middle,
			// right, then the three offset keys.
			currentKeys.Add(tempLeft);
			currentKeys.Add(tempMiddle);
			currentKeys.Add(tempRight);
			currentKeys.Add(tempLeft1);
			currentKeys.Add(tempMiddle1);
			currentKeys.Add(tempRight1);

		}
        
        else
        {       
			// Same six-key layout and offset as input 3; this branch differs only by playing
			// keyParticles at the end.
			float diff = positionLeft.transform.position.y - positionMiddle.transform.position.y * 1.07f;

			Vector3 pos1 = new Vector3(positionLeft.transform.position.x, positionLeft.transform.position.y + diff, positionLeft.transform.position.z);
			Vector3 pos2 = new Vector3(positionMiddle.transform.position.x, positionMiddle.transform.position.y + diff, positionMiddle.transform.position.z);
			Vector3 pos3 = new Vector3(positionRight.transform.position.x, positionRight.transform.position.y + diff, positionRight.transform.position.z);

			//must create a temporary groups in order to
			//manipulate the spring position
			GameObject tempLeft = SpawnKeyInPosition(positionLeft.transform.position, positionLeft.transform.rotation);
			GameObject tempMiddle = SpawnKeyInPosition(positionMiddle.transform.position, positionMiddle.transform.rotation);
			GameObject tempRight = SpawnKeyInPosition(positionRight.transform.position, positionRight.transform.rotation);            
			GameObject tempLeft1 = SpawnKeyInPosition(pos1, positionLeft.transform.rotation);
			GameObject tempMiddle1 = SpawnKeyInPosition(pos2, positionMiddle.transform.rotation);            
			GameObject tempRight1 = SpawnKeyInPosition(pos3, positionRight.transform.rotation);
            

			SpringPosition tempSpring = (SpringPosition)tempLeft.GetComponentInChildren(typeof(SpringPosition));
			tempSpring.strength = Random.Range(4f, 7f);
			tempSpring = (SpringPosition)tempMiddle.GetComponentInChildren(typeof(SpringPosition));
			tempSpring.strength = Random.Range(4f, 7f);
			tempSpring = (SpringPosition)tempRight.GetComponentInChildren(typeof(SpringPosition));
			tempSpring.strength = Random.Range(4f, 7f);
			tempSpring = (SpringPosition)tempLeft1.GetComponentInChildren(typeof(SpringPosition));
			tempSpring.strength = Random.Range(4f, 7f);
			tempSpring = (SpringPosition)tempMiddle1.GetComponentInChildren(typeof(SpringPosition));
			tempSpring.strength = Random.Range(4f, 7f);			
			tempSpring = (SpringPosition)tempRight1.GetComponentInChildren(typeof(SpringPosition));
			tempSpring.strength = Random.Range(4f, 7f);


			//randomly change the mass so that the keys don't all fall at the same rate
			ChangeKeyMass(tempLeft);
			ChangeKeyMass(tempMiddle);
			ChangeKeyMass(tempRight);
			ChangeKeyMass(tempLeft1);
			ChangeKeyMass(tempMiddle1);			
			ChangeKeyMass(tempRight1);

			currentKeys.Add(tempLeft);
			currentKeys.Add(tempMiddle);
			currentKeys.Add(tempRight);
			currentKeys.Add(tempLeft1);
			currentKeys.Add(tempMiddle1);			
			currentKeys.Add(tempRight1);

			keyParticles.Play();
		}
	}

	/// <summary>
	/// As an iterator this spawns nothing unless it is run through StartCoroutine.
	/// </summary>
	public IEnumerator DelayedSpawnKeys()
	{
		// After the wait, one middle key is added to the keys already in currentKeys, because this
		// path never calls ClearKeys.
		yield return new WaitForSeconds(0.5f);

		//first key
		GameObject tempMiddle = SpawnKeyInPosition(positionMiddle.transform.position, positionMiddle.transform.rotation);

		SpringPosition tempSpring = (SpringPosition)tempMiddle.GetComponentInChildren(typeof(SpringPosition));

		tempSpring.strength = Random.Range(4f, 7f);

		//randomly change the mass so that the keys don't all fall at the same rate
		ChangeKeyMass(tempMiddle);

		currentKeys.Add(tempMiddle);

	}

	/// <summary>
	/// Children are copied into an array, and then each direct child except Ring gets a random
	/// Rigidbody mass from 0.5 to 1. Unlike the egg version, no force is applied.
	/// </summary>
	public void ChangeKeyMass(GameObject k)
	{
		Transform[] children = new Transform[k.transform.GetChildCount()];
		for (int i = 0; i < children.Length; i++) 
		{ 
			children[i] = k.transform.GetChild(i); 
		}
		foreach (Transform child in children)
		{
			if (child.name != "Ring")
			{
				Rigidbody temp = (Rigidbody)child.GetComponent(typeof(Rigidbody));
				temp.mass = Random.Range(0.5f, 1);
			}
		}
	}

    /// <summary>
    /// Stops and clears the particles, destroys every tracked key and empties the list, so the next
    /// spawn starts from nothing.
    /// </summary>
    public void ClearKeys()
    {
        keyParticles.Stop();
        keyParticles.Clear();
        foreach(GameObject key in currentKeys)
        {
            Destroy(key);
        }
        currentKeys.Clear();
    }

    /// <summary>
    /// Keys and particles are removed whenever this component or its object is turned off.
    /// </summary>
    void OnDisable()
    {
        ClearKeys();
    } 
}
