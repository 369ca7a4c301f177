/*
 * Once data is ready, reads every server award and turns each into a consumable and amount pair.
 * It shows all of them in one combined gift popup and then cashes out each award by its id.
 */
using UnityEngine;
using pririto.storage.io;
using pririto.view.core;
using System.Collections.Generic;
using System;
using System.Linq;

public class AwardController : OnDataReadySubscriber
{

	protected override void DoOnDataReady()
	{
		TryRetrieveAwards();
		base.DoOnDataReady();
	}

	private void TryRetrieveAwards()
	{
		// Ids are collected during the first pass, so the cash-out calls happen only after the
		// popup has been shown.
		List<string> ids = new List<string>();
		List<ConsumableAmountPair> pairs = new List<ConsumableAmountPair>();

		foreach(Award award in ServerHandler.Awards)
		{
			ids.Add(award.id);
			pairs.Add(GeneratePairFromAward(award));
		}

		ShowStoreReceipts(pairs);

		foreach(string id in ids)
		{
			ServerHandler.Instance.CashOutAward(id);
		}
	}

	public void ShowStoreReceipts(List<ConsumableAmountPair> receipts)
	{
		// Holds one slot per Consumable value, indexed by the enum's int value, so those values
		// must run from 0 to count minus one.
		int[] added = new int[Enum.GetValues(typeof(Consumable)).Length];
		foreach(ConsumableAmountPair pair in receipts)
		{
			Debug.LogError(pair.Value);
			// Every pair is summed under its own kind; a fractional value throws
			// OverflowException only past the int range and is otherwise truncated.
			added[(int)pair.Key] += Decimal.ToInt32(pair.Value);
		}
		// The popup appears only when the total is positive. For example, 50 credits and 2 keys
		// sum to 52 and show as 50 and 2.
		if(added.Sum() > 0)
		{
			ItemsGrantedWithDescription.Show("A GIFT!", added[(int)Consumable.credits], added[(int)Consumable.keys], added[(int)Consumable.eggs], added[(int)Consumable.powerups], 0, false, false, "BIG TWO\nHAS GIVEN YOU");
		}
	}

	private ConsumableAmountPair GeneratePairFromAward(Award award)
	{
		// A null or empty kind counts as credits. Enum.Parse throws on any name that is not a
		// Consumable member.
		if(string.IsNullOrEmpty(award.kind))
		{
			award.kind = "credits";
		}

		Consumable consumable	= (Consumable)Enum.Parse(typeof(Consumable), award.kind);
		ConsumableAmountPair p	= new ConsumableAmountPair(consumable, award.amount, 1, ReceiptType.AWARD);
		return p;
	}
}
