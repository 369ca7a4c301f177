/*
 * Tracks a round's phase as one of ten named states that advance in a fixed cycle. currentState
 * converts between a state name and its position in _states, and incrementState moves to the next
 * position, wrapping from EndOfRound back to SetFreshHand.
 */
using System;

public class StateMachine
{
	/// <summary>
	/// This order is the sequence incrementState follows; each entry is the literal returned by the
	/// matching static property.
	/// </summary>
	private static string[] _states = {
		SetFreshHand,
		AwaitingBet,
		ChargeCredits,
		GenerateNewCards,
		FirstCheck,
		PlayerTurn,
		WaitForTurn,
		DisplayTheCards,
		DisplayTheWinner,
		EndOfRound,
	};
	
	public static string SetFreshHand					{ get { return "setFreshHand";		} }
	public static string AwaitingBet					{ get { return "awaitingBet";		} }
	public static string ChargeCredits					{ get { return "chargeCredits";		} }
 	public static string GenerateNewCards				{ get { return "generateNewCards";	} }
	public static string FirstCheck						{ get { return "firstCheck";		} }
	public static string PlayerTurn						{ get { return "playerTurn";		} }
	public static string WaitForTurn					{ get { return "waitForTurn";		} }
	public static string DisplayTheCards				{ get { return "displayTheCards";	} }
	public static string DisplayTheWinner				{ get { return "displayTheWinner";	} }
	public static string EndOfRound						{ get { return "endOfRound";		} }
	public static string[] States						{ get { return _states;				} }
	
	public string currentState
	{
		get
		{
			return States[_currentStateIndex];
		}
		set
		{
			// A name not in States gives an index of -1, and the getter then fails on its next
			// read.
			_currentStateIndex = Array.IndexOf(States, value);
		}
	}
	
	private int _currentStateIndex;
	
	
	public StateMachine()
	{
		currentState = SetFreshHand;
	}
	
	public void incrementState()
	{
		_currentStateIndex = (_currentStateIndex + 1) % States.Length;
	}
	
}
