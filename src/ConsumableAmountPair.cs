/*
 * Pairs a Consumable with a decimal amount, and adds a Scale that defaults to 1 and a ReceiptType;
 * the two-argument constructor leaves both at those defaults.
 */
using System;
using UnityEngine;

[Serializable]
public class ConsumableAmountPair : SerializableKeyValuePair<Consumable, decimal>
{
	public ReceiptType ReceiptType;

	public int Scale = 1;

	public ConsumableAmountPair(Consumable key, decimal value)
	{
		this.Key = key;
		this.Value = value;
	}

	public ConsumableAmountPair(Consumable key, decimal value, int scale = 1, ReceiptType receiptType = default(ReceiptType))
	{
		this.Key = key;
		this.Value = value;
		this.Scale = scale;
		this.ReceiptType = receiptType;
	}
}
