using System;

/// <summary>
/// This is a simple structure that can be serialized and transfered to the inspector
/// It should be used whenever you need to pass a dictionary as a variable type but you don't have other
/// arguments, for example:
/// 	public List<SerializedKeyValuePair<int, string>> serializedKeyValuePairs;
/// </summary>
[Serializable] 
public class SerializedKeyValuePair<TKey, TValue>
{
	public TKey Key;
	public TValue Value;
}
