/*
 * Exposes a choice manager reference, and its Start and OnEnable hooks run no code.
 */
using UnityEngine;

public class ScalePurchasesWindow : MonoBehaviour {

    public GameObject choiceManager;

    private bool rearranged;

	// Use this for initialization
	void Start () 
	{
		
	}

    void OnEnable ()
    {
                        
    }
}
