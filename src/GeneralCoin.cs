using UnityEngine;

/// <summary>
/// On each coin of a GeneralCoinStack: its cash-out tween calls ReachedDestination on arrival,
/// which plays the stack's effect.
/// </summary>
public class GeneralCoin : MonoBehaviour
{
	void ReachedDestination()
	{
		NGUITools.FindInParents<GeneralCoinStack>(gameObject).PlayEffect();
	}
}
