using UnityEngine;

public class DisableObjectOnPlatform : MonoBehaviour
{

	/// <summary>
	/// Of these values, ANDROID and IOS trigger the SetActive call on their own platform; the others
	/// are matched and then ignored.
	/// </summary>
	public enum Platform  
	{
		IOS,
		KINDLE,
		ANDROID,
		DESKTOP}
	;

	public Platform[] platformsToDisable;
	public bool setToValue;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable () {
		foreach (Platform p in platformsToDisable) 
		{
			switch (p) {
				case Platform.IOS:
					if (Application.platform == RuntimePlatform.IPhonePlayer)
						NGUITools.SetActive(this.gameObject, setToValue);
					break;
				case Platform.ANDROID:
					if (Application.platform == RuntimePlatform.Android)
						NGUITools.SetActive(this.gameObject, setToValue);
					break;
				case Platform.KINDLE:
					break;
				case Platform.DESKTOP:
					break;
			}
		}	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
