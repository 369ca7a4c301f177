/*
 * Stores a key and a value as fields Unity can serialize.
 */
using UnityEngine;
using System;

	[Serializable]
	public class SerializableKeyValuePair<TKey,TValue>
	{
		[SerializeField]
		public TKey Key;

		[SerializeField]
		public TValue Value;
	}
