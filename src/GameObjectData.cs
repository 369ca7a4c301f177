using UnityEngine;

/// <summary>A value the scene sets on an object, such as the stake a bet button stands for.</summary>
public class GameObjectData : MonoBehaviour
{
	public int intData;
}
