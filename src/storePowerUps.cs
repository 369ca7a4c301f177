/*
 * Fills a UIGrid with quantity copies of the powerUp prefab and rebuilds them when Reset changes
 * the count. While this object is inactive, Reset only stores quantity. The rebuild hides parent,
 * replaces the children, waits briefly, then shows parent and repositions the grid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class storePowerUps : MonoBehaviour {
	
    public UIGrid grid;

    public GameObject powerUp;

    public GameObject parent;

    public int quantity = 3;

    List<GameObject> list = new List<GameObject>();

    public void CreatePowerUps()
    {
        if(quantity > 0)
        {
            for(int i = 0; i < quantity; i++)
            {
                var go = NGUITools.AddChild(grid.gameObject, powerUp);
                list.Add(go);
            }
        }
    }

    public void Clear()
    {
        if(list.Count > 0)
        {
            for (int i = 0; i < list.Count; i++ )
            {
                GameObject junk = list[i];
                Destroy(junk);
            }

            list.Clear();
        }
    }

    public void Reset(int count)
    {
        // Count is offset by 4 and clamped to 1..9, so count 2 gives 6, 7 gives 9 and -10 gives 1.
        var val = count + 4;

        quantity = Mathf.Clamp(val, 1, 9);

        if (this.gameObject.activeInHierarchy)
        {
            this.StartCoroutine(SwitchRefresh());
        }
    }

    IEnumerator SwitchRefresh()
    {
        NGUITools.SetActive(parent, false);
        Clear();

        CreatePowerUps();

        // Destroy takes effect only at the end of the frame, so the wait lets the old children go
        // before Reposition lays out the grid.
        yield return new WaitForSeconds(0.05f);

        NGUITools.SetActive(parent, true);

        grid.Reposition();
    }

}
