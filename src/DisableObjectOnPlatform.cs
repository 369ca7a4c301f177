using UnityEngine;

public class DisableObjectOnPlatform : MonoBehaviour
{

	/// <summary>
	/// Of these values, only ANDROID triggers the SetActive call; the others are matched and then
	/// ignored.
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
					break;
				case Platform.ANDROID:
					// This applies setToValue on every platform whenever the list contains
					// ANDROID.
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
