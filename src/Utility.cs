/*
 * Reads a table and extends it linearly past its end; e.g. {1,3,6} at index 4 gives 12.
 */
using UnityEngine;

static class Utility
{
	public static int ExtendedIndexTable(int[] table, int index)
	{
		if(index < table.Length)
		{
			return table[index];
		}
		else
		{
			return (table[table.Length - 1] - table[table.Length - 2]) * (index - table.Length + 1) + table[table.Length - 1];
		}
	}
}
