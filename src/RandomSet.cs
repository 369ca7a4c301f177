using System.Collections.Generic;

/// <summary>
/// A weighted draw: add(value, weight) puts a value in with its weight; roll picks one with
/// probability weight / total. Without replacement a rolled value leaves the set.
/// </summary>
public class RandomSet
{
	public bool replacement = true;

	private List<int> _values = new List<int>();
	private List<int> _weights = new List<int>();

	public void add(int value, int weight)
	{
		_values.Add(value);
		_weights.Add(weight);
	}

	public void clear()
	{
		_values.Clear();
		_weights.Clear();
	}

	/// <summary>The drawn value; -1 when the set is empty. remove takes it out even with replacement.</summary>
	public int roll(bool remove)
	{
		int total = 0;
		foreach (int weight in _weights)
			total += weight;
		if (total <= 0)
			return -1;
		int pick = UnityEngine.Random.Range(0, total);
		for (int i = 0; i < _values.Count; i++)
		{
			pick -= _weights[i];
			if (pick < 0)
			{
				int value = _values[i];
				if (remove || !replacement)
				{
					_values.RemoveAt(i);
					_weights.RemoveAt(i);
				}
				return value;
			}
		}
		return -1;
	}
}
