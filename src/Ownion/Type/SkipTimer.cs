using System;

namespace Ownion.Type
{
	/// <summary>
	/// What skipping the rest of a timer costs, in hard currency: one for each started period.
	/// </summary>
	public static class SkipTimer
	{
		private static int _secondsPerHardCurrency = 60;

		/// <summary>Seconds of timer one hard currency skips (set from the game's data at start).</summary>
		public static int secondsPerHardCurrency
		{
			get { return _secondsPerHardCurrency; }
			set { _secondsPerHardCurrency = value; }
		}

		public static int GetPrice(int remainingSeconds)
		{
			return Math.Max(1, (remainingSeconds + _secondsPerHardCurrency - 1) / _secondsPerHardCurrency);
		}
	}
}
