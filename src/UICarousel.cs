/*
 * Arranges this object's children evenly around a vertical ring and shows only those whose world z
 * is below hideAtZ. Reposition must be called again after children are added, as AvatarPopulator
 * does, and visibility is rechecked each frame while the hinge joint's transform is flagged as
 * changed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UICarousel : MonoBehaviour {



    public float hideAtZ = 0f;
    public HingeJoint hingeJoint;
    public float widthPadding = 1f;
    public float radius = 1f;
    public bool autoRadius = true;

    List<Transform> list = new List<Transform>();

	void Start () {
        Reposition();
    }

    void Update() {
        if (list.Count > 0) {
            HideZ();
        }
    }

    public void Reposition()
    {
        list.Clear();
        const float PI = 3.14159f;

        for (int i = 0; i < transform.GetChildCount(); i++)
        {
            Transform t = transform.GetChild(i);
            list.Add(t);
        }

        if (list.Count <= 0)
            return;


        // Four children give steps of 90 degrees.
        float stepAngleDegrees = 360f / list.Count;
        // The ring's circumference is the first child's world width times one less than the child
        // count, plus padding; with autoRadius a width of 6.28 gives a radius of about 1.
        float width = transform.lossyScale.x * list[0].localScale.x * (list.Count - 1) + widthPadding;
        
        if (autoRadius)
            radius = width / (2 * PI);

        for (int i = 0; i < list.Count; i++)
        {
            // Each child is turned by an equal step and then pushed outward from the centre along
            // its own facing. Reposition clears the list and rebuilds it from the current children.
            list[i].localRotation = Quaternion.Euler(0, -(stepAngleDegrees * i), 0);
            list[i].localPosition = Vector3.zero;
            list[i].Translate(0, 0, -radius);
        }
    }

    private void HideZ() {
        if (hingeJoint.transform.hasChanged) {
            for (int i = 0; i < list.Count; i++) {
                if (list[i].position.z < hideAtZ) 
                     NGUITools.SetActive(list[i].gameObject, true ); 
                 else 
                     NGUITools.SetActive(list[i].gameObject, false );
            }
        }
    }
}
