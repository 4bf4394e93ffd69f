using System;

namespace Ownion.Type
{
	public static class SkipTimer
	{
		private static int _secondsPerHardCurrency = 60;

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
