using UnityEngine;

/// <summary>Marks the video popup (it holds the EarnMoreWindow), so the popup manager finds it.</summary>
public class WatchVideosPopupStandalone : MonoBehaviour
{
}
