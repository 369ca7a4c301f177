/*
 * Holds the credit and key amounts the UI subtracts from the player's real balances when
 * displaying them. Add and Remove reject negative amounts, and removal never goes below zero.
 * Reading either property checks it against the player's balance, and if it is larger, zeroes both
 * values and posts UpdatePlayerStats.
 */
using UnityEngine;
using System;

public static class PlayerStatsUIDeductibles
{

	#region STATIC: Deductibles

	private static decimal _credits = 0;
	private static int _keys = 0;
	
	public static decimal credits
	{
		get
		{
			// Example: with 500 deducted and 300 held, 300 - 500 is below zero, so both deductions
			// reset and 0 is returned.
			if( App.Player != null && App.Player.credits - _credits < 0 )
			{ //revert deductibles
				Debug.LogError("GUI Display Update: UI Deductible credits ("+_credits+") > Player Credits ("+App.Player.credits+")! Something probably messed up. Resetting Deductible.");
				DoEmergencyZeroOut();
			}

			return _credits;
		}
	}

	public static int keys
	{
		get
		{
			// Key overflow resets the credits deduction too, because the reset zeroes both values.
			if( App.Player != null && App.Player.Properties.keys - _keys < 0 )
			{ //revert deductibles
				Debug.LogError("GUI Display Update: UI Deductible keys ("+_keys+") > Player Credits ("+App.Player.Properties.keys+")! Something probably messed up. Resetting Deductible.");
				DoEmergencyZeroOut();
			}

			return _keys;
		}
	}

	private static void DoEmergencyZeroOut()
	{
		_credits		= 0;
		_keys			= 0;
		NotificationCenter.DefaultCenter.PostNotification(null, "UpdatePlayerStats");
	}

	public static void AddCreditsDeduction(int amt)
	{
		AddCreditsDeduction((decimal) amt);
	}

	public static void AddCreditsDeduction(decimal amt)
	{
		if( amt < 0 )
		{
			Debug.LogError("Cannot add negative here.");
			return;
		}

		_credits	+= amt;
	}

	public static void RemoveCreditsDeduction(int amt)
	{
		RemoveCreditsDeduction((decimal) amt);
	}

	public static void RemoveCreditsDeduction(decimal amt)
	{
		if(amt < 0)
		{
			Debug.LogError("Cannot remove negative here.");
			return;
		}
		
		_credits	-= amt;
		
		// Removing more than was added stops at zero, so 50 - 80 becomes 0.
		_credits = Math.Max(0, _credits);
	}

	public static void AddKeysDeduction(int amt)
	{
		if( amt < 0 ) 
		{
			Debug.LogError("Cannot add negative here.");
			return;
		}
		
		_keys	+= amt;
	}

	public static void RemoveKeysDeduction(int amt)
	{
		if(amt < 0)
		{
			Debug.LogError("Cannot remove negative here.");
			return;
		}
		
		_keys	-= amt;
		
		_keys = Math.Max(0, _keys);
	}

	#endregion

}
