/*
 * Drops batches of egg prefabs at spawnPoint on a timer, each with random child masses and a
 * sideways push, and keeps them in eggList until ClearEggs destroys them. SpawnEggs clears the
 * previous batch and schedules createEgg through Invoke, and disabling the component clears
 * everything again.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreEggs : MonoBehaviour {

    public GameObject eggPrefab;
    public GameObject spawnPoint;
    public GameObject glowEffect;
    /// <summary>
    /// Seconds between eggs: egg i of a batch appears at i times this value.
    /// </summary>
    public float timeMod = 0.25f;

    List<GameObject> eggList = new List<GameObject>();

    public void SpawnEggs(int input)
	{
        ClearEggs();
        CancelInvoke();
        
        // Input 1 gives one egg after timeMod, and 2 gives three at 0, 0.25 and 0.5 seconds with
        // the default timeMod. Input 3 gives six, 4 gives nine, and any other value gives ten plus
        // the glow.
        if(input == 1)
           Invoke("createEgg", timeMod);

        else if(input == 2)
        {
            for(int i = 0; i < 3; i++)
            {
                Invoke("createEgg", i * timeMod);
            }
        }

        else if(input == 3)
        {
            for(int i = 0; i < 6; i++)
            {
                Invoke("createEgg", i * timeMod);
            }
        }
        else if (input == 4)
        {
            for (int i = 0; i < 9; i++)
            {
                Invoke("createEgg", i * timeMod);
            }
        }
        else
        {
            for (int i = 0; i < 10; i++)
            {
                Invoke("createEgg", i * timeMod);
            }

            glowEffect.SetActive(true);
        }

      
    }

    public void createEgg()
    {
        GameObject egg = (GameObject)Instantiate(eggPrefab, spawnPoint.transform.position, spawnPoint.transform.rotation);

        ChangeEggMass(egg);

        eggList.Add(egg);

    }

    public void ChangeEggMass(GameObject k)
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
                // The integer Range overload excludes the upper bound, so the sideways force is a
                // whole number from -5 to 4.
                temp.AddForce(Random.Range(-5, 5), 0, 0);
			}
		}
	}

    public void ClearEggs()
    {
        // Cancelling first keeps pending createEgg calls from adding eggs after the list has been
        // emptied.
        CancelInvoke();
        foreach (GameObject egg in eggList)
        {
            Destroy(egg);
        }
        eggList.Clear();
        glowEffect.SetActive(false);
    }

    void OnDisable()
    {
        ClearEggs();
    }
}
