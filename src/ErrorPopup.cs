/*
 * Shows an error popup through a static call: each constructed instance stores itself in _ep, and
 * ShowErrorPopup fills whichever labels are assigned and activates that instance's object.
 */
using UnityEngine;

public class ErrorPopup : MonoBehaviour {
	private const string TITLE 	= "Title";
	private const string MESSAGE		= "Message";
	
	private static ErrorPopup 	_ep;
	
	public	UILabel	titleLabel;
	public	UILabel	messageLabel;
	
	
	
	// Use this for initialization
	void Start () {
	}
	
	public	ErrorPopup()
	{
		_ep 	= this;
	}
	
	/// <summary>
	/// Calling with no arguments blanks both labels.
	/// </summary>
	public static void ShowErrorPopup(string title = "", string message = "")
	{
		if(_ep.titleLabel != null)
		{
			_ep.titleLabel.text = title;
		}
		if(_ep.messageLabel != null)
		{
			_ep.messageLabel.text = message;
		}
		NGUITools.SetActive(_ep.gameObject, true);
	}
}
