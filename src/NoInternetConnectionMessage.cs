using UnityEngine;

/// <summary>
/// This class is used to show a generic no internet connection to the player
/// </summary>
public class NoInternetConnectionMessage : MonoBehaviour
{
}
