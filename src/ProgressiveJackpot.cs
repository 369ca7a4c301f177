/*
 * Keeps a progressive jackpot figure that grows each second and mirrors it on a label. DataReady
 * reads the configuration and binds the label, Update refreshes the label at most once a second,
 * and ClaimJackpot returns the current figure and zeroes it. The figure is replayed from
 * DAWN_OF_TIME with a fixed-seed random sequence, so the same moment yields the same cycle and
 * total after a restart. All state lives in static fields shared by every caller.
 */
using System;

public static class ProgressiveJackpot
{
	public static void DataReady (UILabel jackpotLabel)
	{
		if(jackpotLabel == null)
			return;
		
		pririto.storage.KnobsModel jackpotModel = (pririto.storage.KnobsModel)App.Storage.getData("knobs");
		pririto.storage.JsonDictionary pjConfig = jackpotModel.getProgressiveJackpotConfiguration();
		if (! pjConfig.getBool("enabled"))
			return;
		
		// Nothing is bound when the feature is disabled, so unless an earlier call bound a label,
		// Update and ClaimJackpot keep returning early.
		_lastUpdate = DateTime.UtcNow;
		_jackpotLabel = jackpotLabel;
		INITIAL = pjConfig.getInt("initial", 0);
		// RATE and RESET each need at least two entries, which CurrentJackpot reads as an
		// inclusive minimum and maximum.
		RATE = pjConfig.getList("rate").ConvertAll<int>(obj => int.Parse(obj.ToString()));
		RESET = pjConfig.getList("reset").ConvertAll<int>(obj => int.Parse(obj.ToString()));
		_jackpotLabel.text = CurrentJackpot.ToString();
	}
	
	
	
	
	
	/// <summary>
	/// The first read replays whole reset intervals from DAWN_OF_TIME. For example, 35 s elapsed
	/// with interval draws of 12, 15 and then 18 leaves cycle 2, which started 8 s ago, with a
	/// total of INITIAL plus 8 rate draws.
	/// </summary>
	private static int CurrentJackpot
	{
		get
		{
			if (_firstCalculation)
			{
				_random = new System.Random(1234567);
				
				TimeSpan ts = DateTime.UtcNow - DAWN_OF_TIME;

				_lastCalculationSeconds = Math.Floor(ts.TotalSeconds);
				_jackpotIndex = 0;
				// Random.Next excludes its upper bound, so the +1 lets RESET[1] be drawn.
				_jackpotInterval = _random.Next(RESET[0], RESET[1] + 1);
				while(_lastCalculationSeconds >= _jackpotInterval)
				{
					_lastCalculationSeconds -= _jackpotInterval;
					_jackpotInterval = _random.Next(RESET[0], RESET[1] + 1);
					++_jackpotIndex;
				}
				
				_currentJackpotStart = DateTime.UtcNow.AddSeconds(_lastCalculationSeconds * -1.0);
				
				_jackpotTotal = INITIAL;
				// One rate draw per elapsed second, so the total after 30 seconds is the initial
				// value and the sum of 30 draws.
				for(int i = 0; i < _lastCalculationSeconds; i++)
				{
					_jackpotTotal += _random.Next(RATE[0], RATE[1] + 1);
				}
	
				_firstCalculation = false;
			}
			else
			{
				TimeSpan ts = DateTime.UtcNow - _currentJackpotStart;
				if(ts.TotalSeconds >= _jackpotInterval)
				{
					// Interval expired: forcing a full recalculation starts the next cycle from
					// the initial value.
					_firstCalculation = true;
					return CurrentJackpot;
				}
				
				// Only whole seconds past those already counted add draws; e.g. 7.6 s into the
				// cycle with 5 counted adds 2 draws and counts 7.
				double nextCalculationSeconds = Math.Floor(ts.TotalSeconds - _lastCalculationSeconds);
				_lastCalculationSeconds += nextCalculationSeconds;
	
				for(int i = 0; i < nextCalculationSeconds; i++)
				{
					_jackpotTotal += _random.Next(RATE[0], RATE[1] + 1);
				}
			}
			
			return _jackpotTotal;
		}
	}
	
	public static bool Update()
	{
		if(_jackpotLabel == null)
			return false;
			
		TimeSpan ts = DateTime.UtcNow - _lastUpdate;
		if(ts.TotalSeconds < 1.0)
			return false;
		
		_jackpotLabel.text = CurrentJackpot.ToString();
		_lastUpdate = DateTime.UtcNow;
		
		return true;
	}

	public static int ClaimJackpot()
	{
		
		if(_jackpotLabel == null)
			return 0;
			
		
		int jackpot = CurrentJackpot;
		
		_jackpotTotal = 0;
		_jackpotLabel.text = _jackpotTotal.ToString();
		
		return jackpot;
	}
	
	// Private Properties
	private static DateTime _currentJackpotStart;
	private static double _lastCalculationSeconds;
	private static int _jackpotInterval;
	private static System.Random _random;
	private static bool _firstCalculation = true;
	private static DateTime _lastUpdate;
	private static int _jackpotTotal;
	private static int _jackpotIndex;
	private static UILabel _jackpotLabel;
	private static DateTime DAWN_OF_TIME = DateTime.Parse("06/01/2013 12:00:00", System.Globalization.CultureInfo.InvariantCulture);
	private static int INITIAL;
	private static System.Collections.Generic.List<int> RATE;
	private static System.Collections.Generic.List<int> RESET;
	
}
