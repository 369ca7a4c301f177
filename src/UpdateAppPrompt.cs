/*
 * Shows a single prompt window with a message, a button label and a URL, optionally without its
 * close button; the button opens the URL. The instance comes lazily from
 * ConnectionlessPopupManager. The close button is taken as the first UIButtonActivate child, and a
 * log message is written when none is found or the one found has state set.
 */
using UnityEngine;
using WingroveAudio;

public class UpdateAppPrompt : MonoBehaviour
{
    private UIButtonActivate _closeButton;
    protected UIButtonActivate closeButton
    {
        get
        {
            if (null == _closeButton)
            {
                _closeButton = GetComponentInChildren<UIButtonActivate>();
                if (null == _closeButton)
                {
                    Debug.LogError("Hotfix way of finding close button has failed for some reason. Investigate UpdateAppPrompt window hierarchy.");
                }
                else if (_closeButton.state)
                {
                    Debug.LogWarning("Hotfix way of finding close button has likely found the wrong UIButtonActivate. Investigate UpdateAppPrompt window hierarchy.");
                }
            }
            return _closeButton;
        }
    }

	[SerializeField] protected UILabel message;
	[SerializeField] protected UILabel clickButton;
	
	string Url = string.Empty;
	
	private static UpdateAppPrompt _Instance = null;
	public static UpdateAppPrompt Instance
	{
		get
		{
			if( null == _Instance )
			{
				_Instance = ConnectionlessPopupManager.GetWindow<UpdateAppPrompt>();
			}
			return _Instance;
		}
	}
	
	public static void Show(string message, string button, string url, bool hideCloseButton = false)
	{
		// With no window available, Show does nothing.
		if( null == Instance )
		{
            return;
		}

		Instance.Url = url;
		Instance.message.text = message;
		Instance.clickButton.text = button;

		NGUITools.SetActive(Instance.gameObject, true);
        NGUITools.SetActive(Instance.closeButton.gameObject, ! hideCloseButton);
	}

	public void updateClicked()
	{
		Application.OpenURL( Url );
		// The prompt closes after opening the URL only when its close button is shown, so a prompt
		// opened with hideCloseButton stays up.
		if (closeButton.gameObject.activeInHierarchy)
		{
			NGUITools.SetActive(Instance.gameObject, false);
		}
	}
}
