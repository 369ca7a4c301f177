/*
 * Each frame resets the world rotation to identity, which cancels any rotation inherited from
 * parents.
 */
using UnityEngine;

public class FreezeRotation : MonoBehaviour
{
    void Update() {
        gameObject.transform.rotation = Quaternion.identity;
    }
}
