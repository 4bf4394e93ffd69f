using System.Globalization;

namespace UIManager
{
	public static class StringFormatter
	{
		private const int MINUTE = 60;
		private const int HOUR = 3600;
		private const int DAY = 86400;

		public static string FormatPrice(int price)
		{
			return price.ToString("N0", CultureInfo.InvariantCulture);
		}

		public static string GetFormatedRoundPrice(float price, float step)
		{
			return (System.Math.Round(price / step) * step).ToString("0.00", CultureInfo.InvariantCulture);
		}

		public static string GetFormatedTime(int seconds, bool forceHours, bool showDays)
		{
			int days = showDays ? seconds / DAY : 0;
			int rest = seconds - days * DAY;
			int hours = rest / HOUR;
			int minutes = (rest % HOUR) / MINUTE;
			int secs = rest % MINUTE;

			string clock = string.Format("{0:00}:{1:00}", minutes, secs);
			if (hours > 0 || forceHours || days > 0)
			{
				clock = string.Format("{0:00}:{1}", hours, clock);
			}
			if (days > 0)
			{
				clock = string.Format("{0}d {1}", days, clock);
			}
			return clock;
		}

		public static string GetShortFormatedTime(int seconds)
		{
			if (seconds >= DAY)
			{
				return string.Format("{0}d {1}h", seconds / DAY, (seconds % DAY) / HOUR);
			}
			if (seconds >= HOUR)
			{
				return string.Format("{0}h {1}m", seconds / HOUR, (seconds % HOUR) / MINUTE);
			}
			if (seconds >= MINUTE)
			{
				return string.Format("{0}m {1}s", seconds / MINUTE, seconds % MINUTE);
			}
			return string.Format("{0}s", seconds);
		}

		public static string GetHMFormatedTime(int seconds)
		{
			return string.Format("{0}h {1:00}m", seconds / HOUR, (seconds % HOUR) / MINUTE);
		}
	}
}
