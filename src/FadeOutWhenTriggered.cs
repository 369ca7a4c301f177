using System.Collections;
using UnityEngine;

/// <summary>FadeOut: the object's widgets fade to nothing, then it is deactivated, its alpha restored.</summary>
public class FadeOutWhenTriggered : MonoBehaviour
{
	public float duration = 0.3f;

	public void FadeOut()
	{
		if (gameObject.activeInHierarchy)
			StartCoroutine(Fade());
	}

	IEnumerator Fade()
	{
		UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
		for (float t = 0f; t < duration; t += Time.deltaTime)
		{
			foreach (UIWidget widget in widgets)
				widget.alpha = 1f - t / duration;
			yield return null;
		}
		NGUITools.SetActive(gameObject, false);
		foreach (UIWidget widget in widgets)
			widget.alpha = 1f;
	}
}
