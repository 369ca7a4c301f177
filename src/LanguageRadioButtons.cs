/*
 * Builds one toggle button per loaded language under this UIGrid and checks the current language.
 * A click switches Localization to the button's name and then closes windowRoot after a short
 * delay.
 */
using UnityEngine;

/// <summary>
/// Creates buttons and keeps track of the language list. This is an alternative to UILanguagePopup.
/// </summary>

[RequireComponent(typeof(UIGrid))]
[AddComponentMenu("Language Selection (Radio Buttons)")]
public class LanguageRadioButtons : MonoBehaviour
{
	private UIGrid grid;
	public UIToggle buttonPrefab;
	public Transform windowRoot;
	
	public UITweener closeTween;

	// Use this for initialization
	void Start ()
	{
		grid = GetComponent<UIGrid>();
	
		UpdateLanguages();
	}
	
	private void UpdateLanguages()
	{
		if(Localization.instance != null && Localization.instance.languages != null)
		{
			for(int i=0,imax=Localization.instance.languages.Length; i<imax; i++)
			{
				TextAsset p = Localization.instance.languages[i];
				
				if(p != null)
				{
					GameObject obj = NGUITools.AddChild(this.gameObject, this.buttonPrefab.gameObject);
					// The language is stored as the object name, and onLanguageClicked reads
					// sender.name to choose it.
					obj.name = p.name;
					
					UIToggle checkbox = obj.GetComponent<UIToggle>();
					
					if(checkbox == null)
					{
						Debug.LogError("Could not find UICheckbox on " + NGUITools.GetHierarchy(obj));
					}
					
					// All toggles share group 1, so NGUI lets only one be checked at a time.
					checkbox.group = 1; // overkill, but whateva
					
					if(p.name == Localization.instance.currentLanguage)
					{
						checkbox.isChecked = true;
					}
					
					
					UILabel label = obj.GetComponentInChildren(typeof(UILabel)) as UILabel;
					if(label == null)
					{
						Debug.LogError("Could not find label on " + NGUITools.GetHierarchy(obj));
					}
					else
					{
						label.text = p.name;
					}
					
					UIEventListener.Get(obj).onClick += onLanguageClicked;
					
				}
			}
			
			// The new children are laid out only after every button has been added.
			grid.Reposition();
		}
	}
	
	public void onLanguageClicked(GameObject sender)
	{
		if(Localization.instance != null)
		{
			Localization.instance.currentLanguage = sender.name;
		}
		
		// Any pending Close is dropped, so repeated clicks or a tweened close run Close only once.
		this.CancelInvoke();
		this.Invoke("Close", 0.25f);
	}
	
	public void Close()
	{
		NGUITools.SetActive(windowRoot.gameObject, false);	
	}
	
	public void TweenAndClose()
	{
		closeTween.Play(false);
		
		this.CancelInvoke();
		// Close waits for the reversed tween to finish plus 0.1 seconds before turning off the
		// window.
		this.Invoke("Close", closeTween.duration + 0.1f);	
	}
}
