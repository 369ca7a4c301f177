using UnityEngine;

/// <summary>
/// On the card prefab: the card this object shows.
/// </summary>
public class PokerCardAttached : MonoBehaviour
{
	public PokerCard cardAttached;
}
